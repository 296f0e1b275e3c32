/*
 * Runs a modal template picker for both saving and opening. The constructor parses the
 * preferences' template list into three parallel lists and fills the combo with the names. OK maps
 * the typed or chosen name back to a template number. The caller reads ResultTemplateNumber,
 * ResultTemplateName and ResultTemplateDefault after an OK result.
 */
namespace ACR.PRIVONO.Graph
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Resources;
	using System.Reflection;
	using System.Windows.Forms;
	using ACR.PRIVONO.TRPublic;

	/// <summary>
	/// Picks a graph template. To save, a name is typed or chosen: a new name gives template
	/// number -1 (the caller then adds it), the name of an existing template gives its number,
	/// and factory templates cannot be overwritten. To open, an existing template is chosen.
	/// </summary>
	public class SaveTemplate : Form
	{
		private ComboBox cboTemplates = new ComboBox();
		private CheckBox chkDefault = new CheckBox();
		private Button btnOK = new Button();
		private Button btnCancel = new Button();
		private Preferences myPrefs;
		private bool mySaving;
		/// <summary>
		/// numbers, names and defaults are parallel, with one entry per template at the same index
		/// as its combo item.
		/// </summary>
		private List<int> numbers = new List<int>();
		private List<string> names = new List<string>();
		private List<bool> defaults = new List<bool>();
		CultureInfo MyCI = System.Threading.Thread.CurrentThread.CurrentCulture;
		ResourceManager MyResource = new ResourceManager("ACR.PRIVONO.Graph.LocString", Assembly.GetExecutingAssembly());

		public int ResultTemplateNumber = -1;
		public string ResultTemplateName = "";
		public bool ResultTemplateDefault = false;

		public SaveTemplate(ref Preferences Prefs, bool Saving)
		{
			myPrefs = Prefs;
			mySaving = Saving;
			Text = MyResource.GetString(Saving ? "TemplateSave" : "TemplateOpen", MyCI);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new System.Drawing.Size(300, 100);
			// Triples of number, name and default flag, as Preferences lists them.
			string[] list = Prefs.GetAllPreferencesTemplates().Split('|');
			// The i + 2 bound drops a trailing incomplete triple, e.g. seven pieces give two
			// templates and the seventh is ignored; a number or flag that does not parse throws
			// here.
			for (int i = 0; i + 2 < list.Length; i += 3)
			{
				numbers.Add(int.Parse(list[i]));
				names.Add(list[i + 1]);
				defaults.Add(bool.Parse(list[i + 2]));
				cboTemplates.Items.Add(list[i + 1]);
			}
			// Saving allows a free-typed new name of up to 30 characters; opening allows only
			// listed names, and MaxLength 0 means no limit.
			cboTemplates.DropDownStyle = Saving ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
			cboTemplates.MaxLength = Saving ? 30 : 0;
			cboTemplates.SetBounds(10, 10, 280, 21);
			chkDefault.Text = MyResource.GetString("TemplateDefault", MyCI);
			chkDefault.SetBounds(10, 40, 280, 20);
			chkDefault.Visible = Saving;
			btnOK.Text = MyResource.GetString("btnOK", MyCI);
			btnCancel.Text = MyResource.GetString("btnCancel", MyCI);
			btnOK.SetBounds(130, 68, 75, 25);
			btnCancel.SetBounds(215, 68, 75, 25);
			btnCancel.DialogResult = DialogResult.Cancel;
			btnOK.Click += new EventHandler(btnOK_Click);
			Controls.Add(cboTemplates);
			Controls.Add(chkDefault);
			Controls.Add(btnOK);
			Controls.Add(btnCancel);
			AcceptButton = btnOK;
			CancelButton = btnCancel;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			string name = cboTemplates.Text.Trim();
			// Matching is exact and case-sensitive after trimming, so when saving, a name that
			// differs only in case counts as a new template.
			int index = names.IndexOf(name);
			// An empty name, or an unlisted name when opening, leaves the dialog open without a
			// message.
			if (name.Length == 0 || (!mySaving && index < 0))
			{
				return;
			}
			// Factory templates are protected only against overwriting; opening one is allowed.
			if (mySaving && index >= 0 && myPrefs.GetIsGraphTemplateFactory(numbers[index]))
			{
				MessageBox.Show(this, name + " " + myPrefs.CommonMessages.TemplateReadOnly.ResourcedValue);
				return;
			}
			ResultTemplateNumber = (index >= 0) ? numbers[index] : -1;
			ResultTemplateName = name;
			// When opening, index is known to be valid here, so the stored flag is returned; the
			// checkbox is hidden in that mode.
			ResultTemplateDefault = mySaving ? chkDefault.Checked : defaults[index];
			DialogResult = DialogResult.OK;
		}
	}
}
