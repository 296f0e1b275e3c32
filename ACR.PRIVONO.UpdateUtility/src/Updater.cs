using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Threading;
using System.Data.OleDb;
using Microsoft.Win32;
using System.Reflection;
using System.Resources;
using System.Globalization;

namespace ACR.PRIVONO.UpdateUtility
{
	/// <summary>
	/// The form is both the window and the whole update engine. Its Load handler does all the work
	/// on the UI thread, so the window repaints only where the code calls Update on the progress
	/// controls.
	/// </summary>
	public class Updater : Form
	{
		#region Themes

		private char m_CharApostrophe = '\'';
		private char m_CharQuote = '"';
		/// <summary>
		/// Written to the window title just before Application.Exit in CloseAfterRun.
		/// </summary>
		private string m_CloseThisFormMsg = @"Close This Form!";
		/// <summary>
		/// Set before the first row is processed, so Show is called at most once per run however
		/// many files and revisions follow.
		/// </summary>
		private bool m_IsShown = false;
		/// <summary>
		/// Set by the /st switch. While true, UpdateRevisionCheck never queries the target, so
		/// revLevel stays -1 and every revision from 0 up is applied. UpdateContinue overrides it
		/// per file and restores it.
		/// </summary>
		private bool m_IsSkipTargetRevisionCheck = false;
		/// <summary>
		/// Set by the /su switch, or when the target lacks tbl_revisions. While true,
		/// GetUpdateContinueData loads rows with fldRevision up to the pass number instead of equal
		/// to it.
		/// </summary>
		private bool m_IsSkipUpdateRevisionCheck = false;
		/// <summary>
		/// Checked in the Load finally and in every security handler. When true, the window stays
		/// open and security errors show their full exception text through MsgOK.
		/// </summary>
		private bool m_IsStayOpen = false;
		/// <summary>
		/// Chooses the UpdateCreate branch in Load instead of walking the update files.
		/// </summary>
		private bool m_IsUpdateCreator = false;
		/// <summary>
		/// Directory of the log files. SetUpdateMode fills it from the registry value that also
		/// locates the target database, with a backslash appended.
		/// </summary>
		private string m_MessageLogPath = @"";
		private System.Windows.Forms.Panel panelTop;
		/// <summary>
		/// Per-row progress of the current revision pass; label1 shows its percentage with the Tag
		/// suffix.
		/// </summary>
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Hidden bar shown only while tbl_equ or tbl_owlrng is rebuilt; label2 shows its
		/// percentage.
		/// </summary>
		private System.Windows.Forms.ProgressBar progressBar2;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Joined with a directory and a file name to form the Data Source part of each connection
		/// string.
		/// </summary>
		private string m_PrefixDBSource = @"Data Source=";
		/// <summary>
		/// Registry subkey searched under HKEY_CLASSES_ROOT first and HKEY_CURRENT_USER second by
		/// GetDBPath.
		/// </summary>
		private string m_TrendReaderBaseTree = @"Software\ACR Systems\TrendReader";
		/// <summary>
		/// Name of the registry value that holds the directory of the target database and of the
		/// logs.
		/// </summary>
		private string m_TRPublicPathKey = @"TRPublicPath";
		/// <summary>
		/// Caption and text of the box shown when a SecurityException escapes a step.
		/// </summary>
		private string m_SecurityErrorMsgCaption = @"Security Exception";
		private string m_SecurityErrorMsgContent = @"Your installation location may not be fully trusted by the .NET runtime.This is usually because it is either a network share or mapped to a network share not on a local machine.";
		private string m_TargetDBEngine = @"Jet OLEDB";
		/// <summary>
		/// Appended after TargetDBEngine and a colon to complete the target connection string.
		/// </summary>
		private string m_TargetDBEnginePword = @"Database Password=TARGET_DB_PASSWORD_PLACEHOLDER";
		/// <summary>
		/// File name of the target database, looked up in the registry directory, not beside the
		/// executable.
		/// </summary>
		private string m_TargetDBName = @"PRIVONO.config";
		private string m_TargetDBProvider = @"Provider=Microsoft.Jet.OLEDB.4.0";
		private string m_UpdaterCaption = @"Updater";
		/// <summary>
		/// Base caption plus the file index and name, for example "Updater 2/3 (TR2UUDB)". It is
		/// shown as the title and prefixed to each DisplayDescription log entry.
		/// </summary>
		private string m_UpdaterCaptionExtended = @"Updater";
		private string m_UpdaterDBEngine = @"Jet OLEDB";
		private string m_UpdaterDBEnginePword = @"Database Password=UPDATER_DB_PASSWORD_PLACEHOLDER";
		/// <summary>
		/// File name of the update database currently being read. UpdateContinue overwrites it for
		/// each update file, and GetConnectionString and GetRevisionInfo read it, so it must be set
		/// before either is called.
		/// </summary>
		private string m_UpdaterDBName = @"TR2UUDB.config";
		private string m_UpdaterDBProvider = @"Provider=Microsoft.Jet.OLEDB.4.0";
		/// <summary>
		/// Table in each update file that holds the update rows, read by GetUpdateContinueData and
		/// GetUpdateCreateData.
		/// </summary>
		private string m_UpdaterDBTableName = @"tbl_Updates";

		private char CharApostrophe
		{
			get { return m_CharApostrophe; }
			set { m_CharApostrophe = value; }
		}

		private char CharQuote
		{
			get { return m_CharQuote; }
			set { m_CharQuote = value; }
		}

		private string CloseThisFormMsg
		{
			get { return m_CloseThisFormMsg; }
			set { m_CloseThisFormMsg = value; }
		}

		private bool IsShown
		{
			get { return m_IsShown; }
			set { m_IsShown = value; }
		}

		private bool IsSkipTargetRevisionCheck
		{
			get { return m_IsSkipTargetRevisionCheck; }
			set { m_IsSkipTargetRevisionCheck = value; }
		}

		private bool IsSkipUpdateRevisionCheck
		{
			get { return m_IsSkipUpdateRevisionCheck; }
			set { m_IsSkipUpdateRevisionCheck = value; }
		}

		private bool IsStayOpen
		{
			get { return m_IsStayOpen; }
			set { m_IsStayOpen = value; }
		}

		private bool IsUpdateCreator
		{
			get { return m_IsUpdateCreator; }
			set { m_IsUpdateCreator = value; }
		}

		private string MessageLogPath
		{
			get { return m_MessageLogPath; }
			set { m_MessageLogPath = value; }
		}

		private string PrefixDBSource
		{
			get { return m_PrefixDBSource; }
			set { m_PrefixDBSource = value; }
		}

		private string TrendReaderBaseTree
		{
			get { return m_TrendReaderBaseTree; }
			set { m_TrendReaderBaseTree = value; }
		}

		private string TRPublicPathKey
		{
			get { return m_TRPublicPathKey; }
			set { m_TRPublicPathKey = value; }
		}

		private string SecurityErrorMsgCaption
		{
			get { return m_SecurityErrorMsgCaption; }
			set { m_SecurityErrorMsgCaption = value; }
		}

		private string SecurityErrorMsgContent
		{
			get { return m_SecurityErrorMsgContent; }
			set { m_SecurityErrorMsgContent = value; }
		}

		private string TargetDBEngine
		{
			get { return m_TargetDBEngine; }
			set { m_TargetDBEngine = value; }
		}

		private string TargetDBEnginePword
		{
			get { return m_TargetDBEnginePword; }
			set { m_TargetDBEnginePword = value; }
		}

		private string TargetDBName
		{
			get { return m_TargetDBName; }
			set { m_TargetDBName = value; }
		}

		private string TargetDBProvider
		{
			get { return m_TargetDBProvider; }
			set { m_TargetDBProvider = value; }
		}

		private string UpdaterCaption
		{
			get { return m_UpdaterCaption; }
			set { m_UpdaterCaption = value; }
		}

		private string UpdaterCaptionExtended
		{
			get { return m_UpdaterCaptionExtended; }
			set { m_UpdaterCaptionExtended = value; }
		}

		private string UpdaterDBEngine
		{
			get { return m_UpdaterDBEngine; }
			set { m_UpdaterDBEngine = value; }
		}

		private string UpdaterDBEnginePword
		{
			get { return m_UpdaterDBEnginePword; }
			set { m_UpdaterDBEnginePword = value; }
		}

		private string UpdaterDBName
		{
			get { return m_UpdaterDBName; }
			set { m_UpdaterDBName = value; }
		}

		private string UpdaterDBProvider
		{
			get { return m_UpdaterDBProvider; }
			set { m_UpdaterDBProvider = value; }
		}

