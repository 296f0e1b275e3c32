/*
 * Shows graph, channel-line and axis settings from a CFileFrame document in a GraphSettingsUC
 * control, lets the user edit them, and writes them back to the document. PopulateGraphControl
 * runs on Load and after each refresh. It builds one line-grid row per logger channel, with a
 * pipe-delimited list of equations, and records each offered equation in EquationHolderArrayList.
 * ApplyChanges uses those records to turn the chosen description back into an equation number. The
 * control's two dirty events set UpdateGraphUI and UpdateGraphData; ApplyChanges acts only while
 * GUC.Dirty is set, marks changed channels and axes dirty, and raises DataChanges_Required and
 * UIChanges_Required. Template open and save go through Preferences.PrefsSingleton and work on the
 * control's contents.
 */
using System;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using System.Reflection;
using System.Resources;

using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;

using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TRPublic.GraphSettingsControl;

using ACR.PRIVONO.TRFileFrames;

namespace ACR.PRIVONO.Graph
{
	/// <summary>
	/// Edits are written straight into the document held in myDoc, and the owner hears about them
	/// only through the two events below, raised at the end of ApplyChanges.
	/// </summary>
	public class GraphPreferences : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.Button button5;
		private System.Windows.Forms.HelpProvider helpProvider;

		private System.Windows.Forms.Panel panelBottom;
		
		/// <summary>
		/// Raised by ApplyChanges after display settings change, and also after every data change,
		/// always with null event arguments.
		/// </summary>
		public event System.EventHandler UIChanges_Required;
		protected virtual void OnUIChanges_Required (System.EventArgs e) 
		{
			if (UIChanges_Required != null)
			{
				UIChanges_Required(this, e);
			}
		}

		/// <summary>
		/// Raised by ApplyChanges only when UpdateGraphData is set, and always before
		/// UIChanges_Required.
		/// </summary>
		public event System.EventHandler DataChanges_Required;
		protected virtual void OnDataChanges_Required (System.EventArgs e) 
		{
			if (DataChanges_Required != null)
			{
				DataChanges_Required(this, e);
			}
		}

		/// <summary>
		/// One entry per equation offered in a channel's combo list. ApplyChanges finds the entry
		/// by logger serial number, channel number and exact description text to recover the
		/// equation number. Because this is a struct, each ArrayList.Add boxes a copy, so one
		/// variable can be refilled and added on every iteration.
		/// </summary>
		private struct EquationHolderStruct
		{
			public long LoggerNumber;
			public int LoggerType;
			public int ChannelNumber;
			public int EquationNumber;
			public string EquationDescription;
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		//current culture
		CultureInfo MyCI = Thread.CurrentThread.CurrentCulture;
		/// <summary>
		/// Supplies the title, the bottom button texts (looked up by each button's Name), the
		/// "Closing" prompt, the "HelpFile" name and the "NoEqn" label.
		/// </summary>
		ResourceManager MyResource = new ResourceManager("ACR.PRIVONO.Graph.LocString", Assembly.GetExecutingAssembly());

		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.GroupBox groupBox1;
		private ACR.PRIVONO.TRPublic.GraphSettingsControl.GraphSettingsUC GUC;
		private System.Windows.Forms.Panel panelTop;
		
		/// <summary>
		/// Set by GUC_DirtyFlagUpdateUI. Causes UIChanges_Required to be raised on the next apply.
		/// </summary>
		private bool UpdateGraphUI = false;
		/// <summary>
		/// Set by GUC_DirtyFlagUpdateDATA. Only when it is set does ApplyChanges write calibration
		/// and equation changes and raise DataChanges_Required.
		/// </summary>
		private bool UpdateGraphData = false;

		private TRFileFrames.CFileFrame myDoc;
		/// <summary>
		/// Rebuilt by every PopulateGraphControl call and emptied when the form closes. It must
		/// stay filled between populate and apply, because ApplyChanges searches it.
		/// </summary>
		private ArrayList EquationHolderArrayList = new ArrayList();
		
		/// <summary>
		/// InitializeComponent must run before UpdateUI, which walks panelBottom.Controls. myDoc
		/// may be set last because it is first read in the Load handler, when the form is shown.
		/// </summary>
		public GraphPreferences(ref TRFileFrames.CFileFrame refDoc, GraphSettingsTabKey tabKey)
		{
			InitializeComponent();
			UpdateUI();
			ConfigureHelp();

			GUC.SetMode(true);			//PowerMode = TRUE

			GUC.SetTabPage(tabKey);		//Initialize to requested tab page

			myDoc = refDoc;
		}
		
