/*
 * Shows each ".log" file found in the preferences folder as its own tab, holding a read-only rich
 * text box, and reads a file's text only when its tab is first shown. The Load handler builds the
 * tabs, then sets myLoadingCompleted and calls TabPageChanged for the selected tab. From then on,
 * every tab switch also goes through TabPageChanged, which calls ReadLOG only while the box is
 * still empty. ReadLOG streams the file line by line and lets FormatLOG color each line by its
 * trailing suffix markers. Failures are reported through PromptErrorMsg and are not rethrown, so
 * the form stays open.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.IO;

namespace ACR.PRIVONO.DataFolders
{
	/// <summary>
	/// Log File Viewer.
	/// </summary>
    public class LogViewer : System.Windows.Forms.Form
    {
        /// <summary>
        /// Stays false while Load adds tabs, because adding tabs and setting SelectedTab raise
        /// SelectedIndexChanged; the flag stops those events from reading every file as it is
        /// added. It becomes true only once at least one tab exists.
        /// </summary>
        private bool myLoadingCompleted = false;

        private HelpProvider helpPro;
        private PictureBox pictureTop;
        private Panel panelBottom;
        private Panel panelCenter;
        private Button buttonOK;
        private TabControl tabLogViewer;

        /// <summary>
        /// InitializeComponent as shown never assigns this, so Dispose skips it.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public LogViewer()
        {
            InitializeComponent();

            // Must run after InitializeComponent, because it uses buttonOK.Text as set there as
            // its fallback value.
            LoadResources();

            //  Context Sensitive Help File
            ConfigureHelp("TRS2.chm");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LogViewer));
            this.helpPro = new System.Windows.Forms.HelpProvider();
            this.pictureTop = new System.Windows.Forms.PictureBox();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.buttonOK = new System.Windows.Forms.Button();
            this.panelCenter = new System.Windows.Forms.Panel();
            this.tabLogViewer = new System.Windows.Forms.TabControl();
            this.panelBottom.SuspendLayout();
            this.panelCenter.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureTop
            // 
            this.pictureTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureTop.Image = ((System.Drawing.Image)(resources.GetObject("pictureTop.Image")));
            this.pictureTop.Location = new System.Drawing.Point(0, 0);
            this.pictureTop.Name = "pictureTop";
            this.pictureTop.Size = new System.Drawing.Size(634, 15);
            this.pictureTop.TabIndex = 0;
            this.pictureTop.TabStop = false;
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.buttonOK);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 418);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(634, 40);
            this.panelBottom.TabIndex = 1;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonOK.Location = new System.Drawing.Point(280, 8);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "&OK";
            // 
            // panelCenter
            // 
            this.panelCenter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelCenter.Controls.Add(this.tabLogViewer);
            this.panelCenter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCenter.Location = new System.Drawing.Point(0, 15);
            this.panelCenter.Name = "panelCenter";
            this.panelCenter.Size = new System.Drawing.Size(634, 403);
            this.panelCenter.TabIndex = 2;
            // 
            // tabLogViewer
            // 
            this.tabLogViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabLogViewer.Location = new System.Drawing.Point(0, 0);
            this.tabLogViewer.Name = "tabLogViewer";
            this.tabLogViewer.SelectedIndex = 0;
            this.tabLogViewer.Size = new System.Drawing.Size(630, 399);
            this.tabLogViewer.TabIndex = 0;
            this.tabLogViewer.SelectedIndexChanged += new System.EventHandler(this.tabLogViewer_SelectedIndexChanged);
            // 
            // LogViewer
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(634, 458);
            this.Controls.Add(this.panelCenter);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.pictureTop);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "LogViewer";
            this.Text = "Message Logs";
            this.Resize += new System.EventHandler(this.LogViewer_Resize);
            this.Load += new System.EventHandler(this.LogViewer_Load);
            this.panelBottom.ResumeLayout(false);
            this.panelCenter.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
	
        private void LogViewer_Load(object sender, System.EventArgs e)
        {
            try
            {
				// Fetch log files ...
    			string path = TRPublic.Preferences.PreferencesPath();
				string logNameSuffix = ".log";
				if (System.IO.Directory.Exists(path))
				{
					DirectoryInfo di = new DirectoryInfo(path);
				
					// A three-character extension pattern can also match longer extensions such as
					// ".logx", so the loop below filters again.
					FileInfo [] filInfo = di.GetFiles("*" + logNameSuffix);
						
					if (filInfo != null)
					{			
						// Clears any existing tabs even when no files follow, which leaves the
						// control empty.
						tabLogViewer.TabPages.Clear();
						if (filInfo.Length > 0)
						{
							foreach (FileInfo fichierInfo in filInfo)
							{
								// Keeps only files whose extension is exactly four characters
								// (".log"), dropping the longer matches from GetFiles.
								if (fichierInfo.Extension.Length == logNameSuffix.Length)
								{								
									TabPage tabLog = new TabPage(fichierInfo.Name);
									tabLog.Tag = fichierInfo.FullName;
									RichTextBox rTextBox = new RichTextBox();
									rTextBox.BackColor = System.Drawing.Color.White;
									rTextBox.ForeColor = System.Drawing.Color.Black;
                                    rTextBox.Clear();
									rTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
									rTextBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Both;
									rTextBox.ReadOnly = true;
									tabLog.Controls.Add(rTextBox);
									tabLogViewer.TabPages.Add(tabLog);
									// Selects each tab as it is added, so the last file ends up
									// selected; the flag is still false, so nothing is read yet.
									tabLogViewer.SelectedTab = tabLog;
								}
							}
							if (tabLogViewer.TabPages != null && tabLogViewer.TabPages.Count > 0)
							{
								myLoadingCompleted = true;		// so far, so good
								// Reads only the selected (last) tab; the others load when first
								// chosen.
								TabPageChanged();			// read into the rich text box ...
							}
						}
					}
				}			
            }
			catch(Exception ex)
			{
                // Reports the exception with this method's name and its declaring type's name,
                // then returns normally.
                TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name,
                    System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name,
                    TRPublic.OutputKey.MsgBx, true, false);
            }
        }

        private void LogViewer_Resize(object sender, System.EventArgs e)
        {
            try
            {
                if (panelBottom.Width > buttonOK.Width)
                {
                    // Centers the button with integer division. With the designer width of 634 and
                    // the default button width of 75, this gives 317 - 37 = 280, the designer's
                    // own location.
                    buttonOK.Left = panelBottom.Width/2 - buttonOK.Width/2;
                }
            }
			catch(Exception ex)
			{
                TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name,
                    System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name,
                    TRPublic.OutputKey.MsgBx, true, false);
			}
		}

		private void tabLogViewer_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            try
            {
                // Ignores the switches raised while Load is still building tabs.
                if (myLoadingCompleted)
                {
                    TabPageChanged();  // refresh text on new tab
                }
            }
            catch(Exception ex)
			{
                TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name,
                    System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name,
                    TRPublic.OutputKey.MsgBx, true, false);
            }
        }

		/// <summary>
		/// Each guard must pass before a read: a tab is selected, its title is longer than three
		/// characters, its first control is exactly a RichTextBox, its Tag holds a path, and the
		/// box is empty. The empty check makes each file load once per form. A file with no lines
		/// leaves the box empty, so it is read again on every visit.
		/// </summary>
		private void TabPageChanged()
		{
			try
			{
				if (tabLogViewer.SelectedTab != null)
				{
					if (tabLogViewer.SelectedTab.Text != null)
					{
                        if (tabLogViewer.SelectedTab.Text.Length > 3)
                        {
                            if (tabLogViewer.SelectedTab.Controls.Count > 0)
                            {
                                // This instance only supplies the RichTextBox type for an exact
                                // type comparison, so a subclass would not match.
                                RichTextBox rTextBox = new RichTextBox();
                                if (tabLogViewer.SelectedTab.Controls[0].GetType().Equals(rTextBox.GetType()))
                                {
                                    rTextBox = (RichTextBox)tabLogViewer.SelectedTab.Controls[0];
                                    if (tabLogViewer.SelectedTab.Tag != null)
                                    {
                                        if (rTextBox.Text.Length <= 0)
                                        {
                                            ReadLOG(ref rTextBox, (string)tabLogViewer.SelectedTab.Tag);
                                        }
                                    }
                                }
                            }
                        }
					}
				}
			}
			catch(Exception ex)
			{
                TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name,
                    System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name,
                    TRPublic.OutputKey.MsgBx, true, false);
			}
		}
	
		/// <summary>
		/// Clears the box, turns off URL detection and shows a wait cursor while reading. The
		/// finally block always restores the default cursor, even after an error.
		/// </summary>
		public void ReadLOG(ref RichTextBox rTextBox, string pathFromFile)
		{
			try
			{
				bool lineFormatted = false;
				rTextBox.Clear();
                rTextBox.DetectUrls = false;
				Cursor.Current = Cursors.WaitCursor;
				using (StreamReader sr = new StreamReader(pathFromFile))
				{
					string line;
					while ((line = sr.ReadLine()) != null)
					{
						lineFormatted = false;
						// With no selection, setting SelectedText inserts at the caret, which then
						// moves past the insert. Text is therefore appended in order, and the box
						// starts with a newline before the first line.
						rTextBox.SelectedText = "\n";
						// Empty lines add only the newline and skip formatting.
						if (line != string.Empty && line != null)
						{
							if (FormatLOG(ref rTextBox, line))
							{
								lineFormatted = true;
							}
						}
						// Reached when FormatLOG failed and returned false; the raw line is then
						// appended in black.
						if (!lineFormatted)
						{
							rTextBox.SelectionColor = System.Drawing.Color.Black;
							if (line.Length > 0)
							{
								rTextBox.SelectedText = line;
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
                TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name,
                    System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name,
                    TRPublic.OutputKey.MsgBx, true, false);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Checks four suffixes in a fixed order: debug, error, extra, then diagnostic. Each match
		/// removes the last four characters before the next check, so the debug marker must be the
		/// outermost one. Example: a line ending with the error suffix and then the debug suffix is
		/// first set to DarkGreen, then Red; a line ending with only the error suffix becomes
		/// MediumVioletRed.
		/// </summary>
		private bool FormatLOG(ref RichTextBox rTextBox, string nextLine)
		{
			// returns whether or not a special formatted line was found
			bool lineFormatted = false;
			try
			{
				System.Drawing.Color lineColor = System.Drawing.Color.Black;
				// Lines of four characters or fewer are never stripped.
				if (nextLine.Length > 4)
				{
					if (nextLine.EndsWith(TRPublic.Preferences.DebugSuffix))
					{
						nextLine = nextLine.Substring(0, nextLine.Length - 4);
						lineColor = System.Drawing.Color.DarkGreen;
					}
				}
				if (nextLine.Length > 4)
				{
					if (nextLine.EndsWith(TRPublic.Preferences.ErrorSuffix))
					{
						nextLine = nextLine.Substring(0, nextLine.Length - 4);
						if (lineColor == System.Drawing.Color.DarkGreen)
						{
							lineColor = System.Drawing.Color.Red;
						}
						else
						{
							lineColor = System.Drawing.Color.MediumVioletRed;
						}
					}
				}
				if (nextLine.Length > 4)
				{
					if (nextLine.EndsWith(TRPublic.Preferences.ExtraSuffix))
					{
						nextLine = nextLine.Substring(0, nextLine.Length - 4);
						// Once the error step has changed the color, it is no longer DarkGreen, so
						// the later checks pick their non-debug colors.
						if (lineColor == System.Drawing.Color.DarkGreen)
						{
							lineColor = System.Drawing.Color.SlateGray;
						}
						else
						{
							lineColor = System.Drawing.Color.Black;
						}
					}
				}
				if (nextLine.Length > 4)
				{
					if (nextLine.EndsWith(TRPublic.Preferences.DiagnosticSuffix))
					{
						nextLine = nextLine.Substring(0, nextLine.Length - 4);
						if (lineColor == System.Drawing.Color.DarkGreen)
						{
							lineColor = System.Drawing.Color.Blue;
						}
						else
						{
							lineColor = System.Drawing.Color.Navy;
						}
					}
				}
				// Inserts the stripped text at the caret in the chosen color; true is returned
				// only if no exception occurred.
				rTextBox.SelectionColor = lineColor;
				rTextBox.SelectedText = nextLine;
				lineFormatted = true;
			}
			catch(Exception ex)
			{
                TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name,
                    System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name,
                    TRPublic.OutputKey.MsgBx, true, false);
			}
			return lineFormatted;
		}

        /// <summary>
        /// Looks up the name in DataFolder.RM for culture DataFolder.CI and returns the default
        /// when the value is missing, empty or throws. Example: if "buttonOK" is not found, it
        /// returns "&amp;OK".
        /// </summary>
        private string GetResource(string resourceName, string resourceDefault)
        {
            string resValue= resourceDefault;
            try
            {
                string pub_resValue = "";
                pub_resValue = DataFolder.RM.GetString(resourceName, DataFolder.CI);
                if (pub_resValue != null && pub_resValue.Length > 0)
                {
                    resValue = pub_resValue;
                }
            }
			catch(Exception ex)
			{
                TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name,
                    System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name,
                    TRPublic.OutputKey.MsgBx, true, false);
			}
			return resValue;
        }

        private void LoadResources()
        {
            try
            {
                this.Text = GetResource("LogViewer", "Message Logs");
                this.buttonOK.Text = GetResource(this.buttonOK.Name, this.buttonOK.Text);
            }
			catch(Exception ex)
			{
                TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name,
                    System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name,
                    TRPublic.OutputKey.MsgBx, true, false);
			}
		}

        private void ConfigureHelp(string defaultName)
        {
            try
            {
                // Joins the help folder and the file name with no separator, so PathToHelpFiles
                // must return a path ending in one.
                helpPro.HelpNamespace = TRPublic.Preferences.PathToHelpFiles() + GetResource("HelpFile", defaultName);
            }
			catch(Exception ex)
			{
                TRPublic.Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name,
                    System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name,
                    TRPublic.OutputKey.MsgBx, true, false);
			}
		}
    }
    
}