		private string UpdaterDBTableName
		{
			get { return m_UpdaterDBTableName; }
			set { m_UpdaterDBTableName = value; }
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// InitializeComponent adds nothing to it, so it stays null and Dispose skips it.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Updater()
		{
			// Required for Windows Form Designer support
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Updater));
			this.panelTop = new System.Windows.Forms.Panel();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.label1 = new System.Windows.Forms.Label();
			this.progressBar2 = new System.Windows.Forms.ProgressBar();
			this.label2 = new System.Windows.Forms.Label();
			this.panelTop.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelTop
			// 
			this.panelTop.Controls.Add(this.progressBar1);
			this.panelTop.Controls.Add(this.label1);
			this.panelTop.Controls.Add(this.progressBar2);
			this.panelTop.Controls.Add(this.label2);
			this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTop.Location = new System.Drawing.Point(0, 0);
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new System.Drawing.Size(632, 16);
			this.panelTop.TabIndex = 4;
			// 
			// progressBar1
			// 
			this.progressBar1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.progressBar1.Location = new System.Drawing.Point(0, 0);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(584, 16);
			this.progressBar1.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.SystemColors.Control;
			this.label1.Dock = System.Windows.Forms.DockStyle.Right;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label1.Location = new System.Drawing.Point(584, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(0, 16);
			this.label1.TabIndex = 1;
			this.label1.Tag = " %";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// progressBar2
			// 
			this.progressBar2.Dock = System.Windows.Forms.DockStyle.Right;
			this.progressBar2.Location = new System.Drawing.Point(584, 0);
			this.progressBar2.Name = "progressBar2";
			this.progressBar2.Size = new System.Drawing.Size(48, 16);
			this.progressBar2.TabIndex = 2;
			this.progressBar2.Visible = false;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.SystemColors.Control;
			this.label2.Dock = System.Windows.Forms.DockStyle.Right;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label2.Location = new System.Drawing.Point(632, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(0, 16);
			this.label2.TabIndex = 3;
			this.label2.Tag = " %";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.label2.Visible = false;
			// 
			// Updater
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(632, 18);
			this.Controls.Add(this.panelTop);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "Updater";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Updater";
			this.Load += new System.EventHandler(this.Updater_Load);
			this.panelTop.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#region Constant Strings

		/// <summary>
		/// Arguments are compared after Trim and ToUpper, so "/ST" and "/st" both count. Only
		/// indices 3 and 4 change a flag.
		/// </summary>
		protected readonly string[]			CommandLineSwitches = new string[] {@"/v", @"/w",
													                            @"/x", @"/st",
													                            @"/su" };
 
		/// <summary>
		/// Culture captured when the form is constructed and used by GetResource for every lookup.
		/// </summary>
		protected readonly CultureInfo		CI = Thread.CurrentThread.CurrentCulture;
		/// <summary>
		/// Looks up strings in the embedded LocString resources of this assembly.
		/// </summary>
		protected readonly ResourceManager	RM = new ResourceManager(@"ACR.PRIVONO.UpdateUtility.LocString", Assembly.GetExecutingAssembly());

		#endregion

		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		private static void Main() 
		{
			// Visual styles take effect only for controls created after this call, so it comes
			// before the form is constructed.
			Application.EnableVisualStyles();
			Application.DoEvents();

			// Run shows the form, whose Load handler performs the entire update before returning.
			// The message loop then ends through Application.Exit in CloseAfterRun, unless
			// IsStayOpen keeps the window open.
			Application.Run(new Updater());

		}

		/// <summary>
		/// Drives the whole run. securityExceptionThrown is passed by reference into the workers so
		/// that the first level to report a SecurityException sets it, and outer handlers then skip
		/// a second message box.
		/// </summary>
		private void Updater_Load(object sender, System.EventArgs e)
		{
			bool securityExceptionThrown = false;

			try
			{
				// UpdateContinue lists the update files in this directory, so it is normalised to
				// end with a backslash first.
				string dPath = Environment.CurrentDirectory;

				if(!dPath.EndsWith("\\"))
				{
					dPath += "\\";
				}

				// Must run first: it sets MessageLogPath for logging and the skip flags that
				// UpdateContinue copies.
				SetUpdateMode();

				if(IsUpdateCreator)
				{
					UpdateCreate(ref securityExceptionThrown);
				}
				else
				{
					UpdateContinue(ref securityExceptionThrown, dPath);
				}


			}
			catch(System.Security.SecurityException secExcep)
			{
				if(!securityExceptionThrown)
				{
					securityExceptionThrown = true;
					MessageBox.Show(this, SecurityErrorMsgContent +
						@" " + secExcep.ToString(),
						SecurityErrorMsgCaption,
						MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
			}
			catch(Exception ex)
			{
				// Any other exception is only logged. The method and class names come from
				// reflection, here Updater_Load and Updater.
				AppendToMessageLog(ex.Message + ": " + (MethodInfo.GetCurrentMethod()).Name + ": " + (MethodInfo.GetCurrentMethod()).DeclaringType.Name);
			}
			finally
			{
				// Runs after a logged failure too, so the application ends after every run unless
				// IsStayOpen is set.
				if(!IsStayOpen)	CloseAfterRun(ref securityExceptionThrown);
			}
		}

		/// <summary>
		/// Titles the window with CloseThisFormMsg and asks the application to exit. If a
		/// SecurityException interrupts this, the security message is shown unless one was already
		/// shown, and the form is closed directly instead.
		/// </summary>
		private void CloseAfterRun(ref bool isSecurityErrorThrown)
		{
			try
			{
				// Signal to the Emergency Checker that
				// tom run was completed OK
				this.Text = CloseThisFormMsg;

				// Clean up resources and then
				// kill the Updater form and kill the Application
				Application.Exit();
			}
			catch(System.Security.SecurityException secExcep)
			{
				if(!isSecurityErrorThrown)
				{
					MessageBox.Show(this, SecurityErrorMsgContent +
						@" " + secExcep.ToString(),
						SecurityErrorMsgCaption,
						MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}

				// Closing the only form ends Application.Run when Exit itself could not.
				Close();
			}
			catch(Exception)
			{
				// ignore this general exception
			}
		}

		/// <summary>
		/// Reads MessageLogPath from the registry and scans the command-line arguments for /st and
		/// /su, setting the matching skip flag. The first argument is the executable path, which
		/// never equals a switch. Any argument that is not a recognised switch is ignored without a
		/// message.
		/// </summary>
		private void SetUpdateMode()
		{
			// Read the Updater command line switches if available
			// /v, /w, /x - recognized but not acted upon
			// /st - Skip target revision
			// /su - Skip update revision
			try
			{
				// Called with withBackslash true, so log file names can be appended to the result
				// directly.
				MessageLogPath = GetDBPath(false, true);

				string[] tempCommandLineSwitches;
				tempCommandLineSwitches = Environment.GetCommandLineArgs();

				if(tempCommandLineSwitches != null && tempCommandLineSwitches.Length > 0)
				{
					// Loop through each command line switch
					foreach (string tempCLS in tempCommandLineSwitches)
					{
						// The loop only looks for more than /
						string cls = tempCLS.Trim().ToUpper();

						// Skips empty arguments and lone characters such as "/".
						if(cls != null && cls.Length > 1)
						{
							if (   cls != CommandLineSwitches[0].ToUpper()
								&& cls != CommandLineSwitches[1].ToUpper()
								&& cls != CommandLineSwitches[1].ToUpper()
								&& cls != CommandLineSwitches[2].ToUpper()
							   )
							{
							   // Example: "/su " trims and uppercases to "/SU", fails the
							   // comparison with index 3, matches index 4 and sets
							   // IsSkipUpdateRevisionCheck.
							   if (cls == CommandLineSwitches[3].ToUpper())
							   {
								   // /st - Skip target revision
									IsSkipTargetRevisionCheck = true;
								}
								else if (cls == CommandLineSwitches[4].ToUpper())
								{
									// /su - Skip update revision
									IsSkipUpdateRevisionCheck = true;
								}
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				AppendToMessageLog(ex.Message + ": " + (MethodInfo.GetCurrentMethod()).Name + ": " + (MethodInfo.GetCurrentMethod()).DeclaringType.Name);
			}
		}
		
		/// <summary>
		/// Applies each update file found in dPath in turn. For each file it makes sure the target
		/// has tbl_revisions and asks UpdateRevisionCheck whether the target already records the
		/// file's top revision. Otherwise it runs one UpdateContinueFile pass per missing revision
		/// and records each pass in the target. The command-line skip flags are copied first
		/// because the steps below change them, and they are put back before each file and in the
		/// finally.
		/// </summary>
		private void UpdateContinue(ref bool isSecurityErrorThrown, string dPath)
		{
			bool isSkipTargetRevisionCheck = IsSkipTargetRevisionCheck;
			bool isSkipUpdateRevisionCheck = IsSkipUpdateRevisionCheck;

			try
			{
				// Loop through TR2UUDB.config files in Trend Reader base directory
				DirectoryInfo dInfo = new DirectoryInfo(dPath);
				// Only files directly in dPath are listed; subdirectories are not searched.
				FileInfo[] filesInfo = dInfo.GetFiles();
				string fileType = "config";
				int fileCount = 0;
				int fileIndex = 0;

				// Count files in this directory
				foreach(FileInfo fInfo in filesInfo)
				{
					// Same filter as the processing loop below, so the count matches the indexes
					// shown in the caption. A name longer than seven characters keeps Substring(0,
					// Length - 7) below from getting a negative length.
					if(fInfo.Name.Length > 7 && fInfo.Name.ToUpper().EndsWith(fileType.ToUpper()))
					{
						fileCount++;
					}
				}

				foreach(FileInfo fInfo in filesInfo)
				{
					// Reset these two important flags which may have been reset by revision check
					IsSkipTargetRevisionCheck = isSkipTargetRevisionCheck;
					IsSkipUpdateRevisionCheck = isSkipUpdateRevisionCheck;

					if(fInfo.Name.Length > 7 && fInfo.Name.ToUpper().EndsWith(fileType.ToUpper()))
					{
						fileIndex++;

						// From here on, every open of the update database and the file name
						// recorded in the target's tbl_revisions use this file.
						UpdaterDBName = fInfo.Name;
						UpdaterCaptionExtended = UpdaterCaption;
						UpdaterCaptionExtended += @" " + fileIndex.ToString() + @"/" + fileCount.ToString();
						// Example: the third of four files, named TR2UUDB.config (14 characters),
						// gives "Updater 3/4 (TR2UUDB)" after its last seven characters are
						// dropped.
						UpdaterCaptionExtended = UpdaterCaptionExtended + @" (" + UpdaterDBName.Substring(0, UpdaterDBName.Length - 7) + @")";
						this.Text = UpdaterCaptionExtended;

						// Create the revisions table in the target database if it is missing
						if(!CheckTargetTable(@"tbl_revisions"))
						{
							// When building revisions (applying tbl_revision first time), don't check old revisions
							IsSkipTargetRevisionCheck = IsSkipUpdateRevisionCheck = true;

							// The composite key lets each revision number be stored once per
							// update file name; a second insert of the same pair is rejected.
							SetTargetInfo(@"CREATE TABLE tbl_revisions (fldRevision Long NOT NULL, fldDescription Text(50) NOT NULL, fldFile Text(50) NOT NULL, PRIMARY KEY(fldRevision, fldFile));");
						}

						RevisionFieldInfo revisionFieldInfo = new RevisionFieldInfo();
						// Turns true only when the update file's own tbl_revisions yields a
						// readable top row. Without one, the file is skipped.
						bool isRevisable = false;
						// -1 means no revision is recorded yet. It stays -1 when the target check
						// is skipped, so the loop below starts at revision 0.
						int revLevel = -1;

						// Check if TR2UUDB.config is of a new revision				
						if(!UpdateRevisionCheck(ref revisionFieldInfo, ref isRevisable, ref revLevel, ref isSecurityErrorThrown))
						{
							// Apply each newer revision and record it in tbl_revisions so that
							// this TR2UUDB is not applied again next time this Updater is run
							if(isRevisable)
							{
								// Each pass i loads the update rows with fldRevision = i and then
								// records revision i. Example: the target records 3 for this file
								// and the file is at 5, so passes 4 and 5 run. Pass 4 loads the
								// rows of revision 4, and pass 5 loads the rows of revision 5, so
								// each row runs once. With the update revision check skipped, the
								// first pass loads every row up to its revision.
								for(int i=revLevel + 1;i <= revisionFieldInfo.RevisionField;i++)
								{
									// Applies the rows of revision i. A revision with no rows
									// loads nothing and changes nothing.
									UpdateContinueFile(ref isSecurityErrorThrown, i);
									// Only the first pass may use the "up to" filter. Later passes
									// load their own revision only, so no row runs twice.
									IsSkipUpdateRevisionCheck = false;

									// Records revision i under this file's name with the
									// description of the file's top revision. If the pair is
									// already present, the insert fails inside SetTargetInfo and
									// is only logged, and the loop continues.
									SetTargetInfo(@"INSERT INTO tbl_revisions (fldRevision, fldDescription, fldFile) VALUES (?, ?, ?);",
													i, revisionFieldInfo.DescriptionField, revisionFieldInfo.FileField);
								}
							}
						}
					}
				}
			}
			catch(System.InvalidOperationException)
			{
				// ignore spurious exception
			}
			catch(Exception ex)
			{
				AppendToMessageLog(ex.Message + ": " + (MethodInfo.GetCurrentMethod()).Name + ": " + (MethodInfo.GetCurrentMethod()).DeclaringType.Name);
			}
			finally
			{
				// Restoring here leaves the instance flags as the command line set them, even when
				// a file stopped partway through.
				IsSkipTargetRevisionCheck = isSkipTargetRevisionCheck;
				IsSkipUpdateRevisionCheck = isSkipUpdateRevisionCheck;
			}
		}

		/// <summary>
		/// Loads the update rows for one pass, sorts them by fldCount and applies each through
		/// UpdateContinueRow, retrying a row once. revLevel here is the pass number, not the level
		/// the target recorded.
		/// </summary>
		private void UpdateContinueFile(ref bool isSecurityErrorThrown, int revLevel)
		{
			try
			{
				// Create a connection to the Updater database tbl_Updates
				DataSet dsUpdate = new DataSet();

				if(dsUpdate != null && GetUpdateContinueData(ref dsUpdate, revLevel))
				{
					UpdateFieldInfo sFieldInfo = new UpdateFieldInfo();
					// Reset per pass so the bar counts only this pass's rows.
					progressBar1.Minimum = 0;
					progressBar1.Maximum = 0;
					progressBar1.Value = 0;

					if(dsUpdate.Tables[0].Rows != null &&
						dsUpdate.Tables[0].Rows.Count > 0)
					{
						// One step per row; UpdateContinueRow adds a step after each row, so the
						// bar reaches Maximum when the pass ends.
						progressBar1.Maximum = dsUpdate.Tables[0].Rows.Count;

						DataView dView = new DataView(dsUpdate.Tables[0]);
						// Rows run in ascending fldCount order whatever order the table returns
						// them in. If the update table has no fldCount column, setting Sort
						// throws, and the pass is abandoned and logged.
						dView.Sort = "fldCount ASC";

						// Loop through each Updater row
						foreach(DataRowView dRowView in dView)
						{
							// Show this Updater as soon as possible
							if(!IsShown)
							{
								IsShown = true;
								// Reached only before the first row of a non-empty pass, so a run
								// with nothing to apply never calls Show.
								Show();
							}

							// Try the row once more on failure unless a security error was thrown
							bool isSuccess = false;
							// isSuccess stays false only when an exception reaches this method's
							// own handlers. Failures inside SetTargetData are logged there and
							// still count as success.
							UpdateContinueRow(ref isSuccess, ref isSecurityErrorThrown, ref sFieldInfo, dRowView);

							if(!isSuccess && !isSecurityErrorThrown)
							{
								UpdateContinueRow(ref isSuccess, ref isSecurityErrorThrown, ref sFieldInfo, dRowView);
							}
						}
					}


				}
			}
			catch(System.Security.SecurityException secExcep)
			{
				// Marks the error so the outer handlers don't show a second message.
				isSecurityErrorThrown = true;

				if(IsStayOpen)
				{
					MsgOK(@"UpdateContinueFile", secExcep.ToString(), MessageBoxIcon.Error);
				}
				else
				{
					MessageBox.Show(this, SecurityErrorMsgContent, SecurityErrorMsgCaption,
						MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
			}
			catch(Exception ex)
			{
				AppendToMessageLog(ex.Message + ": " + (MethodInfo.GetCurrentMethod()).Name + ": " + (MethodInfo.GetCurrentMethod()).DeclaringType.Name);
			}
		}

		/// <summary>
		/// Applies one update row: it refreshes the percentage label, decodes the row into
		/// sFieldInfo, sends it to SetTargetData and then advances the bar. AddTable and the keys
		/// ending in WithoutTableCheck skip the check that the row's table exists, because that
		/// table may not exist yet; every other key needs it.
		/// </summary>
		private void UpdateContinueRow(ref bool isSuccess, ref bool isSecurityErrorThrown,
			ref UpdateFieldInfo sFieldInfo, DataRowView dRowView)
		{
			try
			{
				// Runs before the bar advances, so the label shows the share of rows already
				// finished. Example: with 4 rows, the third row sees Value 2, and 200 / 4 gives 50
				// %.
				UpdatePercentage1();

				// Start the Update
				if(GetUpdateInfo(ref sFieldInfo, dRowView.Row))
				{
					if(sFieldInfo.KeyField == DBActionKey.AddTable || 
						sFieldInfo.KeyField == DBActionKey.SQLConditionalFalseWithoutTableCheck ||
						sFieldInfo.KeyField == DBActionKey.SQLConditionalRegardlessWithoutTableCheck ||
						sFieldInfo.KeyField == DBActionKey.SQLConditionalTrueWithoutTableCheck ||
						sFieldInfo.KeyField == DBActionKey.SQLNonConditionalWithoutTableCheck)
					{
						SetTargetData(sFieldInfo, false);
					}
					else
					{
						SetTargetData(sFieldInfo, true);
					}
				}

				// Value must stay within Maximum; a larger value makes the ProgressBar throw.
				if(progressBar1.Value < progressBar1.Maximum)
				{
					progressBar1.Value += 1;
				}

				isSuccess = true;
			}
			catch(System.Security.SecurityException secExcep)
			{
				isSecurityErrorThrown = true;

				if(IsStayOpen)
				{
					MsgOK(@"UpdateContinueRow", secExcep.ToString(), MessageBoxIcon.Error);
				}
				else
				{
					MessageBox.Show(this, SecurityErrorMsgContent, SecurityErrorMsgCaption,
						MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
			}
			catch(Exception ex)
			{
				AppendToMessageLog(ex.Message + ": " + (MethodInfo.GetCurrentMethod()).Name + ": " + (MethodInfo.GetCurrentMethod()).DeclaringType.Name);
			}
		}

		/// <summary>
		/// Decides whether the current update file is already applied. It reads the file's own
		/// tbl_revisions and takes the row with the highest fldRevision as the file's revision.
		/// Unless IsSkipTargetRevisionCheck is set, it asks RevisionCheck whether the target
		/// records that revision or a newer one for this file name, and returns true only in that
		/// case. revLevel returns the highest revision the target recorded, and isRevisable whether
		/// a top row could be read.
		/// </summary>
		private bool UpdateRevisionCheck(ref RevisionFieldInfo sFieldInfo, ref bool isRevisable,
			ref int revLevel, ref bool isSecurityErrorThrown)
		{
			bool isRevised = false;

			try
			{
				// Create a connection to the Updater database tbl_revisions
				DataSet dsRevision = new DataSet();

				if(dsRevision != null && GetRevisionData(ref dsRevision, @"tbl_revisions"))
				{
					if(dsRevision.Tables[0].Rows != null && dsRevision.Tables[0].Rows.Count > 0)
					{
						DataView dView = new DataView(dsRevision.Tables[0]);
						// Descending, so the first row visited is the file's top revision; every
						// path out of the loop below breaks after that row.
						dView.Sort = "fldRevision DESC";

						// Loop through each Updater's table row
						foreach(DataRowView dRowView in dView)
						{
							// FileField becomes UpdaterDBName rather than the row's fldFile, so
							// the target is searched under the update file's actual name.
							isRevisable = GetRevisionInfo(ref sFieldInfo, dRowView.Row, true);

							if(!isRevisable)
							{
								break;
							}
	
							string commandText = @"SELECT * FROM tbl_revisions WHERE tbl_Revisions.fldFile = ?";

							if(IsSkipTargetRevisionCheck)
							{
								// Don't check target's revision number and assume not revised
								break;
							}

							isRevised = RevisionCheck(sFieldInfo, commandText, ref revLevel);

							break;
						}
					}

					// Logs, for example, "caption: (5) description (False)", where the last part
					// tells whether the target already had that revision.
					DisplayDescription(sFieldInfo.RevisionField.ToString(),
						sFieldInfo.DescriptionField, @" (" + isRevised.ToString() + @")");
				}
			}
			catch(System.Security.SecurityException secExcep)
			{
				isSecurityErrorThrown = true;

				if(IsStayOpen)
				{
					MsgOK(@"UpdateRevisionCheck", secExcep.ToString(), MessageBoxIcon.Error);
				}
				else
				{
					MessageBox.Show(this, SecurityErrorMsgContent, SecurityErrorMsgCaption,
						MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
			}
			catch(Exception ex)
			{
				AppendToMessageLog(ex.Message + ": " + (MethodInfo.GetCurrentMethod()).Name + ": " + (MethodInfo.GetCurrentMethod()).DeclaringType.Name);
			}

			return isRevised;
		}

		/// <summary>
		/// Reads the target's tbl_revisions rows for the file name and returns true as soon as one
		/// is at or above the update file's revision. Example: target rows 1, 2 and 3 with file
		/// revision 5 give revLevel 3 and false, so revisions 4 and 5 are applied; a row 6 would
		/// give true. If the target cannot be opened, it returns false and leaves revLevel
		/// unchanged.
		/// </summary>
		private bool RevisionCheck(RevisionFieldInfo sFieldInfo, string argCommandText, ref int revLevel)
		{
			bool isRevised = false;
			OleDbConnection dbConnection = new OleDbConnection();

			try
			{
				if(OpenDatabaseConnection(ref dbConnection, false, false))
				{
					OleDbCommand dbCommand = new OleDbCommand();

					// Query the target's revisions table
					dbCommand.Connection = dbConnection;
					dbCommand.CommandType = CommandType.Text;
					dbCommand.CommandText = argCommandText;
					dbCommand.Parameters.AddWithValue(@"?", sFieldInfo.FileField == null ? (object) DBNull.Value : sFieldInfo.FileField);

					// Now, look for TR2UUDB.config file's revision number
					OleDbDataReader reader = dbCommand.ExecuteReader();

					if (reader.HasRows)
					{
						while(reader.Read())
						{
							// GetInt32 expects the Long column created for tbl_revisions. Any
							// other type throws, and the method logs it and returns false.
							int dbRevisionNumber = reader.GetInt32(reader.GetOrdinal(@"fldRevision"));

							// Save the highest revision found
							revLevel = Math.Max(revLevel, dbRevisionNumber);

							if(dbRevisionNumber >= sFieldInfo.RevisionField)
							{
								isRevised = true;
								break;
							}
						}
					}

					// Must close reader before dbConnection is closed
					reader.Close();
				}

				return isRevised;
			}
			catch(Exception ex)
			{
				AppendToMessageLog(ex.Message + ": " + (MethodInfo.GetCurrentMethod()).Name + ": " + (MethodInfo.GetCurrentMethod()).DeclaringType.Name);
			}
			finally
			{
				dbConnection.Close();
			}

			return isRevised;
		}

		/// <summary>
		/// Applies every row of the update table in the order the adapter returns them, with no
		/// revision filter, sorting, retry, progress or tbl_revisions record. It uses the same
		/// action-key dispatch as UpdateContinueRow, and reads whichever file UpdaterDBName holds;
		/// that is its initial value, because UpdateContinue does not run in this mode.
		/// </summary>
		private void UpdateCreate(ref bool isSecurityErrorThrown)
		{
			try
			{
				// Create a connection to the Updater database tbl_Updates
				DataSet dsUpdate = new DataSet();

				if(GetUpdateCreateData(ref dsUpdate))
				{
					UpdateFieldInfo sFieldInfo = new UpdateFieldInfo();

					// Loop through each Updater row
					foreach(DataRow dRow in dsUpdate.Tables[0].Rows)
					{
						// Start the Update
						if(GetUpdateInfo(ref sFieldInfo, dRow))
						{
							// Show this Updater if there is row information to show
							if(!IsShown)
							{
								IsShown = true;
								Show();
							}

							if(sFieldInfo.KeyField == DBActionKey.AddTable || 
								sFieldInfo.KeyField == DBActionKey.SQLConditionalFalseWithoutTableCheck ||
								sFieldInfo.KeyField == DBActionKey.SQLConditionalRegardlessWithoutTableCheck ||
								sFieldInfo.KeyField == DBActionKey.SQLConditionalTrueWithoutTableCheck ||
								sFieldInfo.KeyField == DBActionKey.SQLNonConditionalWithoutTableCheck)
							{
								SetTargetData(sFieldInfo, false);
							}
							else
							{
								SetTargetData(sFieldInfo, true);
							}
						}
					}
				}
			}
			catch(System.Security.SecurityException secExcep)
			{
				isSecurityErrorThrown = true;

				if(IsStayOpen)
				{
					MsgOK(@"UpdateCreate", secExcep.ToString(), MessageBoxIcon.Error);
				}
				else
				{
					MessageBox.Show(this, SecurityErrorMsgContent, SecurityErrorMsgCaption,
						MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
			}
			catch(Exception ex)
			{
				AppendToMessageLog(ex.Message + ": " + (MethodInfo.GetCurrentMethod()).Name + ": " + (MethodInfo.GetCurrentMethod()).DeclaringType.Name);
			}
		}

		/// <summary>
		/// Writes the bar's completed share as a whole percent followed by the label's Tag,
		/// truncating: 1 of 3 gives 33 %. Update forces the repaint now because the message loop is
		/// busy in Load. With Maximum 0 the label is left unchanged.
		/// </summary>
		private void UpdatePercentage1()
		{
			// For progress bar 1 use label 1 --> for TR2UUDB row count
			try
			{
				int percent = progressBar1.Value * 100;

				if(progressBar1.Maximum > 0)
				{
					// Get the percentage done at this rate
					percent = percent / progressBar1.Maximum;
					label1.Text = percent.ToString() + label1.Tag;

					// Force the percent label to update
					progressBar1.Update();
					label1.Update();
				}
			}
			catch(Exception)
			{
				// ignore this general exception
			}
		}

		/// <summary>
		/// Counterpart of UpdatePercentage1 for the table-rebuild bar, whose Maximum of 100 makes
		/// Value already a percent. It repaints the first bar and its label as well, because they
		/// cannot redraw on their own during the copy loops.
		/// </summary>
		private void UpdatePercentage2()
		{
			// For progress bar 2 use label 2 --> for tbl_equ or tbl_OwlRng row count
			try
			{
				int percent = progressBar2.Value * 100;

				if(progressBar2.Maximum > 0)
				{
					// Get the percentage done at this rate
					percent = percent / progressBar2.Maximum;
					label2.Text = percent.ToString() + label2.Tag;

					// Force the percent label to update
					progressBar2.Update();
					label2.Update();

					progressBar1.Update();
					label1.Update();
				}
			}
			catch(Exception)
			{
				// ignore this general exception
			}
		}

		/// <summary>
		/// Builds the line "caption: (count) description" plus additionalText. Despite its name, it
		/// writes only to the message log, not to the window.
		/// </summary>
		private void DisplayDescription(string countText, string descriptionText, string additionalText)
		{
			string logEntry;

			try
			{
 				logEntry= UpdaterCaptionExtended + @": (" +
 											countText + @") " +
 											descriptionText + additionalText;

				AppendToMessageLog(logEntry);
			}
			catch(Exception ex)
			{
				AppendToMessageLog(ex.Message + ": " + (MethodInfo.GetCurrentMethod()).Name + ": " + (MethodInfo.GetCurrentMethod()).DeclaringType.Name);
			}
		}

		// Method to open TR2UUDB.config
		// with OleDb Connection
		private bool OpenDatabaseConnection(ref OleDbConnection dbConnection, bool isUpdateDB, bool isColocated)
		{
			// isUpdateDB picks the update file or the target, and isColocated picks the
			// executable's directory or the registry path. Callers pass (true, true) for update
			// files and (false, false) for the target. An OleDbException, such as a missing file,
			// returns false without a log entry; other failures are logged. On success the caller
			// owns the open connection and closes it in its finally.
			bool isOpen = false;

			try
			{
				//set the connection string for OleDb
				dbConnection.ConnectionString = GetConnectionString(isUpdateDB, isColocated);

				//open the connection
				dbConnection.Open();

				isOpen = true;

				return isOpen;
			}
			// Specifically handle OleDb exceptions
			catch(OleDbException)
			{
				return isOpen;
			}
			// Handle any other exceptions
			catch(Exception e)
			{
				AppendToMessageLog(e.Message + ": " + (MethodInfo.GetCurrentMethod()).Name + ": " + (MethodInfo.GetCurrentMethod()).DeclaringType.Name);

				return isOpen;
			}
		}

		// Method to get OleDb Connecton string
		private string GetConnectionString(bool isUpdateDB, bool isColocated)
		{
			// Builds "provider;Data Source=directory + file;engine:password setting" from the
			// fields of the chosen database. For the target, that is the registry directory
			// followed by PRIVONO.config.
			string connectionString = @"";

			try
			{
				if(isUpdateDB)
				{
					connectionString = UpdaterDBProvider + @";" + PrefixDBSource +
						GetDBPath(isColocated, true) + UpdaterDBName + @";" +
						UpdaterDBEngine + @":" + UpdaterDBEnginePword;
				}
				else
				{
					connectionString = TargetDBProvider + @";" + PrefixDBSource +
						GetDBPath(isColocated, true) + TargetDBName + @";" +
						TargetDBEngine + @":" + TargetDBEnginePword;
				}

				return connectionString;
			}
			catch(Exception e)
			{
				AppendToMessageLog(e.Message + ": " + (MethodInfo.GetCurrentMethod()).Name + ": " + (MethodInfo.GetCurrentMethod()).DeclaringType.Name);

				return connectionString;
			}

		}

		// Method to get database path
		private string GetDBPath(bool isColocated, bool withBackslash)
		{
			// Colocated paths are the running executable's directory. Otherwise the path is the
			// value named by TRPublicPathKey under TrendReaderBaseTree, taken from
			// HKEY_CLASSES_ROOT before HKEY_CURRENT_USER. A backslash is added only when
			// withBackslash is true and the path lacks one. When neither key exists, the initial
			// value is returned; when the key lacks the value, the result is null.
			string dbPath = @"";

			try
			{
				if(isColocated)
				{
					dbPath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location).Trim();

					if (dbPath != null && !dbPath.EndsWith(@"\"))
					{
						if (withBackslash)
						{
							dbPath += @"\";
						}
					}
				}
				else
				{
					// Try first to find the current user directory registry
					RegistryKey procKey = Registry.ClassesRoot.OpenSubKey(TrendReaderBaseTree, false);

					if(procKey == null)
					{
						procKey = Registry.CurrentUser.OpenSubKey(TrendReaderBaseTree, false);
					}

					// See if the key was found (opened) from above
					if(procKey != null)
					{
						// A value that is not a string throws InvalidCastException here, which is
						// logged before the initial path is returned.
						dbPath = (string)procKey.GetValue(TRPublicPathKey);
						procKey.Close();

						if (dbPath != null && !dbPath.EndsWith(@"\"))
						{
							if (withBackslash)
							{
								dbPath += @"\";
							}
						}
					}
				}

				return dbPath;
			}
			catch(Exception ex)
			{
				AppendToMessageLog(ex.Message + ": " + (MethodInfo.GetCurrentMethod()).Name + ": " + (MethodInfo.GetCurrentMethod()).DeclaringType.Name);

				return dbPath;
			}
		}

		/// <summary>
		/// Fills dsUpdate with the update rows of one pass from the current update file
		/// (UpdaterDBName in the executable's directory), and returns true only when at least one
		/// row came back.
		/// </summary>
		private bool GetUpdateContinueData(ref DataSet dsUpdate, int revLevel)
		{
			bool isRowFound = false;
			OleDbConnection dbConnection = new OleDbConnection();

			try
			{
				if(OpenDatabaseConnection(ref dbConnection, true, true))
				{
					OleDbDataAdapter dbDataAdapter = new OleDbDataAdapter();
					OleDbCommand dbCommand = new OleDbCommand();

					dbCommand.Connection = dbConnection;
					dbCommand.CommandType = CommandType.Text;
					dbCommand.CommandText = @"SELECT * FROM " + UpdaterDBTableName;

					// Each pass loads the rows of its own revision number; with the update revision
					// check skipped, the first pass loads every row up to its revision.
					{
						// revLevel is an int, so only digits and a possible minus sign are
						// appended. Example: revLevel 4 gives "SELECT * FROM tbl_Updates WHERE
						// fldRevision = 4". No matching rows returns false and the pass does
						// nothing.
						dbCommand.CommandText += (IsSkipUpdateRevisionCheck ? @" WHERE fldRevision <= " : @" WHERE fldRevision = ") + revLevel.ToString();
					}

					// Passthrough keeps the source column names, which SetUpdateInfo looks up by
					// DBColumnKey name. AddWithKey also loads the table's primary key into the
					// schema.
					dbDataAdapter.MissingMappingAction = MissingMappingAction.Passthrough;
					dbDataAdapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;

					// Select command method
					dbDataAdapter.SelectCommand = dbCommand;
					int recordCount = dbDataAdapter.Fill(dsUpdate);

					if(recordCount > 0)
					{
						isRowFound = true;
					}
				}

				return isRowFound;
			}
			catch(Exception ex)
			{
				AppendToMessageLog(ex.Message + ": " + (MethodInfo.GetCurrentMethod()).Name + ": " + (MethodInfo.GetCurrentMethod()).DeclaringType.Name);

				return isRowFound;
			}
			finally
			{
				// Be sure to close the database connection
				dbConnection.Close();
			}
		}

		/// <summary>
		/// Like GetUpdateContinueData, but loads the whole update table with no revision filter,
		/// for UpdateCreate.
		/// </summary>
		private bool GetUpdateCreateData(ref DataSet dsUpdate)
		{
			bool isRowFound = false;
			OleDbConnection dbConnection = new OleDbConnection();

			try
			{
				if(OpenDatabaseConnection(ref dbConnection, true, true))
				{
					OleDbDataAdapter dbDataAdapter = new OleDbDataAdapter();
					OleDbCommand dbCommand = new OleDbCommand();

					dbCommand.Connection = dbConnection;
					dbCommand.CommandType = CommandType.Text;
					dbCommand.CommandText = @"SELECT * FROM " + UpdaterDBTableName;

					dbDataAdapter.MissingMappingAction = MissingMappingAction.Passthrough;
					dbDataAdapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;

					// Select command method
					dbDataAdapter.SelectCommand = dbCommand;
					int recordCount = dbDataAdapter.Fill(dsUpdate);

					if(recordCount > 0)
					{
						isRowFound = true;
					}
				}

				return isRowFound;
			}
			catch(Exception ex)
			{
				AppendToMessageLog(ex.Message + ": " + (MethodInfo.GetCurrentMethod()).Name + ": " + (MethodInfo.GetCurrentMethod()).DeclaringType.Name);

				return isRowFound;
			}
			finally
			{
				// Be sure to close the database connection
				dbConnection.Close();
			}
		}

		/// <summary>
		/// Resets every field first because SetUpdateInfo writes only fields whose column is
		/// non-empty; without the reset, a blank cell would keep the previous row's value. Each
		/// DBColumnKey name is then read as a column name. Returns true even when single columns
		/// failed, because SetUpdateInfo logs its own errors.
		/// </summary>
		private bool GetUpdateInfo(ref UpdateFieldInfo sFieldInfo, DataRow dRow)
		{
			bool isSuccess = false;

			try
			{
				// initialize the sFieldInfo structure
				sFieldInfo.CountField = 0;
				sFieldInfo.RevisionField = 0;
				sFieldInfo.DescriptionField = @"";
				// Ignore is the fallback action, kept when fldNumber is empty or not a defined
				// DBActionKey value.
				sFieldInfo.KeyField = DBActionKey.Ignore;
				sFieldInfo.ConditionalField = @"";
				sFieldInfo.SQLField = @"";
				sFieldInfo.TableField = @"";				
				sFieldInfo.ColumnField = @"";

				string[] enumList = Enum.GetNames(typeof(DBColumnKey));

				foreach(string enumText in enumList)
				{
					SetUpdateInfo(ref sFieldInfo, dRow, enumText);
				}

				isSuccess = true;

				return isSuccess;
			}
			catch(Exception ex)
			{
				AppendToMessageLog(ex.Message + ": " + (MethodInfo.GetCurrentMethod()).Name + ": " + (MethodInfo.GetCurrentMethod()).DeclaringType.Name);

				return isSuccess;
			}
		}

		/// <summary>
		/// Copies one column of dRow into the matching field, chosen by parsing colName back into
		/// DBColumnKey while ignoring case. A DBNull cell becomes an empty string and leaves the
		/// default. A column missing from the row, or a non-numeric count, revision or number,
		/// throws and is logged; that field keeps its default and the other columns are still read.
		/// </summary>
		private void SetUpdateInfo(ref UpdateFieldInfo sFieldInfo,
			DataRow dRow, string colName)
		{
			try
			{
				DBColumnKey dbColumnKey = (DBColumnKey) Enum.Parse(typeof(DBColumnKey), colName, true);
				string colValue;
				int keyNumber;

				switch(dbColumnKey)
				{
					case DBColumnKey.fldCount:
						colValue = dRow[colName].ToString();

						if(colValue != null && colValue.Length > 0)
						{
							sFieldInfo.CountField = Convert.ToInt32(colValue);
						}
						break;

					case DBColumnKey.fldRevision:
						colValue = dRow[colName].ToString();

						if(colValue != null && colValue.Length > 0)
						{
							sFieldInfo.RevisionField = Convert.ToInt32(colValue);
						}
						break;

					case DBColumnKey.fldDescription:
						colValue = dRow[colName].ToString();

						if(colValue != null && colValue.Length > 0)
						{
							sFieldInfo.DescriptionField = colValue;
						}
						break;

					case DBColumnKey.fldNumber:
						colValue = dRow[colName].ToString();

						if(colValue != null && colValue.Length > 0)
						{
							// Example: a number that is not defined in DBActionKey leaves KeyField
							// at Ignore, so SetTargetData runs no SQL for the row.
							keyNumber = Convert.ToInt32(colValue);

							// Don't break this logic flow with a'else if' untility we redesign
							if (Enum.IsDefined(typeof(DBActionKey), keyNumber))
							{
								sFieldInfo.KeyField = (DBActionKey) keyNumber;
							}

						}
						break;

					case DBColumnKey.fldConditional:
						colValue = dRow[colName].ToString();

						if(colValue != null && colValue.Length > 0)
						{
							sFieldInfo.ConditionalField = colValue;
						}
						break;

					case DBColumnKey.fldSQL:
						colValue = dRow[colName].ToString();

						if(colValue != null && colValue.Length > 0)
						{
							sFieldInfo.SQLField = colValue;
						}
						break;

					case DBColumnKey.fldTable:
						colValue = dRow[colName].ToString();

						if(colValue != null && colValue.Length > 0)
						{
							sFieldInfo.TableField = colValue;
						}
						break;

					case DBColumnKey.fldColumn:
						colValue = dRow[colName].ToString();

						if(colValue != null && colValue.Length > 0)
						{
							sFieldInfo.ColumnField = colValue;
						}
						break;

				}
			}
			catch(Exception ex)
			{
				AppendToMessageLog(ex.Message + ": " + (MethodInfo.GetCurrentMethod()).Name + ": " + (MethodInfo.GetCurrentMethod()).DeclaringType.Name);
			}
		}

		/// <summary>
		/// Reads the named table from the update file, not from the target, because it opens with
		/// (true, true); UpdateRevisionCheck uses it for the file's own tbl_revisions. Returns true
		/// only when rows came back, so an update file with an empty or missing tbl_revisions is
		/// skipped.
		/// </summary>
		private bool GetRevisionData(ref DataSet dsRevision, string argTableName)
		{
			bool isRowFound = false;
			OleDbConnection dbConnection = new OleDbConnection();

			try
			{
				if(OpenDatabaseConnection(ref dbConnection, true, true))
				{
					OleDbDataAdapter dbDataAdapter = new OleDbDataAdapter();
					OleDbCommand dbCommand = new OleDbCommand();

					dbCommand.Connection = dbConnection;
					dbCommand.CommandType = CommandType.Text;
					dbCommand.CommandText = @"SELECT * FROM " + argTableName;

					dbDataAdapter.MissingMappingAction = MissingMappingAction.Passthrough;
					dbDataAdapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;

					//select command method
					dbDataAdapter.SelectCommand = dbCommand;
					int recordCount = dbDataAdapter.Fill(dsRevision);

					if(recordCount > 0)
					{
						isRowFound = true;
					}
				}

				return isRowFound;
			}
			catch(Exception ex)
			{
				AppendToMessageLog(ex.Message + ": " + (MethodInfo.GetCurrentMethod()).Name + ": " + (MethodInfo.GetCurrentMethod()).DeclaringType.Name);

				return isRowFound;
			}
			finally
			{
				// Be sure to close the database connection
				dbConnection.Close();
			}
		}

		/// <summary>
		/// Fills sFieldInfo from a tbl_revisions row. An empty or non-numeric fldRevision throws,
		/// is logged and returns false, which makes UpdateContinue skip the file. With
		/// isUpdateRevisionInfo true, the file name comes from UpdaterDBName instead of the row's
		/// fldFile.
		/// </summary>
		private bool GetRevisionInfo(ref RevisionFieldInfo sFieldInfo,
			DataRow dRow, bool isUpdateRevisionInfo)
		{
			bool isSuccess = false;

			try
			{
				//Get revision
				sFieldInfo.RevisionField = Convert.ToInt32(dRow[@"fldRevision"].ToString());

				//Get description
				sFieldInfo.DescriptionField = dRow[@"fldDescription"].ToString();

				//Get file
				if(isUpdateRevisionInfo)
				{
					sFieldInfo.FileField = UpdaterDBName;
				}
				else
				{
					sFieldInfo.FileField = dRow[@"fldFile"].ToString();
				}				

				isSuccess = true;

				return isSuccess;
			}
			catch(Exception ex)
			{
				AppendToMessageLog(ex.Message + ": " + (MethodInfo.GetCurrentMethod()).Name + ": " + (MethodInfo.GetCurrentMethod()).DeclaringType.Name);

				return isSuccess;
			}
		}

		/// <summary>
		/// Logs the row and executes its action against the target, returning whether the action's
		/// SQL ran. With isTableChecked, the row's TableField must already exist in the target,
		/// matched exactly; otherwise nothing runs. AddColumn and RemoveColumn act only when the
		/// column is absent or present, and the SQLConditional keys act on whether ConditionalField
		/// returns any row. SpecialXmlCheck and unlisted keys do nothing and return false.
		/// </summary>
		private bool SetTargetData(UpdateFieldInfo sFieldInfo, bool isTableChecked)
		{
			bool isSuccess = false;

			try
			{
				DisplayDescription(sFieldInfo.CountField.ToString(), sFieldInfo.DescriptionField, @"");

				if(isTableChecked)
				{
					if(CheckTargetTable(sFieldInfo))
					{
						switch(sFieldInfo.KeyField)
						{
							case DBActionKey.SpecialXmlCheck:

								break;

							case DBActionKey.RemoveTable:
							case DBActionKey.AddRow:
							case DBActionKey.RemoveRow:
							case DBActionKey.SQLNonConditional:

								isSuccess = SetTargetInfo(sFieldInfo);
								break;

							case DBActionKey.AddColumn:

								if(!CheckTargetColumn(sFieldInfo))
								{
									isSuccess = SetTargetInfo(sFieldInfo);
								}
								break;

							case DBActionKey.RemoveColumn:

								if(CheckTargetColumn(sFieldInfo))
								{
									isSuccess = SetTargetInfo(sFieldInfo);
								}
								break;

							case DBActionKey.SQLConditionalFalse:

								if(!CheckTargetConditional(sFieldInfo))
								{
									isSuccess = SetTargetInfo(sFieldInfo);
								}
								break;

							case DBActionKey.SQLConditionalTrue:

								if(CheckTargetConditional(sFieldInfo))
								{
									isSuccess = SetTargetInfo(sFieldInfo);
								}
								break;

							case DBActionKey.TextReplacement:

								isSuccess = ReplaceTargetInfo(sFieldInfo);
								break;

							case DBActionKey.SQLConditionalRegardless:

								// ConditionalField is executed here as a statement, not tested.
								// Its failure is logged, and SQLField still runs.
								SetTargetInfo(sFieldInfo.ConditionalField);
								isSuccess = SetTargetInfo(sFieldInfo);
								break;

							case DBActionKey.SpecialPrimaryKeysCheck:

								// Rebuilds tbl_equ or tbl_owlrng, chosen by TableField, through a
								// temporary table.
								isSuccess = ConfigureSpecialPrimaryKeys(sFieldInfo);
								break;

							default:
								break;

						}
					}
				}
				else
				{
					// Upon creation, the database table may not yet exist
					switch(sFieldInfo.KeyField)
					{
						case DBActionKey.AddTable:

							// Create the table unless it already exists
							if(!CheckTargetTable(sFieldInfo))
							{
								isSuccess = SetTargetInfo(sFieldInfo);
							}
							break;

						case DBActionKey.SQLNonConditionalWithoutTableCheck:

							isSuccess = SetTargetInfo(sFieldInfo);
							break;

						case DBActionKey.SQLConditionalFalseWithoutTableCheck:

							if(!CheckTargetConditional(sFieldInfo))
							{
								isSuccess = SetTargetInfo(sFieldInfo);
							}
							break;

						case DBActionKey.SQLConditionalTrueWithoutTableCheck:

							if(CheckTargetConditional(sFieldInfo))
							{
								isSuccess = SetTargetInfo(sFieldInfo);
							}
							break;
		
						case DBActionKey.SQLConditionalRegardlessWithoutTableCheck:

							SetTargetInfo(sFieldInfo.ConditionalField);
							isSuccess = SetTargetInfo(sFieldInfo);
							break;
					 }
				}

				return isSuccess;
			}
			catch(Exception ex)
			{
				AppendToMessageLog(ex.Message + ": " + (MethodInfo.GetCurrentMethod()).Name + ": " + (MethodInfo.GetCurrentMethod()).DeclaringType.Name);

				return isSuccess;
			}
		}

		/// <summary>
		/// Rewrites text in one column of the rows selected by SQLField. ConditionalField holds the
		/// old text, the word TextReplacement (found ignoring case) and the new text. Example: in
		/// "ChanTextReplacementChannel" the word starts at index 4, so the old text is "Chan" and
		/// the new text starts at 4 + 15 = 19, giving "Channel". The word at index 0 means empty
		/// old text, and nothing is done. Replace is case-sensitive and changes every occurrence in
		/// each value.
		/// </summary>
		private bool ReplaceTargetInfo(UpdateFieldInfo sFieldInfo)
		{
			bool isSuccess = false;
			OleDbConnection dbConnection = new OleDbConnection();

			try
			{
				if(OpenDatabaseConnection(ref dbConnection, false, false))
				{
					DataSet dataSet = new DataSet();
					OleDbDataAdapter dataAdapter = new OleDbDataAdapter();

					// SQLField is Trend Reader database  field name (i.e., Channel or Logger)
					// ConditionalField is old text and new text string delimited by the keyword TextReplacement
					// TableField is Trend Reader database table name (i.e., tbl_ScaleMsg)
					string value;
					string oldText;
					string newText;
					string replacer = @"TextReplacement";

					if(sFieldInfo.ConditionalField != null && sFieldInfo.ConditionalField.Length > 0)
					{
						int partition = sFieldInfo.ConditionalField.ToUpper().IndexOf(replacer.ToUpper());

						if(partition > 0)
						{
							// parse old and new text from Updater
							oldText = sFieldInfo.ConditionalField.Substring(0, partition);
							newText = sFieldInfo.ConditionalField.Substring(oldText.Length + replacer.Length);

							dataAdapter.SelectCommand = new OleDbCommand(sFieldInfo.SQLField, dbConnection);
							dataAdapter.Fill(dataSet, sFieldInfo.TableField);

							// Every selected row is edited in memory first; nothing reaches the
							// database until Update below. A DBNull in the column fails the string
							// cast and abandons the whole replacement with a log entry.
							foreach(DataRow dataRow in dataSet.Tables[0].Rows)
							{
								// Substitute the old text for the new text here
								value = (string) dataRow[sFieldInfo.ColumnField];
								value = value.Replace(oldText, newText);

								dataRow.BeginEdit();
								dataRow[sFieldInfo.ColumnField] = value;
								dataRow.EndEdit();
							}

							// The builder supplies the UPDATE command that Update needs, derived
							// from the SELECT in SQLField. It needs the selected columns to
							// include a primary key or unique column of the table.
							OleDbCommandBuilder dataCommand = new OleDbCommandBuilder(dataAdapter);
							dataAdapter.Update(dataSet, sFieldInfo.TableField);
							dataSet.AcceptChanges();

							isSuccess = true;
						}
					}
				}

				return isSuccess;
			}
			// Specifically handle OleDb exceptions
			catch(OleDbException)
			{
				// ignore these exceptions
				isSuccess = false;
				return isSuccess;
			}
			// Handle any other exceptions
			catch(Exception ex)
			{
				AppendToMessageLog(ex.Message + ": " + (MethodInfo.GetCurrentMethod()).Name + ": " + (MethodInfo.GetCurrentMethod()).DeclaringType.Name);
				return isSuccess;
			}
			finally
			{
				dbConnection.Close();
			}
		}

		/// <summary>
		/// Runs SQLField on the target as one statement with no parameters, returning true only
		/// when it executed without error. OleDb errors, such as a duplicate key or a missing
		/// table, are logged and return false.
		/// </summary>
		private bool SetTargetInfo(UpdateFieldInfo sFieldInfo)
		{
			bool isSuccess = false;
			OleDbConnection dbConnection = new OleDbConnection();

			try
			{
				if(OpenDatabaseConnection(ref dbConnection, false, false))
				{
					OleDbCommand dbCommand = new OleDbCommand();
					
					dbCommand.Connection = dbConnection;
					dbCommand.CommandType = CommandType.Text;
					dbCommand.CommandText = sFieldInfo.SQLField;

					dbCommand.ExecuteNonQuery();

					isSuccess = true;
				}

				return isSuccess;
			}
			// Specifically handle OleDb exceptions
			catch(OleDbException oleExcep)
			{
				AppendToMessageLog(oleExcep.Message + ": " + (MethodInfo.GetCurrentMethod()).Name + ": " + (MethodInfo.GetCurrentMethod()).DeclaringType.Name);
				isSuccess = false;
				return isSuccess;
			}
			// Handle any other exceptions
			catch(Exception ex)
			{
				AppendToMessageLog(ex.Message + ": " + (MethodInfo.GetCurrentMethod()).Name + ": " + (MethodInfo.GetCurrentMethod()).DeclaringType.Name);
				return isSuccess;
			}
			finally
			{
				dbConnection.Close();
			}
		}

		/// <summary>
		/// Runs any statement on a fresh target connection, binding parameterValues to the ?
		/// placeholders in order; OleDb parameters are positional, so their names are ignored. Null
		/// values become DBNull. Called with values for tbl_revisions rows and table copies, and
		/// with none for raw ConditionalField text.
		/// </summary>
		private bool SetTargetInfo(string sqlText, params object[] parameterValues)
		{
			bool isSuccess = false;
			OleDbConnection dbConnection = new OleDbConnection();

			try
			{
				if(OpenDatabaseConnection(ref dbConnection, false, false))
				{
					OleDbCommand dbCommand = new OleDbCommand();
					
					dbCommand.Connection = dbConnection;
					dbCommand.CommandType = CommandType.Text;
					dbCommand.CommandText = sqlText;

					// Positional parameters for the ? placeholders in the command text
					if(parameterValues != null)
					{
						foreach(object parameterValue in parameterValues)
						{
							dbCommand.Parameters.AddWithValue(@"?", parameterValue == null ? DBNull.Value : parameterValue);
						}
					}

					dbCommand.ExecuteNonQuery();

					isSuccess = true;
				}

				return isSuccess;
			}
			// Handle any other exceptions
			catch(Exception ex)
			{
				AppendToMessageLog(ex.Message + @": " + (MethodInfo.GetCurrentMethod()).Name + @": " + (MethodInfo.GetCurrentMethod()).DeclaringType.Name);
				return isSuccess;
			}
			finally
			{
				dbConnection.Close();
			}
		}

		// Note: ConfigureSpecialPrimaryKeys(sFieldInfo) is set up for two tables only at this point: tbl_equ and tbl_owlrng
		// If there are a lot of special cases for other tables, redesign to handle a partition sequence number in the strings
		private bool ConfigureSpecialPrimaryKeys(UpdateFieldInfo sFieldInfo)
		{
			// Only the exact names tbl_equ and tbl_owlrng are handled; any other TableField
			// returns false. The second bar and its label are shown for the rebuild and hidden
			// again when it returns normally.
			bool isSuccess = false;

			try
			{
				if(sFieldInfo.TableField == @"tbl_equ")
				{
					progressBar2.Minimum = 0;
					progressBar2.Maximum = 100;
					progressBar2.Value = 0;
					progressBar2.Visible = true;
					label2.Text = System.String.Empty;
					label2.Visible = true;

					isSuccess = ConfigureEqu(sFieldInfo);
				}

				if(sFieldInfo.TableField == @"tbl_owlrng")
				{
					progressBar2.Minimum = 0;
					progressBar2.Maximum = 100;
					progressBar2.Value = 0;
					progressBar2.Visible = true;
					label2.Text = System.String.Empty;
					label2.Visible = true;

					isSuccess = ConfigureOwlRng(sFieldInfo);
				}

				// Every config special case does its own thing, but return to initial state upon the Updater exit
				progressBar2.Visible = false;
				label2.Visible = false;

				return isSuccess;
			}
			catch(Exception ex)
			{
				AppendToMessageLog(ex.Message + ": " + (MethodInfo.GetCurrentMethod()).Name + ": " + (MethodInfo.GetCurrentMethod()).DeclaringType.Name);
				return isSuccess;
			}
		}

		/// <summary>
		/// Rebuilds tbl_equ with a primary key in six steps, each run only if the previous one
		/// succeeded: create TEMPtbl_equ with the key, copy tbl_equ into it, delete all rows of
		/// tbl_equ, copy them back, drop the temporary table and add the key to tbl_equ. The copy
		/// into the keyed temporary table removes duplicates, because each rejected insert is
		/// logged and skipped while the rest continue.
		/// </summary>
		private bool ConfigureEqu(UpdateFieldInfo sFieldInfo)
		{
			bool isSuccess = false;

			try
			{
				// This is a special case for the tbl_equ where a special PRIMARY KEY condition fails due to duplication
				// so, instead, the table will be recreated from scratch

				// Create temporary table
				sFieldInfo.DescriptionField = @"Configure tbl_equ ADD";
				// With isTableChecked false, AddTable runs only when TEMPtbl_equ doesn't exist
				// yet. If one is left over, SetTargetData returns false and no step runs.
				sFieldInfo.KeyField = DBActionKey.AddTable;
				sFieldInfo.TableField = @"TEMPtbl_equ";
				sFieldInfo.SQLField = @"CREATE TABLE TEMPtbl_equ (EQU_CHANNEL Long, EQU_EQUATION Short, EQU_EQUID Text(50), PRIMARY KEY(EQU_CHANNEL, EQU_EQUATION, EQU_EQUID));";

				// AddTable without checking if table name exists
				if(SetTargetData(sFieldInfo, false))
				{
					// Copy data from old tbl_equ to temporary TEMPtbl_equ
					sFieldInfo.KeyField = DBActionKey.SQLNonConditionalWithoutTableCheck;
					// CopyEqu uses ConditionalField for the row count that scales the progress
					// bar, and SQLField for the rows to copy.
					sFieldInfo.ConditionalField = @"SELECT COUNT(*) FROM tbl_equ";
					sFieldInfo.SQLField = @"SELECT * FROM tbl_equ";

					if(CopyEqu(sFieldInfo, true))
					{
						// Delete old tbl_equ
						sFieldInfo.DescriptionField = @"Configure tbl_equ DELETE";
						sFieldInfo.SQLField = @"DELETE * FROM tbl_equ";

						if(SetTargetInfo(sFieldInfo))
						{
							// Copy data from temporary TEMPtbl_equ to new tbl_equ
							sFieldInfo.ConditionalField = @"SELECT COUNT(*) FROM TEMPtbl_equ";
							sFieldInfo.SQLField = @"SELECT * FROM TEMPtbl_equ";
							// From here the inserts go to tbl_equ, because CopyEqu builds its
							// INSERT from TableField.
							sFieldInfo.TableField = @"tbl_equ";

							if(CopyEqu(sFieldInfo, false))
							{
								// Drop temporary TEMPtbl_equ
								sFieldInfo.DescriptionField = @"Configure tbl_equ DROP";
								sFieldInfo.SQLField = @"DROP TABLE TEMPtbl_equ";

								if(SetTargetInfo(sFieldInfo))
								{
									// Create PRIMARY KEY from old update formerly SQLConditionalFalse
									sFieldInfo.DescriptionField = @"Configure tbl_equ PRIMARY KEY";
									sFieldInfo.SQLField = @"ALTER TABLE tbl_equ ADD PRIMARY KEY (EQU_CHANNEL, EQU_EQUATION, EQU_EQUID)";
									// The result is already true here, so the return value doesn't
									// depend on the ALTER TABLE that follows.
									isSuccess = true;
									sFieldInfo.KeyField = DBActionKey.Ignore;

									if(SetTargetInfo(sFieldInfo))
									{
										sFieldInfo.DescriptionField = @"Configure tbl_equ PASS";
									}
								}
							}
						}
					}
				}

				return isSuccess;
			}
			catch(Exception ex)
			{
				AppendToMessageLog(ex.Message + ": " + (MethodInfo.GetCurrentMethod()).Name + ": " + (MethodInfo.GetCurrentMethod()).DeclaringType.Name);
				return isSuccess;
			}
		}

		/// <summary>
		/// Copies every row returned by SQLField into TableField, one parameterised INSERT per row
		/// on its own connection while the reader keeps this one. A null in any of the three
		/// columns makes the typed getter throw, which ends the copy and returns false. A failed
		/// insert is only logged, so true means the read finished, not that every row was inserted.
		/// isFirstPass maps progress onto 0 to 50 or 50 to 100.
		/// </summary>
		private bool CopyEqu(UpdateFieldInfo sFieldInfo, bool isFirstPass)
		{
			bool isSuccess = false;
			OleDbConnection dbConnection = new OleDbConnection();

			try
			{
				if(OpenDatabaseConnection(ref dbConnection, false, false))
				{
					// Trick for progress bar becasue we need to behave like a double pass
					OleDbCommand dbCommand = new OleDbCommand();
					int count = 0;
					int index = 0;
					int percentValue = 0;
					int channel;
					short equation;
					string equId;
					
					dbCommand.Connection = dbConnection;
					dbCommand.CommandType = CommandType.Text;
					dbCommand.CommandText = sFieldInfo.ConditionalField;

					DisplayDescription(sFieldInfo.CountField.ToString(), sFieldInfo.DescriptionField, @"");
					dbCommand.ExecuteNonQuery();
					// Number of rows to copy. A count of 0 never reaches the division below,
					// because the reader then has no rows.
					count = Convert.ToInt32(dbCommand.ExecuteScalar());

					dbCommand.CommandText = sFieldInfo.SQLField;
					OleDbDataReader dbReader = dbCommand.ExecuteReader();

					if(dbReader.HasRows)
					{
						while (dbReader.Read())
						{
							UpdatePercentage2();
							index++;
							channel = dbReader.GetInt32(dbReader.GetOrdinal(@"EQU_CHANNEL"));
							equation = dbReader.GetInt16(dbReader.GetOrdinal(@"EQU_EQUATION"));
							equId = dbReader.GetString(dbReader.GetOrdinal(@"EQU_EQUID"));

							sFieldInfo.DescriptionField = @"CopyEqu " + sFieldInfo.TableField + @" " + index.ToString();
							sFieldInfo.SQLField = @"INSERT INTO " + sFieldInfo.TableField + " (EQU_CHANNEL, EQU_EQUATION, EQU_EQUID) VALUES (?, ?, ?);";

							if(SetTargetInfo(sFieldInfo.SQLField, channel, equation, equId))
							{
								DisplayDescription(sFieldInfo.CountField.ToString(), sFieldInfo.DescriptionField, @"");
							}

							if(progressBar2.Value < progressBar2.Maximum)
							{
								// Example: 200 rows at index 50 give 5000 / 200 = 25, halved to
								// 12, or 62 on the second pass. The clamp to 1..100 applies before
								// halving.
								percentValue = index * 100;
								percentValue = percentValue / count;

								if(percentValue < 1)
								{
									percentValue = 1;
								}
								else if(percentValue > 100)
								{
									percentValue = 100;
								}

								percentValue = percentValue / 2;

								if(!isFirstPass)
								{
									percentValue += 50;
								}

								if(progressBar2.Value < percentValue)
								{
									// The bar moves at most one step per row, so with few rows it
									// lags behind its target: 10 rows on the first pass reach 10,
									// not 50.
									progressBar2.Value += 1;
								}
							}
						}
					}

					dbReader.Close();
					isSuccess = true;
				}

				return isSuccess;
			}
			// Specifically handle OleDb exceptions
			catch(OleDbException oleExcep)
			{
				AppendToMessageLog(oleExcep.Message + @": " + (MethodInfo.GetCurrentMethod()).Name + @": " + (MethodInfo.GetCurrentMethod()).DeclaringType.Name);
				isSuccess = false;
				return isSuccess;
			}
			// Handle any other exceptions
			catch(Exception ex)
			{
				AppendToMessageLog(ex.Message + @": " + (MethodInfo.GetCurrentMethod()).Name + @": " + (MethodInfo.GetCurrentMethod()).DeclaringType.Name);
				return isSuccess;
			}
			finally
			{
				dbConnection.Close();
			}
		}

		/// <summary>
		/// Same six-step rebuild as ConfigureEqu, for tbl_owlrng keyed on RNG_LOGGER and RNG_INDEX,
		/// so rows with a repeated pair are dropped when copied into TEMPtbl_owlrng.
		/// </summary>
		private bool ConfigureOwlRng(UpdateFieldInfo sFieldInfo)
		{
			bool isSuccess = false;

			try
			{
				// This is a special case for the tbl_OwlRng where a special PRIMARY KEY condition fails due to dirty data
				// so, instead, the table will be recreated from scratch

				// Create temporary table
				sFieldInfo.DescriptionField = @"Configure tbl_owlrng ADD";
				sFieldInfo.KeyField = DBActionKey.AddTable;
				sFieldInfo.TableField = @"TEMPtbl_owlrng";
				sFieldInfo.SQLField = @"CREATE TABLE TEMPtbl_owlrng (RNG_LOGGER Long, RNG_INDEX Long, RNG_MASK Text(50), RNG_CONFIG Text(50), RNG_RESISTOR Double, RNG_GAIN Double, RNG_OFFSET Double, PRIMARY KEY(RNG_LOGGER, RNG_INDEX));";

				// AddTable without checking if table name exists
				if(SetTargetData(sFieldInfo, false))
				{
					// Copy data from old tbl_owlrng to temporary TEMPtbl_owlrng
					sFieldInfo.ConditionalField = @"SELECT COUNT(*) FROM tbl_owlrng";
					sFieldInfo.KeyField = DBActionKey.SQLNonConditionalWithoutTableCheck;
					sFieldInfo.SQLField = @"SELECT * FROM tbl_owlrng";

					if(CopyOwlRng(sFieldInfo, true))
					{
						// Delete old tbl_owlrng
						sFieldInfo.DescriptionField = @"Configure tbl_owlrng DELETE";
						sFieldInfo.SQLField = @"DELETE * FROM tbl_owlrng";

						if(SetTargetInfo(sFieldInfo))
						{
							// Copy data from temporary TEMPtbl_owlrng to new tbl_owlrng
							sFieldInfo.ConditionalField = @"SELECT COUNT(*) FROM TEMPtbl_owlrng";
							sFieldInfo.SQLField = @"SELECT * FROM TEMPtbl_owlrng";
							sFieldInfo.TableField = @"tbl_owlrng";

							if(CopyOwlRng(sFieldInfo, false))
							{
								// Drop temporary TEMPtbl_owlrng
								sFieldInfo.DescriptionField = @"Configure tbl_owlrng DROP";
								sFieldInfo.SQLField = @"DROP TABLE TEMPtbl_owlrng";

								if(SetTargetInfo(sFieldInfo))
								{
									// Create PRIMARY KEY from old update formerly SQLConditionalFalse
									sFieldInfo.DescriptionField = @"Configure tbl_owlrng PRIMARY KEY";
									sFieldInfo.SQLField = @"ALTER TABLE tbl_owlrng ADD PRIMARY KEY (RNG_LOGGER, RNG_INDEX)";
									sFieldInfo.KeyField = DBActionKey.Ignore;
									// Set before the ALTER TABLE, as in ConfigureEqu.
									isSuccess = true;

									if(SetTargetInfo(sFieldInfo))
									{
										sFieldInfo.DescriptionField = @"Configure tbl_owlrng tbl_owlrng PASS";
									}
								}
							}
						}
					}
				}

				return isSuccess;
			}
			catch(Exception ex)
			{
				AppendToMessageLog(ex.Message + ": " + (MethodInfo.GetCurrentMethod()).Name + ": " + (MethodInfo.GetCurrentMethod()).DeclaringType.Name);
				return isSuccess;
			}
		}

		/// <summary>
		/// Seven-column counterpart of CopyEqu. Each value is fetched by column name, so the
		/// reader's column order doesn't matter, but the arguments must stay in the order of the
		/// INSERT column list.
		/// </summary>
		private bool CopyOwlRng(UpdateFieldInfo sFieldInfo, bool isFirstPass)
		{
			bool isSuccess = false;
			OleDbConnection dbConnection = new OleDbConnection();

			try
			{
				if(OpenDatabaseConnection(ref dbConnection, false, false))
				{
					// Trick for progress bar becasue we need to behave like a double pass
					OleDbCommand dbCommand = new OleDbCommand();
					int count = 0;
					int index = 0;
					int percentValue = 0;
					int logger;
					int rng_index;
					string mask;
					string config;
					double resistor;
					double gain;
					double offset;

					dbCommand.Connection = dbConnection;
					dbCommand.CommandType = CommandType.Text;
					dbCommand.CommandText = sFieldInfo.ConditionalField;

					DisplayDescription(sFieldInfo.CountField.ToString(), sFieldInfo.DescriptionField, @"");
					dbCommand.ExecuteNonQuery();
					count = Convert.ToInt32(dbCommand.ExecuteScalar());

					dbCommand.CommandText = sFieldInfo.SQLField;
					OleDbDataReader dbReader = dbCommand.ExecuteReader();

					if(dbReader.HasRows)
					{
						while (dbReader.Read())
						{
							UpdatePercentage2();
							index++;
							logger = dbReader.GetInt32(dbReader.GetOrdinal(@"RNG_LOGGER"));
							rng_index = dbReader.GetInt32(dbReader.GetOrdinal(@"RNG_INDEX"));
							mask = dbReader.GetString(dbReader.GetOrdinal(@"RNG_MASK"));
							config = dbReader.GetString(dbReader.GetOrdinal(@"RNG_CONFIG"));
							resistor = dbReader.GetDouble(dbReader.GetOrdinal(@"RNG_RESISTOR"));
							gain = dbReader.GetDouble(dbReader.GetOrdinal(@"RNG_GAIN"));
							offset = dbReader.GetDouble(dbReader.GetOrdinal(@"RNG_OFFSET"));

							sFieldInfo.DescriptionField = @"CopyEqu " + sFieldInfo.TableField + @" " + index.ToString();
							sFieldInfo.SQLField = @"INSERT INTO " + sFieldInfo.TableField + " (RNG_LOGGER, RNG_INDEX, RNG_MASK, RNG_CONFIG, RNG_RESISTOR, RNG_GAIN, RNG_OFFSET) VALUES (?, ?, ?, ?, ?, ?, ?);";

							if(SetTargetInfo(sFieldInfo.SQLField, logger, rng_index, mask, config, resistor, gain, offset))
							{
								DisplayDescription(sFieldInfo.CountField.ToString(), sFieldInfo.DescriptionField, @"");
							}

							if(progressBar2.Value < progressBar2.Maximum)
							{
								percentValue = index * 100;
								percentValue = percentValue / count;

								if(percentValue < 1)
								{
									percentValue = 1;
								}
								else if(percentValue > 100)
								{
									percentValue = 100;
								}

								percentValue = percentValue / 2;
								
								if(!isFirstPass)
								{
									percentValue += 50;
								}

								if(progressBar2.Value < percentValue)
								{
									progressBar2.Value += 1;
								}
							}
						}
					}

					dbReader.Close();
					isSuccess = true;
				}

				return isSuccess;
			}
			// Specifically handle OleDb exceptions
			catch(OleDbException oleExcep)
			{
				AppendToMessageLog(oleExcep.Message + @": " + (MethodInfo.GetCurrentMethod()).Name + @": " + (MethodInfo.GetCurrentMethod()).DeclaringType.Name);
				isSuccess = false;
				return isSuccess;
			}
			// Handle any other exceptions
			catch(Exception ex)
			{
				AppendToMessageLog(ex.Message + @": " + (MethodInfo.GetCurrentMethod()).Name + @": " + (MethodInfo.GetCurrentMethod()).DeclaringType.Name);
				return isSuccess;
			}
			finally
			{
				dbConnection.Close();
			}
		}

		/// <summary>
		/// Overload that checks the row's TableField.
		/// </summary>
		private bool CheckTargetTable(UpdateFieldInfo sFieldInfo)
		{
			bool isSuccess = false;

			try
			{
				isSuccess = CheckTargetTable(sFieldInfo.TableField);

				return isSuccess;
			}
			catch(Exception ex)
			{
				AppendToMessageLog(ex.Message + @": " + (MethodInfo.GetCurrentMethod()).Name + @": " + (MethodInfo.GetCurrentMethod()).DeclaringType.Name);

				return isSuccess;
			}
		}

		/// <summary>
		/// Lists the target's user tables through the OleDb schema. The restriction array is
		/// catalog, schema, table name and type, and "TABLE" excludes views and system tables. The
		/// name must match exactly, including case. A target that cannot be opened counts as
		/// lacking the table.
		/// </summary>
		private bool CheckTargetTable(string argTableName)
		{
			bool isSuccess = false;
			OleDbConnection dbConnection = new OleDbConnection();

			try
			{
				// Open the target DB connection
				if(OpenDatabaseConnection(ref dbConnection, false, false))
				{
					DataTable dataTable = dbConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new Object[] {null, null, null, "TABLE"});

					foreach(DataRow dataRow in dataTable.Rows)
					{
						if(dataRow["TABLE_NAME"].ToString() == argTableName)
						{
							isSuccess = true;
							break;
						}
					}
				}

				return isSuccess;
			}
			catch(Exception ex)
			{
				AppendToMessageLog(ex.Message  + @": " + (MethodInfo.GetCurrentMethod()).Name + @": " + (MethodInfo.GetCurrentMethod()).DeclaringType.Name);

				return isSuccess;
			}
			finally
			{
				dbConnection.Close();
			}
		}

		/// <summary>
		/// Looks for ColumnField among the columns the schema reports for TableField, matched
		/// exactly including case. Returns false when the table or the target is missing.
		/// </summary>
		private bool CheckTargetColumn(UpdateFieldInfo sFieldInfo)
		{
			bool isSuccess = false;
			OleDbConnection dbConnection = new OleDbConnection();

			try
			{
				// Open the target DB connection
				if(OpenDatabaseConnection(ref dbConnection, false, false))
				{
					DataTable dataTable = dbConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, new Object[] {null, null, sFieldInfo.TableField, null});
					
					foreach(DataRow dataRow in dataTable.Rows)
					{
						if(dataRow["COLUMN_NAME"].ToString() == sFieldInfo.ColumnField)
						{
							isSuccess = true;
							break;
						}
					}
				}

				return isSuccess;
			}
			catch(Exception ex)
			{
				AppendToMessageLog(ex.Message  + @": " + (MethodInfo.GetCurrentMethod()).Name + @": " + (MethodInfo.GetCurrentMethod()).DeclaringType.Name);

				return isSuccess;
			}
			finally
			{
				dbConnection.Close();
			}
		}

		/// <summary>
		/// True when ConditionalField returns at least one row, whatever its values. Example:
		/// "SELECT COUNT(*) FROM t" always returns one row, even with a count of 0, so it is true;
		/// a SELECT whose WHERE matches nothing is false. A query that fails is logged and counts
		/// as false.
		/// </summary>
		private bool CheckTargetConditional(UpdateFieldInfo sFieldInfo)
		{
			bool isSuccess = false;
			OleDbConnection dbConnection = new OleDbConnection();

			try
			{
				// Open the target DB connection
				if(OpenDatabaseConnection(ref dbConnection, false, false))
				{
					OleDbCommand dbCommand = new OleDbCommand();
					
					dbCommand.Connection = dbConnection;
					dbCommand.CommandType = CommandType.Text;
					dbCommand.CommandText = sFieldInfo.ConditionalField;

					OleDbDataReader dbReader = dbCommand.ExecuteReader();

					if(dbReader.HasRows)
					{
						isSuccess = true;
					}

					dbReader.Close();
				}

				return isSuccess;
			}
			catch(Exception ex)
			{
				AppendToMessageLog(ex.Message  + @": " + (MethodInfo.GetCurrentMethod()).Name + @": " + (MethodInfo.GetCurrentMethod()).DeclaringType.Name);

				return isSuccess;
			}
			finally
			{
				dbConnection.Close();
			}
		}
		
		// Invokes a delegate method on a background thread to append to the message log
		private void AppendToMessageLog(string logEntry)
		{
			// Each entry gets its own background thread, so the file write doesn't block the UI
			// thread, and background threads don't keep the process alive. Nothing orders these
			// threads, so entries may reach the file in a different order than they were logged.
			try
			{
				// Create threaded object
				AppendToMessageLogThreader threader = new AppendToMessageLogThreader() ;
				threader.LogEntry = logEntry;

				// Create delegate method to invoke
				threader.StartDelegate = new StartAppendToMessageLogDelegate(AppendToLog);

				// Start the stream threader on its own thread
				Thread thread = new Thread(new ThreadStart(threader.StartThreading));

				// Make this thread a background thread so it doesn't hang around after program termination
				thread.IsBackground = true;
				thread.Start();
			}
			catch(Exception)
			{
				// ignore this general exception
			}
		}

		/// <summary>
		/// Signature of the method the background thread calls, bound to AppendToLog.
		/// </summary>
		private delegate void StartAppendToMessageLogDelegate( string logEntry );

		// Carries the log entry to the background thread
		private class AppendToMessageLogThreader
		{
			public string LogEntry;
			public StartAppendToMessageLogDelegate StartDelegate;

			/// <summary>
			/// Thread entry point; LogEntry and StartDelegate must be set before the thread starts.
			/// </summary>
			public void StartThreading()
			{
				StartDelegate(LogEntry);
			}
		}

		/// <summary>
		/// Appends one line to the log file chosen by GetLogName, made of the date, the time, a
		/// tab, the entry and "_d". When that file is new, blank lines are written first. Any
		/// failure drops the entry without a message.
		/// </summary>
		private void AppendToLog(string logEntry)
		{
			try
			{
				string logPath = @"";
				string logName = @"L0000000.log";
				string fileName = @"";
				bool isNewLog = false;

				GetLogPath(ref logPath);
				fileName = logPath + logName;
				GetLogName(ref fileName, ref isNewLog);

				// A chosen name shorter than 15 characters is replaced by the first log name in
				// logPath.
				if(fileName == null || fileName.Length < 15)
				{
					fileName = logPath + @"L0000000.log";
				}

				// Mark all records with _d which are for debugging
				logEntry = System.DateTime.Now.ToShortDateString() + @" " +
					System.DateTime.Now.ToLongTimeString() + "\t" + logEntry + @"_d";

				// Insert two new lines if this is a new log
				StreamWriter writer = File.AppendText(fileName);

				if(isNewLog)
				{
					writer.Write("\n");
					writer.WriteLine("\n");
				}

				// Append log entry
				writer.WriteLine(logEntry);
				
				// Write the whole line upon each entry so any application can read a fresh version
				writer.Flush();
				writer.Close();
			}
			catch(Exception)
			{
				// ignore this general exception
			}
		}

		/// <summary>
		/// Returns MessageLogPath with a trailing backslash added when it is non-empty and lacks
		/// one.
		/// </summary>
		private void GetLogPath(ref string logPath)
		{
			try
			{
				logPath = MessageLogPath;

				if(logPath != null && logPath.Length > 0 && logPath.LastIndexOf(@"\") != logPath.Length - 1)
				{
					logPath = logPath + @"\";
				}
			}
			catch(Exception)
			{
				// ignore this general exception
			}
		}

		/// <summary>
		/// Chooses the log file: the first of L0000000.log, L0000001.log and so on that either
		/// doesn't exist yet, flagged through isNewLog, or is at most 1,000,000 bytes. Each file
		/// over the limit advances the seven-digit counter by one in decimal. If no candidate
		/// qualifies, logName keeps the caller's value.
		/// </summary>
		private void GetLogName(ref string logName, ref bool isNewLog)
		{
			try
			{
				string logPrefix = @"L";
				string logZins = @"0000000";
				string logType = @".log";
				string logPath = MessageLogPath;
				string seedString = @"";
				string takerString = @"";
				int takerInt = 0;

				if(logPath != null && logPath.Length > 0 && logPath.LastIndexOf(@"\") != logPath.Length - 1)
				{
					logPath = logPath + @"\";
				}

				// Determine log name by number of base-n digits
				for (long i = 0; i < 10000000; i++)
				{
					//See if it exists
					if (File.Exists(logPath + logPrefix + logZins + logType))
					{
						// Check the file length to see if its over the size limit
						FileInfo fInfo = new FileInfo(logPath + logPrefix + logZins + logType);

						// Over the size limit: move to the next number rather than appending here.
						if(fInfo.Length > 1000000)
						{
							// Try to find an incremented file name up to 
							// 7 times or up to million of new log entries
							seedString = logZins;
							takerString = @"";
							// Carry: each trailing 9 is cut off and a 0 is added to takerString,
							// and the first other digit is incremented. Example: for "0000009", j
							// 6 strips the 9 and j 5 turns the last remaining 0 into 1, giving
							// "00000" + "1" + "0".
							for(int j = logZins.Length - 1; j > 0 ; j--)
							{
								if(seedString.EndsWith(@"9"))
								{
									seedString = seedString.Substring(0, j);
									takerString += @"0";
								}
								else
								{
									takerInt = Convert.ToInt32(seedString.Substring(seedString.Length - 1, 1));
									takerInt++;

									logZins = seedString.Substring(0, j) + takerInt.ToString() + takerString;
									break;
								}
							}
						}
						else
						{
							logName = logPath + logPrefix + logZins + logType;
							break;
						}
					}
					else
					{
						isNewLog = true;
						logName = logPath + logPrefix + logZins + logType;
						break;
					}
				}
			}
			catch(Exception)
			{
				// ignore this general exception
			}
		}

		/// <summary>
		/// Returns the localized string for resourceName in the culture captured at construction,
		/// or resourceDefault when the lookup gives null, an empty string or throws.
		/// </summary>
		private string GetResource(string resourceName, string resourceDefault)
		{
			string resourceString = resourceDefault;

			try
			{
				string resourceValue = @"";

				resourceValue = RM.GetString(resourceName, CI);

				if(resourceValue != null && resourceValue.Length > 0)
				{
					resourceString = resourceValue;
				}

				return resourceString;
			}
			catch(Exception ex)
			{
				AppendToMessageLog(ex.Message + @": " + (MethodInfo.GetCurrentMethod()).Name + @": " + (MethodInfo.GetCurrentMethod()).DeclaringType.Name);
				return resourceString;
			}
		}

		/// <summary>
		/// Modal OK box owned by this form. The security handlers use it when IsStayOpen is set,
		/// with the method name as the caption.
		/// </summary>
		private void MsgOK(string msgHeader, string msg, MessageBoxIcon msgIcon)
		{
			try
			{
				MessageBox.Show(this, msg, msgHeader, MessageBoxButtons.OK, msgIcon);
			}
			catch(Exception)
			{
				// ignore this general exception
			}
		}
	}
}
