/*
 * Starts the application and handles the main window's load, close and resize events and the
 * events of its three tree views. Main runs the window only in the process that GetIsSingleton
 * accepts. AppMain_Load then runs the setup steps in a fixed order while moving the splash
 * progress bar. The IsTopLevelLoad flag decides whether a failure ends the program or the window
 * is still shown. Load and Resize share the IsPreferencesLoaded and IsGuiLoaded flags, so saving
 * of the window's size starts only after loading. The tree handlers record the source control,
 * mouse button and path in myTrackerInfo, which the later drag, drop and key handlers read.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using ACR.PRIVONO.Asplash;
using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.TrendReader {
	public partial class AppMain : System.Windows.Forms.Form {

        /// <summary>
        /// Only a process that GetIsSingleton accepts builds the form, and only if
        /// StartupLaunchCheck also returns true. Any other process hands its arguments to
        /// WriteCommandLineArgs and returns without starting a message loop.
        /// </summary>
        [STAThread]
        private static void Main() {

            try {
                if (GetIsSingleton()) {
                    if (StartupLaunchCheck()) {
                        Application.Run(new AppMain());
                    }
                } else {
                    WriteCommandLineArgs();
                }
            } catch(NullReferenceException) {
                // A NullReferenceException from startup ends the application without showing any
                // message.
                Application.Exit();
            } catch(Exception x) {
                if (x != null) {
                    // Any other exception is reported with this entry point as its context, and
                    // then the application exits.
                    ErrorMessageDisplays.ShowError(x, "AppMain Entry Point");
                } else {
                    ErrorMessageDisplays.ShowError("AppMain entry point", "Exception Message: Unknown Excpeption", "A System Excpetion has occurred on the AppMain Entry Point", "");
                }
                Application.Exit();
            }

        }

        private bool AreThereSites {
            get { return m_AreThereSites; }
            set { m_AreThereSites = value; }
        }
        private string DataFolderPath {
            get { return m_DataFolderPath; }
            set { m_DataFolderPath = value; }
        }
		private int DaysLeftCount {
			get { return m_DaysLeftCount; }
			set { m_DaysLeftCount = value; }
		}
		private string FieldText {
			get { return m_FieldText; }
			set { m_FieldText = value; }
		}
		private FirstScanKey FirstScanState {
			get { return m_FirstScanState; }
			set {

				// Enum.IsDefined accepts only named members of FirstScanKey. An integer cast to
				// the enum that matches no member, or a flag combination that is not itself
				// declared, is rejected, so the field only ever holds declared values.
				if (Enum.IsDefined(typeof(FirstScanKey), value)) {
					m_FirstScanState = value;
				} else {
					throw new ArgumentOutOfRangeException();
				}
			}
		}
		private bool IsDemoState {
			get { return m_IsDemoState; }
			set { m_IsDemoState = value; }
		}
		private bool IsToggleActionsAndView {
			get { return m_IsToggleActionsAndView; }
			set { m_IsToggleActionsAndView = value; }
		}
        private bool IsGuiLoaded {
            get { return m_IsGuiLoaded; }
            set { m_IsGuiLoaded = value; }
        }
		private int LoggerGUIChannelIndex {
			get { return m_LoggerGUIChannelIndex; }
			set { m_LoggerGUIChannelIndex = value; }
		}
        private int MainIntervalConnections {
            get { return m_MainIntervalConnections; }
            set { m_MainIntervalConnections = value; }
        }
        private int MainIntervalLoggers {
            get { return m_MainIntervalLoggers; }
            set { m_MainIntervalLoggers = value; }
        }
        private int MainIntervalRealtimes {
            get { return m_MainIntervalRealtimes; }
            set { m_MainIntervalRealtimes = value; }
        }
        private int MainTimerCount {
			get { return m_MainTimerCount; }
			set { m_MainTimerCount = value; }
		}
		private int MainTimerMaximum {
			get { return m_MainTimerMaximum; }
			set { m_MainTimerMaximum = value; }
		}
		private int MainTimerPeriod {
			get { return m_MainTimerPeriod; }
			set { m_MainTimerPeriod = value; }
		}
		private int MaxOutputLength {
			get { return m_MaxOutputLength; }
			set { m_MaxOutputLength = value; }
		}
		private int RealtimeOffCount {
			get { return m_RealtimeOffCount; }
			set { m_RealtimeOffCount = value; }
		}
		private bool TreeRightChecking {
			get { return m_TreeRightChecking; }
			set { m_TreeRightChecking = value; }
		}
		private bool WebEnabled {
			get { return m_WebEnabled; }
			set { m_WebEnabled = value; }
        }

		#region Initialize and Load
	
        /// <summary>
        /// Runs the setup steps in order and moves the splash progress between them, from 10 up to
        /// 100. The jump from 20 to 80 covers PrePrepNonCritical. A failure before IsTopLevelLoad
        /// is set closes the splash, shows the error and exits. A failure after it is reported, but
        /// the finally block still shows the window and processes the command line.
        /// </summary>
        private void AppMain_Load(object sender, EventArgs e) {

            Boolean IsTopLevelLoad = false;

            try {

                Splash.SetSplashScreenProgress(10);
                // The language flag read from the splash screen is passed in before any later step
                // runs.
                PrepAppMain(Splash.GetIsEng());

                Splash.SetSplashScreenProgress(11);
                SetCursors(true);
                Splash.SetSplashScreenProgress(12);

                Preferences.PrefsSingleton.PromptMsg(myMessages.AppInitialization.DefaultValue, myMessages.AppInitialization.ResourcedValue, myMessages.Welcome.DefaultValue, myMessages.Welcome.ResourcedValue, 0);
                // All six toolbars start hidden. Nothing in this method makes them visible again.
                c1ToolBarFile.Visible = false;
                c1ToolBarEdit.Visible = false;
                c1ToolBarView.Visible = false;
                c1ToolBarTools.Visible = false;
                c1ToolBarEquations.Visible = false;
                c1ToolBarHelp.Visible = false;

                Splash.SetSplashScreenProgress(13);
                SetOemInfo();


                Splash.SetSplashScreenProgress(14);
                PrepBrowseInfo();

                Splash.SetSplashScreenProgress(15);
                Preferences.PrefsSingleton.PromptMsg(myMessages.AppInitialization.DefaultValue, myMessages.AppInitialization.ResourcedValue, myMessages.CheckingRegistration.DefaultValue, myMessages.CheckingRegistration.ResourcedValue, 0);
                // If the registration check fails, the splash is closed and the application is
                // asked to exit.
                if (!CheckRegistrationLaunch()) {
                    Splash.CloseSplashScreen();
                    Application.Exit();
                }

                Splash.SetSplashScreenProgress(18);
                SetFieldText();

                Splash.SetSplashScreenProgress(19);
                // The splash text is built from the demo state, the non-beta flag, DaysLeftCount
                // and the OEM suffix as they stand after the registration check and SetOemInfo.
                Splash.SetSplashScreenText(IsDemoState, Preferences.PrefsSingleton.IsNonBeta, DaysLeftCount, Preferences.PrefsSingleton.OemSuffix);

                Splash.SetSplashScreenProgress(20);
				Preferences.PrefsSingleton.PromptMsg(myMessages.AppInitialization.DefaultValue, myMessages.AppInitialization.ResourcedValue, myMessages.SitesCommsTreeInitialization.DefaultValue, myMessages.SitesCommsTreeInitialization.ResourcedValue, 0);
				PrePrepNonCritical();
				
				Splash.SetSplashScreenProgress(80);
				PrepExplorerTree();
				
                Splash.SetSplashScreenProgress(85);
				Preferences.PrefsSingleton.PromptMsg(myMessages.AppInitialization.DefaultValue, myMessages.AppInitialization.ResourcedValue, myMessages.RegistryInitialization.DefaultValue, myMessages.RegistryInitialization.ResourcedValue, 0);
                // From here on, a failure no longer exits the application. An exception in
                // PrepAppMain through PrepExplorerTree still leads to Application.Exit in the
                // finally block.
                IsTopLevelLoad = true;
				Splash.SetSplashScreenProgress(86);
				PrepScanning();
				
                Splash.SetSplashScreenProgress(87);
				PrepUSBWatchers();
				
                Splash.SetSplashScreenProgress(88);
				// Set before the file watchers and timers start. AppMain_Resize records the
				// window's bounds only once this flag and IsGuiLoaded are both true.
				Preferences.IsPreferencesLoaded = true;

                Splash.SetSplashScreenProgress(89);
				PrepFileWatchers();
				
                Splash.SetSplashScreenProgress(90);
				PrepTimers();

                Splash.SetSplashScreenProgress(91);
				// The form stays hidden while PrepGui runs. It is shown again only in the finally
				// block.
				Hide();
				
                Splash.SetSplashScreenProgress(92);
				Splash.SetSplashScreenProgress(93);
				PrepGui();

            } catch (Exception x) {
                // After the flag is set, errors go through the preferences prompt. Before it, no
                // such prompt is used, so MBox shows them directly after the splash is closed.
                if (IsTopLevelLoad) {
                    Preferences.PrefsSingleton.PromptErrorMsg(x, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
                } else {
                    Splash.CloseSplashScreen();
                    MBox.ShowError(x);
                }
            } finally {

                // This branch finishes showing the window even when a step after the flag threw.
                // Enabled and IsGuiLoaded are set before Show and AdjustGui, so size changes from
                // those calls are saved by AppMain_Resize.
                if (IsTopLevelLoad) {
                    Splash.SetSplashScreenProgress(95);
				    c1CDockMain.ResumeLayout();
				    Splash.SetSplashScreenProgress(96);
				    Enabled = true;
					IsGuiLoaded = true;
				    Splash.SetSplashScreenProgress(97);
				    Show();
				    Splash.SetSplashScreenProgress(98);
				    AdjustGui();
				    Splash.SetSplashScreenProgress(99);
				    Activate();
				    Splash.SetSplashScreenProgress(100);			    
                    Splash.CloseSplashScreen();
                    // Pending window messages are processed before the command line arguments are
                    // handled. The array from Environment.GetCommandLineArgs has the program's
                    // path as its first element.
                    Application.DoEvents();
                    ProcessCommandLineArgs(Environment.GetCommandLineArgs());
                } else {
                    // Reached when setup failed before IsTopLevelLoad was set.
                    Application.Exit();
				}
            }

		}

		#endregion

		#region Close

		/// <summary>
		/// Leads to one of three outcomes. Cancel keeps the application open. Yes saves the GUI
		/// state and only hides the main window. No, or no prompt at all, saves the GUI state,
		/// closes all connections and stops the threads.
		/// </summary>
		private void AppMain_Closing(object sender, CancelEventArgs e) {

			try {
				// Starts as No, so when RealtimeAndGraphCheck returns false the full shutdown path
				// runs without asking.
				DialogResult myResult = DialogResult.No; //Setup For Hide vs Exit
				// If an earlier handler already cancelled the close, nothing is done here.
				if (!e.Cancel) {
					//If the Realtime(Oscilloscope) or Graph are running then ask if they want to close them
					if (RealtimeAndGraphCheck()) {
						string xTitle = myMessages.FormsAreOpen.ResourcedValue;
						// The prompt shows the title text and the LeaveOpen text on two lines.
						string xMsg = xTitle + '\n' + myMessages.LeaveOpen.ResourcedValue;
						myResult = MBox.Show(this, xMsg, xTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, true);
					}
					//Handle the user choice, either cancel closing the application, close all connections then Exit, or close connections then hide the main
					if (myResult == DialogResult.Cancel){
                       e.Cancel = true;
                    } else {
						// Both Yes and No run CloseGui and the final preferences save. Only Cancel
						// skips them.
						CloseGui();																//Close any gui stuffs and store any prefs

                        Preferences.PrefsSingleton.SaveGuiPreferences();                                 //do a final save of stuff until reopen
                        
                        if (myResult == DialogResult.Yes){
                           // Cancelling the close keeps the process and its open forms alive.
                           // IsMainHidden records that the main window is hidden, not closed.
                           e.Cancel = true;
                           Hide();
                           Preferences.PrefsSingleton.ChildFormsCollection.IsMainHidden = true;
                        } else {
                           CloseAllConnections(true);											//Close and connections, and their comms objects
                           ThreadStopper();													//Close any running threads	and web connections	
                           // The messages these steps queued are shown now: each pumps the message
                           // loop, which after the window has gone would take the quit message that
                           // ends Application.Run.
                           Application.DoEvents();
                        }
                    }
				}

			} catch (Exception x) {
				// A failure here is only reported. The close goes ahead unless e.Cancel was set
				// before the exception.
				Preferences.PrefsSingleton.PromptErrorMsg(x, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
			}
		}


		#endregion

		#region Resize

		/// <summary>
		/// Saves the window placement into preferences only after loading has finished, so resizes
		/// raised while the form is built do not overwrite the stored values.
		/// </summary>
		private void AppMain_Resize(object sender, EventArgs e) {

			try{
			if (Preferences.IsPreferencesLoaded && IsGuiLoaded) {
				// Only the Normal state records bounds. Any other state, minimized included, is
				// stored as Maximized and leaves the last normal bounds as they were.
				if (WindowState == FormWindowState.Normal) {
					Preferences.PrefsSingleton.MainWindowWidth = Width;
					Preferences.PrefsSingleton.MainWindowHeight = Height;
					Preferences.PrefsSingleton.MainWindowLeft = Left;
					Preferences.PrefsSingleton.MainWindowTop = Top;
                    Preferences.PrefsSingleton.MainWindowState = FormWindowState.Normal;
				} else {
                    Preferences.PrefsSingleton.MainWindowState = FormWindowState.Maximized;
				}
                ToolbarsRelocater();
			}
			} catch (Exception x) {
                Preferences.PrefsSingleton.PromptErrorMsg(x, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
            }

		}
		#endregion

		#region TreeLeft

        /// <summary>
        /// Finds the branch of the selected node with LimbPointer and shows the matching view. It
        /// then sets the browser state and the height of the middle title panel.
        /// </summary>
        private void treeLeft_AfterSelect(object sender, TreeViewEventArgs e) {

			// BeginUpdate is matched by EndUpdate in the finally block, so drawing of the tree
			// resumes even if a display step throws.
			treeLeft.BeginUpdate();

			try {

                LimbKey NodeKey = LimbKey.TrendReaderRoot;
                TreeNode myNode = e.Node;
                int ToggleActionView = 0;
                string[] DriverName = new string[] { "", "", "" };
                Boolean IsData = false;
                Boolean IsDesktop = false;
                Boolean IsConnection = false;

                NodeKey = LimbPointer(myNode);
                DriverName = LimbLifter(myNode);
                // The toggle code is the LimbKey value times ten. For example, a member with value
                // 2 gives 20, which ToggleActionsAndView receives in the branches that call it.
                ToggleActionView = Convert.ToInt32(NodeKey) * 10;

				switch (NodeKey) {

				case LimbKey.TrendReaderRoot:
                        DisplayByKey(DisplayKey.PictureWorkView);
                        BrowseToUrl(Preferences.PathToHtmlFiles() + myValues.QSGTrendReader, true);
                        ToggleActionsAndView(ToggleActionView);
                        labelTitleLeftDisplay.Text = "";
                        break;

				case LimbKey.Connections:
                        // Marks a connection only when the second element returned by LimbLifter
                        // is non-empty. This flag later decides the height of the middle panel.
                        if (DriverName[1] != null && DriverName[1].Length > 0) {
                            IsConnection = true;
                        }
                        DisplayConnections(myNode, NodeKey, false);
                        break;

				case LimbKey.Sites:
                        DisplaySites(myNode, NodeKey);
                        break;

				case LimbKey.CommunicationDrivers:
                        ToggleActionsAndView(ToggleActionView);
                        labelTitleLeftDisplay.Text = "...";
                        break;

				case LimbKey.Scheduler:
                        DisplayScheduler(myNode, NodeKey);
						break;

				case LimbKey.MyData:
                        IsData = true;
                        IsDesktop = false;
                        // MyData and Desktop share the same folder existence flag. IsDesktop tells
                        // them apart later, in BrowserNavigatePreToggle.
                        if (IsExistings[(int)FolderKey.MainDataFolder]) {
                            DisplayDataFilesFromLeft(NodeKey, ref myNode);
                        }
                        break;

				case LimbKey.Desktop:
                        IsData = true;
                        IsDesktop = true;
                        if (IsExistings[(int)FolderKey.MainDataFolder]) {
                            DisplayDataFilesFromLeft(NodeKey, ref myNode);
                        }
                        break;
                }

                // Lets the messages queued by the display calls be processed before
                // BrowserNavigatePreToggle runs.
                Application.DoEvents();

                BrowserNavigatePreToggle(IsData, IsDesktop);

                // For a connection, the panel shrinks to the title row alone. Otherwise it also
                // fits the actions toolbar, so a 24 pixel title and a 26 pixel toolbar give 50.
                // The height is assigned only when it differs, which avoids a layout pass when
                // nothing changes.
                if (IsConnection) {
                    if (panelTitleMid.Height != panelTitleMidTitle.Height) {
                        panelTitleMid.Height = panelTitleMidTitle.Height;
                    }
                } else {
                    if (panelTitleMid.Height != panelTitleMidTitle.Height + c1ToolBarActions.Height) {
                        panelTitleMid.Height = panelTitleMidTitle.Height + c1ToolBarActions.Height;
                    }
                }


			} catch (Exception x) {
                Preferences.PrefsSingleton.PromptErrorMsg(x, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
			} finally {
				treeLeft.EndUpdate();
			}

		}

		/// <summary>
		/// Only the MyData and Desktop branches do any work before they expand. The other cases are
		/// listed and left empty. The result of LimbLifter is not used here.
		/// </summary>
		private void treeLeft_BeforeExpand(object sender, TreeViewCancelEventArgs e) {

			treeLeft.BeginUpdate();

			try {
                LimbKey NodeKey = LimbKey.TrendReaderRoot;
                NodeKey = LimbPointer(e.Node);
                LimbLifter(e.Node);

				switch (NodeKey) {
                case LimbKey.MyData:
                case LimbKey.Desktop:
                        // The node is copied into a local variable because e.Node is a property,
                        // and C# cannot pass a property by ref.
                        TreeNode dirNode = e.Node;
                        if (IsExistings[(int)FolderKey.MainDataFolder]) {
                            TreeLeftPreExpand(ref dirNode);
                        }
                        break;

				case LimbKey.TrendReaderRoot:
						break;

				case LimbKey.Connections:
						break;

				case LimbKey.Sites:
						break;

				case LimbKey.CommunicationDrivers:
						break;

				case LimbKey.Scheduler:
						break;
				}


			} catch (Exception x) {
                Preferences.PrefsSingleton.PromptErrorMsg(x, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
            } finally {
				treeLeft.EndUpdate();
			}
		}

		/// <summary>
		/// A double click runs TreeLeftAction with false. The Enter key in treeLeft_KeyPress runs
		/// it with true.
		/// </summary>
		private void treeLeft_DoubleClick(object sender, EventArgs e) {

			try {

				TreeLeftAction(false);

			} catch (Exception x) {
                Preferences.PrefsSingleton.PromptErrorMsg(x, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
			}

		}

		private void treeLeft_DragDrop(object sender, DragEventArgs e) {

			try {

				// The target node comes from the current screen mouse position, turned into tree
				// coordinates. A drop that lands on no node is ignored.
				myTrackerInfo.NodeFocus = treeLeft.GetNodeAt(treeLeft.PointToClient(Control.MousePosition));

				if (myTrackerInfo.NodeFocus != null) {
					TreeLeftDragDropHandler(e);
				}

			} catch (Exception x) {
                Preferences.PrefsSingleton.PromptErrorMsg(x, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
			}

		}

		private void treeLeft_DragEnter(object sender, DragEventArgs e) {

			try {
				// A move is allowed only when the drag came from the middle list and its work list
				// holds at least one item. Otherwise Effect is not set here.
				if (TrackerControlFocus(TrackerKey.ListMid) && myTrackerInfo.WorkList.Count > 0) {
					e.Effect = DragDropEffects.Move;
					TreeDragScroll(ref treeLeft, treeLeft.PointToClient(Control.MousePosition));
				}
			} catch (Exception x) {
                Preferences.PrefsSingleton.PromptErrorMsg(x, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
			}

		}

		private void treeLeft_DragLeave(object sender, EventArgs e) {

			try {

				TreeLeftHighlightItem(true);

			} catch (Exception x) {
                Preferences.PrefsSingleton.PromptErrorMsg(x, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
			}
		}

		private void treeLeft_DragOver(object sender, DragEventArgs e) {

			try {

                // The first entry is the enum's zero value. Only the first control key that
                // matches the tracked focus is checked, because of the outer break.
                TrackerKey[] TrackerKeyControlArray = new TrackerKey[] { default(TrackerKey), TrackerKey.ListMid };
                LimbIndexKey[] LimbIndexKeyControls = new LimbIndexKey[] { LimbIndexKey.DataFileDLForTRW, LimbIndexKey.DesktopFileDLForTRW, LimbIndexKey.DataFolder, LimbIndexKey.DesktopFolder,
                                                                            LimbIndexKey.DataFileGPW, LimbIndexKey.DesktopFileGPW, LimbIndexKey.DataFileEQU, LimbIndexKey.DesktopFileEQU};

                for (int a = 0; a < TrackerKeyControlArray.Length; a++) {
                    if (TrackerControlFocus(TrackerKeyControlArray[a])) {
                        // The move is accepted when the tracked index focus is one of these eight
                        // data or desktop file and folder kinds, and the tree scrolls under the
                        // cursor. The item is highlighted with false on every drag over, whether
                        // or not the move is accepted. DragLeave calls the same method with true.
                        for (int b = 0; b < LimbIndexKeyControls.Length; b++) {
                            if (TrackerIndexFocus(LimbIndexKeyControls[b])) {
                                e.Effect = DragDropEffects.Move;
                                TreeDragScroll(ref treeLeft, treeLeft.PointToClient(Control.MousePosition));
                                break;
                            }
                        }
                        break;
                    }
                }

				TreeLeftHighlightItem(false);

			} catch (Exception x) {
                Preferences.PrefsSingleton.PromptErrorMsg(x, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
			}

		}

		private void treeLeft_ItemDrag(object sender, ItemDragEventArgs e) {

			try {

                // The source control and mouse button are recorded before DoDragDrop, because
                // DoDragDrop blocks until the drop ends and the drag handlers read myTrackerInfo
                // while it runs.
                myTrackerInfo.ControlFocus = TrackerKey.TreeLeft;
                myTrackerInfo.MouseButton = e.Button;

                DoDragDrop(e.Item, DragDropEffects.Move);

			} catch (Exception x) {
                Preferences.PrefsSingleton.PromptErrorMsg(x, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
			}

		}

		private void treeLeft_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {

			try {

				// Delete works only on nodes at least three levels deep, those with a parent and a
				// grandparent. The root and its direct children cannot be deleted this way, and
				// nothing is deleted when the main data folder flag is false.
				if (e.KeyCode == Keys.Delete && treeLeft.SelectedNode != null && treeLeft.SelectedNode.Parent != null && treeLeft.SelectedNode.Parent.Parent != null) {
					TreeNode myNode = treeLeft.SelectedNode;
                    if (IsExistings[(int)FolderKey.MainDataFolder]) {
                        TreeLeftDeleteItem(ref myNode, myTrackerInfo.IndexFocus);
                    }
                }

			} catch (Exception x) {
                Preferences.PrefsSingleton.PromptErrorMsg(x, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
			}
		}

		private void treeLeft_KeyPress(object sender, KeyPressEventArgs e) {

			try {

                char keyChar = e.KeyChar;

                // Character 13 is the carriage return that the Enter key produces.
                if (keyChar == (char)13) {
                    TreeLeftAction(true);
                }

			} catch (Exception x) {
                Preferences.PrefsSingleton.PromptErrorMsg(x, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
			}
		}

		private void treeLeft_MouseDown(object sender, MouseEventArgs e) {

			try {

				// The node under the cursor is selected on any mouse button, so a right click also
				// moves the selection. The tracker is updated only when the click lands on a node.
				TreeNode clickedNode = treeLeft.GetNodeAt(treeLeft.PointToClient(Control.MousePosition));

				if (clickedNode != null) {
					treeLeft.SelectedNode = clickedNode;
					myTrackerInfo.ControlFocus = TrackerKey.TreeLeft;
					myTrackerInfo.MouseButton = e.Button;
					myTrackerInfo.PathInfo = treeLeft.SelectedNode.FullPath;
				}

				// Lets the messages raised by the selection change be processed before the handler
				// returns.
				Application.DoEvents();

			} catch (Exception x) {
                Preferences.PrefsSingleton.PromptErrorMsg(x, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
			}
		}

		#endregion

		#region TreeMiddle
		
		private void treeMiddle_DoubleClick(object sender, EventArgs e) {

            try {
                // Looks among the children of the left tree's selected node for the middle tree's
                // selected text, ignoring case, and selects the match in the left tree. That
                // selection raises treeLeft_AfterSelect.
                if (treeLeft.SelectedNode != null && treeMiddle.SelectedNode != null) {
                    for (int i = 0; i < treeLeft.SelectedNode.Nodes.Count; i++) {
                        if (treeLeft.SelectedNode.Nodes[i].Text.ToUpper() == treeMiddle.SelectedNode.Text.ToUpper()) {
                            treeLeft.SelectedNode = treeLeft.SelectedNode.Nodes[i];
                        }
                    }
                }
            } catch (Exception x) {
                Preferences.PrefsSingleton.PromptErrorMsg(x, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
            }

		}

		private void treeMiddle_DragOver(object sender, DragEventArgs e) {
		}

		private void treeMiddle_ItemDrag(object sender, ItemDragEventArgs e) {

            try {

                myTrackerInfo.ControlFocus = TrackerKey.TreeMid;
                myTrackerInfo.MouseButton = e.Button;

                // PathInfo becomes the full path of the nearest tagged node among the selection,
                // its parent and its grandparent, or stays empty if none of them has a tag. For
                // example, an untagged leaf with an untagged parent and a tagged grandparent gives
                // the grandparent's path.
                myTrackerInfo.PathInfo = "";
                if (treeMiddle.SelectedNode != null) {
                    if (treeMiddle.SelectedNode.Tag != null) {
                        myTrackerInfo.PathInfo = treeMiddle.SelectedNode.FullPath;
                    } else if (treeMiddle.SelectedNode.Parent != null && treeMiddle.SelectedNode.Parent.Tag != null) {
                        myTrackerInfo.PathInfo = treeMiddle.SelectedNode.Parent.FullPath;
                    } else if (treeMiddle.SelectedNode.Parent != null && treeMiddle.SelectedNode.Parent.Parent != null && treeMiddle.SelectedNode.Parent.Parent.Tag != null) {
                        myTrackerInfo.PathInfo = treeMiddle.SelectedNode.Parent.Parent.FullPath;
                    }
                }

                DoDragDrop(e.Item, DragDropEffects.Move);

            } catch (Exception x) {
                Preferences.PrefsSingleton.PromptErrorMsg(x, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
            }



		}

		private void treeMiddle_MouseDown(object sender, MouseEventArgs e) {

            try {
                // Unlike the left tree, a click on empty space sets the selection to null. The
                // tracker is updated on every click.
                treeMiddle.SelectedNode = treeMiddle.GetNodeAt(treeMiddle.PointToClient(Control.MousePosition));
                myTrackerInfo.ControlFocus = TrackerKey.TreeMid;
                myTrackerInfo.MouseButton = e.Button;
            } catch (Exception x) {
                Preferences.PrefsSingleton.PromptErrorMsg(x, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
            }

		}

		#endregion TreeMiddle

		#region TreeRight

		/// <summary>
		/// Changing Checked on other nodes raises AfterCheck again, so the TreeRightChecking flag
		/// makes those nested calls do nothing. A top-level node passes its state down. A node
		/// whose parent is top level passes it both down and up. A deeper node passes it up only.
		/// </summary>
		private void treeRight_AfterCheck(object sender, TreeViewEventArgs e) {

            try {

                TreeNode myNode = e.Node;
                
                if (!TreeRightChecking) {

                    TreeRightChecking = true;

                    if (myNode.Parent != null) {
                        if (myNode.Parent.Parent != null) {
                            TreeRightCheckUpHandler(ref myNode);
                        } else {
                            TreeRightCheckDownHandler(ref myNode);
                            TreeRightCheckUpHandler(ref myNode);
                        }
                    } else {
                        TreeRightCheckDownHandler(ref myNode);
                    }

                    TreeRightChecking = false;
                }

            } catch (Exception x) {
                Preferences.PrefsSingleton.PromptErrorMsg(x, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
            }

		}

		private void treeRight_AfterSelect(object sender, TreeViewEventArgs e) {
            try {
                // Every change of selection in the right tree refreshes the list actions.
                SetListActions();
            } catch (Exception x) {
                Preferences.PrefsSingleton.PromptErrorMsg(x, MethodInfo.GetCurrentMethod().Name, MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.Error, true, false);
            }
		}

		#endregion
	}

}
