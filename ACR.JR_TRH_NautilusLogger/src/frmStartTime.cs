/*
 * Builds a small modal picker for a delayed start time in code. The picker opens on the logger's
 * stored delay start, or on now if that has passed. The caller runs the dialog and then reads the
 * choice back through GetTime.
 */
using System;
using System.Windows.Forms;

namespace ACR.JR_TRH_NautilusLogger
{
	/// <summary>
	/// Dialog that picks the delayed start time of the setup grid's start-time cell.
	/// GetTime gives the picked time, or now when that time has already passed.
	/// </summary>
	internal class frmStartTime : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DateTimePicker DTPK;
		private System.Windows.Forms.Button btOK;
		private System.Windows.Forms.Button btCancel;

		public frmStartTime(JR_TRH_NautilusLogger logger, string caption)
		{
			DTPK = new DateTimePicker();
			btOK = new Button();
			btCancel = new Button();
			DTPK.Format = DateTimePickerFormat.Custom;
			DTPK.CustomFormat = "yyyy-MM-dd HH:mm:ss";
			DTPK.SetBounds(12, 12, 200, 20);
			// Opening on now when the stored start is past keeps the picker off an expired time;
			// e.g. a stored 09:00 seen at 10:15 opens at 10:15.
			DTPK.Value = logger.TimeDelayStart > DateTime.Now ? logger.TimeDelayStart : DateTime.Now;
			btOK.SetBounds(12, 44, 95, 24);
			btOK.Text = JR_TRH_NautilusLogger.RM.GetString("OK", JR_TRH_NautilusLogger.CI);
			// Button DialogResult values, with AcceptButton and CancelButton below, let Enter and
			// Escape end ShowDialog as OK or Cancel without click handlers.
			btOK.DialogResult = DialogResult.OK;
			btCancel.SetBounds(117, 44, 95, 24);
			btCancel.Text = JR_TRH_NautilusLogger.RM.GetString("Cancel", JR_TRH_NautilusLogger.CI);
			btCancel.DialogResult = DialogResult.Cancel;
			this.Text = caption;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ClientSize = new System.Drawing.Size(224, 80);
			this.AcceptButton = btOK;
			this.CancelButton = btCancel;
			this.Controls.AddRange(new Control[] { DTPK, btOK, btCancel });
		}

		public DateTime GetTime()
		{
			// The clock is read when this is called, not when the dialog opened, so a choice that
			// expired while the dialog was open still comes back as now.
			return DTPK.Value < DateTime.Now ? DateTime.Now : DTPK.Value;
		}
	}
}