		/// <summary>
		/// Same as the other constructor, except the control stays on its default tab page.
		/// </summary>
		public GraphPreferences(ref TRFileFrames.CFileFrame refDoc)
		{
			InitializeComponent();
			UpdateUI();
			ConfigureHelp();

			GUC.SetMode(true);			//PowerMode = TRUE

			myDoc = refDoc;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// button1 carries DialogResult.OK and button3 carries Cancel, and button3 is also the
		/// CancelButton, so Esc acts like Close. When the form is shown modally, either button ends
		/// the dialog after its click handler runs.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(GraphPreferences));
			this.panelBottom = new System.Windows.Forms.Panel();
			this.button5 = new System.Windows.Forms.Button();
			this.button4 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.panelTop = new System.Windows.Forms.Panel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.GUC = new ACR.PRIVONO.TRPublic.GraphSettingsControl.GraphSettingsUC();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.panelBottom.SuspendLayout();
			this.panelTop.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelBottom
			// 
			this.panelBottom.Controls.Add(this.button5);
			this.panelBottom.Controls.Add(this.button4);
			this.panelBottom.Controls.Add(this.button3);
			this.panelBottom.Controls.Add(this.button2);
			this.panelBottom.Controls.Add(this.button1);
			this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelBottom.Location = new System.Drawing.Point(0, 354);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.Size = new System.Drawing.Size(594, 48);
			this.panelBottom.TabIndex = 3;
			// 
			// button5
			// 
			this.button5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button5.Location = new System.Drawing.Point(224, 12);
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size(112, 23);
			this.button5.TabIndex = 5;
			this.button5.Text = "button5";
			this.button5.Click += new System.EventHandler(this.button5_Click);
			// 
			// button4
			// 
			this.button4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button4.Location = new System.Drawing.Point(341, 12);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(112, 23);
			this.button4.TabIndex = 3;
			this.button4.Text = "button4";
			this.button4.Click += new System.EventHandler(this.button4_Click);
			// 
			// button3
			// 
			this.button3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button3.Location = new System.Drawing.Point(496, 12);
			this.button3.Name = "button3";
			this.button3.TabIndex = 4;
			this.button3.Text = "button3";
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// button2
			// 
			this.button2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button2.Location = new System.Drawing.Point(144, 12);
			this.button2.Name = "button2";
			this.button2.TabIndex = 2;
			this.button2.Text = "button2";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// button1
			// 
			this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button1.Location = new System.Drawing.Point(64, 12);
			this.button1.Name = "button1";
			this.button1.TabIndex = 1;
			this.button1.Text = "button1";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// panelTop
			// 
			this.panelTop.Controls.Add(this.pictureBox1);
			this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTop.Location = new System.Drawing.Point(0, 0);
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new System.Drawing.Size(594, 48);
			this.panelTop.TabIndex = 4;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(594, 48);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.GUC);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 48);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(594, 306);
			this.groupBox1.TabIndex = 5;
			this.groupBox1.TabStop = false;
			// 
			// GUC
			// 
			this.GUC.BackColor = System.Drawing.SystemColors.Control;
			this.GUC.Dirty = true;
			this.GUC.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GUC.Location = new System.Drawing.Point(3, 16);
			this.GUC.Name = "GUC";
			this.GUC.Size = new System.Drawing.Size(588, 287);
			this.GUC.TabIndex = 0;
			// 
			// GraphPreferences
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.button3;
			this.ClientSize = new System.Drawing.Size(594, 402);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.panelBottom);
			this.Controls.Add(this.panelTop);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.helpProvider.SetHelpKeyword(this, "/graphsettings.htm");
			this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GraphPreferences";
			this.helpProvider.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.GraphPreferences_Closing);
			this.Load += new System.EventHandler(this.GraphPreferences_Load);
			this.panelBottom.ResumeLayout(false);
			this.panelTop.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		//Update labels on screen
		private void UpdateUI()
		{
			//Form Title
			this.Text = MyResource.GetString("Title", MyCI);

			//Update bottom panel buttons
			foreach (Button b in panelBottom.Controls)
			{
				//set the text to what's in resource files
				b.Text = MyResource.GetString(b.Name, MyCI);
			}
		}

		/// <summary>
		/// If the help path or the resource lookup throws, the exception is swallowed and
		/// HelpNamespace stays unset. The dialog still opens, just with no help file attached.
		/// </summary>
		private void ConfigureHelp()
		{
			#region Configure Help file

			try
			{
				helpProvider.HelpNamespace = (ACR.PRIVONO.TRPublic.Preferences.PathToHelpFiles() +
					MyResource.GetString("HelpFile", MyCI).ToString());
			}
			catch (Exception)
			{
				return;
			}
			#endregion
		}

		#region Events

		/// <summary>
		/// The control is filled only here, at show time, because the constructors only store the
		/// document.
		/// </summary>
		private void GraphPreferences_Load(object sender, System.EventArgs e)
		{
			PopulateGraphControl();
			// Both buttons stay off until the control raises one of its dirty events.
			button2.Enabled = button4.Enabled = false;			//Apply=FALSE, SaveAs=FALSE
		}

		/// <summary>
		/// While GUC.Dirty is set, the user is asked Yes/No/Cancel. Cancel keeps the form open, Yes
		/// applies first, and No drops the edits. After ApplyChanges (including through button1),
		/// Dirty is already clear, so no prompt appears.
		/// </summary>
		private void GraphPreferences_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			//Determine if changes have been made in the UC
			if (GUC.Dirty)
			{
				DialogResult dr;
				//Apply changes?
				dr = MessageBox.Show(this, MyResource.GetString("Closing", MyCI), Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
				if (dr == System.Windows.Forms.DialogResult.Cancel)
				{
					e.Cancel = true;								//Cancel = TRUE
					return;
				}
				else if (dr == System.Windows.Forms.DialogResult.Yes)
				{
					ApplyChanges();									//Apply changes first
				}
			}

			// Runs for both Yes and No. After this, the equation records are gone, so ApplyChanges
			// would find no equation match until the control is populated again.
			EquationHolderArrayList.Clear();						//Dump all equations
		}


		//Enable Apply & SaveAs
		private void GUC_DirtyFlagUpdateUI(object sender, System.EventArgs e)
		{
			// Both handlers enable the same two buttons and differ only in which update flag they
			// set.
			this.button2.Enabled = this.button4.Enabled = true;		//Apply=TRUE, SaveAs=TRUE
			UpdateGraphUI = true;
		}
		//Set UpdateGraphData to true
		private void GUC_DirtyFlagUpdateDATA(object sender, System.EventArgs e)
		{
			this.button2.Enabled = this.button4.Enabled = true;		//Apply=TRUE, SaveAs=TRUE
			UpdateGraphData = true;
		}
		#endregion

		//Loads Graph Control with configuration from TRFile
		private void PopulateGraphControl()
		{
			try
			{
				// Detaching first keeps the setters below from enabling Apply/SaveAs and setting
				// the flags. It also stops a repeated populate from attaching the handlers twice,
				// since they are attached again at the end.
				GUC.DirtyFlagUpdateUI -= new System.EventHandler(this.GUC_DirtyFlagUpdateUI);
				GUC.DirtyFlagUpdateDATA -= new System.EventHandler(this.GUC_DirtyFlagUpdateDATA);

				GUC.ClearTables();			//Nuke everything

				//Populate Graph Settings tab
				GUC.SetShowLogo(myDoc.Graph.ShowLogo);
				GUC.SetLogoFilename(myDoc.Graph.LogoFilename);
				GUC.SetXDivAuto(myDoc.Graph.XDivAuto);
				GUC.SetMainTitle(myDoc.Graph.MainTitle);
				GUC.SetSubTitle(myDoc.Graph.SubTitleTop);
				GUC.SetMarkDataPoints(myDoc.Graph.MarkDataPoints);
				GUC.SetHideComments(myDoc.Graph.HideComments);
				GUC.SetHideYAxis(myDoc.Graph.HideYAxis);
				// Any nonzero stored value means shadows on. ApplyChanges writes back only 3 or 0.
				GUC.SetDataShadows((myDoc.Graph.DataShadows == 0 ? false : true));
				GUC.SetGridLineStyle((GridLineStyle)myDoc.Graph.GridLineStyle);
				GUC.SetGridLineType((GridLineType)myDoc.Graph.GridLineControl);
				GUC.SetGridInFront(myDoc.Graph.GridInFront);
				GUC.SetXDivisions(myDoc.Graph.GridLinesX);
				GUC.SetYDivisions(myDoc.Graph.GridLinesY);
				GUC.SetViewingStyle((ViewingStyle)myDoc.Graph.ViewingStyle);
				GUC.SetGraphBorderStyle((GraphBorderStyle)myDoc.Graph.BorderStyle);
				GUC.SetZoomStyle((ZoomStyle)myDoc.Graph.ZoomStyle);
				// A hidden legend is stored as ShowLegend false, so it maps to the HideLegend
				// style. Otherwise the stored location is cast directly to a LegendStyle.
				if (myDoc.Graph.ShowLegend)
					GUC.SetLegendStyle((LegendStyle)myDoc.Graph.LegendLocation);
				else
					GUC.SetLegendStyle(LegendStyle.HideLegend);

				//Fonts
				GUC.SetFontMainTitle(myDoc.Graph.FontMainTitle);
				GUC.SetFontSubTitle(myDoc.Graph.FontSubTitles);
				GUC.SetFontLegendPointAxis(myDoc.Graph.FontLegendAxes);

				//Colors
				GUC.SetColorGraphBackground(myDoc.Graph.ColorGraphBackground);
				GUC.SetColorDesktopBackground(myDoc.Graph.ColorDeskBackground);
				GUC.SetColorGraphAxisGrid(myDoc.Graph.ColorGraphForeground);
				GUC.SetColorGraphText(myDoc.Graph.ColorDeskForeground);
				GUC.SetColorGraphShadow(myDoc.Graph.ColorGraphShadow);

				//Data Table Colors
				GUC.SetColorDTBackground(myDoc.Graph.ColorTableBackground);
				GUC.SetColorDTForeground(myDoc.Graph.ColorTableForeground);

				// The equation records are rebuilt in the same pass that builds the line grid.
				EquationHolderArrayList.Clear();						//Dump all previous equations from the old config
				EquationHolderStruct EqnHolder = new EquationHolderStruct();
				ArrayList LineGrid = new ArrayList();

				int		ii, jj;
				//Populate the channels -- LINE GRID
				for (ii = 0; ii < myDoc.NumberOfLoggers; ii++)
				{
					// Each channel becomes one LoggerLineGridBuffer row and adds its own set of
					// equation records.
					for (jj=0; jj < myDoc.Logger[ii].NumberOfChannels; jj++)		//each channel
					{
						//LINE DATA
						GraphSettingsUC.LoggerLineGridBuffer TempLineGrid = new GraphSettingsUC.LoggerLineGridBuffer();
						//EQUATION DATA
						string EquationDescriptionList = "";						//This combo box contains the list of applicable equations for this device and this channel
						string EquationNumberList = "";								//This only contains the equation numbers in the combobox

						#region Get a list of applicable equations
						ArrayList EquationListing = new ArrayList();
						// Analog channels list every equation for the logger type, filtered for
						// GUIDs. Other channel types get their two lists from
						// GetApplicableEquations.
						if (myDoc.Logger[ii].Channel[jj].ChannelType == 0)			// 0 = analog
						{
							//Populate the CURRENT list of equations
							//For Analog, we need a much larger equation list... all equations needs to be choosable b/c
							//digital channels can muck with analog channels using equations.
							EquationListing = Preferences.PrefsSingleton.GetLoggerEquationList(myDoc.Logger[ii].LoggerType, 0, true);		//Get all analog equations; show ALL (TRUE)

							EquationDescriptionList = "";
							EquationNumberList = "";

							string tempEqnGUID = "";
							StruShortEquationInfo myEqnInfo;
							// An entry is skipped only when its GUID equals the one just before
							// it. For GUIDs A,A,B, entries 0 and 2 are kept. Each kept description
							// reads "desc  [num]", with two spaces.
							for (int kk = 0; kk < EquationListing.Count; kk++)
							{
								myEqnInfo = (StruShortEquationInfo)EquationListing[kk];

								if (kk == 0)
									tempEqnGUID = myEqnInfo.EqnGUID;
								else
								{
									if (tempEqnGUID == myEqnInfo.EqnGUID)
										continue;
									else
										tempEqnGUID = myEqnInfo.EqnGUID;
								}

								// The separator is left off only at the last index. If that last
								// entry was skipped as a repeat, the previous entry's trailing
								// pipe remains: for A,B,B the list becomes "n1|n2|", and the
								// TrimEnd below turns it into "n1|n2".
								if (kk < EquationListing.Count - 1)
								{
									EquationNumberList += string.Format("{0}|", myEqnInfo.EqnNumber);
									EquationDescriptionList += string.Format("{0}  [{1}]|", myEqnInfo.EqnDescription, myEqnInfo.EqnNumber);
								}
								else
								{
									EquationNumberList += string.Format("{0}", myEqnInfo.EqnNumber);
									EquationDescriptionList += string.Format("{0}  [{1}]", myEqnInfo.EqnDescription, myEqnInfo.EqnNumber);
								}
							}
							EquationNumberList = EquationNumberList.TrimEnd('|');
							EquationDescriptionList = EquationDescriptionList.TrimEnd('|');
						}
						else
						{
							//DIGITAL Version
							Preferences.PrefsSingleton.GetApplicableEquations(myDoc.Logger[ii].LoggerType,
								myDoc.Logger[ii].Channel[jj].ChannelType, ref EquationNumberList, ref EquationDescriptionList);
						}
						#endregion

						#region Get the equation number in the file for this guy; tag it if it's missing; add it to the list if it's missing
						//vars for selected Equation
						CEquationInfo SelectedEquation = new CEquationInfo();
						string		  SelectedEquationDescription;

						#region class
						// A found equation gets the same "desc  [num]" form as the list entries,
						// so the description match further down can succeed. A missing one gets
						// the NoEqn label with a single space.
						if (myDoc.Logger[ii].GetEquation(myDoc.Logger[ii].Channel[jj].EquationGUID, ref SelectedEquation))
						{
							SelectedEquationDescription = SelectedEquation.EquationDescription +
								"  [" + myDoc.Logger[ii].Channel[jj].Equation + "]";
						}
						else
						{
							SelectedEquationDescription = MyResource.GetString("NoEqn", MyCI) +
								" [" + myDoc.Logger[ii].Channel[jj].Equation + "]";

							//Add this missing equation number to the list so it can be selected!
							if (EquationNumberList.Length > 0)
							{
								string tempStr
									= string.Format("|{0}|", myDoc.Logger[ii].Channel[jj].Equation);
								string tempStrList = string.Format("|{0}|", EquationNumberList);

								if (tempStrList.IndexOf(tempStr) < 0)
								{
									EquationNumberList += "|";
									EquationDescriptionList += "|";
									EquationNumberList += myDoc.Logger[ii].Channel[jj].Equation;
									EquationDescriptionList += SelectedEquationDescription;
								}
							}
							else
							{
								// With an empty list, the channel's own equation becomes the only
								// entry, with no leading separator.
								EquationNumberList += myDoc.Logger[ii].Channel[jj].Equation;
								EquationDescriptionList += SelectedEquationDescription;
							}
						}
						#endregion

						#endregion

						#region Populate the combobox with the stringified lengthy equation list
						// The number and description lists are split by the same index, so their
						// entries must line up one for one. A non-numeric number makes Int32.Parse
						// throw, and the exception leaves PopulateGraphControl.
						bool isSelectedEquationInEquationList = false;
						if (EquationNumberList.Length > 0)
						{
							for (int kk = 0; kk < EquationNumberList.Split('|').Length; kk++)
							{
								EqnHolder.ChannelNumber = myDoc.Logger[ii].Channel[jj].ChannelNumber;
								EqnHolder.LoggerNumber = myDoc.Logger[ii].SerialNumber;
								EqnHolder.LoggerType = myDoc.Logger[ii].LoggerType;
								EqnHolder.EquationNumber = Int32.Parse(EquationNumberList.Split('|').GetValue(kk).ToString());
								EqnHolder.EquationDescription = EquationDescriptionList.Split('|').GetValue(kk).ToString();
								EquationHolderArrayList.Add(EqnHolder);

								// If no offered description equals the one shown for the channel,
								// the channel is flagged as mismatched below.
								if (EqnHolder.EquationDescription == SelectedEquationDescription)
									isSelectedEquationInEquationList = true;
							}
						}

						#endregion

						#region Populate the fields

						//Line Constuction
						TempLineGrid.LoggerIndex = ii;
						TempLineGrid.LoggerNumber = myDoc.Logger[ii].SerialNumber;
						TempLineGrid.LoggerType = myDoc.Logger[ii].LoggerType;
						TempLineGrid.LoggerDescription = myDoc.Logger[ii].LoggerName;
						TempLineGrid.ChannelNumber = myDoc.Logger[ii].Channel[jj].ChannelNumber;
						TempLineGrid.ChannelShow = myDoc.Logger[ii].Channel[jj].Show;
						TempLineGrid.ChannelDescription = myDoc.Logger[ii].Channel[jj].ChannelDescription;
						TempLineGrid.ChannelColor = myDoc.Logger[ii].Channel[jj].LineColor;
						TempLineGrid.ChannelLine = (GraphLineType)myDoc.Logger[ii].Channel[jj].LineStyle;
						// The grid shows descriptions, not numbers. ApplyChanges maps the chosen
						// description back through EquationHolderArrayList.
						TempLineGrid.ChannelEquationDesc = SelectedEquationDescription;
						TempLineGrid.ChannelEquationList = EquationDescriptionList;
						TempLineGrid.ChannelLow		= myDoc.Logger[ii].Channel[jj].LowCalibration;
						TempLineGrid.ChannelMid		= myDoc.Logger[ii].Channel[jj].MidCalibration;
						TempLineGrid.ChannelHigh	= myDoc.Logger[ii].Channel[jj].HighCalibration;
						TempLineGrid.ChannelExt		= myDoc.Logger[ii].Channel[jj].ExtCalibration;

						LineGrid.Add(TempLineGrid);			//Post line configuration

						// ApplyChanges reads this flag to mark the equation dirty even when the
						// equation number itself did not change.
						if (isSelectedEquationInEquationList)
							myDoc.Logger[ii].Channel[jj].IsChannelDescriptionMismatched = false;
						else
							myDoc.Logger[ii].Channel[jj].IsChannelDescriptionMismatched = true;

						#endregion

					}//next channel
				}//Next logger

				// All rows are handed over in one call, then the local list is emptied and shrunk.
				GUC.AddEntireLineGrid(ref LineGrid);			//Add LINE GRID to UC
				LineGrid.Clear();
				LineGrid.TrimToSize();

				//Populate the Axes
				for (ii = 0; ii < myDoc.Graph.GetNumberOfAxes(); ii++)
				{
					// false maps the stored plot style into the control's index. ApplyChanges
					// passes true to map it back.
					int AxisTypeIndex = Preferences.MapPlotStylesToProEssentials
						(myDoc.Graph.GraphAxis[ii].AxisPlotStyle, false);
					float AxisMaxY;
					float AxisMinY;

					// An auto-scaled axis is shown with 0,0 limits. The stored limits are sent
					// only for non-auto scales.
					if (myDoc.Graph.GraphAxis[ii].AxisScale == AxisScaleKey.Auto)
						AxisMaxY = AxisMinY = 0.0f;
					else
					{
						AxisMaxY = (float)myDoc.Graph.GraphAxis[ii].AxisMaxY;
						AxisMinY = (float)myDoc.Graph.GraphAxis[ii].AxisMinY;
					}

					// The axis index is passed as the row's axis number. ApplyChanges finds rows
					// again by unit number, not by this index.
					GUC.AddRowToAxisGrid(
						ii,																					//axis number
						myDoc.Graph.GraphAxis[ii].AxisUnitNumber,
						myDoc.Graph.GraphAxis[ii].AxisUnitName,												//ABS(C), F, G/Sec, o, PSIA
						Preferences.PrefsSingleton.LoadSubUnitsSymbolsString(myDoc.Graph.GraphAxis[ii].AxisUnitNumber),	//Subunits
						myDoc.Graph.GraphAxis[ii].AxisSubUnitSymbol,										//Selected subunit
						myDoc.Graph.GraphAxis[ii].AxisPrecision,											//Precision
						(AxisScale)myDoc.Graph.GraphAxis[ii].AxisScale,				//Vaues of this check only are used; it is the only one that can change
						AxisMaxY,
						AxisMinY,
						(GraphAxisPlotStyle)AxisTypeIndex);
				}
			
				GUC.DirtyFlagUpdateUI += new EventHandler(this.GUC_DirtyFlagUpdateUI);
				GUC.DirtyFlagUpdateDATA += new EventHandler(this.GUC_DirtyFlagUpdateDATA);
				// Clearing all three makes the freshly loaded values count as unchanged. Closing
				// then skips its prompt, and ApplyChanges does nothing until the user edits.
				UpdateGraphData = UpdateGraphUI = GUC.Dirty = false;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		#region Button clicks
		//Apply
		private void button1_Click(object sender, System.EventArgs e)
		{
			// button1 has DialogResult OK, so on a modal form the dialog closes right after this
			// apply.
			ApplyChanges();
		}

		//Refresh
		private void button2_Click(object sender, System.EventArgs e)
		{
			// All four buttons are disabled while applying and reloading. button2 is left off
			// afterwards, until the next dirty event.
			button1.Enabled = button2.Enabled = button3.Enabled = button4.Enabled = false;
			ApplyChanges();

			this.Cursor	= Cursors.WaitCursor;
			this.SuspendLayout();
			// Repopulating rebuilds the equation lists and records from the document as it now
			// stands, including equation numbers just written.
			PopulateGraphControl();
			button1.Enabled = button3.Enabled = button4.Enabled = true;
			this.ResumeLayout();
			this.Cursor	= Cursors.Default;
			this.Refresh();
		}

		//Close
		private void button3_Click(object sender, System.EventArgs e)
		{
			Close();
		}


		private void ApplyChanges()
		{
			// The wait cursor is shown even when nothing changed, and is reset at the end either
			// way.
			this.Cursor	= Cursors.WaitCursor;

			if (GUC.Dirty)										//Only update if modifications were made
			{

				//Get channels for each change made to the global

				#region Apply changes to Graph Settings (NOT PER CHANNEL!)
				myDoc.Graph.MainTitle = GUC.GetMainTitle().Trim();
				myDoc.Graph.SubTitleTop = GUC.GetSubTitle().Trim();
				myDoc.Graph.MarkDataPoints = GUC.GetMarkDataPoints();
				myDoc.Graph.HideComments = GUC.GetHideComments();
				myDoc.Graph.HideYAxis = GUC.GetHideYAxis();
				// Shadows on is stored as 3, off as 0.
				if (GUC.GetDataShadows())
					myDoc.Graph.DataShadows = 3;										//3D
				else
					myDoc.Graph.DataShadows = 0;										//NONE
				myDoc.Graph.GridLineStyle = (int)GUC.GetGridLineStyle();		//0 = Rect, 1 = Polar, 2 = None
				myDoc.Graph.GridLineControl = (int)GUC.GetGridLineType();		//0 = USE ONE; 1 = CHANGE X; 2 = CHANGE Y; 3 = CHANGE X & Y 
				myDoc.Graph.GridInFront = GUC.GetGridInFront();
				myDoc.Graph.GridLinesX = (ushort)GUC.GetXDivisions();
				myDoc.Graph.GridLinesY = (ushort)GUC.GetYDivisions();
				myDoc.Graph.ViewingStyle = (int)GUC.GetViewingStyle();
				myDoc.Graph.BorderStyle = (int)GUC.GetGraphBorderStyle();		//0 = NONE, 1 = SINGLE
				myDoc.Graph.ZoomStyle = (int)GUC.GetZoomStyle();					//0 = Disable, 1 = Mouse, 2 = Keyboard & Mouse
				// Hiding the legend keeps the previous LegendLocation, because the location is
				// written only when the legend is shown.
				myDoc.Graph.ShowLegend = (GUC.GetLegendStyle() == LegendStyle.HideLegend ? false : true);
				if (myDoc.Graph.ShowLegend)
					myDoc.Graph.LegendLocation = (int)GUC.GetLegendStyle();			//Left, Right, Top, Bottom
				myDoc.Graph.ShowLogo = GUC.GetShowLogo();
				// The filename is taken from the control only while the logo is shown. The checks
				// below then turn the logo off for an empty name or a file that does not exist.
				if (myDoc.Graph.ShowLogo)
					myDoc.Graph.LogoFilename = GUC.GetLogoFilename();

				if (myDoc.Graph.LogoFilename.Length == 0)
					myDoc.Graph.ShowLogo = false;
				else if (!File.Exists(myDoc.Graph.LogoFilename))
					myDoc.Graph.ShowLogo = false;

				myDoc.Graph.XDivAuto = GUC.GetXDivAuto();

				myDoc.Graph.FontMainTitle = GUC.GetFontMainTitle();
				myDoc.Graph.FontSubTitles = GUC.GetFontSubTitle();
				myDoc.Graph.FontLegendAxes = GUC.GetFontLegendPointAxis();

				//Colors
				myDoc.Graph.ColorGraphBackground = GUC.GetColorGraphBackground();
				myDoc.Graph.ColorDeskBackground = GUC.GetColorDesktopBackground();
				myDoc.Graph.ColorGraphForeground = GUC.GetColorGraphAxisGrid();
				myDoc.Graph.ColorDeskForeground = GUC.GetColorGraphText();
				myDoc.Graph.ColorGraphShadow = GUC.GetColorGraphShadow();

				//Data Table Colors
				myDoc.Graph.ColorTableBackground = GUC.GetColorDTBackground();
				myDoc.Graph.ColorTableForeground = GUC.GetColorDTForeground();
				#endregion

				//LOGGERS AND CHANNELS
				#region Update each of the LOGGERS and their channels with the new stuff
				for (int ii = 0; ii < myDoc.NumberOfLoggers; ii++)
				{
					#region Find the corresponding logger by Serial Number
					// Serial numbers, not indexes, key the equation records, so the serial is read
					// here for the search below.
					long LoggerSN = myDoc.Logger[ii].SerialNumber;	//Logger index will NOT change, but S/Ns might...
					#endregion

					for (int jj = 0; jj < myDoc.Logger[ii].NumberOfChannels; jj++)	//Each channel for this logger
					{

						#region Update the current logger channel with a new GraphLineControl
						//this will always fill with stuff of some sort
						GraphSettingsUC.LoggerLineGridBuffer LineBufferForChannel = new GraphSettingsUC.LoggerLineGridBuffer();
						int ChannelNumber = myDoc.Logger[ii].Channel[jj].ChannelNumber;

						// The row is found by logger index and channel number. A channel with no
						// row keeps all of its settings.
						if (GUC.GetRowFromLineGrid(ii, ChannelNumber, ref LineBufferForChannel))
						{
							myDoc.Logger[ii].Channel[jj].Show = LineBufferForChannel.ChannelShow;
							//Cal Curve Name
							myDoc.Logger[ii].Channel[jj].ChannelDescription = LineBufferForChannel.ChannelDescription;
							//Color
							myDoc.Logger[ii].Channel[jj].LineColor = LineBufferForChannel.ChannelColor;
							//Style
							myDoc.Logger[ii].Channel[jj].LineStyle = (int)LineBufferForChannel.ChannelLine;

							#region ... the DATA
							// Calibration and equation changes are written only after a data-dirty
							// event. Display-only edits never touch them.
							if (UpdateGraphData)
							{
								// DirtyCalibration is set only when at least one of the four
								// values differs. All four are then copied together.
								if (LineBufferForChannel.ChannelLow != myDoc.Logger[ii].Channel[jj].LowCalibration ||
									LineBufferForChannel.ChannelMid != myDoc.Logger[ii].Channel[jj].MidCalibration ||
									LineBufferForChannel.ChannelHigh != myDoc.Logger[ii].Channel[jj].HighCalibration ||
									LineBufferForChannel.ChannelExt != myDoc.Logger[ii].Channel[jj].ExtCalibration)
								{
									myDoc.Logger[ii].Channel[jj].LowCalibration = LineBufferForChannel.ChannelLow;
									myDoc.Logger[ii].Channel[jj].MidCalibration = LineBufferForChannel.ChannelMid;
									myDoc.Logger[ii].Channel[jj].HighCalibration = LineBufferForChannel.ChannelHigh;
									myDoc.Logger[ii].Channel[jj].ExtCalibration = LineBufferForChannel.ChannelExt;
									myDoc.Logger[ii].Channel[jj].DirtyCalibration = true;
								}

								EquationHolderStruct GetEqnHolder = new EquationHolderStruct();
								// Linear search. The first record matching serial, channel and
								// description wins, and the loop stops there.
								for (int kk = 0; kk < EquationHolderArrayList.Count; kk++)
								{
									GetEqnHolder = (EquationHolderStruct)EquationHolderArrayList[kk];
									if (GetEqnHolder.LoggerNumber == LoggerSN
										&& GetEqnHolder.ChannelNumber == ChannelNumber &&
										GetEqnHolder.EquationDescription == LineBufferForChannel.ChannelEquationDesc)
									{
										//Same equation with a valid GUID: only mark dirty if the description was mismatched
										if (myDoc.Logger[ii].Channel[jj].Equation == GetEqnHolder.EquationNumber &&
											myDoc.Logger[ii].Channel[jj].EquationGUID.Trim().Length > 0)
										{
											// This is the case where both the number and the GUID
											// are unchanged. A description mismatch found at
											// populate time is the only thing that makes the
											// equation dirty here.
											if (myDoc.Logger[ii].Channel[jj].IsChannelDescriptionMismatched)
											{
												myDoc.Logger[ii].Channel[jj].DirtyEquation = true;
											}
										}
										else
										{
											// A different number, or a blank GUID, writes the
											// record's number, marks the equation dirty and clears
											// its error flag.
											myDoc.Logger[ii].Channel[jj].DirtyEquation = true;
											myDoc.Logger[ii].Channel[jj].Equation = GetEqnHolder.EquationNumber;
											myDoc.Logger[ii].Channel[jj].errorEquation = false;
										}

										break;
									}
								}
							}
							#endregion
						}
						#endregion
					}//Next channel

				}//Next Logger
				#endregion

				//AXES
				#region Update each of the axes with the new stuff
				for (int ii = 0; ii < myDoc.Graph.GetNumberOfAxes(); ii++)
				{
					// These locals start as the document's values and are passed by ref. If the
					// lookup by unit number finds no row, the axis is left untouched.
					int AxisCurrentUnitNumber = myDoc.Graph.GraphAxis[ii].AxisUnitNumber;
					int AxisCurrentSubUnitNumber = myDoc.Graph.GraphAxis[ii].AxisSubUnitNumber;
					GraphAxisPlotStyle AxisCurrentPlotStyle = (GraphAxisPlotStyle)Preferences.MapPlotStylesToProEssentials(myDoc.Graph.GraphAxis[ii].AxisPlotStyle, false);
					int AxisCurrentPrecision = myDoc.Graph.GraphAxis[ii].AxisPrecision;
					AxisScale AxisCurrentScale = (AxisScale)myDoc.Graph.GraphAxis[ii].AxisScale;
					float AxisCurrentMaxY = Convert.ToSingle(myDoc.Graph.GraphAxis[ii].AxisMaxY);
					float AxisCurrentMinY = Convert.ToSingle(myDoc.Graph.GraphAxis[ii].AxisMinY);

					if (GUC.GetRowFromAxesGridByUnitNumber(
						AxisCurrentUnitNumber,
						ref AxisCurrentSubUnitNumber,
						ref AxisCurrentPlotStyle,
						ref AxisCurrentPrecision,
						ref AxisCurrentScale,
						ref AxisCurrentMaxY,
						ref AxisCurrentMinY))
					{
						#region Update the current axis

						#region SubUnit
						// The comparison must come before the assignment further down, which
						// overwrites the sub-unit.
						if (myDoc.Graph.GraphAxis[ii].AxisSubUnitNumber != AxisCurrentSubUnitNumber)
							myDoc.Graph.GraphAxis[ii].DirtyAxis = true;
						#endregion

						#region Scale
						// A change of scale type always marks the scale dirty. Manual to manual
						// marks it dirty only if either limit changed. Auto to auto never does.
						if ((AxisScale)myDoc.Graph.GraphAxis[ii].AxisScale != AxisCurrentScale)
						{
							myDoc.Graph.GraphAxis[ii].AxisScaleDirty = true;
						}
						else
						{
							//Manual to manual
							if (AxisCurrentScale == AxisScale.Manual)
							{
								if (myDoc.Graph.GraphAxis[ii].AxisMaxY != AxisCurrentMaxY ||
									myDoc.Graph.GraphAxis[ii].AxisMinY != AxisCurrentMinY)
								{
									myDoc.Graph.GraphAxis[ii].AxisScaleDirty = true;
								}
							}
						}
						#endregion

						//Typecast precision for isc_int user unit
						if (myDoc.Graph.GraphAxis[ii].AxisPrecision != AxisCurrentPrecision)
						{
							// The new precision is stored as a byte and copied down to each
							// channel in every logger whose axis number is this index.
							myDoc.Graph.GraphAxis[ii].AxisPrecision = (byte)AxisCurrentPrecision;

							//Update each of the channels with this new precision (carry down)
							for (int ll = 0; ll < myDoc.NumberOfLoggers; ll++)
							{
								for (int kk = 0; kk < myDoc.Logger[ll].NumberOfChannels; kk++)
								{
									if (myDoc.Logger[ll].Channel[kk].GetAxisNumber() == ii)
									{
										myDoc.Logger[ll].Channel[kk].Precision =
											myDoc.Graph.GraphAxis[ii].AxisPrecision;
									}
								}
							}
						}

						// Written back whether or not anything was flagged dirty.
						myDoc.Graph.GraphAxis[ii].AxisSubUnitNumber = AxisCurrentSubUnitNumber;
						myDoc.Graph.GraphAxis[ii].AxisPlotStyle
							= Preferences.MapPlotStylesToProEssentials((int)AxisCurrentPlotStyle, true);
						myDoc.Graph.GraphAxis[ii].AxisScale = (AxisScaleKey)AxisCurrentScale;
						myDoc.Graph.GraphAxis[ii].AxisMaxY = (double)AxisCurrentMaxY;
						myDoc.Graph.GraphAxis[ii].AxisMinY = (double)AxisCurrentMinY;

						#endregion
					}
				}

				#endregion

				// A data change also forces a UI refresh, so both events fire, with the data event
				// first.
				if (UpdateGraphData)
				{
					OnDataChanges_Required(null);	//NOTIFY FORM OF DATA CHANGES!
					UpdateGraphUI = true;
				}

				if (UpdateGraphUI)
				{
					OnUIChanges_Required(null);		//NOTIFY FORM OF UI CHANGES!
				}

			}//GUC.dirty??

			// Runs even when nothing was dirty, so a later Closing will not prompt.
			UpdateGraphData = UpdateGraphUI = GUC.Dirty = false;

			this.Cursor	= Cursors.Default;
		}

		//Save as...
		private void button4_Click(object sender, System.EventArgs e)
		{
			bool bReloadTemplate = false;

			//Get user result
			SaveTemplate TmpSaveTemplateDialog = new SaveTemplate(ref Preferences.PrefsSingleton, true);
			TmpSaveTemplateDialog.Owner = this;
			if (TmpSaveTemplateDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				// Lets pending window messages run before the template is saved.
				Application.DoEvents();
				bReloadTemplate = true;
				this.Cursor	= Cursors.WaitCursor;
				
				//GUC is a class; and is therefore passed by reference...
				int AssignedTemplateNumber = TmpSaveTemplateDialog.ResultTemplateNumber;
				// -1 means a new template. The next free number is fetched and a blank template is
				// created under it, then the save below fills it.
				if (AssignedTemplateNumber == -1)
				{
					if (Preferences.PrefsSingleton.GetNextTemplateNumber(ref AssignedTemplateNumber))
					{
						Preferences.PrefsSingleton.AddBlankTemplate(AssignedTemplateNumber,
							TmpSaveTemplateDialog.ResultTemplateName, TmpSaveTemplateDialog.ResultTemplateDefault);
					}
				}
				// Saves whatever the control holds right now, which may include edits not yet
				// applied to the document.
				Preferences.PrefsSingleton.SaveOrUpdateOlympiaTemplate(AssignedTemplateNumber, 
				TmpSaveTemplateDialog.ResultTemplateName, TmpSaveTemplateDialog.ResultTemplateDefault, ref GUC);

				this.Cursor	= Cursors.Default;
            }
			// Disposed whichever button closed the dialog.
			TmpSaveTemplateDialog.Dispose();

			if (bReloadTemplate)
			{
				// Reuses the refresh handler, which applies pending edits to the document and
				// repopulates the control from it. SaveAs is then disabled again.
				button2_Click(sender, e);				//Refresh (==Reload the template)
				button4.Enabled  = false;
			}
		}

		//Open
		private void button5_Click(object sender, System.EventArgs e)
		{
			//Get user result
			SaveTemplate				TmpSaveTemplateDialog = new SaveTemplate(ref Preferences.PrefsSingleton, false);

			// Loads the chosen template into the control only. The document changes only when the
			// user applies afterwards.
			if (TmpSaveTemplateDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				Application.DoEvents();
				//GUC is a class; and is therefore passed by reference...
					int AssignedTemplateNumber = TmpSaveTemplateDialog.ResultTemplateNumber;
				Preferences.PrefsSingleton.LoadOlympiaTemplateIntoUC(ref GUC, AssignedTemplateNumber);
				// Right after loading, the template is saved back under the same number, with the
				// name and default flag from the dialog.
				Preferences.PrefsSingleton.SaveOrUpdateOlympiaTemplate(AssignedTemplateNumber, 
					TmpSaveTemplateDialog.ResultTemplateName, TmpSaveTemplateDialog.ResultTemplateDefault, ref GUC);
            }
			// Disposed on both OK and cancel.
			TmpSaveTemplateDialog.Dispose();
		}
		#endregion
	}//MAIN
}
