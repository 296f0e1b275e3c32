/*
 * A modal picker that leads the user from a logger type to a channel type to an equation, and then
 * hands that equation's details back to the caller. On load, it fills the logger list from the
 * preferences singleton and sets localized captions. Picking a logger refills the channels,
 * picking a channel refills the equations, and picking an equation enables Add. Add fetches the
 * full record into m_EquInfo, which GetEquationInfo returns. Each combo index is used directly as
 * a position in its backing list, so items and lists must be filled in the same order.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Specialized;
using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.EquationUtility
{
	public class LoadEquationSource : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ComboBox comboChannel;
		private System.Windows.Forms.ComboBox comboLogger;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.Label labelLoggerType;
		private System.Windows.Forms.Label labelChannelType;
		private System.Windows.Forms.Label labelEquation;
		private System.Windows.Forms.HelpProvider helpProvider;
		private System.Windows.Forms.ComboBox comboBoxEquations;
		private System.Windows.Forms.Button buttonCancel;

		/// <summary>
		/// Element 0 is never shown, so comboLogger index i refers to m_lglist[i + 1].
		/// </summary>
		private ArrayList m_lglist = new ArrayList();
		/// <summary>
		/// Maps channel type number to description; its enumeration order is also the order of the
		/// comboChannel items.
		/// </summary>
		private ListDictionary m_chlist = new ListDictionary();
		/// <summary>
		/// Holds EquationEntry values in exactly the order of the comboBoxEquations items, after
		/// reserved-GUID entries are removed.
		/// </summary>
		private ArrayList m_equlist = new ArrayList();
		
		private ushort m_LgIndex;
		private ushort m_ChIndex;
		private ushort m_EquIndex;

		private StruEquationInfo m_EquInfo = new StruEquationInfo();
		private string m_ReservedGUID = "";

		private System.ComponentModel.Container components = null;
		
		// can pass a reserved GUID, equations whith this GUID wont be
		// listed. this is to prevent a user selecting their own
		// calling function as an equation to run.
		public LoadEquationSource(string ReservedGUID)
		{
			m_ReservedGUID = ReservedGUID;
			InitializeComponent();
			ConfigureHelp();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LoadEquationSource));
			this.labelEquation = new System.Windows.Forms.Label();
			this.comboChannel = new System.Windows.Forms.ComboBox();
			this.labelChannelType = new System.Windows.Forms.Label();
			this.comboLogger = new System.Windows.Forms.ComboBox();
			this.labelLoggerType = new System.Windows.Forms.Label();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.comboBoxEquations = new System.Windows.Forms.ComboBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelEquation
			// 
			this.labelEquation.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelEquation.Location = new System.Drawing.Point(8, 104);
			this.labelEquation.Name = "labelEquation";
			this.labelEquation.Size = new System.Drawing.Size(272, 16);
			this.labelEquation.TabIndex = 54;
			this.labelEquation.Text = "Equations:";
			// 
			// comboChannel
			// 
			this.comboChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboChannel.Location = new System.Drawing.Point(8, 72);
			this.comboChannel.Name = "comboChannel";
			this.comboChannel.Size = new System.Drawing.Size(272, 21);
			this.comboChannel.TabIndex = 51;
			this.comboChannel.SelectedIndexChanged += new System.EventHandler(this.comboChannel_SelectedIndexChanged);
			// 
			// labelChannelType
			// 
			this.labelChannelType.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelChannelType.Location = new System.Drawing.Point(8, 56);
			this.labelChannelType.Name = "labelChannelType";
			this.labelChannelType.Size = new System.Drawing.Size(272, 16);
			this.labelChannelType.TabIndex = 53;
			this.labelChannelType.Text = "Channel type:";
			// 
			// comboLogger
			// 
			this.comboLogger.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboLogger.Location = new System.Drawing.Point(8, 24);
			this.comboLogger.Name = "comboLogger";
			this.comboLogger.Size = new System.Drawing.Size(272, 21);
			this.comboLogger.TabIndex = 50;
			this.comboLogger.SelectedIndexChanged += new System.EventHandler(this.comboLogger_SelectedIndexChanged);
			// 
			// labelLoggerType
			// 
			this.labelLoggerType.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelLoggerType.Location = new System.Drawing.Point(8, 8);
			this.labelLoggerType.Name = "labelLoggerType";
			this.labelLoggerType.Size = new System.Drawing.Size(272, 16);
			this.labelLoggerType.TabIndex = 52;
			this.labelLoggerType.Text = "Logger type:";
			// 
			// buttonAdd
			// 
			this.buttonAdd.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonAdd.Location = new System.Drawing.Point(104, 152);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(80, 24);
			this.buttonAdd.TabIndex = 56;
			this.buttonAdd.Text = "Add";
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// comboBoxEquations
			// 
			this.comboBoxEquations.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxEquations.Location = new System.Drawing.Point(8, 120);
			this.comboBoxEquations.Name = "comboBoxEquations";
			this.comboBoxEquations.Size = new System.Drawing.Size(272, 21);
			this.comboBoxEquations.TabIndex = 57;
			this.comboBoxEquations.SelectedIndexChanged += new System.EventHandler(this.comboBoxEquations_SelectedIndexChanged);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(200, 152);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(80, 24);
			this.buttonCancel.TabIndex = 58;
			this.buttonCancel.Text = "Cancel";
			// 
			// LoadEquationSource
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(290, 183);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.comboBoxEquations);
			this.Controls.Add(this.buttonAdd);
			this.Controls.Add(this.labelEquation);
			this.Controls.Add(this.comboChannel);
			this.Controls.Add(this.labelChannelType);
			this.Controls.Add(this.comboLogger);
			this.Controls.Add(this.labelLoggerType);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.helpProvider.SetHelpKeyword(this, "/editselectequation.htm");
			this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LoadEquationSource";
			this.helpProvider.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Load Equation";
			this.Load += new System.EventHandler(this.LoadEquationSource_Load);
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Captions are set after the lists are filled, so the localized text replaces the designer
		/// defaults.
		/// </summary>
		private void LoadEquationSource_Load(object sender, System.EventArgs e)
		{
			LoadEquations();
			LoadResources();
		}

		private void comboLogger_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			comboChannel.Items.Clear();
			comboBoxEquations.Items.Clear();
			// The +1 matches LoadEquations skipping element 0: choosing the first item (index 0)
			// reads m_lglist[1].
			StruLoggerSubGroupInfo Info = (StruLoggerSubGroupInfo)m_lglist[comboLogger.SelectedIndex + 1];
			// The resolution ID, not the subgroup ID, is what the equation lookups below receive
			// as the logger argument.
			m_LgIndex = (ushort)Info.SubGroup_Resolution_ID;
			Preferences.PrefsSingleton.GetChannelList( Info.SubGroup_ID, ref m_chlist );	
			
			foreach( DictionaryEntry de in m_chlist )
			{
				comboChannel.Items.Add( string.Format("{0}  [{1}]",de.Value, de.Key) );

			}
			// Clearing both the selection and the equations forces a fresh channel and equation
			// choice before Add is enabled again.
			comboChannel.SelectedIndex = -1;
			buttonAdd.Enabled = false;
		}

		private void comboChannel_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The selected position is turned into a channel key by copying the keys in
			// enumeration order; this works because the items were added in that same order.
			int[] keys = new int[m_chlist.Count];

			m_chlist.Keys.CopyTo(keys,0);

			m_ChIndex = (ushort)keys[comboChannel.SelectedIndex];
			m_equlist.Clear();

			ArrayList Result = new ArrayList();
			Preferences.PrefsSingleton.GetApplicableEquations( (int)m_LgIndex, (int)m_ChIndex, ref Result );

			for (int i = 0; i < Result.Count; i++)
			{
				StruShortEquationInfo EquationInfo = (StruShortEquationInfo)Result[i];

				EquationEntry en;

				en.logger = m_LgIndex;
				en.channel = m_ChIndex;
				en.equnumber = EquationInfo.EqnNumber;
				en.description = EquationInfo.EqnDescription;
				en.equGUID = EquationInfo.EqnGUID;
				// Skipping the reserved GUID here keeps m_equlist aligned with the combo rather
				// than with Result.
				if (en.equGUID != m_ReservedGUID)
					m_equlist.Add(en);
			}
			
			comboBoxEquations.Items.Clear();
			for (int i = 0; i < m_equlist.Count; i++)
			{
				EquationEntry en = (EquationEntry) m_equlist[i];
				comboBoxEquations.Items.Add(string.Format("{0}", en.description));
			}
			
			comboBoxEquations.SelectedIndex = -1;
			buttonAdd.Enabled = false;
		}

		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			EquationEntry en = (EquationEntry) m_equlist[comboBoxEquations.SelectedIndex];
			// After the lookup fills m_EquInfo, the three fields below are set from the chosen
			// entry so the returned struct carries that selection.
			Preferences.PrefsSingleton.GetEquationInfoWithoutAxis((int)m_LgIndex, en.channel, en.equnumber, ref m_EquInfo);
			m_EquInfo.EqnLoggerType	= en.logger;
			m_EquInfo.EqnChannelType = en.channel;
			m_EquInfo.EqnNumber = en.equnumber;
	
		}

		private void comboBoxEquations_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			EquationEntry en = (EquationEntry) m_equlist[comboBoxEquations.SelectedIndex];
			// Keeps the current channel and equation in step with the selection.
			m_ChIndex = (ushort) en.channel; 
			m_EquIndex = (ushort) en.equnumber;
			buttonAdd.Enabled = true;
		}

		public string GetLoggerDesc()
		{
			// Returns the text of the logger combo as it is displayed.
			return comboLogger.Text;
		}

		public StruEquationInfo GetEquationInfo()
		{
			return m_EquInfo;
		}

		private void ConfigureHelp()
		{
			try
			{
				// If the help path or resource cannot be resolved, the exception is swallowed and
				// the form opens without a help file.
				helpProvider.HelpNamespace = Preferences.PathToHelpFiles() + EquationUtility.RM.GetString("HelpFile", Thread.CurrentThread.CurrentCulture);
			}
			catch (Exception)
			{
			}
		}

		private void LoadEquations()
		{
			try
			{
				buttonAdd.Enabled = false;
				comboLogger.Items.Clear();
				comboChannel.Items.Clear();

				// reload loggers & channels
				if (!Preferences.PrefsSingleton.GetLoggerSubGroupList(ref m_lglist, false))
					return;

				// Starting at 1 leaves out element 0, which is the offset undone by the +1 in
				// comboLogger_SelectedIndexChanged.
				for(int i = 1; i < m_lglist.Count; i++)
				{
					StruLoggerSubGroupInfo Info = (StruLoggerSubGroupInfo)m_lglist[i];

					comboLogger.Items.Add(Info.SubGroup_Description);
				}

				comboLogger.SelectedIndex = -1;
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		private void LoadResources()
		{
			labelLoggerType.Text = EquationUtility.RM.GetString("LoggerType", EquationUtility.CI);
			labelChannelType.Text = EquationUtility.RM.GetString("ChannelType", EquationUtility.CI);
			labelEquation.Text = EquationUtility.RM.GetString("Equation", EquationUtility.CI);
			buttonAdd.Text = EquationUtility.RM.GetString("Add", EquationUtility.CI);
			buttonCancel.Text = EquationUtility.RM.GetString("Cancel", EquationUtility.CI);

			Text = EquationUtility.RM.GetString("EditEqu_AddOther", EquationUtility.CI);
		}
	}
}
