/*
 * A WinForms control that shows setup and live values for an eight-channel logger in a C1FlexGrid,
 * with OK, Apply, Cancel and Help buttons docked below it. All data comes from the SRLogger passed
 * to the constructor. SetDefaults fills per-channel string arrays and equation lists from that
 * logger. UpdateRealtime copies each active channel's engineering string into grid column 2, first
 * moving itself to the UI thread. Dispose tells the logger that the control has closed.
 */
using System;
using System.Drawing;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;
using static ACR.PRIVONO.TRPublic.Preferences;
using ACR.PRIVONO.TRDrivers;

namespace ACR.SRLogger
{
	public partial class SRSetupGUI : System.Windows.Forms.UserControl
	{
		#region "Controls"

		private C1.Win.C1FlexGrid.CellStyle Custom_Style1;
		private C1.Win.C1FlexGrid.CellStyle Custom_Style2;
		private C1.Win.C1FlexGrid.CellStyle Custom_Style3;
		private C1.Win.C1FlexGrid.CellStyle Custom_Style5;
		private C1.Win.C1FlexGrid.CellStyle Custom_Style6;
		private C1.Win.C1FlexGrid.CellStyle Custom_Style7;

		private C1.Win.C1FlexGrid.C1FlexGrid	 		SmartReaderGrid;

		private System.Windows.Forms.GroupBox			groupButtons;
		private System.Windows.Forms.Button 			buttonCancel;
		private System.Windows.Forms.Button				buttonApply;
		private System.Windows.Forms.Button				buttonOK;
		private System.Windows.Forms.Button				buttonHelp;

		public	System.Timers.Timer						m_RealTimeValueTimer1;

		#endregion


		SRLogger		m_objSmartReader;
		short			ClickItem;
		private string 	strSerialNo;
		/// <summary>
		/// Each array holds one slot per channel, indexed 0 to 7. SetDefaults fills a slot only
		/// when that channel's flag is "1", so the other slots stay null.
		/// </summary>
		private	string[]	strDescription	= new string[8];
		private	string[]	strEquation		= new string[8];
		private	string[]	strRealVal		= new string[8];
		private	string[]	strLowCal		= new string[8];
		private	string[]	strMidCal		= new string[8];
		private	string[]	strHighCal		= new string[8];
		private	string[]	strSpan 		= new string[8];

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SRSetupGUI(SRLogger robjSmartReader)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Every method reads this reference, so a null logger makes Dispose, SetDefaults and
			// UpdateRealtime throw.
			m_objSmartReader 	= robjSmartReader;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);

