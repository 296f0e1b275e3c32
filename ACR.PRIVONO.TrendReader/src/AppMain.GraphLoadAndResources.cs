/*
 * Turns data files, or the logger and channel nodes picked in a tree, into one CFileFrame and
 * hands it to the graph. It also queues several UI operations onto the form's thread and fills
 * control text, tooltips, images and command captions from resources. The filename overload of
 * GraphLoad picks one importer from an index. The tree-based overloads group files by extension in
 * the fixed order .dlf, .trw, .dtr, .smt, .dta and feed each group into the same frame. Every load
 * ends with InitializeFileFrameGraph and then GraphShow. Each method catches its own exceptions
 * and reports them through PromptErrorMsg instead of passing them to the caller.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Management;
using System.Diagnostics;
using ACR.PRIVONO.Graph;
using ACR.PRIVONO.Sites;
using ACR.PRIVONO.Realtime;
using ACR.PRIVONO.Calibration;
using ACR.PRIVONO.EquationUtility;
using ACR.PRIVONO.DataFolders;
using ACR.PRIVONO.Asplash;
using ACR.PRIVONO.Communications;
using ACR.PRIVONO.XConnections;
using ACR.PRIVONO.XLoggers;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.LegacyFiles;
using C1.Win.C1Command;

namespace ACR.PRIVONO.TrendReader
{
	public partial class AppMain : System.Windows.Forms.Form
	{
		#region methods
		#region public
		/// <summary>
		/// Loads the given files with the importer chosen by loadIndex (1 to 6). Any other index
		/// leaves retFlag true and the frame empty, and the frame still goes on to
		/// InitializeFileFrameGraph.
		/// </summary>
		private void GraphLoad(string[] filenames
			, int loadIndex
		)
		{
			try
			{
#region allocate
				CFileFrame thisFrame = new CFileFrame();
				bool retFlag = true;
				int loop;
#endregion
#region plug-and-play informatiom
				// Indexes 2 and 4 both go through ImportTRW.LoadTRW. Only index 1 uses the frame's
				// own Load.
				switch (loadIndex)
				{
					case 1 :	// DLF Files
						retFlag = thisFrame.Load(filenames
							, false
						);
						break;
					case 2 :	// TRW Files
						ImportTRW trwLoad = new ImportTRW();
						retFlag = trwLoad.LoadTRW(filenames
							, ref thisFrame
							, ref statusMain
						);
						break;
					case 3 :	// GPW Files
						ImportGPW gpwLoad = new ImportGPW();
						// GPW files are imported one call per file into the same frame. The first
						// failure ends the loop, and the false retFlag then stops the graph from
						// being shown.
						for (int loopgpw = 0; loopgpw < filenames.Length; loopgpw++)
						{
							retFlag = gpwLoad.LoadGPW(filenames[loopgpw]
								, ref thisFrame
								, ref statusMain
							);
							if (!retFlag)
							{
								break;
							}
						}
						break;
					case 4 :	// DTR Files
						ImportTRW dtrLoad = new ImportTRW();
						retFlag = dtrLoad.LoadTRW(filenames
							, ref thisFrame
							, ref statusMain
						);
						break;
					case 5 :	// SMT Files
						ImportSMT smtLoad = new ImportSMT();
						retFlag = smtLoad.LoadSMT(filenames
							, ref thisFrame
							, ref statusMain
						);
						break;
					case 6 :	// DTA Files
						ImportDTA dtaLoad = new ImportDTA();
						retFlag = dtaLoad.LoadDTA(filenames
							, ref thisFrame
							, ref statusMain
						);
						break;
				}
#endregion
#region load data from the graph frame (frame built above)
				// The recent-file update sits inside this check, so it happens whenever the import
				// succeeded, even if InitializeFileFrameGraph returns false.
				if (retFlag)
				{
					if (thisFrame.InitializeFileFrameGraph())
					{
						GraphShow(thisFrame);
					}
					for (loop = 0; loop < filenames.Length; loop++)
					{
						// Each name is assigned to RecentFileList in turn, so its setter sees
						// every loaded file one at a time.
						Preferences.PrefsSingleton.RecentFileList = filenames[loop];
					}
				}
#endregion
			}
			catch (Exception excep)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(excep
					, MethodBase.GetCurrentMethod().Name
					, MethodBase.GetCurrentMethod().DeclaringType.Name
					, OutputKey.Debug
					, true	// hardcoded
					, false	// hardcoded
				);
			}
		}
		/// <summary>
		/// When isFromGraphList is true, this defers to the overload that reads treeRight.
		/// Otherwise it builds a detached tree from the tracker's work list and loads every channel
		/// found in it.
		/// </summary>
		private void GraphLoad(bool isFromGraphList)
		{
			try
			{
				if (isFromGraphList)
				{
					GraphLoad();
				}
				else
				{
#region allocate
					CFileFrame thisFrame = new CFileFrame();
					string[] extlist = { ".dlf"
						, ".trw"
						, ".dtr"
						, ".smt"
						, ".dta"
					};
					// Detached root that collects nodes. Its children are later read as file
					// nodes: a string path in Tag, logger children with int Tags, and channel
					// grandchildren with int Tags.
					TreeNode dataFileNode = new TreeNode();
					WorkListInfo dfi;
					string dataFile;
					Preferences.StruDLFTRWInfo struFileInfo;
					TreeNode tempNode;
					TreeNode loggerNode;
#endregion
#region build the dataFileNode "harness"
					for (int i = 0; i < myTrackerInfo.WorkList.Count; i++)
					{
						dfi = (WorkListInfo) myTrackerInfo.WorkList[i];
						switch (dfi.IndexKey)
						{
							// Only work-list entries with these two keys add anything. All other
							// keys are passed over.
							case LimbIndexKey.DataFileDLForTRW :
							case LimbIndexKey.DesktopFileDLForTRW :
								dataFile = "";
#region if file exists in desktopfiletype
								// Nodes are collected only while IsExistings[6] is true. If it is
								// false the harness stays empty and an empty frame is initialized
								// and shown.
								if (IsExistings[6])
								{
									SetPathFromListView(ref dataFile
										, dfi
									);
									if (Preferences.PrefsSingleton.GetDataFileInfo(dataFile
										, out struFileInfo
									))
									{
										// The clone, not dfi.WorkNode, is passed as the first ref
										// argument. The node collected afterwards is whatever that
										// call leaves in the clone's Tag.
										tempNode = (TreeNode)dfi.WorkNode.Clone();
										loggerNode = null;
										DisplayDataFilesFileInfo(ref tempNode
											, ref dfi.WorkNode
											, ref struFileInfo
										);
										if (tempNode.Tag != null)
										{
											loggerNode = (TreeNode)tempNode.Tag;
											if (loggerNode != null)
											{
												dataFileNode.Nodes.Add(loggerNode);
												loggerNode.ExpandAll();
												// Checking the node does not decide what gets loaded
												// here. The harness loop below takes every channel
												// whether it is checked or not.
												loggerNode.Checked = true;
											}
										}
									}
								}
#endregion
								break;
						}
					}
#endregion
#region assign the node information into the matching graph filetype structure
					for (int extloop = 0; extloop < extlist.Length; extloop++)
					{
						// if no file found in now loop skip it
						ArrayList files2Open = new ArrayList();

						// load the passed files into the graph frame
						for (int fileloop = 0; fileloop < dataFileNode.Nodes.Count; fileloop++)
						{
							// get proper filename extension hold for new loop
							dataFile = ((string) dataFileNode.Nodes[fileloop].Tag).Trim();
							// Compares the last four characters without regard to case. For
							// example, "C:\data\Run1.Trw" yields ".TRW" and matches extlist[1]. A
							// path shorter than four characters throws here, and the outer catch
							// then abandons the whole load.
							if (dataFile.Substring(dataFile.Length - 4, 4).ToUpper()
								== extlist[extloop].ToUpper()
							)
							{
								ArrayList fileOpen = new ArrayList();
								for (int loggerloop = 0; loggerloop < dataFileNode.Nodes[fileloop].Nodes.Count; loggerloop++)
								{
									ArrayList channelOpen = new ArrayList();
									for (int channelloop = 0; channelloop < dataFileNode.Nodes[fileloop].Nodes[loggerloop].Nodes.Count; channelloop++)
									{
										// Channel and logger Tags must hold boxed ints. Any other
										// content throws InvalidCastException and ends the load.
										channelOpen.Add((int) dataFileNode.Nodes[fileloop].Nodes[loggerloop].Nodes[channelloop].Tag);
									}
									CFileFrame.StruFileOpen.StruLoggerFileOpen loggerOpen = new CFileFrame.StruFileOpen.StruLoggerFileOpen();
									loggerOpen.LoggerNumber = (int) dataFileNode.Nodes[fileloop].Nodes[loggerloop].Tag;
									loggerOpen.Channels = new int[channelOpen.Count];
									channelOpen.CopyTo(loggerOpen.Channels);
									fileOpen.Add(loggerOpen);
								}
								CFileFrame.StruFileOpen fileOpenDataType = new CFileFrame.StruFileOpen();
								// A logger with no channels still gets an entry with an empty
								// Channels array. A file is queued only if it has at least one
								// logger node.
								if (fileOpen.Count > 0)
								{
									fileOpenDataType.FileName = dataFile;
									fileOpenDataType.LoggerToOpen = new CFileFrame.StruFileOpen.StruLoggerFileOpen[fileOpen.Count];
									fileOpen.CopyTo(fileOpenDataType.LoggerToOpen);
									files2Open.Add(fileOpenDataType);
								}
							}
						}
#endregion
#region assign the graph filetype structure information into the graph engine, to load the data
						if (files2Open.Count > 0)
						{
							// The index matches extlist: 1 and 2 share the TRW importer, and 0
							// (.dlf) falls through to the frame's Load. Importer results are
							// ignored here, so a failed group does not stop later groups.
							if ((extloop == 1) || (extloop == 2))	// .TRW & .DTR
							{
								ImportTRW trwFrame = new ImportTRW();
								trwFrame.LoadTRW(files2Open
									, ref thisFrame
									, ref statusMain
								);
							}
							else if (extloop == 3)	// .SMT
							{
								ImportSMT smtFrame = new ImportSMT();
								smtFrame.LoadSMT(files2Open
									, ref thisFrame
									, ref statusMain
								);
							}
							else if (extloop == 4)	// .DTA
							{
								ImportDTA dtaFrame = new ImportDTA();
								dtaFrame.LoadDTA(files2Open
									, ref thisFrame
									, ref statusMain
								);
							}
							else
							{
								thisFrame.Load(files2Open
									, false
								);
							}
						}
					}
#endregion
#region load data from the graph frame (frame built above)
					// Unlike the filename overload, this path has no success flag guarding the
					// display and does not update the recent-file list.
					if (thisFrame.InitializeFileFrameGraph())
					{
						GraphShow(thisFrame);
					}
#endregion
				}
			}
			catch (Exception excep)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(excep
					, MethodBase.GetCurrentMethod().Name
					, MethodBase.GetCurrentMethod().DeclaringType.Name
					, OutputKey.Debug
					, true	// hardcoded
					, false	// hardcoded
				);
			}
		}
		/// <summary>
		/// Reads treeRight: top-level Tags are file paths, second-level Tags are logger numbers,
		/// and third-level Tags are channel numbers. Only checked channels are loaded, grouped by
		/// extension in extlist order.
		/// </summary>
		private void GraphLoad()
		{
			try
			{
#region allocate
				CFileFrame thisFrame = new CFileFrame();
				string[] extlist = { ".dlf"
					, ".trw"
					, ".dtr"
					, ".smt"
					, ".dta"
				};
#endregion
#region load the work list of loggers and export files
				for (int outerloop = 0; outerloop < extlist.Length; outerloop++)
				{
					// if no file found in now loop skip it
					ArrayList files2Open = new ArrayList();

					// load the passed files into the graph frame
					for (int innerloop = 0; innerloop < treeRight.Nodes.Count; innerloop++)
					{
						// get proper filename extension hold for new loop
						string filepath = ((string) treeRight.Nodes[innerloop].Tag).Trim();
						if (filepath.Substring(filepath.Length - 4, 4).ToUpper()
							== extlist[outerloop].ToUpper()
						)
						{
							ArrayList fileOpen = new ArrayList();
							for (int loop = 0; loop < treeRight.Nodes[innerloop].Nodes.Count; loop++)
							{
								ArrayList channelOpen = new ArrayList();
								for (int childloop = 0; childloop < treeRight.Nodes[innerloop].Nodes[loop].Nodes.Count; childloop++)
								{
									// The Checked filter decides which channels are loaded. A
									// logger with nothing checked is still passed on with an empty
									// Channels array.
									if (treeRight.Nodes[innerloop].Nodes[loop].Nodes[childloop].Checked)
									{
										channelOpen.Add((int) treeRight.Nodes[innerloop].Nodes[loop].Nodes[childloop].Tag);
									}
								}
								CFileFrame.StruFileOpen.StruLoggerFileOpen loggerOpen = new CFileFrame.StruFileOpen.StruLoggerFileOpen();
								loggerOpen.LoggerNumber = (int) treeRight.Nodes[innerloop].Nodes[loop].Tag;
								loggerOpen.Channels = new int[channelOpen.Count];
								channelOpen.CopyTo(loggerOpen.Channels);
								fileOpen.Add(loggerOpen);
							}
							CFileFrame.StruFileOpen fileOpenDataType = new CFileFrame.StruFileOpen();
							if (fileOpen.Count > 0)
							{
								fileOpenDataType.FileName = filepath;
								fileOpenDataType.LoggerToOpen = new CFileFrame.StruFileOpen.StruLoggerFileOpen[fileOpen.Count];
								fileOpen.CopyTo(fileOpenDataType.LoggerToOpen);
								files2Open.Add(fileOpenDataType);
							}
						}
					}
#endregion
#region we've found loggers to load
					// All groups are loaded into the one thisFrame, so a tree holding both .dlf
					// and .trw files ends up as a single combined graph.
					if (files2Open.Count > 0)
					{
						if ((outerloop == 1) || (outerloop == 2))	// .TRW & .DTR
						{
							ImportTRW trwFrame = new ImportTRW();
							trwFrame.LoadTRW(files2Open
								, ref thisFrame
								, ref statusMain
							);
						}
						else if (outerloop == 3)	// .SMT
						{
							ImportSMT smtFrame = new ImportSMT();
							smtFrame.LoadSMT(files2Open
								, ref thisFrame
								, ref statusMain
							);
						}
						else if (outerloop == 4)	// .DTA
						{
							ImportDTA dtaFrame = new ImportDTA();
							dtaFrame.LoadDTA(files2Open
								, ref thisFrame
								, ref statusMain
							);
						}
						else
						{
							thisFrame.Load(files2Open
								, false
							);
						}
					}
				}
#endregion
#region load data from the graph frame (frame built above)
				if (thisFrame.InitializeFileFrameGraph())
				{
					GraphShow(thisFrame);
				}
#endregion
			}
			catch (Exception excep)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(excep
					, MethodBase.GetCurrentMethod().Name
					, MethodBase.GetCurrentMethod().DeclaringType.Name
					, OutputKey.Debug
					, true
					, false
				);
			}
		}
		/// <summary>
		/// Queues ImportEquationByPathHandler on the form's thread and returns at once. Exceptions
		/// thrown later by the handler are not caught by this try.
		/// </summary>
		private void ImportEquationByPath(string filepath
			, Form parentform
		)
		{
			try
			{
				// asynchronous
				ImportEquationByPathDelegate synchro
					= new ImportEquationByPathDelegate(ImportEquationByPathHandler);
				// BeginInvoke throws if the form's window handle does not exist yet. That case is
				// reported by the catch below.
				base.BeginInvoke(synchro
					, new object[] { filepath
						, parentform
					}
				);
			}
			catch (Exception excep)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(excep
					, MethodBase.GetCurrentMethod().Name
					, MethodBase.GetCurrentMethod().DeclaringType.Name
					, OutputKey.Debug
					, true	// hardcoded
					, false	// hardcoded
				);
			}
		}
		/// <summary>
		/// Hands the finished frame to GraphShowHandler asynchronously, so the handler runs after
		/// the calling GraphLoad has already returned.
		/// </summary>
		private void GraphShow(CFileFrame gFrame)
		{
			try
			{
				// asynchronous
				GraphShowDelegate synchro
					= new GraphShowDelegate(GraphShowHandler);
				base.BeginInvoke(synchro
					, new object[] { gFrame }
				);
			}
			catch (Exception excep)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(excep
					, MethodBase.GetCurrentMethod().Name
					, MethodBase.GetCurrentMethod().DeclaringType.Name
					, OutputKey.Debug
					, true	// hardcoded
					, false	// hardcoded
				);
			}
		}
		/// <summary>
		/// Queues RefreshFoldersHandler with no arguments. The empty array matches a delegate that
		/// takes no parameters.
		/// </summary>
		private void RefreshFolders()
		{
			try
			{
				RefreshFoldersDelegate synchro
					= new RefreshFoldersDelegate(RefreshFoldersHandler);
				base.BeginInvoke(synchro
					, new object[0]
				);
			}
			catch (Exception excep)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(excep
					, MethodBase.GetCurrentMethod().Name
					, MethodBase.GetCurrentMethod().DeclaringType.Name
					, OutputKey.Debug
					, true	// hardcoded
					, false	// hardcoded
				);
			}
		}
		/// <summary>
		/// Passes the logger and connection nodes to CloseLoggerHandler on the form's thread. The
		/// argument order must match the delegate's parameter order.
		/// </summary>
		private void CloseLogger(TreeNode loggerNode
			, TreeNode connNode
		)
		{
			try
			{
				// asynchronous
				CloseLoggerDelegate synchro
					= new CloseLoggerDelegate(CloseLoggerHandler);
				base.BeginInvoke(synchro
					, new object[] { loggerNode
						, connNode
					}
				);
			}
			catch (Exception excep)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(excep
					, MethodBase.GetCurrentMethod().Name
					, MethodBase.GetCurrentMethod().DeclaringType.Name
					, OutputKey.Debug
					, true	// hardcoded
					, false	// hardcoded
				);
			}
		}
		/// <summary>
		/// Queues CloseRTDOrphansHandler with the connection and logger IDs, in that order.
		/// </summary>
		private void CloseRTDOrphans(string connID
			, string loggerID
		)
		{
			try
			{
				// asynchronous
				CloseRTDOrphansDelegate synchro
					= new CloseRTDOrphansDelegate(CloseRTDOrphansHandler);
				base.BeginInvoke(synchro
					, new object[] { connID
						, loggerID
					}
				);
			}
			catch (Exception excep)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(excep
					, MethodBase.GetCurrentMethod().Name
					, MethodBase.GetCurrentMethod().DeclaringType.Name
					, OutputKey.Debug
					, true	// hardcoded
					, false	// hardcoded
				);
			}
		}
		/// <summary>
		/// Queues RefreshLoggerRealtimeHandler with the given logger. The call returns before the
		/// refresh runs.
		/// </summary>
		private void RefreshLoggerRealtime(BaseLogger bLogger)
		{
			try
			{
				// asynchronous
				RefreshLoggerRealtimeDelegate synchro
					= new RefreshLoggerRealtimeDelegate(RefreshLoggerRealtimeHandler);
				base.BeginInvoke(synchro
					, new object[] { bLogger }
				);
			}
			catch (Exception excep)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(excep
					, MethodBase.GetCurrentMethod().Name
					, MethodBase.GetCurrentMethod().DeclaringType.Name
					, OutputKey.Debug
					, true	// hardcoded
					, false	// hardcoded
				);
			}
		}
		#endregion
		#region private
		/// <summary>
		/// Localizes the form's control tree first, then the context menu items, the C1 command
		/// captions and tooltips, and finally LoadResourcesExtra. An exception in one step skips
		/// the steps after it.
		/// </summary>
		private void LoadResources()
		{
			try
			{
				LoadResourcesRecursive(this
					, true
				);
				LoadResourcesSubCtl();
				LoadResourcesC1();
				LoadResourcesExtra();
			}
			catch (Exception excep)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(excep
					, MethodBase.GetCurrentMethod().Name
					, MethodBase.GetCurrentMethod().DeclaringType.Name
					, OutputKey.Debug
					, true	// hardcoded
					, false	// hardcoded
				);
			}
		}
		/// <summary>
		/// Walks the control tree depth-first. Only the root call, with isMainForm true, sets the
		/// form's own text and tooltip. Because the try wraps the loop, an exception in one child
		/// stops the remaining siblings at that level.
		/// </summary>
		private void LoadResourcesRecursive(Control ctlNext
			, bool isMainForm
		)
		{
			try
			{
				if (isMainForm)
				{
					ctlNext.Text = GetResource(ctlNext.Name
						, ""
					);
					toolTip1.SetToolTip(ctlNext
						, GetResource(TipPrefix + ctlNext.Name
							, ctlNext.Text
						)
					);
				}
				// This PictureBox is made only so its type can be compared. The exact type is
				// compared, so controls derived from PictureBox are handled as ordinary controls.
				PictureBox picbox = new PictureBox();
				for (int loop = 0; loop < ctlNext.Controls.Count; loop++)
				{
					if (ctlNext.Controls[loop].GetType()
						!= picbox.GetType()
					)
					{
						// Ordinary controls get an empty default. The sub-control and C1 methods
						// instead fall back to the current text.
						ctlNext.Controls[loop].Text = GetResource(ctlNext.Controls[loop].Name
							, ""
						);
						// Controls of the same type as c1ToolBarActions get their text localized
						// but no tooltip.
						if (ctlNext.Controls[loop].GetType()
							!= c1ToolBarActions.GetType()
						)
						{
							toolTip1.SetToolTip(ctlNext.Controls[loop]
								, GetResource(TipPrefix + ctlNext.Controls[loop].Name
									, ctlNext.Controls[loop].Text
								)
							);
						}
					}
					else
					{
						picbox = (PictureBox) ctlNext.Controls[loop];
						LoadResourceImage(ref picbox
							, picbox.Name
						);
						// For picture boxes, the tooltip falls back to the control's name because
						// they have no localized text.
						toolTip1.SetToolTip(ctlNext.Controls[loop]
							, GetResource(TipPrefix + ctlNext.Controls[loop].Name
								, ctlNext.Controls[loop].Name
							)
						);
					}
					LoadResourcesRecursive(ctlNext.Controls[loop]
						, false
					);
				}
			}
			catch (Exception excep)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(excep
					, MethodBase.GetCurrentMethod().Name
					, MethodBase.GetCurrentMethod().DeclaringType.Name
					, OutputKey.Debug
					, true	// hardcoded
					, false	// hardcoded
				);
			}
		}
		/// <summary>
		/// Gives the picture box the image stored under its name, if the resources hold one.
		/// </summary>
		private void LoadResourceImage(ref PictureBox argPicture, string resourceName)
		{
			try
			{
				// A missing resource leaves the current image in place. A resource that is not an
				// Image throws on the cast and is reported by the catch.
				System.Drawing.Image image = (System.Drawing.Image)RM.GetObject(resourceName, CI);
				if (image != null)
				{
					argPicture.Image = image;
				}
			}
			catch (Exception rException)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(rException, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}
		/// <summary>
		/// Localizes the four context menu items, each keeping its current text when no resource is
		/// found.
		/// </summary>
		private void LoadResourcesSubCtl()
		{
			try
			{
				contextItemCancel.Text = GetResource("contextItemCancel"
					, contextItemCancel.Text
				);
				contextItemCopy.Text = GetResource("contextItemCopy"
					, contextItemCopy.Text
				);
				contextItemMove.Text = GetResource("contextItemMove"
					, contextItemMove.Text
				);
				contextItemShortcuts.Text = GetResource("contextItemShortcuts"
					, contextItemShortcuts.Text
				);
			}
			catch (Exception excep)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(excep
					, MethodBase.GetCurrentMethod().Name
					, MethodBase.GetCurrentMethod().DeclaringType.Name
					, OutputKey.Debug
					, true	// hardcoded
					, false	// hardcoded
				);
			}
		}
		/// <summary>
		/// Each command's tooltip is looked up under TipPrefix plus its name. It falls back to the
		/// caption just localized on the line before.
		/// </summary>
		private void LoadResourcesC1()
		{
			try
			{
				C1Command command;
				for (int loop = 0; loop < c1CommandHolderMain.Commands.Count; loop++)
				{
					command = c1CommandHolderMain.Commands[loop];
					command.Text = GetResource(command.Name
						, command.Text
					);
					command.ToolTipText = GetResource(TipPrefix + command.Name
						, command.Text
					);
				}
			}
			catch (Exception excep)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(excep
					, MethodBase.GetCurrentMethod().Name
					, MethodBase.GetCurrentMethod().DeclaringType.Name
					, OutputKey.Debug
					, true	// hardcoded
					, false	// hardcoded
				);
			}
		}
		#endregion
		#endregion
	}
}
