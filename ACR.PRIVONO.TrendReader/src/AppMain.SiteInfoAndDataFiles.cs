/*
 * Builds the read-only tree views and work-area displays of the main form for sites, the scheduler
 * and data files. For a site, rows of saved XML and rows of driver-type default XML come from the
 * Site singleton. Each is parsed into an EntryInfo list, the two lists are matched, the result is
 * translated, and then handed to LoadSiteInfo. LoadSiteInfo adds one titled node per list, and
 * LoadSiteSetting writes each entry's value text. For data files, the path of the left tree's
 * selection picks one of several views: a folder list, a file-info tree, an equation overlay or an
 * HTML page. A computed flag is then passed to ToggleActionsAndView. Each method catches its own
 * exceptions and reports them through the preferences singleton, leaving any nodes already added
 * in place.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Management;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ACR.PRIVONO.Asplash;
using ACR.PRIVONO.Calibration;
using ACR.PRIVONO.Communications;
using ACR.PRIVONO.DataFolders;
using ACR.PRIVONO.EquationUtility;
using ACR.PRIVONO.Graph;
using ACR.PRIVONO.LegacyFiles;
using ACR.PRIVONO.Realtime;
using ACR.PRIVONO.Sites;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.XConnections;
using ACR.PRIVONO.XLoggers;
using AxSHDocVw;
using C1.Win.C1Command;
using TABKEY = ACR.PRIVONO.Sites.TabKey;
using EntryInfo = ACR.PRIVONO.Sites.EntryInfo;

namespace ACR.PRIVONO.TrendReader
{
	/// <summary>
	/// End user access to TrendReader.
	/// </summary>
	public partial class AppMain : System.Windows.Forms.Form
	{
		#region Sites
		/// <summary>
		/// Adds the application and instrument nodes of one site under siteNode. In each row array,
		/// [0] holds the application XML, [1] the device XML whose root children are instrument
		/// groups, and [2] the node title.
		/// </summary>
		private void DisplayInfoAppAndDevice(ref TreeNode siteNode, SConnection displaySite)
		{
			try
			{
				string siteName = displaySite.NameFromUser;
				string siteType = displaySite.DriverType;

				ArrayList siteInfoApp = new ArrayList();
				ArrayList siteDefaultApp = new ArrayList();
				ArrayList siteInfoTranslateApp = new ArrayList();
				ArrayList siteInfoTranslateDriver = new ArrayList();
				ArrayList siteEntriesResult = new ArrayList();

				ArrayList siteEntriesDefault = new ArrayList();
				ArrayList siteEntriesDefaultParse = new ArrayList();

				XmlDocument siteXml = new XmlDocument();
				XmlDocument siteXmlD = new XmlDocument();

				string[] siteInfo = {"", "", ""};
				string[] siteInfoDefault = {"", "", ""};
				int iconIndexAni = 0;

				// Only the first row of the saved list and of the default list is used, because
				// later rows are never read.
				siteInfoApp = ACR.PRIVONO.Sites.Site.SiteSingleton.InfoAppAndDeviceList(siteName);
				siteDefaultApp = ACR.PRIVONO.Sites.Site.SiteSingleton.InfoDefaultAppAndDeviceList(siteType);
				// With no default row for the driver type, nothing is added at all, even when
				// saved data exists.
				if (siteDefaultApp.Count > 0)
				{
					siteInfoTranslateApp = ACR.PRIVONO.Sites.Site.SiteSingleton.GetInfoTranslateList("App", TABKEY.AppInfo);
					siteInfoDefault = (string[]) siteDefaultApp[0];

					siteXmlD.LoadXml(siteInfoDefault[0]);
					ACR.PRIVONO.Sites.Site.SiteSingleton.NodeParser(ref siteEntriesDefaultParse, siteXmlD.ChildNodes[0], 0);
					if (siteInfoApp.Count > 0)
					{
						siteInfo = (string[]) siteInfoApp[0];
						siteXml.LoadXml(siteInfo[0]);
						ACR.PRIVONO.Sites.Site.SiteSingleton.NodeParser(ref siteEntriesDefault, siteXml.ChildNodes[0], 0);
						// MatchEntryInfo takes the parsed defaults first and the saved entries
						// second, and its result replaces the saved-only list.
						siteEntriesResult = ACR.PRIVONO.Sites.Site.SiteSingleton.MatchEntryInfo(siteEntriesDefaultParse, siteEntriesDefault);
					}
					else
					{
						// With no saved site data the parsed defaults are shown as they are.
						// siteInfo takes the default row, so the device XML and title below come
						// from the driver-type defaults.
						siteInfo = siteInfoDefault;
						siteEntriesResult = siteEntriesDefaultParse;
					}
					// The application entries are translated with the "App" list; the instrument
					// entries below use the list keyed by the driver type.
					siteEntriesResult = ACR.PRIVONO.Sites.Site.SiteSingleton.TranslateEntryInfo(siteEntriesResult, siteInfoTranslateApp);
					siteInfoTranslateDriver = ACR.PRIVONO.Sites.Site.SiteSingleton.GetInfoTranslateList(siteType, TABKEY.AppInstrumentInfo);
					// LoadXml replaces the application XML held in siteXml, so the document now
					// holds the device XML from the saved row, or from the default row when
					// nothing is saved.
					siteXml.LoadXml(siteInfo[1]);
					// The list is reset here and now collects the saved device entries rather than
					// the defaults, despite its name.
					siteEntriesDefaultParse = new ArrayList();
					if(siteXml.ChildNodes.Count > 0)
					{
						if(siteXml.ChildNodes[0].NodeType == XmlNodeType.Element)
						{
							XmlNode maintankParent = siteXml.ChildNodes[0];
							// Every non-text child of the root is parsed into the same list, so
							// saved entries from all instruments end up in one flat list that each
							// default group is matched against.
							for (int i = 0; i < maintankParent.ChildNodes.Count; i++)
							{
								if(maintankParent.ChildNodes[i].NodeType != XmlNodeType.Text)
								{
									ACR.PRIVONO.Sites.Site.SiteSingleton.NodeParser(ref siteEntriesDefaultParse, maintankParent.ChildNodes[i], 0);
								}
							}
						}
					}
					siteXmlD.LoadXml(siteInfoDefault[1]);
					if (siteXmlD.ChildNodes.Count > 0 && siteXmlD.ChildNodes[0].NodeType == XmlNodeType.Element)
					{
						XmlNode maintankDParent = siteXmlD.ChildNodes[0];
						ArrayList siteMatchDefaultChildList;
						// i counts every child of the default root, text nodes included, so it is
						// the child's position rather than a count of instrument groups.
						for (int i = 0; i < maintankDParent.ChildNodes.Count; i++)
						{
							if(maintankDParent.ChildNodes[i].NodeType != XmlNodeType.Text)
							{
								siteMatchDefaultChildList = new ArrayList();
								siteEntriesDefault = new ArrayList();
								XmlNode curXmlNode = maintankDParent.ChildNodes[i];
								ACR.PRIVONO.Sites.Site.SiteSingleton.NodeParser(ref siteEntriesDefault, curXmlNode, 0);
								siteMatchDefaultChildList = ACR.PRIVONO.Sites.Site.SiteSingleton.MatchEntryInfo(siteEntriesDefault, siteEntriesDefaultParse);
								siteMatchDefaultChildList = ACR.PRIVONO.Sites.Site.SiteSingleton.TranslateEntryInfo(siteMatchDefaultChildList, siteInfoTranslateDriver);
								// The icon index comes from the driver type and the child's
								// position i.
								iconIndexAni = ACR.PRIVONO.Sites.Site.SiteSingleton.GetConnectionIconIndex(siteType, BaseConnectionIconIndexKey.Instrument, i);

								// The group at position 0 is appended to the translated
								// application entries, so the application and the first instrument
								// share a single node under the AppInfo key. Every later group
								// gets its own AppInstrumentInfo node.
								if(i == 0)
								{
									for(int j=0; j<siteMatchDefaultChildList.Count; j++)
										siteEntriesResult.Add(siteMatchDefaultChildList[j]);
									LoadSiteInfo(ref siteNode, siteInfo[2], TABKEY.AppInfo, siteEntriesResult, iconIndexAni);
								}
								else
									LoadSiteInfo(ref siteNode, siteInfo[2], TABKEY.AppInstrumentInfo, siteMatchDefaultChildList, iconIndexAni);
							}
						}
					}
				}

			}
			catch (Exception exAny)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exAny, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both, true, false);
			}
		}
		/// <summary>
		/// Adds one connection-and-logger node per default row of the site's driver type. Saved
		/// rows are paired with default rows by comparing the name in [2] case-insensitively. [0]
		/// holds connection XML and [1] holds logger XML, and each is matched against its own
		/// defaults.
		/// </summary>
		private void DisplayInfoConnAndLoggers(ref TreeNode siteNode, SConnection displaySite)
		{
			try
			{
				string siteName = displaySite.NameFromUser;
				string siteType = displaySite.DriverType;

				ArrayList siteInfo_List = new ArrayList();
				ArrayList siteDefault_List = new ArrayList();
				ArrayList siteInfoTranslateList = new ArrayList();
				ArrayList siteInfoTranslateList_Logger = new ArrayList();

				ArrayList siteEntries;
				ArrayList siteEntriesDefault = new ArrayList();
				ArrayList siteEntriesDefaultParse = new ArrayList();

				XmlDocument siteXml = new XmlDocument();
				XmlDocument siteXmlD = new XmlDocument();

				string[] siteInfo = {"", "", ""};
				string[] siteInfoDefault = {"", "", ""};
				string siteInfoDefaultName = "";
				string siteInfoName = "";

				int iconIndexAni = 0;
				
				siteInfo_List = ACR.PRIVONO.Sites.Site.SiteSingleton.InfoConnAndLoggerList(siteName);
				siteDefault_List = ACR.PRIVONO.Sites.Site.SiteSingleton.InfoDefaultConnAndLoggerList(siteType);
				// This translation list is keyed by driver type and covers only the connection
				// entries; the logger entries are translated with a list keyed by the entry's own
				// name.
				siteInfoTranslateList = ACR.PRIVONO.Sites.Site.SiteSingleton.GetInfoTranslateList(siteType, TABKEY.AppEntityInfo);

				// Nodes follow the order of the default rows; saved rows with no default
				// counterpart are never shown.
				for(int i = 0; i < siteDefault_List.Count; i++)
				{
					ArrayList siteEntriesResult = new ArrayList();
					ArrayList siteEntriesResult_Logger = new ArrayList();
					siteEntriesDefaultParse = new ArrayList();

					siteInfoDefault = (string[]) siteDefault_List[i];
					siteInfoDefaultName = siteInfoDefault[2];

					siteXmlD.LoadXml(siteInfoDefault[0]);
					ACR.PRIVONO.Sites.Site.SiteSingleton.NodeParser(ref siteEntriesDefaultParse, siteXmlD.ChildNodes[0], 0);
					for(int j = 0; j < siteInfo_List.Count; j++)
					{
						siteEntries = new ArrayList();
						siteInfo = (string[]) siteInfo_List[j];
						siteInfoName = siteInfo[2];
							
						// The first saved row whose name matches, ignoring case, is used, and the
						// break stops the scan.
						if (siteInfoDefaultName.ToUpper() == siteInfoName.ToUpper())
						{
							siteXml.LoadXml(siteInfo[0]);
							ACR.PRIVONO.Sites.Site.SiteSingleton.NodeParser(ref siteEntries, siteXml.ChildNodes[0], 0);
							siteEntriesResult = ACR.PRIVONO.Sites.Site.SiteSingleton.MatchEntryInfo(siteEntriesDefaultParse, siteEntries);
							break;
						}
					}
					// When there is no matching row, or the match returns nothing, the parsed
					// defaults are shown as they are. siteInfoName is reset to the default name,
					// because after an unmatched scan it would hold the last saved row's name.
					if(siteEntriesResult.Count <= 0)
					{
						siteInfoName = siteInfoDefaultName;
						siteEntriesResult = siteEntriesDefaultParse;
					}
					siteEntriesResult = ACR.PRIVONO.Sites.Site.SiteSingleton.TranslateEntryInfo(siteEntriesResult, siteInfoTranslateList);

					// After a successful match, siteInfoName is the saved name, which equals the
					// default name apart from case.
					siteInfoTranslateList_Logger = ACR.PRIVONO.Sites.Site.SiteSingleton.GetInfoTranslateList(siteInfoName, TABKEY.AppEntityInfo);
					siteEntriesDefaultParse = new ArrayList();

					siteXmlD.LoadXml(siteInfoDefault[1]);
					ACR.PRIVONO.Sites.Site.SiteSingleton.NodeParser(ref siteEntriesDefaultParse, siteXmlD.ChildNodes[0], 0);
					// A second scan over the saved rows, this time for the logger XML in [1],
					// using the same pairing and fallback as the connection scan.
					for(int j = 0; j < siteInfo_List.Count; j++)
					{
						siteEntries = new ArrayList();
						siteInfo = (string[]) siteInfo_List[j];
						siteInfoName = siteInfo[2];
							
						if (siteInfoDefaultName.ToUpper() == siteInfoName.ToUpper())
						{
							siteXml.LoadXml(siteInfo[1]);
							ACR.PRIVONO.Sites.Site.SiteSingleton.NodeParser(ref siteEntries, siteXml.ChildNodes[0], 0);
							siteEntriesResult_Logger = ACR.PRIVONO.Sites.Site.SiteSingleton.MatchEntryInfo(siteEntriesDefaultParse, siteEntries);
							break;
						}
					}
					if(siteEntriesResult_Logger.Count <= 0)
					{
						siteInfoName = siteInfoDefaultName;
						siteEntriesResult_Logger = siteEntriesDefaultParse;
					}

					// The logger list is translated once, at j == 0, before any entry is copied,
					// and the later indices read from the translated list. For example, three
					// logger entries are translated first and then appended after the connection
					// entries.
					for(int j=0; j<siteEntriesResult_Logger.Count; j++)
					{
						if(j == 0)
							siteEntriesResult_Logger = ACR.PRIVONO.Sites.Site.SiteSingleton.TranslateEntryInfo(siteEntriesResult_Logger, siteInfoTranslateList_Logger);
						siteEntriesResult.Add(siteEntriesResult_Logger[j]);
					}
					// A node is added only when the name is in the preferences defaults driver
					// list; any other name is skipped without a message.
					if (Preferences.PrefsSingleton.GetIsDriverInDefaultsList(siteInfoName))
					{
						string siteLoggerDriverName = siteInfoName;
						// LoggerDriversHash maps a driver name to the title shown on the node,
						// while the icon is still looked up by the unmapped name.
						if(TRDriver.TRDriverSingleton.LoggerDriversHash.ContainsKey(siteLoggerDriverName))
							siteLoggerDriverName = (string)TRDriver.TRDriverSingleton.LoggerDriversHash[siteLoggerDriverName];
						iconIndexAni = ACR.PRIVONO.Sites.Site.SiteSingleton.GetLoggerIconIndex(siteInfoName, BaseLoggerIconIndexKey.LoggerTop);
						LoadSiteInfo(ref siteNode, siteLoggerDriverName, TABKEY.AppEntityInfo,
							siteEntriesResult, iconIndexAni);
					}
				}

			}
			catch (Exception exAny)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exAny, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both, true, false);
			}
		}
		/// <summary>
		/// Adds one node titled nodeTitle under siteInfoNode, then one child per entry in
		/// xmlDatabaseList, with text "Header: value". A HeaderName entry renames the added node,
		/// and LoggerPortInUse and ListNameIP entries are skipped. Under AppInfo, a
		/// MaintankAppParent entry is also skipped, and network entries are filtered by the
		/// defaults driver list.
		/// </summary>
		private void LoadSiteInfo(ref TreeNode siteInfoNode,
			string nodeTitle, TABKEY tabKey, ArrayList xmlDatabaseList, int imageIndex)
		{
			try
			{
				EntryInfo eiLoad;
				TreeNode siteInfoNodePerLoad;
				bool isFoundCommonSite = false;
				string driverCompareStr = "ExclusiveList";
				int exclusiveIndexRemove = 0;
				siteInfoNodePerLoad = new TreeNode(nodeTitle, imageIndex, imageIndex);
				// The caller's icon goes only on the added node; every entry child uses icon 18.
				imageIndex = 18;
				siteInfoNode.Nodes.Add(siteInfoNodePerLoad);
				for(int index = 0; index < xmlDatabaseList.Count; index++)
				{
					eiLoad = (EntryInfo)xmlDatabaseList[index];
					bool isAdded = false;
					switch(eiLoad.Control)
					{
						case LoadControlKey.LoggerPortInUse://LoggerPortInUse = 4,
						case LoadControlKey.ListNameIP://ListNameIP = 5,
							break;
						case LoadControlKey.HeaderName://HeaderName = 6,
							siteInfoNodePerLoad.Text = eiLoad.Header;
							break;
						default:
							string driverName = "";
							string driverNameReplace = "";
							if (tabKey ==  TABKEY.AppInfo)
							{
								switch(eiLoad.Control)
								{
									case LoadControlKey.MaintankAppParent	://MaintankAppParent	= 10	
										break;
									case LoadControlKey.NetworkList			://NetworkList			= 7,
										// "NetworkList" is 11 characters long, so Remove(0, 11)
										// leaves the driver-name suffix; a tag of
										// "NetworkListXyz", for example, gives "Xyz". A tag of
										// exactly "NetworkList" falls through and is always shown.
										if(eiLoad.TagName.ToUpper().StartsWith("NetworkList".ToUpper()) 
											&& eiLoad.TagName.Length > 11)
										{
											driverName = eiLoad.TagName.Remove(0,11);
											// This break leaves the inner switch with isAdded
											// still false, so a network entry whose driver is not
											// in the defaults list gets no node.
											if(!Preferences.PrefsSingleton.GetIsDriverInDefaultsList(driverName))
												break;
											isAdded = true;
											// isFoundCommonSite latches true at the first listed
											// network driver that CheckNetworkAdvanced accepts.
											if (isFoundCommonSite == false && 
												ACR.PRIVONO.Sites.Site.SiteSingleton.CheckNetworkAdvanced(eiLoad.TagName.Remove(0,11)))
												isFoundCommonSite = true;
											break;
										}
										isAdded = true;
										break;
									default					:
										isAdded = true;
										// Nodes.Count taken before the add equals the index the
										// ExclusiveList child will have. If several such entries
										// appear, the last one's index is kept.
										if (eiLoad.TagName.ToUpper() == driverCompareStr.ToUpper())
										{
											exclusiveIndexRemove = siteInfoNodePerLoad.Nodes.Count;
										}
										break;
								}
							}
							else
							{
								// Outside AppInfo, every entry that reaches the default case is
								// shown.
								isAdded = true;
							}
							if (isAdded)
							{
								TreeNode siteNodePerLogger;
								siteNodePerLogger = new TreeNode(nodeTitle, imageIndex, imageIndex);
								siteInfoNodePerLoad.Nodes.Add(siteNodePerLogger);
								// driverName is non-empty only for NetworkList entries that passed
								// the prefix check. For those, the driver name inside the header
								// is swapped for its mapped display name.
								if(eiLoad.Control == LoadControlKey.NetworkList && driverName.Length > 0)
								{
									driverNameReplace = driverName;
									if(TRDriver.TRDriverSingleton.LoggerDriversHash.ContainsKey(driverName))
									{
										driverNameReplace = (string)TRDriver.TRDriverSingleton.LoggerDriversHash[driverName];
										siteNodePerLogger.Text = eiLoad.Header.Replace(driverName, driverNameReplace);
									}
									else
										siteNodePerLogger.Text = eiLoad.Header;
								}
								else
									siteNodePerLogger.Text = eiLoad.Header;
								siteNodePerLogger.Text += ": ";
								// LoadSiteSetting appends the value text after the "Header: "
								// prefix.
								LoadSiteSetting(ref siteNodePerLogger, eiLoad);
							}
							break;
					}
				}
				// When no network driver passed CheckNetworkAdvanced, the ExclusiveList child is
				// removed. Zero also stands for "none recorded", so only a recorded position above
				// zero leads to a removal.
				if (isFoundCommonSite == false && exclusiveIndexRemove > 0)
				{
					siteInfoNodePerLoad.Nodes.RemoveAt(exclusiveIndexRemove);
				}
				// Only AppInfo nodes are expanded; instrument and logger nodes stay collapsed.
				if (tabKey == TABKEY.AppInfo)
				{
					if(siteInfoNodePerLoad != null)
					{
						siteInfoNodePerLoad.Expand();
					}
				}
			}
			catch (Exception exAny)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exAny, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both, true, false);
			}
		}
		/// <summary>
		/// Appends the display text of one entry to nextNode according to its control kind.
		/// Exceptions from number or boolean conversion are reported, and the node keeps whatever
		/// text it already had.
		/// </summary>
		private void LoadSiteSetting(ref TreeNode nextNode, EntryInfo eiLoad)
		{
			try
			{
				switch(eiLoad.Control)
				{
					case LoadControlKey.Check:
					case LoadControlKey.NumberLimit:
						nextNode.Text += eiLoad.Value;
						break;
					case LoadControlKey.Combo:
						// Options holds '|'-separated choices, and Value is an index into them.
						// For example, Options "Off|On" with Value "1" gives "On", while Value "5"
						// or "-1" falls back to "Off". A Value that is not numeric throws on
						// Convert.ToInt32.
						if (eiLoad.Options.Length > 0)
						{
							string[] siteOptions = eiLoad.Options.Split('|');
							int siteOptionsIndex = Convert.ToInt32(eiLoad.Value);
							if (siteOptionsIndex <= siteOptions.GetUpperBound(0) && siteOptionsIndex >= 0)
								nextNode.Text += siteOptions[siteOptionsIndex];
							else
								nextNode.Text += siteOptions[0];
						}
						else
							nextNode.Text += eiLoad.Value;
						break;
					case LoadControlKey.NetworkList://				= 7,
						// A stored "a|b" is shown as "a, b".
						string siteValueStr = eiLoad.Value.Replace("|",", ");
						nextNode.Text += siteValueStr;
						break;
					case LoadControlKey.LoggerList://				= 8,
						string siteLoggerStr = "";
						// A comma-separated list of logger names is trimmed and mapped through
						// LoggerDriversHash. It is then joined with ", " and the trailing
						// separator is removed. A null or empty Value appends nothing.
						if(eiLoad.Value != null && eiLoad.Value.Length > 0)
						{
							string[] siteStr = eiLoad.Value.Split(new char[]{','});
							for(int index=0; index < siteStr.Length; index++)
							{
								siteStr[index] = siteStr[index].Trim();
								string siteStrToReplace = siteStr[index];
								if (TRDriver.TRDriverSingleton.LoggerDriversHash.ContainsKey(siteStrToReplace))
									siteStrToReplace = (string)TRDriver.TRDriverSingleton.LoggerDriversHash[siteStrToReplace];
								siteLoggerStr += siteStrToReplace + ", ";
							}
							if(siteLoggerStr.Length > 0 && siteLoggerStr.EndsWith(", "))
								siteLoggerStr = siteLoggerStr.Remove(siteLoggerStr.Length - 2, 2);
						}
						nextNode.Text += siteLoggerStr;
						break;
					case LoadControlKey.Empty://				= 0,
						break;
					case LoadControlKey.LoggerPortInUse://LoggerPortInUse	= 4,
						break;
					case LoadControlKey.ListNameIP://ListNameIP		= 5,
						break;
					case LoadControlKey.HeaderName://HeaderName		= 6,
						break;
					case LoadControlKey.MaintankAppParent://MaintankAppParent	= 10
						break;
					// Any other kind shows its tag name. A null or false Value sets the back
					// colour to the form's BackColor, and a Value that is not a boolean string
					// throws on Convert.ToBoolean.
					default:
						nextNode.Text += eiLoad.TagName;
						if (eiLoad.Value == null || !Convert.ToBoolean(eiLoad.Value))
						{
							nextNode.BackColor = BackColor;
						}
						break;
				}
			}
			catch (Exception exAny)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exAny, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both, true, false);
			}
		}
		#endregion
		#region Scheduler
		/// <summary>
		/// Shows the scheduler help page and sets the action flag, but only when
		/// IsToggleActionsAndView is true. The flag starts at limb × 10. It gains 1 when
		/// LimbLifter's [1] or [2] is non-empty, and 1 more when [2] is non-empty. A limb value of
		/// 3 with [2] set therefore gives 32. Every branch shows the same page; only the flag
		/// differs.
		/// </summary>
		private void DisplayScheduler(TreeNode selectedNode, LimbKey limb)
		{
			try
			{
				int iFlag = 0;
				string[] tssLifter = {"", "", ""};
				new XmlDocument();
				iFlag = Convert.ToInt32(limb) * 10;
				if(IsToggleActionsAndView)
				{
					tssLifter = LimbLifter(selectedNode);
					iFlag = Convert.ToInt32(limb) * 10;

					if(tssLifter[2] == "" && tssLifter[1] == "")
					{
						DisplayByKey(DisplayKey.PictureWorkView);
						BrowseToUrl(Preferences.PathToHtmlFiles() + this.myValues.QSGScheduler, true);
					}
					else
					{
						iFlag++;
						if(tssLifter[2] == "")
						{
							DisplayByKey(DisplayKey.PictureWorkView);
							BrowseToUrl(Preferences.PathToHtmlFiles() + this.myValues.QSGScheduler, true);
						}
						else
						{
							DisplayByKey(DisplayKey.PictureWorkView);
							BrowseToUrl(Preferences.PathToHtmlFiles() + this.myValues.QSGScheduler, true);
							iFlag++;
						}
					}
					ToggleActionsAndView(iFlag);
					// The left title is set to a fixed placeholder after the flag is applied.
					this.labelTitleLeftDisplay.Text = "....";
				}
			}
			catch (Exception exAny)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exAny, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both, true, false);
			}
		}
		#endregion
		#region Data Parsers
		/// <summary>
		/// Only the MyData and Desktop limbs are handled; any other limb does nothing. BeforeSelect
		/// on the node runs before its contents are displayed.
		/// </summary>
		private void DisplayDataFilesFromLeft(LimbKey limb, ref TreeNode selectedNode)
		{
			try
			{
				switch(limb)
				{
					case LimbKey.MyData://My Data
						DataFolder.DataFolderSingleton.BeforeSelect(ref selectedNode);
						DisplayDataFiles(ref selectedNode, limb);
						break;
					case LimbKey.Desktop://Data Files
						DataFolder.DataFolderSingleton.BeforeSelect(ref selectedNode);
						DisplayDataFiles(ref selectedNode, limb);
						break;
				}
			}
			catch (Exception exAny)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exAny, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both, true, false);
			}
		}
		/// <summary>
		/// Picks the work view for the node selected in the left tree. The flag starts at limb × 10
		/// and stays there for a directory. Otherwise it gains 1, and then: +4 for a readable data
		/// file identified as GPW, +5 for a file with no data info, or +1 more for a non-ACR path
		/// before IdentifySpecialFolder adjusts it. A missing ACR file selects the node's parent
		/// instead of applying the flag.
		/// </summary>
		private void DisplayDataFiles(ref TreeNode selectedNode, LimbKey limb)
		{
			try
			{
				int iFlag = 0;
				XmlDocument insetXml = new XmlDocument();
				string pathOld = "";
				string pathFromFile = "";
				// known file types
				string pathFileGpw = "";
				bool isBrowser = false;
				bool fileNotExists = false;
				iFlag = Convert.ToInt32(limb) * 10;

				// The path is read from treeLeft.SelectedNode rather than from the selectedNode
				// argument.
				pathOld = DataFolder.DataFolderSingleton.GetPath(this.treeLeft.SelectedNode);
				// The file checks below receive the path as given; the name tests upper-case their
				// own copies.
				pathFromFile = pathOld;

				// Desktop uses the desktop panel and browser mode; every other limb uses the data
				// panel. The two visibility lines below follow from that choice.
				if(limb == LimbKey.Desktop)
				{
					this.panelLeftDesktop.Controls.Clear();
					PageDesktopButtonAdder(selectedNode);
					isBrowser = true;
				}
				else
				{
					this.panelLeftData.Controls.Clear();
					PageDataButtonAdder(selectedNode);
				}
				this.panelBrowseDesktop.Visible = isBrowser;//Show right panel in split container
				this.panelBrowseFolder.Visible = !isBrowser;//Hide right panel in split container
				// A directory path shows the folder list sorted by CompareLVI and leaves the flag
				// at limb × 10.
				if (Directory.Exists(pathFromFile))
				{
					RefreshDataTree(ref selectedNode);
					DisplayByKey(DisplayKey.ListWorkView);
					DataFolder.DataFolderSingleton.DisplayFolder(ref this.lvData, selectedNode);
					this.lvData.ListViewItemSorter = new CompareLVI(true);
				}
				else
				{
					iFlag++;//Modifier 2
					// A non-empty result from IsAcrFile marks an ACR file type; the returned
					// string is used only to pick this branch.
					pathFileGpw = DataFolder.DataFolderSingleton.IsAcrFile(pathFromFile);
					if(pathFileGpw.Length > 0)
					{
						if(GetFileExists(pathFromFile))
						{
							bool isExists = false;
							Preferences.StruDLFTRWInfo dataResults;
							// GetDataFileInfo reports whether data-file info could be read, and it
							// fills dataResults for the file-info tree.
							isExists = Preferences.PrefsSingleton.GetDataFileInfo(pathFromFile, out dataResults);
							if(isExists)//Modifier 3  
							{
								if(DataFolder.DataFolderSingleton.IdentifyGPW(pathFromFile))
								{
									iFlag += 4;
								}
							}
							if(isExists)
							{
								DisplayByKey(DisplayKey.TreeWorkView);
								// A clone of the selected node becomes the root of the middle
								// tree. DisplayDataFilesFileInfo fills its children and sets its
								// Tag.
								TreeNode fileNode = (TreeNode)selectedNode.Clone();
								DisplayDataFilesFileInfo(ref fileNode, ref selectedNode, ref dataResults);
								this.treeMiddle.Nodes.Clear();
								this.treeMiddle.Nodes.Add(fileNode);
							}
							else
							{
								// With no data info, the file is shown as an equation in the
								// rich-text overlay. EQN files go through GetEquationInfo, and
								// when that returns false nothing is read but the panel is still
								// shown. Any other such file is read as EQU.
								iFlag += 5;
								if(DataFolder.DataFolderSingleton.IdentifyEQN(pathFromFile))//Modifier 4
								{
									StruEquationInfo fileInfo = new StruEquationInfo();
									if(EquationUtility.EquationUtility.EqnUtilitySingleton.GetEquationInfo(pathFromFile, ref fileInfo))
									{
										DataFolder.DataFolderSingleton.ReadEQN(ref this.richOverlay, fileInfo);
									}
								}
								else
								{
									DataFolder.DataFolderSingleton.ReadEQU(ref this.richOverlay, pathFromFile);
								}
								DisplayByKey(DisplayKey.PanelWorkView);
							}
						}
						else
						{
							fileNotExists = true;
						}
					}
					else
					{
						iFlag++;//Modifier 2
						// For folder history, pathOld now holds the node's display text instead of
						// the full path.
						pathOld = this.treeLeft.SelectedNode.Text;
						DataFolder.DataFolderSingleton.IdentifySpecialFolder(selectedNode, ref iFlag);
						// Whatever value IdentifySpecialFolder leaves in iFlag picks the view.
						// With a limb value of 5, for example, the flag reaches it as 52. Leaving
						// 53 shows the website page, while 54 or any other value shows the folder
						// list.
						switch(iFlag)
						{
							case 53:
							case 63:
								DisplayByKey(DisplayKey.PictureWorkView);
								BrowseToUrl(Preferences.PathToHtmlFiles() + this.myValues.QSGWebsite, true);
								break;
							case 54:
							case 64:
								RefreshDataTree(ref selectedNode);
								DisplayByKey(DisplayKey.ListWorkView);
								DataFolder.DataFolderSingleton.DisplayFolder(ref this.lvData, selectedNode);
								this.lvData.ListViewItemSorter = new CompareLVI(true);
								break;
							default:
								RefreshDataTree(ref selectedNode);
								DisplayByKey(DisplayKey.ListWorkView);
								DataFolder.DataFolderSingleton.DisplayFolder(ref this.lvData, selectedNode);
								this.lvData.ListViewItemSorter = new CompareLVI(true);
								break;
						}
					}
				}
				// For a missing file, selecting the parent node replaces this display, so the
				// flag, title and folder-list update are skipped.
				if (fileNotExists && selectedNode.Parent != null)
				{
					this.treeLeft.SelectedNode = selectedNode.Parent;
				}
				else
				{
					ToggleActionsAndView(iFlag);
					this.labelTitleLeftDisplay.Text = ".....";
					// Only a displayed node is recorded in the folder list, with the desktop flag
					// telling which list it joins.
					AddToFolderList(pathOld, isBrowser);
				}
			}
			catch (Exception exAny)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exAny, MethodBase.GetCurrentMethod().Name,
					MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both, true, false);
			}
		}
		/// <summary>
		/// Fills fileNode with a header group holding the graph title, path and logger count,
		/// followed by one node per logger. Each logger node holds an info group with description,
		/// samples, rate, start, end and channel count, plus one node per channel. A second tree
		/// that mirrors only loggers and channels is built alongside and stored in fileNode.Tag.
		/// </summary>
		private void DisplayDataFilesFileInfo(ref TreeNode fileNode, ref TreeNode selectedNode, ref Preferences.StruDLFTRWInfo fileInfo)
		{
			try
			{
				TreeNode fileNodeChannel = new TreeNode(fileNode.Text, fileNode.ImageIndex, fileNode.SelectedImageIndex);
				TreeNode headerParent = null;
				TreeNode loggersParent = null;
				TreeNode loggerParent = null;
				TreeNode channelParent = null;
				TreeNode childer = null;
				// Icons used: 17 for group headers, 18 for info lines, 23 for loggers and 24 for
				// channels.
				int imageIndex = 17;
				string pathFromFile = DataFolder.DataFolderSingleton.GetPath(selectedNode);
				string fileInfoName = "";
				// The mirror tree's root carries the file path in its Tag.
				fileNodeChannel.Tag = pathFromFile;

				fileInfoName = myMessages.FileInfo.ResourcedValue;
				headerParent = new TreeNode(fileInfoName, imageIndex, imageIndex);
				fileNode.Nodes.Add(headerParent);

				fileInfoName = myMessages.GraphTitle.ResourcedValue + ": " + fileInfo.GraphTitle;
				imageIndex = 18;
				childer = new TreeNode(fileInfoName, imageIndex, imageIndex);
				headerParent.Nodes.Add(childer);

				fileInfoName = myMessages.FilePath.ResourcedValue + ": " + pathFromFile; 
				childer = new TreeNode(fileInfoName, imageIndex, imageIndex);
				headerParent.Nodes.Add(childer);

				fileInfoName = myMessages.NumberOfLoggers.ResourcedValue + ": " + fileInfo.Loggers.Count.ToString();
				childer = new TreeNode(fileInfoName, imageIndex, imageIndex);
				headerParent.Nodes.Add(childer);

				if (fileInfo.Loggers.Count > 0)
				{
					for(int loggerCount = 0; loggerCount < fileInfo.Loggers.Count; loggerCount++)
					{
						Preferences.StruDLFTRWInfo.StruDLFTRWLogger logger_temp;
						Preferences.StruDLFTRWInfo.StruDLFTRWLogger.StruDLFTRWChannels channel_temp;
						logger_temp = (Preferences.StruDLFTRWInfo.StruDLFTRWLogger)fileInfo.Loggers[loggerCount];
						fileInfoName = myMessages.Logger.ResourcedValue + ": " + logger_temp.SerialNumber.ToString();
						imageIndex = 23;
						loggerParent = new TreeNode(fileInfoName, imageIndex, imageIndex);

						// The mirror logger node copies the logger's text. Both copies carry the
						// logger's position in fileInfo.Loggers as their Tag.
						loggersParent = new TreeNode(loggerParent.Text, imageIndex, imageIndex);
						loggersParent.Tag = loggerCount;
						loggerParent.Tag = loggerCount;
						fileInfoName = myMessages.LoggerInfo.ResourcedValue;
						imageIndex = 17;
						childer = new TreeNode(fileInfoName, imageIndex, imageIndex);
						loggerParent.Nodes.Add(childer);

						fileInfoName = myMessages.Description.ResourcedValue + ": " + logger_temp.Description;
						imageIndex = 18;
						channelParent = new TreeNode(fileInfoName, imageIndex, imageIndex);
						childer.Nodes.Add(channelParent);

						fileInfoName = myMessages.Samples.ResourcedValue + ": " + logger_temp.Samples.ToString();
						channelParent = new TreeNode(fileInfoName, imageIndex, imageIndex);
						childer.Nodes.Add(channelParent);

						fileInfoName = myMessages.SampleRate.ResourcedValue + ": " + logger_temp.SampleRate.ToString();
						channelParent = new TreeNode(fileInfoName, imageIndex, imageIndex);
						childer.Nodes.Add(channelParent);

						// Start and end times are converted to local time and shown as a long date
						// followed by a long time.
						fileInfoName = myMessages.StartTime.ResourcedValue + ": " +
							logger_temp.StartTime.ToLocalTime().ToLongDateString() + " " +
							logger_temp.StartTime.ToLocalTime().ToLongTimeString();
						channelParent = new TreeNode(fileInfoName, imageIndex, imageIndex);
						childer.Nodes.Add(channelParent);

						fileInfoName = myMessages.EndTime.ResourcedValue + ": " +
							logger_temp.EndTime.ToLocalTime().ToLongDateString() + " " +
							logger_temp.EndTime.ToLocalTime().ToLongTimeString();
						channelParent = new TreeNode(fileInfoName, imageIndex, imageIndex);
						childer.Nodes.Add(channelParent);

						fileInfoName = myMessages.NumberOfChannels.ResourcedValue + ": " + logger_temp.Channels.Count.ToString();
						channelParent = new TreeNode(fileInfoName, imageIndex, imageIndex);
						childer.Nodes.Add(channelParent);

						childer.Expand();
						loggerParent.Expand();

						for(int channelCount=0; channelCount < logger_temp.Channels.Count; channelCount++)
						{
							channel_temp = (Preferences.StruDLFTRWInfo.StruDLFTRWLogger.StruDLFTRWChannels) logger_temp.Channels[channelCount];

							fileInfoName = myMessages.Channel.ResourcedValue + " " + channel_temp.ChannelNumber.ToString() + ": " + channel_temp.ChannelDescription;
							imageIndex = 24;
							childer = new TreeNode(fileInfoName, imageIndex, imageIndex);
						
							// channelParent is reused here for the mirror channel node. Both
							// channel nodes carry the channel's position within its logger as
							// their Tag.
							channelParent = new TreeNode(childer.Text, imageIndex, imageIndex);
							channelParent.Tag = channelCount;
							loggersParent.Nodes.Add(channelParent);
							childer.Tag = channelCount;
							loggerParent.Nodes.Add(childer);
						}
						fileNode.Nodes.Add(loggerParent);
						fileNodeChannel.Nodes.Add(loggersParent);
					}
				}
				fileNode.Expand();
				// Any Tag copied from the cloned selection is replaced by the mirror tree.
				fileNode.Tag = fileNodeChannel;
			}
			catch (Exception exAny)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exAny, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both, true, false);
			}
		}
		/// <summary>
		/// Returns true only when a file exists at the path; FileInfo.Exists is false for
		/// directories. An ArgumentException from an invalid path shows a file-not-found message,
		/// in both default and resourced text, and returns false. Any other exception is reported
		/// and also returns false.
		/// </summary>
		private bool GetFileExists(string pathFromFile)
		{
			bool isExists = false;
			try
			{
				FileInfo fi = new FileInfo(pathFromFile);
				if(fi.Exists)
				{
					isExists = true;
				}
			}
			catch(ArgumentException)
			{
				string strMsg1 = myMessages.FileNotFound.DefaultValue + ". " + pathFromFile + ".";
				string strMsg2 = myMessages.FileNotFound.ResourcedValue + ". " + pathFromFile + ".";
				Preferences.PrefsSingleton.PromptMsg(Preferences.PrefsSingleton.CommonMessages.AppName.DefaultValue, Preferences.PrefsSingleton.CommonMessages.AppName.ResourcedValue, strMsg1, strMsg2, 9);
			}
			catch (Exception exAny)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(exAny, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Both, true, false);
			}
			return isExists;
		}
		#endregion
	}
}