			// This runs after base.Dispose on every call, whether or not disposing is true, so the
			// logger is told on both dispose paths.
			m_objSmartReader.SetupGUIClosed();
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SmartReaderGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.groupButtons = new System.Windows.Forms.GroupBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonApply = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonHelp = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.SmartReaderGrid)).BeginInit();
			this.groupButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// SmartReaderGrid
			// 
			this.SmartReaderGrid.BackColor = System.Drawing.Color.LightGray;
			this.SmartReaderGrid.ColumnInfo = "8,0,0,0,0,85,Columns:0{AllowSorting:False;AllowDragging:False;AllowResizing:Fals" +
				"e;TextAlign:LeftCenter;}\t1{AllowSorting:False;AllowDragging:False;AllowResizing" +
				":False;TextAlign:LeftCenter;}\t2{AllowSorting:False;AllowDragging:False;Allow" +
				"Resizing:False;TextAlign:LeftCenter;}\t3{AllowSorting:False;AllowDragging:False" +
				";AllowResizing:False;TextAlign:LeftCenter;}\t4{AllowSorting:False;AllowDragging:" +
				"False;AllowResizing:False;TextAlign:LeftCenter;}\t";
			this.SmartReaderGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SmartReaderGrid.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
			this.SmartReaderGrid.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
			this.SmartReaderGrid.Location = new System.Drawing.Point(0, 0);
			this.SmartReaderGrid.Name = "SmartReaderGrid";
			this.SmartReaderGrid.Rows.Count = 38;
			this.SmartReaderGrid.ScrollTips = true;
			this.SmartReaderGrid.ShowSort = false;
			this.SmartReaderGrid.Size = new System.Drawing.Size(685, 276);
			this.SmartReaderGrid.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Normal{Font:Microsoft Sans Serif, 8pt;BackColor:LightGray;}\tFixed{BackColor:" +
				"DarkGray;ForeColor:ControlText;Border:Flat,1,DarkGray,Both;}\tHighlight{BackCol" +
				"or:DarkGray;ForeColor:HighlightText;}\tSearch{BackColor:Highlight;ForeColor:High" +
				"lightText;}\tFrozen{BackColor:Beige;}\tEmptyArea{BackColor:AppWorkspace;Border:Fl" +
				"at,1,ControlDarkDark,Both;}\tGrandTotal{BackColor:Black;ForeColor:White;}\tSubto" +
				"tal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{BackColor:ControlDar" +
				"kDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor:White;}\tS" +
				"ubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4{BackColor:Control" +
				"DarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDark;ForeColor:White;}\t");
			this.SmartReaderGrid.TabIndex = 0;
			this.SmartReaderGrid.TabStop = false;
			this.SmartReaderGrid.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.SmartReaderGrid_AfterEdit);
			this.SmartReaderGrid.Resize += new System.EventHandler(this.SmartReaderGrid_Resize);
			this.SmartReaderGrid.KeyPressEdit += new C1.Win.C1FlexGrid.KeyPressEditEventHandler(this.SmartReaderGrid_KeyPressEdit);
			this.SmartReaderGrid.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.SmartReaderGrid_BeforeEdit);
			this.SmartReaderGrid.EnterCell += new System.EventHandler(this.SmartReaderGrid_EnterCell);
			this.SmartReaderGrid.AfterSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.SmartReaderGrid_AfterSelChange);
			this.SmartReaderGrid.KeyDownEdit += new C1.Win.C1FlexGrid.KeyEditEventHandler(this.SmartReaderGrid_KeyDownEdit);
			this.SmartReaderGrid.AfterCollapse += new C1.Win.C1FlexGrid.RowColEventHandler(this.SmartReaderGrid_AfterCollapse);
			this.SmartReaderGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SmartReaderGrid_KeyDown);
			// 
			// groupButtons
			// 
			this.groupButtons.Controls.Add(this.buttonCancel);
			this.groupButtons.Controls.Add(this.buttonApply);
			this.groupButtons.Controls.Add(this.buttonOK);
			this.groupButtons.Controls.Add(this.buttonHelp);
			this.groupButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.groupButtons.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupButtons.Location = new System.Drawing.Point(0, 276);
			this.groupButtons.Name = "groupButtons";
			this.groupButtons.Size = new System.Drawing.Size(685, 48);
			this.groupButtons.TabIndex = 2;
			this.groupButtons.TabStop = false;
			this.groupButtons.Resize += new System.EventHandler(this.groupButtons_Resize);
			// 
			// buttonCancel
			// 
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(600, 16);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonApply
			// 
			this.buttonApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonApply.Location = new System.Drawing.Point(512, 16);
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.TabIndex = 1;
			this.buttonApply.Text = "Apply";
			this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(424, 16);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonHelp
			// 
			this.buttonHelp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonHelp.Location = new System.Drawing.Point(16, 16);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.TabIndex = 3;
			this.buttonHelp.Text = "Help";
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// SRSetupGUI
			// 
			this.Controls.Add(this.SmartReaderGrid);
			this.Controls.Add(this.groupButtons);
			this.Name = "SRSetupGUI";
			this.Size = new System.Drawing.Size(685, 324);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SRSetupGUI_MouseDown);
			((System.ComponentModel.ISupportInitialize)(this.SmartReaderGrid)).EndInit();
			this.groupButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region General
		internal void SetDefaults()
		{
			try
			{
				double dblReduceVal;
				string strChannels;

				// The flag string is read one character per channel at index n. If it has fewer
				// than 8 characters, Substring throws, and the catch below ends the loop early.
				strChannels 	= this.m_objSmartReader.ExtractFlagBits(this.m_objSmartReader.m_intChannels);
				strSerialNo		= this.m_objSmartReader.SerialNumber.ToString();

				ListDictionary	srList	= new ListDictionary();

				int n;

				for(n = 0; n < 8; n++)
				{
					// The description is cleared first because the inner loop only appends. For
					// equations A and B it ends as "A|B|", with a trailing separator.
					m_objSmartReader.Channels[n].EquationDescription = string.Empty;

					int	nChannelType	= Convert.ToInt32(m_objSmartReader.Channels[n].ChannelType);

					// srList is reused for every channel and passed by ref. ResetEquationList then
					// rebuilds srEquationList, which the loop below reads.
					m_objSmartReader.RetrieveAvailableEquationsFromDB(nChannelType, m_objSmartReader.Channels[n].Equation, ref srList);
					m_objSmartReader.ResetEquationList(srList);

					int	m;
					for(m = 0; m < m_objSmartReader.srEquationList.Count; m++)
					{
						m_objSmartReader.Channels[n].EquationDescription += m_objSmartReader.srEquationList[m].ToString() + "|";
					}
					
					if(strChannels.Substring(n,1) == "1")
					{
						strDescription[n] = m_objSmartReader.Channels[n].Description;
						strEquation[n] = this.m_objSmartReader.SetEquation(n);

						// Calibration values are rounded to four places and shown with four
						// decimals; for example, 1.23456 becomes "1.2346". The span below is
						// neither rounded nor formatted.
						dblReduceVal = m_objSmartReader.Channels[n].CalibrationLow;
						dblReduceVal = Math.Round(dblReduceVal, 4);
						strLowCal[n] = dblReduceVal.ToString("F4");

						dblReduceVal = m_objSmartReader.Channels[n].CalibrationMid;
						dblReduceVal = Math.Round(dblReduceVal, 4);
						strMidCal[n] = dblReduceVal.ToString("F4");

						dblReduceVal = m_objSmartReader.Channels[n].CalibrationHigh;
						dblReduceVal = Math.Round(dblReduceVal, 4);
						strHighCal[n] = dblReduceVal.ToString("F4");

						dblReduceVal = m_objSmartReader.Channels[n].FactSpan;
						strSpan[n] = dblReduceVal.ToString();
					}
				}
				// The three settings are multiplied; for example, 2 × 3 × 10 gives 60 for
				// ConvertSecsToTime.
				double dblLogInterval = this.m_objSmartReader.Period * this.m_objSmartReader.Increment * this.m_objSmartReader.Interval;
				m_objSmartReader.ConvertSecsToTime(dblLogInterval);
			}
			catch (Exception ep)
			{
				// Any exception reports its message with the logger name. Channels after the
				// failing one keep their earlier values.
				PrefsSingleton.PromptMsg(m_objSmartReader.LoggerName + " SetDefaults", ep.Message, 9);
			}
		}

		public void UpdateRealtime()
		{
			
			if(this.InvokeRequired == true)
			{
				// BeginInvoke queues the call and returns at once. The queued call runs on the UI
				// thread, where InvokeRequired is false.
				this.BeginInvoke(new UpdateRealtimeDelegate(UpdateRealtime), new object[]{});

				return;
			}
			// To update do the following: simply check to see if the channel is active.
			//	If it is then grab the value from the array and write it into the string passed
			//	at the top, if it isn't then just skip over that area.
			int i, n;

			string strLockedChannels	= this.m_objSmartReader.ExtractFlagBits(this.m_objSmartReader.m_intChannels);

			// Initialize the locked channel variables.  This is used for both 
			//	error checking and to get the locked channel values from the flags.
			m_objSmartReader.StringCount(strLockedChannels);

				for(i = 0; i < (int)strLockedChannels.Length; i++)
				{
					// Only update the channels that are actually selected.
					if(this.m_objSmartReader.Channels[i].IsActive)
					{
						// Equation is always the first current location.
						n = 7;
						// Reset the count with each loop.
						int	k	= 0;
						// Real time value is written into the 3rd column.
						while(n <= 35)
						{
							// Rows step by 4 from 7, so channel k lands in row 7 + 4k; for
							// example, channel 2 goes to row 15. Cells of inactive channels are
							// left unchanged.
							if(this.m_objSmartReader.Channels[k].IsActive == true)
							{
								SmartReaderGrid[n, 2] = this.m_objSmartReader.Channels[k].EngString;
							}
												
							// Go to the next active channel and loop through again.
							k++;

							// Go to the next channels data display if it exists.
							n += 4;
						}
					}
				}
				
			// Cause the components to redraw.
			this.SmartReaderGrid.Refresh();
		}

		#endregion
	}
}
