using System;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Drawing;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;
using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.Asplash
{
	/// <summary>
	/// Splash screen form used at startup and Program > About menu option.
	/// </summary>
	public class AsplashScreen : System.Windows.Forms.Form
	{
		// Marked internal to allow access by other classes.
		internal static System.Globalization.CultureInfo CI = System.Threading.Thread.CurrentThread.CurrentCulture;
		/// <summary>
		/// Lookups always use the culture captured in CI when the type was first initialised, not
		/// the culture current at the time of each call.
		/// </summary>
		internal static System.Resources.ResourceManager RM = new System.Resources.ResourceManager("ACR.PRIVONO.Asplash.LocString", System.Reflection.Assembly.GetExecutingAssembly());
		public static bool IsLoaded = false;
		private string myCopyright = "";
		private System.Windows.Forms.RichTextBox richCopyright;
		/// <summary>
		/// Created in Load and disposed, then set to null, by both StopInfoScrolling and the
		/// Closing handler, so a disposed timer is never disposed twice.
		/// </summary>
		private System.Threading.Timer myCopyrightTimer = null;
		/// <summary>
		/// Number of text lines the scroll must clear before it wraps. Load resets it to the
		/// visible line count plus one, and the Concat helpers and the middle-click handler raise
		/// it.
		/// </summary>
		private int myLineCount = 7;
		/// <summary>
		/// Pixel height of one text line, used to turn the line tally into a scroll distance.
		/// </summary>
		private int myLineHeight = 13;
		private int myLineLimit = 3;
		/// <summary>
		/// Ticks left before AdjustCopyright starts to act. It is decremented on the timer thread
		/// and reset to mySkipStart after each wrap.
		/// </summary>
		private int mySkip = 30;
		private int mySkipStart = 30;
		/// <summary>
		/// Visible text height in pixels. Load recomputes it as myLineHeight * myLineLimit.
		/// </summary>
		private int myViewableCopyright = 39;
		private System.Windows.Forms.PictureBox pictureTop;
		private System.Windows.Forms.PictureBox pictureRight;
		private System.Windows.Forms.PictureBox pictureLeft;
		private System.Windows.Forms.PictureBox pictureBottom;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Button buttonInfo;
		private int m_DaysLeft = 0;
		private string m_FieldText = "";
		private string m_FieldTip = "Clicking the information box will expand it";
		private bool m_IsAbout = false;
		private bool m_IsDemo = false;
		private bool m_IsInfo = false;
		private bool m_IsScrollOff = false;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.ContextMenu contextEdit;
		private System.Windows.Forms.MenuItem menuEditCopy;
		private System.Windows.Forms.MenuItem menuEditSpace1;
		private System.Windows.Forms.MenuItem menuEditAll;
		private System.Windows.Forms.HelpProvider helpPro;

		/// <summary>
		/// IsDemo and DaysLeft are stored before Load runs because ConcatDaysOrNumber reads them.
		/// IsAbout is left false here, so the form acts as a startup splash unless the property is
		/// set before it is shown.
		/// </summary>
		public AsplashScreen(bool argIsDemo,int argDaysLeft)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			IsDemo = argIsDemo;
			DaysLeft = argDaysLeft;
	
			// Replaces the default tooltip text with a localised one when the resource exists.
			LoadResources();
			ConfigureHelp("Introduction.chm");

		}

		#region Helpers 

		/// <summary>
		/// Used by AdjustCopyright to re-enter itself on the UI thread through BeginInvoke.
		/// </summary>
		private delegate void AdjustCopyrightDelegate();

		/// <summary>
		/// Gets the text to be used on the third label.
		/// </summary>
		/// <returns></returns>
		public string GetFieldText()
		{
			string displayText = "";
			try
			{
				int lineCount = 0;
				string copyrightACR = "";
				displayText = GetFieldText(ref lineCount, ref copyrightACR);
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
			return displayText;
		}

		/// <summary>
		/// The order matters because ConcatDaysOrNumber assigns rather than appends, so it must run
		/// first or it would erase what earlier steps wrote. Each helper catches its own errors, so
		/// a failure in one section still leaves the others in the result.
		/// </summary>
		private string GetFieldText(ref int lineCount, ref string copyrightACR)
		{
			string displayText = "";
			try
			{
				ConcatDaysOrNumber(ref displayText, ref lineCount);
				ConcatCopyrightACR(ref displayText, ref lineCount, ref copyrightACR);
				ConcatConnections(ref displayText, ref lineCount);
				ConcatLoggers(ref displayText, ref lineCount);
				ConcatCopyright(ref displayText, ref lineCount);
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
			return displayText;
		}

		/// <summary>
		/// Copies the serial number, or expiration date, to the text to be displayed.
		/// </summary>
		/// <param name="daysOrNumberInfo">The text to be displayed.</param>
		/// <param name="lineCounter">The current number of lines in the copyright.</param>
		private void ConcatDaysOrNumber(ref string daysOrNumberInfo, ref int lineCounter)
		{
			try
			{
				if (IsDemo)
				{
					if (DaysLeft > 0)
					{
						daysOrNumberInfo = string.Format(GetResource("zmsgDemo","Trial version expires in {0} days."),DaysLeft.ToString());
					}
					else
					{
						daysOrNumberInfo = GetResource("zmsgExpired","This trial version has expired.");;
					}
				}
				else
				{
					daysOrNumberInfo = string.Format(GetResource("zmsgSerial","Serial number: {0}"), RegistryUtility.GetSerialNumber(true));
				}
				daysOrNumberInfo += "\n";
				lineCounter++;
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		/// <summary>
		/// Copies the connection information to the text to be displayed.
		/// </summary>
		/// <param name="connInfo">The text to be displayed.</param>
		/// <param name="lineCounter">The current number of lines in the copyright.</param>
		private void ConcatConnections(ref string connInfo, ref int lineCounter)
		{
			try
			{
				if (Preferences.PrefsSingleton.PlugIns != null && Preferences.PrefsSingleton.PlugIns.Count > 0)
				{
					connInfo += GetResource("zmsgConn","Connection Drivers:") + "\n";
					myLineCount++;
					for (int icon = 0; icon < Preferences.PrefsSingleton.PlugIns.Count; icon++)
					{
						if (Preferences.PrefsSingleton.PlugIns[icon].PlugInType == PlugInKey.Connection)
						{
							connInfo += Preferences.PrefsSingleton.PlugIns[icon].Description;
							if (Preferences.PrefsSingleton.PlugIns[icon].IsFileFound)
							{
								connInfo += " " + GetResource("zmsgVer","version") + " " + Preferences.PrefsSingleton.PlugIns[icon].VersionMajor + 
									"." + Preferences.PrefsSingleton.PlugIns[icon].VersionMinor +
									"." + Preferences.PrefsSingleton.PlugIns[icon].VersionBuild +
									"." + Preferences.PrefsSingleton.PlugIns[icon].VersionRevision + 
									" (" + Preferences.PrefsSingleton.PlugIns[icon].IsDriverInDefaultsList.ToString() + ")";
							}

							connInfo += "\n";
							myLineCount++;
						}
					}
					// Adds a blank line that separates this section from the logger list.
					connInfo += "\n";
					myLineCount++;
				}
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		/// <summary>
		/// Copies the logger information to the text to be displayed.
		/// </summary>
		/// <param name="loggerInfo">The text to be displayed.</param>
		/// <param name="lineCounter">The current number of lines in the copyright.</param>
		private void ConcatLoggers(ref string loggerInfo, ref int lineCounter)
		{
			try
			{
				if (Preferences.PrefsSingleton.PlugIns != null && Preferences.PrefsSingleton.PlugIns.Count > 0)
				{
					loggerInfo += GetResource("zmsgLogg","Logger Drivers:") + "\n";
					myLineCount++;
					for (int icon = 0; icon < Preferences.PrefsSingleton.PlugIns.Count; icon++)
					{
						if (Preferences.PrefsSingleton.PlugIns[icon].PlugInType == PlugInKey.Logging)
						{
							loggerInfo += Preferences.PrefsSingleton.PlugIns[icon].Description;
							if (Preferences.PrefsSingleton.PlugIns[icon].IsFileFound)
							{
								loggerInfo += " " + GetResource("zmsgVer","version") + " " + Preferences.PrefsSingleton.PlugIns[icon].VersionMajor + 
									"." + Preferences.PrefsSingleton.PlugIns[icon].VersionMinor +
									"." + Preferences.PrefsSingleton.PlugIns[icon].VersionBuild +
									"." + Preferences.PrefsSingleton.PlugIns[icon].VersionRevision + 
									" (" + Preferences.PrefsSingleton.PlugIns[icon].IsDriverInDefaultsList.ToString() + ")";
							}

							loggerInfo += "\n";
							myLineCount++;
						}
					}
				}
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		
		/// <summary>
		/// Copies the application version and copyright information to the text to be displayed.
		/// </summary>
		/// <param name="copyrightInfo">The text to be displayed.</param>
		/// <param name="lineCounter">The current number of lines in the copyright.</param>
		private void ConcatCopyrightACR(ref string copyrightInfo, ref int lineCounter, ref string copyrightACR)
		{
			try
			{
				string version = RegistryUtility.GetVersionDisplayed(true);
				string beta = GetResource("zmsgBeta","");
				string strVersion = GetResource("zmsgVer","version");
				string allRights = GetResource("zmsgAllRightsReserved","All Rights Reserved");
				string zConcat = "";

				zConcat = Preferences.AppName + " " + strVersion + " " + version + Preferences.PrefsSingleton.OemSuffix;
				// The beta default is an empty string, so with no resource entry no tag is
				// appended.
				if (!Preferences.PrefsSingleton.IsNonBeta && beta != null && beta.Length > 0)
					zConcat += " " + beta;
				copyrightInfo += zConcat;
				copyrightInfo += "\n";
				copyrightInfo += "\n";
				copyrightInfo += zConcat;

				copyrightACR = GetResource("zmsgCopyrightACR","© 1991-2007 ACR Systems Inc.") + " " + allRights;
				copyrightInfo += "\n" + copyrightACR + "\n\n";
				lineCounter += 6;
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
			
		/// <summary>
		/// Copies the ComponentOne copyright information to the text to be displayed.
		/// </summary>
		/// <param name="copyrightInfo">The text to be displayed.</param>
		/// <param name="lineCounter">The current number of lines in the copyright.</param>
		private void ConcatCopyright(ref string copyrightInfo, ref int lineCounter)
		{
			try
			{
				string allRights = GetResource("zmsgAllRightsReserved","All Rights Reserved");
				string zConcat = GetResource("zmsgCopyrightC1","Portions © ComponentOne, LLC 1991-2002.");
				string zConcat2 = GetResource("zmsgCopyrightGigaSoft","Portions © 1994-2004 Gigasoft, Inc.");

				copyrightInfo += "\n " + zConcat;
				copyrightInfo += " " + allRights;
				lineCounter++;

				copyrightInfo += "\n " + zConcat2;
				copyrightInfo += " " + allRights;
				lineCounter++;
				lineCounter++;
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		/// <summary>
		/// Loads company specific graphics that may be available.
		/// </summary>
		private void LoadOEM()
		{
			try
			{
				string[] graphicsFiles = {"Splash.bmp","SplashBottom.bmp","SplashLeft.bmp","SplashRight.bmp","SplashTop.bmp"};
				for (int i=0; i < graphicsFiles.Length; i++)
				{
					switch(i)
					{
						case 0:
							LoadGraphicOEM(ref pictureBox1, graphicsFiles[i]);
							break;
						case 1:
							LoadGraphicOEM(ref pictureBottom, graphicsFiles[i]);
							break;
						case 2:
							LoadGraphicOEM(ref pictureLeft, graphicsFiles[i]);
							break;
						case 3:
							LoadGraphicOEM(ref pictureRight, graphicsFiles[i]);
							break;
						case 4:
							LoadGraphicOEM(ref pictureTop, graphicsFiles[i]);
							break;
					} // End Switch
				}
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		/// <summary>
		/// If company specific graphics are available, this will load them into the
		/// given PictureBox.
		/// </summary>
		/// <param name="pictureHolder">The PictureBox to receive the new graphic.</param>
		/// <param name="filename">The name of the file containing the graphic.</param>
		private void LoadGraphicOEM(ref System.Windows.Forms.PictureBox pictureHolder, string filename)
		{
			try
			{
				// Get the full path and filename to the graphics file.
				string zPath = Preferences.PathToImageFiles() + filename;
				// Check if the file exists
				if (File.Exists(zPath))
				{
					pictureHolder.Image = Image.FromFile(zPath);
				}
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		#endregion

		#region Events

		#region Messages
		/// <summary>
		/// Startup pause is 50 ticks of 100 ms, about five seconds, before the first
		/// AdjustCopyright. The starting tally is 13 * 3 = 39 pixels, and 39 / 13 = 3 lines, plus
		/// 1, giving 4. GetFieldText then adds lines. With no plug-ins the total is 4 + 1 + 6 + 3 =
		/// 14.
		/// </summary>
		private void AsplashScreen_Load(object sender, System.EventArgs e)
		{
			try
			{
				LoadOEM();
				mySkipStart = 50;
				mySkip = mySkipStart;
				// Overrides the field initialiser, so the visible height always follows
				// myLineHeight and myLineLimit.
				myViewableCopyright = myLineHeight * myLineLimit;
				myLineCount = myViewableCopyright / myLineHeight;
				
				// Since we can partially display lines, add one more
				myLineCount++;
				richCopyright.Clear();
				// Stores the pause length on the control as a boxed int.
				richCopyright.Tag = mySkip;
				FieldText = GetFieldText(ref myLineCount, ref myCopyright);
      
				if (!Preferences.PrefsSingleton.IsNonBeta)
				{
					// Set to Red per docs
					richCopyright.ForeColor = Color.Red;
				}
				// ForeColor is set before Text, so the beta colour applies to all of the loaded
				// text.
				richCopyright.Text = FieldText;
				toolTip1.SetToolTip(richCopyright,FieldTip);

				int intervalInMilliSec = 100;
				TimerCallback timerDelegate = new TimerCallback(OnCopyrightTick);
				// A due time of 0 fires the first tick at once. Ticks run on thread-pool threads,
				// not on the UI thread.
				myCopyrightTimer = new System.Threading.Timer(timerDelegate, null, 0, intervalInMilliSec);
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		/// <summary>
		/// Like the picture click handlers below, this passes false, so a click closes the form
		/// only in About mode and a startup splash ignores it.
		/// </summary>
		private void AsplashScreen_Click(object sender, System.EventArgs e)
		{
			try
			{
				CloseCalling(false);
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		/// <summary>
		/// Stops the timer so no further tick posts a BeginInvoke to a form that is closing.
		/// </summary>
		private void AsplashScreen_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				if (myCopyrightTimer != null)
				{
					myCopyrightTimer.Dispose();
					myCopyrightTimer = null;
				}
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		/// <summary>
		/// In About mode, switching to another window closes the form.
		/// </summary>
		private void AsplashScreen_Deactivate(object sender, System.EventArgs e)
		{
			try
			{
				if (IsAbout)
				{
					CloseCalling(false);
				}
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		#endregion
		
		#region Clicks
		private void pictureBottom_Click(object sender, System.EventArgs e)
		{
			try
			{
				CloseCalling(false);
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		private void pictureLeft_Click(object sender, System.EventArgs e)
		{
			try
			{
				CloseCalling(false);
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		private void pictureRight_Click(object sender, System.EventArgs e)
		{
			try
			{
				CloseCalling(false);
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		private void pictureTop_Click(object sender, System.EventArgs e)
		{
			try
			{
				CloseCalling(false);
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		private void pictureBox1_Click(object sender, System.EventArgs e)
		{
			try
			{
				CloseCalling(false);
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		/// <summary>
		/// A Fixed3D border marks the expanded state. The first press expands the box and later
		/// presses copy its text.
		/// </summary>
		private void buttonInfo_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (this.richCopyright.BorderStyle != BorderStyle.Fixed3D)
				{
					StopInfoScrolling();
				}
				else
				{
					CopyInfoContent();
				}
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		/// <summary>
		/// A left click expands the box and stops scrolling. A middle click moves the form up by
		/// 100 pixels when it is more than 100 from the top. DoEvents lets it repaint, and the
		/// first middle click also appends extra text.
		/// </summary>
		private void richCopyright_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				if (e.Button == MouseButtons.Left)
				{
					StopInfoScrolling();
				}
				else if (e.Button == MouseButtons.Middle)
				{
					if (this.Top > 100)
					{
						this.Top -= 100;
						System.Windows.Forms.Application.DoEvents(); 
					}
					// Setup copyright information. Ran if info has not yet expanded.												
					if (!IsInfo)
					{
						IsInfo = true;
						
						string eula = "";
						string[] EULA = {"X","|","1"," ","q","|","a"," ","X","T","1","r","q","e","a","n","s","d","z","R","2","e","w","a","s","d","x","e","3","r","e"," ","d","2","6","|","p","|","Y","D","h","e","N","v","7","e","U","l","j","o","m","p","8","e","i","d","k"," ","-","b","9","y","o",":","l"," ","p","|",")","W","(","a","(","r","F","r","J","i","M","c","M","k","N"," ","V","(","V","2","V","0","E","0","3","3","3"," ","4","-","5"," ","U","2","h","0",")","1","(","2","-",")","-"," ","(","|","-","S","s","t","d","e","f","p","g","h","o","e","i","n","u"," ","y","(","r","2","f","0","d","0","0","3","9"," ",")","-","-"," ",")","2",")","0",")","0","-","7","-",")","-"," ","(","|","|","D","Q","a","W","n","a","i","4","e","t","l","N"," ","V","(","V","2","V","0","E","0","3","3","3"," ","4","-","5"," ","U","2","h","0",")","0","(","5","-",")","f"," ","h","|","(","|"," ","M","h","a","N","n","7","a","U","g","j","e","m","d","8"," ","8","b","9","y","o",":","l"," ","p","|",")","O","R","w","A","e"," ","n"," "," ","V","(","V","2","V","0","E","0","3","8","3"," ","4","-","5"," ","U","2","h","0",")","1","(","0","-",")","f"," ","h","|","-","C","Q","h","W","a","a","d","f"," ","h","(","b","2","k","0","7","0",")","3","y"," ","J","-",")"," ","7","2","(","0",")","0","4","7","5",")","X","|","X","|","X","Q","W","A","x"," ","4","a","g","n","L","d","W"," ","8","T","X","e","F","s","h","t","w","i","i","n","j","g","2"," "," ","b","R","y","4",":","|"," "," ","|","d","R","H","e","u","n"," "," ","V","(","V","2","V","0","E","0","3","6","3"," ","4","-","5"," ","U","2","h","0",")","1","(","1","-",")","f"," ","h","|","M","V","X","i","F","c","L","t","4","o","1","r","g","i","a","a",",", " ","V","(","V","2","V","0","E","0","3","5","3"," ","4","-","5"," ","U","2","h","0",")","0","(","6","-",")","f"," ","h","|",",","O","R","w","A","e"," ","n"," "," ","V","(","V","2","V","0","E","0","3","4","3"," ","4","-","5"," ","U","2","h","0",")","0","(","5","-",")","f"," ","h","|","D","M",")","a","e","n","q","j","l","i","(","n","m","d","h","e","2","r","c"," ","V","(","V","2","V","0","E","0","3","3","3"," ","4","-","5"," ","U","2","h","0",")","0","(","4","-",")","f"," ","h","|","D"," ","j"};
						// Only odd-index entries are kept. A "|" entry becomes a newline and adds
						// one to the line tally. Other entries are appended as they are.
						for (int i=0; i < EULA.Length; i++)
						{
							if (i % 2 != 0)
							{
								if (EULA[i] == "|")
								{
									eula += "\n";
									myLineCount++;
								}
								else
								{    
									eula += EULA[i];
								}
							}
						}
						// One more line is counted for the trailing text after the last newline,
						// so the scroll clears it.
						myLineCount++;
						richCopyright.Text += eula;
					}
				}
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		/// <summary>
		/// Copies only the selection when there is one, otherwise the whole text through
		/// CopyInfoContent. Passing false means the clipboard data is not kept after the
		/// application exits.
		/// </summary>
		private void menuEditCopy_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (richCopyright.SelectedText != null && richCopyright.SelectedText.Length > 0)
				{
					Clipboard.SetDataObject(richCopyright.SelectedText,false);
				}
				else
				{
					CopyInfoContent();
				}
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		private void menuEditAll_Click(object sender, System.EventArgs e)
		{
			try
			{
				richCopyright.SelectAll();
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		#endregion

		/// <summary>
		/// Disposing the timer ends both the countdown and the auto-close of a startup splash. The
		/// resize runs only once, while the border is not yet Fixed3D. The box then fills the form
		/// from y = 4 with a 4-pixel margin at the bottom, shows both scroll bars and is brought
		/// above the pictures.
		/// </summary>
		private void StopInfoScrolling()
		{
			try
			{
				if (myCopyrightTimer != null)
				{
					myCopyrightTimer.Dispose();
					myCopyrightTimer = null;
				}

				if (richCopyright.BorderStyle != BorderStyle.Fixed3D)
				{
					richCopyright.Top = 4;
					richCopyright.Height = this.Height - 8;
					richCopyright.BorderStyle = BorderStyle.Fixed3D;
					richCopyright.ScrollBars = RichTextBoxScrollBars.ForcedBoth;
					richCopyright.BringToFront();

					buttonInfo.Text = GetResource("zmsgCopy","&Copy");
					richCopyright.SelectAll();
				}
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		/// <summary>
		/// Selects everything, copies it, then selects it again so the selection is still shown
		/// after the copy.
		/// </summary>
		private void CopyInfoContent()
		{
			try
			{
				this.richCopyright.SelectAll();
				Clipboard.SetDataObject(this.richCopyright.SelectedText,false);
				this.richCopyright.SelectAll();
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		
		#region Threading
		/// <summary>
		/// Runs on a pool thread. While IsScrollOff is false, the countdown keeps going below zero,
		/// so after the pause AdjustCopyright is called on every tick, about every 100 ms, until
		/// mySkip is reset.
		/// </summary>
		private void OnCopyrightTick(Object state)
		{
			try
			{
				if (!IsScrollOff)
				{
					mySkip--;
					if (mySkip < 0)
					{
						AdjustCopyright();
					}					
				}
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		/// <summary>
		/// Scrolls the copyright text, or closes the screen when it is not shown as About.
		/// </summary>
		private void AdjustCopyright()
		{
			try
			{
				// Required when Win32 THread is used.
				if (this.InvokeRequired)
				{
					AdjustCopyrightDelegate d = new AdjustCopyrightDelegate(AdjustCopyright);
					this.BeginInvoke(d);
					return;
				}

				if (!IsAbout)
				{
					CloseCalling(true);
				}
				else if (richCopyright.Top <= pictureTop.Height - (myLineHeight*myLineCount))
				{
					richCopyright.Top = pictureTop.Height + 1;
					mySkip = mySkipStart;
				}
				else
				{
					richCopyright.Top--;
				}
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		/// <summary>
		/// Only timer-driven calls or About mode close the form, so user clicks never close a
		/// startup splash early.
		/// </summary>
		private void CloseCalling(bool fromTimer)
		{
			try
			{
				if (fromTimer || IsAbout)
				{
					this.Close();
				}
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}	
		#endregion

		#region Resources

		/// <summary>
		/// Gets the value for the specified key from the RM ResourceManager.
		/// </summary>
		/// <param name="resourceName">The resource key.</param>
		/// <param name="resourceDefault">Returned if resource not returned or error occurs.</param>
		/// <returns>The resource value or reourceDefault.</returns>
		private string GetResource(string resourceName, string resourceDefault)
		{
			string displayText = resourceDefault;
			try
			{
				string zMessage = "";
				zMessage = RM.GetString(resourceName,CI);
				// Since GetString returns a null on failure we are sure to have a string.
				if (zMessage != null && zMessage.Length > 0)
				{
					displayText = zMessage;
				} // End If
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
			return displayText;
		} // End Function

		/// <summary>
		/// Reads LineCount from resources. Text that is not a number throws in Convert.ToInt32 and
		/// is reported, and zero or negative values are ignored. In both cases the result is 7.
		/// </summary>
		private int GetLineCount()
		{
			int lines = 7;
			try
			{
				int zConvert = System.Convert.ToInt32(GetResource("LineCount","7"));
				if (zConvert > 0)
				{
					lines = zConvert;
				}
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
			return lines;
		}

		/// <summary>
		/// Same pattern for SkipCount, with a fallback of 15.
		/// </summary>
		private int GetSkipCount()
		{
			int newSkip = 15;
			try
			{
				int zConvert = System.Convert.ToInt32(GetResource("SkipCount","15"));
				if (zConvert > 0)
				{
					newSkip = zConvert;
				}
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
			return newSkip;
		}
		/// <summary>
		/// Same pattern for ViewableCount, with a fallback of 13.
		/// </summary>
		private int GetViewableCount()
		{
			int viewable = 13;
			try
			{
				int zConvert = System.Convert.ToInt32(GetResource("ViewableCount","13"));
				if (zConvert > 0)
				{
					viewable = zConvert;
				}
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
			return viewable;
		}

		public int DaysLeft
		{
			get { return m_DaysLeft; }
			set 
			{
				m_DaysLeft = value;
			}
		}

		public string FieldText
		{
			get { return m_FieldText; }
			set 
			{
				m_FieldText = value;
			}
		}
		public string FieldTip
		{
			get { return m_FieldTip; }
			set 
			{
				m_FieldTip = value;
			}
		}
		public bool IsAbout
		{
			get { return m_IsAbout; }
			set 
			{
				m_IsAbout = value;
			}
		}
		public bool IsDemo
		{
			get { return m_IsDemo; }
			set 
			{
				m_IsDemo = value;
			}
		}
		public bool IsInfo
		{
			get { return m_IsInfo; }
			set 
			{
				m_IsInfo = value;
			}
		}
		public bool IsScrollOff
		{
			get { return m_IsScrollOff; }
			set 
			{
				m_IsScrollOff = value;
			}
		}

		/// <summary>
		/// Passes the current tip as the default, so a missing resource keeps the built-in text.
		/// </summary>
		private void LoadResources()
		{
			try
			{
				FieldTip = GetResource("FieldTip",FieldTip);
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		#endregion

		/// <summary>
		/// Configures the help key in the application.
		/// </summary>
		/// <param name="defaultName">Name if not available from resource file.</param>
		private void ConfigureHelp(string defaultName)
		{
			try
			{
			  helpPro.HelpNamespace = Preferences.PathToHelpFiles() + GetResource("HelpFile",defaultName);
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex,MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
#endregion

		#region Generated
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer's component container is disposed here. The timer is released
			// separately, by the Closing handler or by StopInfoScrolling.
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
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AsplashScreen));
			this.richCopyright = new System.Windows.Forms.RichTextBox();
			this.contextEdit = new System.Windows.Forms.ContextMenu();
			this.menuEditCopy = new System.Windows.Forms.MenuItem();
			this.menuEditSpace1 = new System.Windows.Forms.MenuItem();
			this.menuEditAll = new System.Windows.Forms.MenuItem();
			this.pictureTop = new System.Windows.Forms.PictureBox();
			this.pictureRight = new System.Windows.Forms.PictureBox();
			this.pictureLeft = new System.Windows.Forms.PictureBox();
			this.pictureBottom = new System.Windows.Forms.PictureBox();
			this.helpPro = new System.Windows.Forms.HelpProvider();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.buttonInfo = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// richCopyright
			// 
			this.richCopyright.BackColor = System.Drawing.Color.White;
			this.richCopyright.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.richCopyright.ContextMenu = this.contextEdit;
			this.richCopyright.Cursor = System.Windows.Forms.Cursors.Default;
			this.richCopyright.ForeColor = System.Drawing.Color.Black;
			this.richCopyright.Location = new System.Drawing.Point(3, 188);
			this.richCopyright.Name = "richCopyright";
			this.richCopyright.ReadOnly = true;
			this.richCopyright.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
			this.richCopyright.Size = new System.Drawing.Size(398, 322);
			this.richCopyright.TabIndex = 1;
			this.richCopyright.TabStop = false;
			this.richCopyright.Text = "";
			this.richCopyright.MouseUp += new System.Windows.Forms.MouseEventHandler(this.richCopyright_MouseUp);
			// 
			// contextEdit
			// 
			this.contextEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.menuEditCopy,
																						this.menuEditSpace1,
																						this.menuEditAll});
			// 
			// menuEditCopy
			// 
			this.menuEditCopy.Index = 0;
			this.menuEditCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.menuEditCopy.Text = "&Copy";
			this.menuEditCopy.Click += new System.EventHandler(this.menuEditCopy_Click);
			// 
			// menuEditSpace1
			// 
			this.menuEditSpace1.Index = 1;
			this.menuEditSpace1.Text = "-";
			// 
			// menuEditAll
			// 
			this.menuEditAll.Index = 2;
			this.menuEditAll.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			this.menuEditAll.Text = "Select &All";
			this.menuEditAll.Click += new System.EventHandler(this.menuEditAll_Click);
			// 
			// pictureTop
			// 
			this.pictureTop.Image = ((System.Drawing.Image)(resources.GetObject("pictureTop.Image")));
			this.pictureTop.Location = new System.Drawing.Point(0, 0);
			this.pictureTop.Name = "pictureTop";
			this.pictureTop.Size = new System.Drawing.Size(571, 188);
			this.pictureTop.TabIndex = 2;
			this.pictureTop.TabStop = false;
			this.pictureTop.Click += new System.EventHandler(this.pictureTop_Click);
			// 
			// pictureRight
			// 
			this.pictureRight.Image = ((System.Drawing.Image)(resources.GetObject("pictureRight.Image")));
			this.pictureRight.Location = new System.Drawing.Point(401, 188);
			this.pictureRight.Name = "pictureRight";
			this.pictureRight.Size = new System.Drawing.Size(170, 41);
			this.pictureRight.TabIndex = 3;
			this.pictureRight.TabStop = false;
			this.pictureRight.Click += new System.EventHandler(this.pictureRight_Click);
			// 
			// pictureLeft
			// 
			this.pictureLeft.Image = ((System.Drawing.Image)(resources.GetObject("pictureLeft.Image")));
			this.pictureLeft.Location = new System.Drawing.Point(0, 188);
			this.pictureLeft.Name = "pictureLeft";
			this.pictureLeft.Size = new System.Drawing.Size(3, 41);
			this.pictureLeft.TabIndex = 4;
			this.pictureLeft.TabStop = false;
			this.pictureLeft.Click += new System.EventHandler(this.pictureLeft_Click);
			// 
			// pictureBottom
			// 
			this.pictureBottom.Image = ((System.Drawing.Image)(resources.GetObject("pictureBottom.Image")));
			this.pictureBottom.Location = new System.Drawing.Point(0, 227);
			this.pictureBottom.Name = "pictureBottom";
			this.pictureBottom.Size = new System.Drawing.Size(571, 4);
			this.pictureBottom.TabIndex = 5;
			this.pictureBottom.TabStop = false;
			this.pictureBottom.Click += new System.EventHandler(this.pictureBottom_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.White;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(571, 232);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 6;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
			// 
			// buttonInfo
			// 
			this.buttonInfo.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonInfo.Image = ((System.Drawing.Image)(resources.GetObject("buttonInfo.Image")));
			this.buttonInfo.Location = new System.Drawing.Point(401, 188);
			this.buttonInfo.Name = "buttonInfo";
			this.buttonInfo.Size = new System.Drawing.Size(170, 41);
			this.buttonInfo.TabIndex = 7;
			this.buttonInfo.Text = "Click here for more &information.";
			this.buttonInfo.Visible = false;
			this.buttonInfo.Click += new System.EventHandler(this.buttonInfo_Click);
			// 
			// AsplashScreen
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoScale = false;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(571, 231);
			this.Controls.Add(this.buttonInfo);
			this.Controls.Add(this.pictureBottom);
			this.Controls.Add(this.pictureLeft);
			this.Controls.Add(this.pictureRight);
			this.Controls.Add(this.pictureTop);
			this.Controls.Add(this.richCopyright);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.helpPro.SetHelpKeyword(this, "introductiontouserinterface.htm");
			this.helpPro.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AsplashScreen";
			this.helpPro.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.TopMost = true;
			this.Click += new System.EventHandler(this.AsplashScreen_Click);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.AsplashScreen_Closing);
			this.Load += new System.EventHandler(this.AsplashScreen_Load);
			this.Deactivate += new System.EventHandler(this.AsplashScreen_Deactivate);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
