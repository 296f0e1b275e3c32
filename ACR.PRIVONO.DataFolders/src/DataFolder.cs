/*
 * Builds a Windows Forms tree of shell folders and data files, fills a details ListView for the
 * selected node, and copies, moves, deletes, links and adds folders and files on disk. Tree nodes
 * carry a Shell32 FolderItem in Tag and most methods read paths back through GetPath. A folder
 * that may have children first gets one placeholder child whose Tag is the PlaceHolderNodeTag
 * string, and BeforeExpand replaces it with real children. Icons are extracted once and cached as
 * IconInfo entries in IconList, with their images added to the shared image lists on
 * Preferences.PrefsSingleton, so the constructor must run before any tree is loaded. The class
 * also colours equation text in a RichTextBox and appends to numbered log files, and most methods
 * catch their own exceptions, report them through PromptErrorMsg and return a default such as
 * false or an empty string.
 */
namespace ACR.PRIVONO.DataFolders
{
   using System;
   using System.Windows.Forms;
   using System.Resources;
   using System.Reflection;
   using System.Text;
   using System.IO;
   using System.Threading;
   using System.Globalization;
   using System.Drawing;
   using System.Security;
   using System.Collections;

   using Shell32;
   using ACR.PRIVONO.TRPublic;
   using ACR.PRIVONO.TRPublic.TRMessageBox.Controls;

	///<summary>
   /// Handles the data folder tree, its data files and their icons.
	///</summary>
	public class DataFolder
	{
      /// <summary>
      /// Read once, when the class is first initialized, from that thread's culture. It is not read
      /// again, so every later case-insensitive comparison and upper-casing here uses that culture.
      /// </summary>
      internal static CultureInfo CI = System.Threading.Thread.CurrentThread.CurrentCulture;
      /// <summary>
      /// Looks resources up by base name in this assembly. GetResource, GetResourceImage and
      /// GetResourceIcon all read through this one shared manager.
      /// </summary>
      internal static ResourceManager RM = new ResourceManager("ACR.PRIVONO.DataFolders.LocString", Assembly.GetExecutingAssembly());

      public static bool IsLoaded = false;
      public static DataFolder DataFolderSingleton;

      private NumberFormatInfo m_NFIFileSize;
      /// <summary>
      /// IsAcrFile returns the first entry that ends the path, and FindAcrFiles picks an entry by
      /// its position, so reordering this array changes both results. Entries are stored lower-case
      /// with the dot and are upper-cased before each comparison.
      /// </summary>
      private string[] m_AcrExtensions = new string[] {".dlf", ".trw", ".gpw", ".equ", ".eqn", ".dtr", ".smt", ".dta"};
      /// <summary>
      /// Holds IconInfo entries. File entries are named after the upper-cased extension enum names
      /// and folder entries after their path. Lookups scan the whole list in order, and the first
      /// entry with a matching type and name wins.
      /// </summary>
      private ArrayList m_IconList = new ArrayList();
      /// <summary>
      /// Passed to the InputBox in AddDataFolder as the set of characters a new folder name may not
      /// contain.
      /// </summary>
      private char[] m_InvalidFileChars = new char[] {'\\', '/', ':', '*', '?', '\"', '<', '>', '|', '\t', '\n', '\r'};
      /// <summary>
      /// Starts false for each instance, so the first AppendToLog call from this instance writes
      /// the timestamp and field-text header even into an existing log.
      /// </summary>
      private bool m_IsFieldTextAdded = false;
      /// <summary>
      /// The default text is replaced in the constructor by the localized "msgKB" string when one
      /// exists.
      /// </summary>
      private string m_KB = "KB";
      /// <summary>
      /// BeforeExpand compares a sole child's Tag with this value, ignoring case, to decide whether
      /// the node still needs its real children loaded.
      /// </summary>
      private string m_PlaceHolderNodeTag = "PLACEHOLDERNODETAG";

      ///<summary>
      /// Setting default paths and loading resources
      ///</summary>
      public DataFolder()
      {
         // A new CultureInfo is built from the name so its NumberFormat is writable; the current
         // thread culture's format can be read-only, and setting NumberDecimalDigits on it would
         // throw.
         NFIFileSize = new CultureInfo(CI.Name,true).NumberFormat;
         // With zero decimals the "n" format keeps group separators and drops fractions, so 1234
         // shows as "1,234".
         NFIFileSize.NumberDecimalDigits = 0;
         // This seeds IconList with one entry per AcrFileExtensions value before any tree is
         // loaded. GetFileIconInfo lookups depend on these entries.
         LoadFileResources();
         // The localized unit follows every file size shown by DisplayFolder, after a single
         // space.
         KB = GetResource("msgKB", "KB");
         // Like LoadFileResources, this writes into Preferences.PrefsSingleton, so that singleton
         // must exist before a DataFolder is constructed. A failure here is reported, not thrown,
         // and construction still completes.
         SetDefaultConfigFolderPath();
      }

      ///<summary>
      /// Sets the Tag to appear in the XML Viewer Tab when selecting a Remote Setup folder
      ///</summary>
      public TreeNode TreeLoadSaved(TreeNode savedNode)
      {
         // Nothing is read from disk. The parent Tag gets one Ports document with both fixed
         // ports, and each of the two new children gets a document holding only its own Port. Each
         // child then receives two logger children from TreeLoadSavedLimb.
         try
         {
            TreeNode savedStuffNode = null;

            string strPorts = "<?xml version= \"1.0\" encoding=\"UTF-8\" ?>";
            strPorts += "<" + "Ports Caption=\"" + "Saved Connections" + "\">";

            string strPort = "<" + "Port Caption=\"";
            strPort += "Saved Connection #0";
            strPort += "\">";
            strPort += "<" + "Info Caption=\"" + "Info0" + "\">";
            strPort += "</" + "Info>";
            strPort += "</" + "Port>";

            string strPort1 = "<" + "Port Caption=\"";
            strPort1 += "Saved Connection #1";
            strPort1 += "\">";
            strPort1 += "<" + "Info Caption=\"" + "Info1" + "\">";
            strPort1 += "</" + "Info>";
            strPort1 += "</" + "Port>";

            strPorts += strPort + strPort1;
            strPorts += "</" + "Ports>";
            // The whole two-port document goes on the parent. The loop below gives each child a
            // smaller document of its own.
            savedNode.Tag = strPorts;

            string strPortTemp;
            // The count is fixed at two to match the two port strings: i = 0 takes strPort and i =
            // 1 takes strPort1.
            int strPortsUB = 2;
            for(int i = 0; i < strPortsUB; i++)
            {
               strPortTemp = strPort;
               if (i != 0)
               {
                  strPortTemp = strPort1;
               }
               // Each child Tag is a standalone XML document, so it needs its own declaration.
               strPortTemp = ("<?xml version= \"1.0\" encoding=\"UTF-8\" ?>") + strPortTemp;

               // Child nodes are named "savedStuff0" and "savedStuff1" and use image index 5 for
               // both normal and selected states. The index refers to the tree's image list.
               savedStuffNode = new TreeNode("savedStuff" + i.ToString(), 5, 5);
               savedNode.Nodes.Add(savedStuffNode);
               savedStuffNode.Tag = strPortTemp;
               // TreeLoadSavedLimb adds to the same node and returns it, so this assignment leaves
               // the reference unchanged.
               savedStuffNode = TreeLoadSavedLimb(savedStuffNode);
            }
         }
         catch(Exception exc)
         {
            // On an exception the node is still returned with whatever children were added before
            // the failure.
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }

         return savedNode;
      }

      ///<summary>
      /// Sets the Tag to appear in the XML Viewer Tab when selecting a Saved Setup folder
      ///</summary>
      public TreeNode TreeLoadSavedLimb(TreeNode savedagainNode)
      {
         try
         {
            TreeNode savedagainStuffNode = null;

            // Unlike TreeLoadSaved, each grandchild gets the same full Loggers document,
            // declaration included, instead of a piece of its own.
            string strLoggers = "<?xml version= \"1.0\" encoding=\"UTF-8\" ?>";
            strLoggers += "<" + "Loggers Caption=\"" + "Saved Loggers" + "\">";

            string strLogger = "<" + "Logger Caption=\"";
            strLogger += "Saved Logger #0";
            strLogger += "\">";
            strLogger += "</" + "Logger>";

            string strLogger1 = "<" + "Logger Caption=\"";
            strLogger1 += "Saved Logger #1";
            strLogger1 += "\">";
            strLogger1 += "</" + "Logger>";

            strLoggers += strLogger + strLogger1;
            strLoggers += "</" + "Loggers>";

            // Two children named "savedagainStuff0" and "savedagainStuff1" are added, each with
            // image index 6.
            int strLoggersUB = 2;
            for(int j = 0; j < strLoggersUB; j++)
            {
               savedagainStuffNode = new TreeNode("savedagainStuff" + j.ToString(), 6, 6);
               savedagainNode.Nodes.Add(savedagainStuffNode);
               savedagainStuffNode.Tag = strLoggers;
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }

         return savedagainNode;
      }

      ///<summary>
      /// Sets the default paths for saving and loading
      ///</summary>
      public void SetDefaultConfigFolderPath()
      {
         try
         {
            // The fixed subfolder is appended with a leading backslash, so the base path is used
            // as returned. The folder is only recorded here, not created.
            string defDesktop = FolderPathFinder.GetDefaultConfigFolderPath();

            defDesktop += "\\ACR Systems\\TrendReader";

            Preferences.PrefsSingleton.DefaultConfigFolderPath = defDesktop;
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }
      }

      ///<summary>
      /// Determines if a TreeNode can expand with a plus or minus
      ///</summary>
      private bool GetSpecialFolderExpandAbility(TreeNode folderNode)
      {
         // Returns true for any node whose FolderItem name differs, ignoring case, from the title
         // of the Internet Explorer namespace. It returns false on a match, or when Tag is not a
         // FolderItem, because the failed cast is reported and the default is kept. BeforeSelect
         // uses the result to decide whether a non-directory node is loaded.
         bool isSpecial = false;
         try
         {
            FolderItem fItem = (Shell32.FolderItem) folderNode.Tag;

            Shell shell32 = new ShellClass();

            // The comparison is by display title, so it follows whatever title the shell reports
            // for that namespace on the running system.
            if (string.Compare(shell32.NameSpace(SSFContstants.InternetExplorer).Title, fItem.Name, true, CI) != 0)
            {
               isSpecial = true;
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Console, true);
         }

         return isSpecial;
      }

      ///<summary>
      /// Determines if a TreeNode a special folder
      ///</summary>
      public void IdentifySpecialFolder(TreeNode folderNode, ref int limbIndex)
      {
         // Adjusts the caller's counter: it adds 1 when the node names the Internet Explorer
         // namespace and 2 when it names the Recycle Bin, and leaves it unchanged otherwise or on
         // error. For example, a limbIndex of 3 becomes 4 or 5.
         try
         {
            FolderItem fItem = (Shell32.FolderItem) folderNode.Tag;

            Shell shell32 = new ShellClass();

            if (string.Compare(shell32.NameSpace(SSFContstants.InternetExplorer).Title, fItem.Name, true, CI) == 0)
            {
               limbIndex = limbIndex + 1;
            }
            else
            {
               // The Recycle Bin test runs only when the first title did not match, so at most one
               // increment is applied per call.
               if (string.Compare(shell32.NameSpace(SSFContstants.RecycleBin).Title, fItem.Name, true, CI) == 0)
               {
                  limbIndex = limbIndex + 2;
               }
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Console, true);
         }
      }

      ///<summary>
      /// Sets the ListView to be ready to display TreeNode Folder contents
      ///</summary>
      private void DisplayFolderPrep(ref ListView lvData)
      {
         try
         {
            // The five column titles are localized, each falling back to its English default when
            // the resource is missing.
            string[] arrResources = new string[5];
            arrResources[0] = GetResource("colName", "Name");
            arrResources[1] = GetResource("colSize", "Size");
            arrResources[2] = GetResource("colType", "Type");
            arrResources[3] = GetResource("colCreated", "Created");
            arrResources[4] = GetResource("colModified", "Modified");

            // ListView.Clear removes columns as well as items, so repeated calls rebuild exactly
            // five columns instead of adding more. With Sorting set to None, rows keep the order
            // of the tree's child nodes.
            lvData.Clear();
            lvData.Sorting = SortOrder.None;
            lvData.View = View.Details;
            lvData.Columns.Add(arrResources[0], -2, HorizontalAlignment.Left);
            lvData.Columns.Add(arrResources[1], -2, HorizontalAlignment.Right);
            lvData.Columns.Add(arrResources[2], -2, HorizontalAlignment.Left);
            lvData.Columns.Add(arrResources[3], -2, HorizontalAlignment.Left);
            lvData.Columns.Add(arrResources[4], -2, HorizontalAlignment.Left);
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }
      }

      ///<summary>
      /// Resizes the columns in the ListView based on column contents
      ///</summary>
      private void ResizeDataColumns(ref ListView lvData)
      {
         try
         {
            // Each column is sized twice, once under each automatic sizing mode, by header and by
            // contents. It is left at the wider of the two.
            int hr_Content = -2;
            int hr_Header = -1;
            int checkBig = 0;
            for (int i = 0; i < lvData.Columns.Count; i++)
            {
               lvData.Columns[i].Width = hr_Content;
               checkBig = lvData.Columns[i].Width;
               lvData.Columns[i].Width = hr_Header;
               // For example, if one mode gives 140 pixels and the other gives 60, then 140 is
               // stored, the second setting yields 60, and since 140 > 60 the first mode is
               // applied again.
               if(checkBig > lvData.Columns[i].Width)
               {
                  lvData.Columns[i].Width = hr_Content;
               }
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }
      }

      ///<summary>
      /// Prepares the ListView with the TreeNode Folder contents
      ///</summary>
      public void DisplayFolder(ref ListView lvData, TreeNode selectedNode)
      {
         try
         {
            // The prep step runs first because it clears the list. The same five-slot array is
            // refilled for every row below.
            DisplayFolderPrep(ref lvData);
            string[] arrResources = new string[5];
            string path = "";
            string fileLetter = "";
            DateTime creTime;
            DateTime modTime;

            ImageList imageListSmall = new ImageList();
            imageListSmall.ColorDepth = ColorDepth.Depth32Bit;
            imageListSmall.ImageSize = new Size(16, 16);
            imageListSmall.TransparentColor = Color.Transparent;

            // A fresh image list is built for each call. Each row gets its own copy of the node's
            // icon, so the row index and the image index advance together.
            lvData.SmallImageList = imageListSmall;

            // With a null node, the list is left with headers only and the columns are still
            // resized.
            if (selectedNode != null)
            {
               // Rows come from the node's child TreeNodes rather than a fresh disk listing, so
               // only what the tree has already loaded is shown.
               if (selectedNode.Nodes.Count > 0)
               {
                  int selNodesUB = selectedNode.Nodes.Count;
                  for (int i = 0; i < selNodesUB; i++)
                  {
                     // Each child is sorted into one of three row kinds: an existing directory, a
                     // file whose path ends in a listed extension, or any other shell item.
                     path = GetPath(selectedNode.Nodes[i]);

                     if (Directory.Exists(path))
                     {
                        DirectoryInfo dirInfo = new DirectoryInfo(path);
                        FolderItem fItem = (Shell32.FolderItem) selectedNode.Nodes[i].Tag;
                        arrResources[0] = selectedNode.Nodes[i].Text;
                        arrResources[1] = "";
                        arrResources[2] = fItem.Type;
                        // Creation and modification times are shifted by GetExplorerOffset before
                        // formatting as a short date plus a short time.
                        creTime = dirInfo.CreationTime + GetExplorerOffset(dirInfo.CreationTime);
                        modTime = dirInfo.LastWriteTime + GetExplorerOffset(dirInfo.LastWriteTime);
                        arrResources[3] = creTime.ToShortDateString() + " " + creTime.ToShortTimeString();
                        arrResources[4] = modTime.ToShortDateString() + " " + modTime.ToShortTimeString();
                        ListViewItem itemD = new ListViewItem(arrResources, 0);
                        // Row Tags mark the kind of row: 1 for a directory, 2 for a data file and
                        // 0 for any other shell item.
                        itemD.Tag = 1;

                        // The row icon is taken from the shared tree image list at the child
                        // node's own ImageIndex, so it matches the icon shown in the tree.
                        imageListSmall.Images.Add(Preferences.PrefsSingleton.ImageListIcons.Images[selectedNode.Nodes[i].ImageIndex]);
                        itemD.ImageIndex = (imageListSmall.Images.Count - 1);

                        lvData.Items.Add(itemD);
                     }
                     else
                     {
                        // IsAcrFile gives the upper-cased matching extension, such as ".DLF", or
                        // an empty string when none of the listed extensions ends the path.
                        fileLetter = IsAcrFile(path);
                        if (fileLetter.Length > 0)
                        {
                           FileInfo fileInfo = new FileInfo(path);
                           TreeNode fileNode = selectedNode.Nodes[i];
                           // The type column starts as the extension. DisplayFolderSetFileType
                           // then replaces it with the shell's type name and leaves it unchanged
                           // if that lookup fails.
                           string fileType = fileLetter;
                           long fileSize = 0;
                           long KBSize = 1024;
                           // A matching node whose file is gone from disk gets no row at all.
                           if (fileInfo.Exists)
                           {
                              arrResources[0] = selectedNode.Nodes[i].Text;
                              // Uses integer division, so 1536 bytes shows as 1 KB and any file
                              // under 1024 bytes shows as 0 KB.
                              fileSize = fileInfo.Length / KBSize;
                              // For example, a 1,234,567-byte file gives 1234567 / 1024 = 1205 and
                              // shows as "1,205 KB" under a culture that groups thousands with
                              // commas.
                              arrResources[1] = fileSize.ToString("n", NFIFileSize) + " " + KB;

                              DisplayFolderSetFileType(ref fileType, fileNode);
                              arrResources[2] = fileType;
                              creTime = fileInfo.CreationTime + GetExplorerOffset(fileInfo.CreationTime);
                              modTime = fileInfo.LastWriteTime + GetExplorerOffset(fileInfo.LastWriteTime);
                              arrResources[3] = creTime.ToShortDateString() + " " + creTime.ToShortTimeString();
                              arrResources[4] = modTime.ToShortDateString() + " " + modTime.ToShortTimeString();

                              ListViewItem itemA = new ListViewItem(arrResources, 0);
                              itemA.Tag = 2;

                              imageListSmall.Images.Add(Preferences.PrefsSingleton.ImageListIcons.Images[selectedNode.Nodes[i].ImageIndex]);
                              itemA.ImageIndex = (imageListSmall.Images.Count - 1);

                              lvData.Items.Add(itemA);
                           }
                        }
                        else
                        {
                           // For items that are neither directories nor data files, only the name
                           // and the shell type are filled; size and dates stay blank.
                           FolderItem fItem = (Shell32.FolderItem) selectedNode.Nodes[i].Tag;
                           arrResources[0] = selectedNode.Nodes[i].Text;
                           arrResources[1] = "";
                           arrResources[2] = fItem.Type;
                           arrResources[3] = "";
                           arrResources[4] = "";

                           ListViewItem itemZ = new ListViewItem(arrResources, 0);
                           itemZ.Tag = 0;

                           imageListSmall.Images.Add(Preferences.PrefsSingleton.ImageListIcons.Images[selectedNode.Nodes[i].ImageIndex]);
                           itemZ.ImageIndex = (imageListSmall.Images.Count - 1);

                           lvData.Items.Add(itemZ);
                        }
                     }

                  }
               }
            }

            // Resizing runs after all rows are added so the content widths include every row.
            ResizeDataColumns(ref lvData);
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }
      }

      ///<summary>
      /// Determines the offset between the Windows Explorer and the Managed framework for files and folders
      ///</summary>
      private TimeSpan GetExplorerOffset(DateTime dtFileInfo)
      {
         // Returns how far the current UTC offset differs from the offset at the given time. For
         // example, if the local offset is -4 hours now and was -5 hours at the file's time, then
         // -4 - (-5) = +1 hour is added to the displayed file time.
         TimeSpan ts = new TimeSpan(0L);
         try
         {
            // When both times fall in the same daylight-saving state, the offset stays zero.
            if(TimeZone.CurrentTimeZone.IsDaylightSavingTime(DateTime.Now) != TimeZone.CurrentTimeZone.IsDaylightSavingTime(dtFileInfo))
            {
               // Both offsets come from TimeZone.CurrentTimeZone, so the shift depends only on the
               // local zone's rules for the two moments.
               ts = (TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now)) - (TimeZone.CurrentTimeZone.GetUtcOffset(dtFileInfo));
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }

         return ts;
      }

      ///<summary>
      /// Sets the ListViewItem Type based on current operating system (file type)
      ///</summary>
      private void DisplayFolderSetFileType(ref string fileType, TreeNode fileNode)
      {
         try
         {
            // Any failure, such as a Tag that is not a FolderItem, is swallowed without a report,
            // and fileType keeps the value passed in.
            FolderItem fItem = (Shell32.FolderItem) fileNode.Tag;
            fileType = fItem.Type;
         }
         catch(Exception)
         {
         }
      }

      ///<summary>
      /// Adds the small icon of an item to the ImageList
      ///</summary>
      private bool DisplayFolderGetIcon(ref ImageList imageListSmall, string itemName)
      {
         // Returns true only when the image list grows after the add, comparing the image count
         // before and after.
         bool isChanged = false;

         try
         {
            int numOfIcons = imageListSmall.Images.Count;
            imageListSmall.Images.Add(ImageRetriever(itemName, IconDentist.FlaggedSHGI.Small));
            if(imageListSmall.Images.Count > numOfIcons)
            {
               isChanged = true;
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }
         return isChanged;
      }

      ///<summary>
      /// Prepares the TreeNode Directory for presentation in the DataFolders GUI
      ///</summary>
      public bool DataTreeLoad(ref TreeNode folderNode, string pathName)
      {
         bool success = false;
         try
         {
            // Two Folder objects are used. folderOne locates the folder's own FolderItem through
            // its parent, and folderTwo supplies the children. With a path both refer to the same
            // folder; with an empty path folderOne is the desktop directory and folderTwo is the
            // desktop namespace.
            Shell shell32 = new ShellClass();
            Folder folderOne = null;
            Folder folderTwo = null;
            FolderItems folderTwoItems = null;
            FolderItem folderItem = null;

            // A null pathName throws on Length, which is reported, and false is returned.
            if (pathName.Length > 0)
            {
               folderOne = shell32.NameSpace(pathName);
               folderTwo = shell32.NameSpace(pathName);
            }
            else
            {
               folderOne = shell32.NameSpace(SSFContstants.DesktopDirectory);
               folderTwo = shell32.NameSpace(SSFContstants.Desktop);
            }
            // When NameSpace gives null for the path, no children are loaded. When folderOne is
            // null as well, success stays false.
            if (folderTwo != null)
            {
               folderTwoItems = folderTwo.Items();
            }
            if (folderOne != null)
            {
               // The FolderItem is found in the parent's items by case-insensitive title match,
               // because NameSpace returns a Folder rather than the FolderItem the tree stores in
               // Tag.
               foreach(FolderItem parentItem in folderOne.ParentFolder.Items())
               {
                  // The first parent item whose name equals folderOne's title, ignoring case, is
                  // used. With no match, the Tag is left as it was, no children are added and
                  // false is returned.
                  if(string.Compare(parentItem.Name, folderOne.Title, true, CI) == 0)
                  {
                     folderItem = parentItem;
                     folderNode.Tag = folderItem;
                     if (folderTwoItems != null)
                     {
                        // Children are loaded only after the Tag has been set. Success is still
                        // reported when folderTwo had no item collection.
                        DataTreeLoadFolder(ref folderNode, ref folderTwoItems);
                     }
                     success = true;
                     break;
                  }
               }
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }
         return success;
      }

      ///<summary>
      /// Guts the TreeNode Directory to reload in the DataFolders GUI
      ///</summary>
      public bool DataTreeReload(ref TreeNode folderNode)
      {
         // Reloads a node in five steps: record the paths of expanded nodes, work out the reload
         // path, clear the children, call DataTreeLoad, then expand the recorded paths again. A
         // root node, which has no parent, is left untouched and false is returned.
         bool success = false;
         try
         {
            if (folderNode.Parent != null)
            {
               ArrayList expandedList = new ArrayList();

               // The node's own path is recorded before those of its descendants.
               if (folderNode.IsExpanded)
               {
                  expandedList.Add(GetPath(folderNode));
               }

               RecursiveGetExpand(folderNode, ref expandedList);

               string pathString = "";
               FolderItem fItem = (Shell32.FolderItem) folderNode.Tag;
               // Nodes two or more levels deep always reload from their FolderItem path.
               if (folderNode.Parent.Parent != null)
               {
                  pathString = fItem.Path;
               }
               else
               {
                  // Under a top-level parent, the last sibling is reloaded with an empty path,
                  // which DataTreeLoad treats as the desktop. Every other node reloads from its
                  // own path.
                  if(folderNode.Parent.Nodes.Count > 0)
                  {
                     int parentNodesUB = folderNode.Parent.Nodes.Count;
                     if (string.Compare(folderNode.Parent.Nodes[parentNodesUB-1].Text, folderNode.Text, true, CI) == 0)
                     {
                        pathString = "";
                     }
                     else
                     {
                        pathString = fItem.Path;
                     }
                  }
               }

               if (folderNode != null)
               {
                  if (folderNode.Nodes != null)
                  {
                     folderNode.Nodes.Clear();
                  }
               }
               // DataTreeLoad finds the FolderItem again and stores it in Tag, so the node's Tag
               // may be a new object after the reload.
               success = DataTreeLoad(ref folderNode, pathString);

               RecursiveExpander(folderNode, expandedList);
            }
         }
         catch(NullReferenceException)
         {
         }
         catch(Exception exc)
         {
            // A NullReferenceException, such as from a node whose Tag is null, is dropped silently
            // by the catch above and only returns false. Every other exception is reported here.
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }
         return success;
      }

      ///<summary>
      /// Prepares the TreeNode FolderItems for presentation in the DataFolders GUI
      ///</summary>
      private void DataTreeLoadFolder(ref TreeNode folderNode, ref FolderItems folderNodeItems)
      {
         try
         {
            // Walks the given items once. Folders that GetExclusion does not exclude become nodes,
            // with a placeholder child when they have something to show. Files whose path ends in
            // a data extension become leaf nodes, and all other items are skipped.
            TreeNode lowerNode = null;
            bool lowerFolders = false;
            AcrFileExtensions acrFileExtension = AcrFileExtensions.NOTACR;
            int iconImageIndex = 0;
            int iconSelectedIndex = 0;

            IconInfo fldrIconInfo;
            IconInfo fileIconInfo;

            foreach(FolderItem folderItem in folderNodeItems)
            {
               // Excluded folders fall through to the file branch, where they are added only if
               // their path ends in a data extension.
               if(folderItem.IsFolder && !GetExclusion(folderItem))
               {
                  fldrIconInfo = GetFolderIconInfo(IconTypes.Folder, folderItem.Path);
                  // Icons are cached in IconList, keyed by folder path, so each folder's shell
                  // icons are extracted only once.
                  if(fldrIconInfo.Name == null || fldrIconInfo.Name.Length == 0)
                  {
                     fldrIconInfo.Name = folderItem.Path;
                     fldrIconInfo.IconType = IconTypes.Folder;
                     LoadFolderItemIconInfo(ref fldrIconInfo, folderItem);
                  }
                  iconImageIndex = fldrIconInfo.ImageIndex16;
                  iconSelectedIndex = fldrIconInfo.SelectedImageIndex16;

                  lowerNode = new TreeNode(folderItem.Name, iconImageIndex, iconSelectedIndex);
                  folderNode.Nodes.Add(lowerNode);
                  lowerNode.Tag = folderItem;
                  lowerFolders = false;
                  // The flag is reset for each folder because DataTreeLoadSubFolder only ever sets
                  // it to true.
                  DataTreeLoadSubFolder(ref lowerFolders, folderItem);
                  if(lowerFolders)
                  {
                     DataTreeLoadLimb(ref lowerNode);
                  }
               }
               else
               {
                  // GetAcrFileExtension matches the path's trailing letters against the extension
                  // enum names.
                  acrFileExtension = GetAcrFileExtension(folderItem.Path);
                  if (acrFileExtension != AcrFileExtensions.NOTACR)
                  {
                     fileIconInfo = GetFileIconInfo(acrFileExtension);
                    // The lookup key for files is the extension enum name. A miss adds a new
                    // IconList entry under that name so later files of the same type reuse it.
                    if(fileIconInfo.Name == null || fileIconInfo.Name.Length == 0)
                    {
                       fileIconInfo.Name = Enum.GetName(typeof(AcrFileExtensions), acrFileExtension);
                       fileIconInfo.IconType = IconTypes.File;
                       LoadFolderItemIconInfo(ref fileIconInfo, folderItem);
                    }
                    iconImageIndex = fileIconInfo.ImageIndex16;
                    iconSelectedIndex = fileIconInfo.SelectedImageIndex16;
                  
                     lowerNode = new TreeNode(folderItem.Name, iconImageIndex, iconSelectedIndex);
                     folderNode.Nodes.Add(lowerNode);
                     lowerNode.Tag = folderItem;
                  }
               }
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }
      }

      ///<summary>
      /// Prepares the TreeNode SubFolderItems for presentation in the DataFolders GUI
      ///</summary>
      private void DataTreeLoadSubFolder(ref bool lowerFolders, FolderItem folderItem)
      {
         try
         {
            // GetFolder on an item that cannot be opened as a folder throws; the failure is
            // reported and the flag stays false.
            Folder shellFolder = (Shell32.Folder) folderItem.GetFolder;

            foreach(FolderItem item in shellFolder.Items())
            {
               // The flag is set for a subfolder when it is a file-system, non-browsable folder,
               // or for any item with a data extension. The scan stops at the first hit to limit
               // shell enumeration.
               if(item.IsFileSystem && item.IsFolder && !item.IsBrowsable)
               {
                  lowerFolders = true;
               }
               else if(GetAcrFileExtension(item.Path) != AcrFileExtensions.NOTACR)
               {
                  lowerFolders = true;
               }

               if(lowerFolders)
               {
                  break;
               }
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }
      }

      ///<summary>
      /// Adds a place holder node so the TreeNode can be expanded
      ///</summary>
      private void DataTreeLoadLimb(ref TreeNode lowerNode)
      {
         try
         {
            // The placeholder has empty text and image index 0. Its string Tag is what
            // BeforeExpand looks for and what makes GetPath return an empty path for it.
            TreeNode placeHolderNode = new TreeNode("", 0, 0);
            lowerNode.Nodes.Add(placeHolderNode);
            placeHolderNode.Tag = PlaceHolderNodeTag;
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }
      }

      ///<summary>
      /// Checks for a special folder and excludes it
      ///</summary>
      private bool GetExclusion(FolderItem folderItem)
      {
         // Returns true when the item's name matches, ignoring case, either the Internet Explorer
         // namespace title or one of the two fixed names below. Because it compares display names
         // only, any folder that happens to carry one of those names is excluded as well.
         bool excluded = false;
         try
         {
            Shell shell32 = new ShellClass();

            string[] specialException = new string[2];
            specialException[0] = "Entire Network";
            specialException[1] = "My Bluetooth Places";

            int checkSpecialException;

            // A new Shell object is created on every call, and the title is read from it each time
            // rather than cached.
            if (string.Compare(shell32.NameSpace(SSFContstants.InternetExplorer).Title, folderItem.Name, true, CI) == 0)
            {
               excluded = true;
            }
            else
            {
               if(specialException != null && specialException.Length > 0)
               {
                  int specialExceptionUB = specialException.Length;
                  for (checkSpecialException = 0; checkSpecialException < specialExceptionUB; checkSpecialException++)
                  {
                     if(string.Compare(specialException[checkSpecialException], folderItem.Name, true, CI) == 0)
                     {
                        excluded = true;
                     }
                  }
               }
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }

         return excluded;
      }

      ///<summary>
      /// Identifies files as a GPW
      ///</summary>
      public bool IdentifyGPW(string pathFromFile)
      {
         // Compares only the suffix, after upper-casing with the class culture. A null path throws
         // on ToUpper, which is reported, and false is returned.
         bool success = false;

         try
         {
            pathFromFile = pathFromFile.ToUpper(CI);
            if(pathFromFile.EndsWith(".GPW"))
            {
               success = true;
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }
         return success;
      }

      ///<summary>
      /// Identifies files as a EQN
      ///</summary>
      public bool IdentifyEQN(string pathFromFile)
      {
         // Same suffix test as IdentifyGPW, for the EQN extension.
         bool success = false;

         try
         {
            pathFromFile = pathFromFile.ToUpper(CI);
            if(pathFromFile.EndsWith(".EQN"))
            {
               success = true;
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }

         return success;
      }

      ///<summary>
      /// Identifies files as a EQU
      ///</summary>
      public bool IdentifyEQU(string pathFromFile)
      {
         // Same suffix test as IdentifyGPW, for the EQU extension.
         bool success = false;

         try
         {
            pathFromFile = pathFromFile.ToUpper(CI);
            if(pathFromFile.EndsWith(".EQU"))
            {
               success = true;
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }

         return success;
      }

      ///<summary>
      /// Displays the EQN file contents
      ///</summary>
      public void ReadEQN(ref RichTextBox rtbInfo, StruEquationInfo eqnStruct)
      {
         // Builds one string from the structure: a leading newline, four header lines that each
         // begin with the comment mark, a blank line, then the equation source. It then writes
         // that string into the box one '\r'-delimited segment at a time.
         try
         {
            bool matched = false;
            rtbInfo.Clear();
            rtbInfo.DetectUrls = false;

            // The header lines begin with "'" so that FormatEQN, on reaching that mark, writes the
            // remaining text of the segment in green.
            string strLine = "\n";
            strLine += "'" + GetResource("EqnDescription", "Description") + ": " + eqnStruct.EqnDescription;
            strLine += "\n'" + GetResource("EqnUnitDescription", "Unit Description") + ": " + eqnStruct.EqnUnitDescription;
            strLine += "\n'" + GetResource("DefSubUnitDescription", "Subunit Description") + ": " + eqnStruct.DefSubUnitDescription;
            strLine += "\n'" + GetResource("DefSubUnitSymbol", "Subunit Symbol") + ": " + eqnStruct.DefSubUnitSymbol;
            strLine += "\n\n" + eqnStruct.EqnSource;

            string lineBuilder = "";
            bool hasReturn = false;

            // For example, "A=1\r\nB" gives two segments: "A=1", flushed at the '\r', and "\nB",
            // flushed at the last character.
            int nextLineUB = strLine.Length;
            // A line is flushed at each '\r' and at the last character. Any '\n' stays inside the
            // line text, which is what produces the visible line breaks.
            for(int n = 0; n < nextLineUB; n++)
            {
               if (strLine.Substring(n,1) == "\r")
               {
                  hasReturn = true;
               }
               else
               {
                  lineBuilder += strLine.Substring(n,1);
               }

               if (strLine.Length - 1 == n)
               {
                  hasReturn = true;
               }

               if (hasReturn)
               {
                  matched = false;
                  // Empty segments skip formatting; the black fallback below then writes nothing
                  // for them.
                  if (lineBuilder != string.Empty && lineBuilder != null && FormatEQN(ref rtbInfo, lineBuilder))
                  {
                     matched = true;
                  }

                  if (!matched)
                  {
                     rtbInfo.SelectionColor = Color.Black;
                     if (lineBuilder.Length > 0)
                     {
                        rtbInfo.SelectedText = lineBuilder;
                     }
                  }

                  lineBuilder = "";
                  hasReturn = false;
               }
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }
      }

      ///<summary>
      /// Displays the EQN file contents Format Read
      ///</summary>
      private bool FormatEQN(ref RichTextBox rtbInfo, string nextLine)
      {
         // At each position the upper-cased remainder is tested against every token in array
         // order, and the first prefix match wins. There is no word-boundary test. For example, in
         // "SOURCE3*2" the token SOURCE3 is written in navy, then "*" (index 56) in midnight blue,
         // then "2" in black.
         bool success = false;
         try
         {
            // The array index decides the colour band, checked in the branches below. Inserting or
            // removing an entry shifts every later index into a different band.
            string[] arrLangAssets =
            {
               // Comment
               "'",      //  0

               // Const
               "SOURCE0", "SOURCE1", "SOURCE2", "SOURCE3", "SOURCE4",      //  1 -  5
               "SOURCE5", "SOURCE6", "SOURCE7", "SOURCE8", "SOURCE9",      //  6 - 10
               "ANSWER0", "ANSWER1", "ANSWER2", "ANSWER3", "ANSWER4",      // 11 - 15
               "ANSWER5", "ANSWER6", "ANSWER7", "ANSWER8", "ANSWER9",      // 16 - 20

              // Keyword
               "EQN", "Boolean", "Byte", "Currency", "Date",       // 21 - 25
               "Decimal", "Double", "Huge_", "Integer", "Long",     // 26 - 30
               "New", "Object", "Single", "String", "Variant",     // 31 - 35

               "Sub", "End", "If", "Else", "ElseIf",     // 36 - 40
               "Then", "As", "Exit", "True", "False",      // 41 - 45
               "Log", "=", "<", ">", "<>",      // 46 - 50
               "<=", ">=",      // 51 - 52

               ";", "(", ")", "*", "+",     // 53 - 57
               "-", "/", "^",     // 58 - 60

              // Constant
               "CChannel", "ErrObject", "VbAppWinStyle", "VbCallType", "VbColors",     // 61 - 65
               "VbCompareMethod", "VbConstants", "VbDayOfWeek", "VbFileAttribute", "VbFirstWeekOfYear",     // 66 - 70
               "VbMsgBoxResult", "VbMsgBoxStyle", "VbPopupStyle", "VbStrConv", "VbTristate",     // 71 - 75
               "VbVarType"      // 76
            };

            // Text goes in through SelectionColor followed by SelectedText, so each piece is added
            // at the caret with its own colour.
            string formatIt = "";
            bool miss = false;
            int formatItUB = nextLine.Length;
            int arrLangAssetsUB;
            for (int i = 0; i < formatItUB; i++)
            {
               // The line is upper-cased for comparison only; the text inserted into the box is
               // taken from the original line so its case is preserved.
               formatIt = nextLine.ToUpper().Substring(i);
               arrLangAssetsUB = arrLangAssets.GetUpperBound(0);
               miss = false;
               for (int j = 0; j <= arrLangAssetsUB; j++)
               {
                  if (formatIt.StartsWith(arrLangAssets[j].ToUpper(CI)))
                  {
                     // A comment mark colours the rest of the line green and ends the scan by
                     // pushing i past the end.
                     if (j == 0)
                     {
                        rtbInfo.SelectionColor = Color.Green;
                        rtbInfo.SelectedText = nextLine.Substring(i);
                        miss = true;
                        i = nextLine.Length;
                        break;
                     }
                     else if (j <= 21)
                     {
                        // Colour bands by index: 1 to 21 navy, 22 to 45 blue, 46 dark cyan, 47 to
                        // 60 midnight blue, 61 to 76 dark blue.
                        rtbInfo.SelectionColor = Color.Navy;
                     }
                     else if (j <= 45)
                     {
                        rtbInfo.SelectionColor = Color.Blue;
                     }
                     else if (j <= 46)
                     {
                        rtbInfo.SelectionColor = Color.DarkCyan;
                     }
                     else if (j <= 60)
                     {
                        rtbInfo.SelectionColor = Color.MidnightBlue;
                     }
                     else if (j <= 76)
                     {
                        rtbInfo.SelectionColor = Color.DarkBlue;
                     }
                     else
                     {
                        rtbInfo.SelectionColor = Color.Black;
                     }

                     rtbInfo.SelectedText = nextLine.Substring(i, arrLangAssets[j].Length);
                     miss = true;
                     // Advances past the whole token; the loop's own i++ supplies the final step.
                     // For example, "SOURCE3" at i=4 moves i to 10, and the next scan starts at
                     // 11.
                     i = i + arrLangAssets[j].Length - 1;
                     break;
                  }
               }
               // A character that starts no token is written alone in black.
               if (!miss)
               {
                  rtbInfo.SelectionColor = Color.Black;
                  rtbInfo.SelectedText = nextLine.Substring(i, 1);
               }
            }

            // A line is only reported as handled when the whole scan completes; on an exception
            // the caller writes the line again in black.
            success = true;
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }

         return success;
      }

      ///<summary>
      /// Displays the EQU file contents
      ///</summary>
      public void ReadEQU(ref RichTextBox rtbInfo, string pathFromFile)
      {
         // Reads the file with a StreamReader. Each line returned by ReadLine, which strips the
         // line ending, is written after an inserted '\n' and coloured by FormatEQU, or written in
         // black when formatting does not report success.
         try
         {
            bool matched = false;
            rtbInfo.Clear();
            rtbInfo.DetectUrls = false;
            // The using block closes the reader even when formatting or reading throws part way
            // through. The box then keeps the lines written so far.
            using (StreamReader sr = new StreamReader(pathFromFile))
            {
               string nextLine;
               while ((nextLine = sr.ReadLine()) != null)
               {
                  matched = false;
                  // A '\n' is inserted before each line, including the first, so the box always
                  // starts with a blank line.
                  rtbInfo.SelectedText = "\n";
                  if (nextLine != string.Empty && nextLine != null && FormatEQU(ref rtbInfo, nextLine))
                  {
                     matched = true;
                  }

                  if (!matched)
                  {
                     rtbInfo.SelectionColor = Color.Black;
                     if (nextLine.Length > 0)
                     {
                        rtbInfo.SelectedText = nextLine;
                     }
                  }
               }
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }
      }

      ///<summary>
      /// Displays the EQU file contents Format Read
      ///</summary>
      private bool FormatEQU(ref RichTextBox rtbInfo, string nextLine)
      {
         // Uses the same first-prefix-match scan as FormatEQN with its own token list. For
         // example, "IF A>B THEN" gives IF in blue (index 22), then space, A, '>' in midnight blue
         // (index 40), B, space, and THEN in blue (index 26), with the untokened characters in
         // black.
         bool success = false;
         try
         {
            string[] arrLangAssets =
            {
               // Comment
               "'",      //  0

               // Const
               "SOURCE0", "SOURCE1", "SOURCE2", "SOURCE3", "SOURCE4",      //  1 -  5
               "SOURCE5", "SOURCE6", "SOURCE7", "SOURCE8", "SOURCE9",      //  6 - 10
               "ANSWER0", "ANSWER1", "ANSWER2", "ANSWER3", "ANSWER4",      // 11 - 15
               "ANSWER5", "ANSWER6", "ANSWER7", "ANSWER8", "ANSWER9",      // 16 - 20

              // Keyword
               "EQN", "IF", "GOTO", "ELSE", "NOT",       // 21 - 25
               "THEN", "AND", "OR", "BEGIN", "END",       // 26 - 30
               "ATN", "EXP", "LOG", "ABS", "COS",     // 31 - 35
               "SIN", "TAN",     // 36 - 37

               "=", "<", ">", "<>", "<=",      // 38 - 42
               ">=", ";", "(", ")", "*",     // 43 - 47
               "+", "-", "/", "^", "[INIT]"     // 48 - 52
            };

            string formatIt = "";
            bool miss = false;
            int formatItUB = nextLine.Length;
            int arrLangAssetsUB;
            for (int i = 0; i < formatItUB; i++)
            {
               formatIt = nextLine.ToUpper().Substring(i);
               arrLangAssetsUB = arrLangAssets.GetUpperBound(0);
               miss = false;
               for (int j = 0; j <= arrLangAssetsUB; j++)
               {
                  if (formatIt.StartsWith(arrLangAssets[j].ToUpper(CI)))
                  {
                     if (j == 0)
                     {
                        rtbInfo.SelectionColor = Color.Green;
                        rtbInfo.SelectedText = nextLine.Substring(i);
                        miss = true;
                        i = nextLine.Length;
                        break;
                     }
                     else if (j <= 21)
                     {
                        // Colour bands by index: 1 to 21 navy, 22 to 30 blue, 31 to 37 dark cyan,
                        // 38 to 51 midnight blue, 52 dark blue.
                        rtbInfo.SelectionColor = Color.Navy;
                     }
                     else if (j <= 30)
                     {
                        rtbInfo.SelectionColor = Color.Blue;
                     }
                     else if (j <= 37)
                     {
                        rtbInfo.SelectionColor = Color.DarkCyan;
                     }
                     else if (j <= 51)
                     {
                        rtbInfo.SelectionColor = Color.MidnightBlue;
                     }
                     else if (j <= 52)
                     {
                        rtbInfo.SelectionColor = Color.DarkBlue;
                     }
                     else
                     {
                        rtbInfo.SelectionColor = Color.Black;
                     }

                     rtbInfo.SelectedText = nextLine.Substring(i, arrLangAssets[j].Length);
                     miss = true;
                     // As in FormatEQN, this skips the rest of the matched token so it is not
                     // rescanned.
                     i += arrLangAssets[j].Length - 1;
                     break;
                  }
               }
               if (!miss)
               {
                  rtbInfo.SelectionColor = Color.Black;
                  rtbInfo.SelectedText = nextLine.Substring(i, 1);
               }
            }

            success = true;
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }

         return success;
      }

      ///<summary>
      /// Appends the log file with the selected Config File text box contents
      ///</summary>
      public void AppendToLog(string logEntry, string fieldText)
      {
         // Picks a log file through GetLogPath and GetLogName, opens it for appending, writes the
         // optional header, then the entry. Every exception is swallowed without a report, so a
         // logging failure never reaches the user.
         StreamWriter sw = null;

         try
         {
            string logName = "L0000000.log";
            string logPath = "";
            string logTime = "";
            // When the preferences path is null, the concatenation below treats it as empty and
            // the log name stays relative to the current directory.
            GetLogPath(ref logPath);
            logName = logPath + logName;
            bool isNewLog = false;
            // GetLogName replaces logName only when it settles on a file. isNewLog becomes true
            // only when that file does not exist yet.
            GetLogName(ref logName, ref isNewLog);

            // Falls back to the first log name in the log folder when the name returned is shorter
            // than 15 characters.
            if (logName == null || logName.Length < 15)
            {
               logName = logPath + "L0000000.log";
            }

            // File.AppendText creates the file when it is missing and otherwise writes after the
            // existing content.
            sw = File.AppendText(logName);

            // The timestamp and field-text header is written once to each new log file, and once
            // for the first entry made by this instance.
            if(isNewLog || !IsFieldTextAdded)
            {
               if(fieldText != null && fieldText.Length > 0)
               {
                  int fieldTextUB = fieldText.Length;
                  // The header starts with the local date in short form and the time in long form,
                  // followed by a blank line.
                  logTime = DateTime.UtcNow.ToLocalTime().ToShortDateString() + " " + DateTime.UtcNow.ToLocalTime().ToLongTimeString() + "\n";
                  sw.Write(logTime + "\n");
                  logTime = "";
                  // Splits on '\r' only. Each segment is written followed by '\n', and any '\n'
                  // already in the text is copied through as-is.
                  for (int n = 0; n < fieldTextUB; n++)
                  {
                     if (fieldText[n] == '\r')
                     {
                        sw.Write(logTime + "\n");
                        logTime = "";
                     }
                     else
                     {
                        logTime += fieldText.Substring(n,1);
                     }
                  }
                  sw.Write(logTime + "\n\n");
               }
               IsFieldTextAdded = true;
            }
            // WriteLine ends the entry with the platform line break, while the header lines above
            // use a bare '\n'.
            sw.WriteLine(logEntry);
            sw.Flush();
            sw.Close();
            sw = null;
         }
         catch (Exception)
         {
         }
         finally
         {
            // Closes the writer if an exception left it open; the normal path has already closed
            // it and set it to null.
            if (sw != null)
            {
               sw.Close();
               sw = null;
            }
         }
      }

      ///<summary>
      /// Get the path to output the log file
      ///</summary>
      private void GetLogPath(ref string logPath)
      {
         // Leaves logPath as the preferences path with one trailing backslash, for example
         // "C:\Prefs" becomes "C:\Prefs\". A null or empty path is passed through unchanged, and
         // exceptions are swallowed.
         try
         {
            logPath = ACR.PRIVONO.TRPublic.Preferences.PreferencesPath();
            if (logPath != null)
            {
               if (logPath.Length > 0)
               {
                  if (logPath.LastIndexOf("\\") != (logPath.Length-1))
                  {
                     logPath = logPath + "\\";
                  }
               }
            }
         }
         catch(Exception)
         {
         }
      }

      ///<summary>
      /// Get the name of the log file
      ///</summary>
      private void GetLogName(ref string logName, ref bool isNewLog)
      {
         try
         {
            // Tries L0000000.log, L0000001.log and so on in the preferences folder. It stops at
            // the first name that does not exist, which starts a new log, or that exists and is no
            // larger than 1,000,000 bytes, which is reused.
            string logBaseName = "L";
            string logBaseNumber = "0000000";
            string logExtension = ".log";
            string logPath = ACR.PRIVONO.TRPublic.Preferences.PreferencesPath();
            string logHold = "";
            string logBuild = "";
            int iterator = 0;
            if (logPath != null)
            {
               if (logPath.Length > 0)
               {
                  if (logPath.LastIndexOf("\\") != (logPath.Length-1))
                  {
                     logPath += "\\";
                  }
               }
            }

            // The bound allows one try for every seven-digit number.
            int logUB = 10000000;
            for(int n = 0; n < logUB; n++)
            {
               if (File.Exists(logPath + logBaseName + logBaseNumber + logExtension))
               {
                  FileInfo fileInfo = new FileInfo(logPath + logBaseName + logBaseNumber + logExtension);
                  // A file of exactly 1,000,000 bytes is still reused; only larger files move the
                  // search to the next number.
                  if (fileInfo.Length > 1000000)
                  {
                     logHold = logBaseNumber;
                     logBuild = "";

                     // The seven-digit number is incremented with decimal carry. Each trailing '9'
                     // is dropped and a '0' is queued; the first digit that is not a 9 is then
                     // raised by one. For example, "0000003" becomes "0000004", and "0000009"
                     // gives "000000", then "00000" + "1" + "0" = "0000010".
                     for (int k = 6; k > 0; k--)
                     {
                        if (logHold.EndsWith("9"))
                        {
                           // Substring(0, k) drops exactly the last character, because the string
                           // shrinks by one each pass while k counts down from 6.
                           logHold = logHold.Substring(0, k);
                           logBuild += "0";
                        }
                        else
                        {
                           // At this point logHold is k + 1 characters long, so its last digit is
                           // parsed, raised by one, and placed after the first k characters.
                           iterator = Convert.ToInt32(logHold.Substring((logHold.Length -1), 1), CI);
                           iterator++;
                           logBaseNumber = logHold.Substring(0, k) + iterator.ToString() + logBuild;
                           break;
                        }
                     }
                  }
                  else
                  {
                     // An existing file under the limit is appended to, and isNewLog stays false,
                     // so no header is forced for it.
                     logName = logPath + logBaseName + logBaseNumber + logExtension;
                     break;
                  }
               }
               else
               {
                  // The first missing number is taken, so after L0000000 through L0000002 have all
                  // filled, L0000003.log is created.
                  isNewLog = true;
                  logName = logPath + logBaseName + logBaseNumber + logExtension;
                  break;
               }

               // Keeps the UI responsive while many full logs are skipped, since this runs on the
               // calling thread.
               Application.DoEvents();
            }
         }
         catch(Exception)
         {
         }
      }

      ///<summary>
      /// Copies a Data Folder
      ///</summary>
      public bool CopyDataFolder(string currentPath, string nextPath)
      {
         bool success = false;
         try
         {
            // The name is the text after the last backslash. A source path that ends in a
            // backslash gives an empty name, so nothing is copied and false is returned.
            string copyName = GetFilename(currentPath);
            string prompTitle = GetResource("CopyFolder", "Copy Folder");
            string msgExists = GetResource("FolderExistsOverwrite", "Folder already exists! Do you want to overwrite?");
            bool isCanceled = false;
            if (copyName != null)
            {
               if (copyName.Length > 0)
               {
                  // A trailing backslash is added only when one is missing. For example, "D:\Data"
                  // + "Site" gives "D:\Data\Site\".
                  if (nextPath.LastIndexOf("\\") < (nextPath.Length-1))
                  {
                     nextPath += "\\";
                  }
                  // The destination is the target folder plus the source folder's name and a
                  // trailing backslash, for example "D:\Data\" + "Site" + "\".
                  nextPath = nextPath + copyName + "\\";

                  if (Directory.Exists(nextPath))
                  {
                     // Answering Yes leaves the existing folder in place and passes it to
                     // FolderCopier.CopyFolder as the destination.
                     if (MBox.Show(msgExists, prompTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, false) == DialogResult.No)
                     {
                        isCanceled = true;
                     }
                  }
                  if (!isCanceled)
                  {
                     FolderCopier.CopyFolder(currentPath, nextPath);
                     // Success only checks that both directories exist after the copy, not what
                     // they contain.
                     if (Directory.Exists(currentPath) && Directory.Exists(nextPath))
                     {
                        success = true;
                     }
                  }
               }
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }

         return success;
      }

      ///<summary>
      /// Copies a Data File
      ///</summary>
      public bool CopyDataFile(string currentPath, string nextPath)
      {
         bool success = false;
         try
         {
            // Follows CopyDataFolder, except that the destination has no trailing backslash and an
            // existing file is deleted once the user answers Yes.
            string copyName = GetFilename(currentPath);
            string prompTitle = GetResource("CopyFile", "Copy File");
            string msgExists = GetResource("FileExists", "File already exists! Do you want to overwrite?");
            bool isCanceled = false;
            if (copyName != null)
            {
               if (copyName.Length > 0)
               {
                  if (nextPath.LastIndexOf("\\") < (nextPath.Length-1))
                  {
                     nextPath += "\\";
                  }
                  nextPath = nextPath + copyName;

                  // When the file is absent no prompt is shown, and the copy proceeds directly.
                  if (File.Exists(nextPath))
                  {
                     if (MBox.Show(msgExists, prompTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, false) == DialogResult.No)
                     {
                        isCanceled = true;
                     }
                     else
                     {
                        File.Delete(nextPath);
                     }
                  }
                  if (!isCanceled)
                  {
                     // File.Copy is called with overwrite set, so the copy also succeeds if the
                     // target reappears between the check and the copy.
                     File.Copy(currentPath, nextPath, true);
                     if (File.Exists(currentPath) && File.Exists(nextPath))
                     {
                        success = true;
                     }
                  }
               }
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }
         return success;
      }

      ///<summary>
      /// Moves a Data Folder
      ///</summary>
      public bool MoveDataFolder(string currentPath, string nextPath, bool isRightDrag)
      {
         bool success = false;
         try
         {
            // Copies the folder as CopyDataFolder does, then deletes the source recursively unless
            // a plain drag crosses drives. A left drag from "C:\Data\Site" into "D:\Backup" keeps
            // the source, because "C:\DATA\SITE" does not start with "D:\", so the call returns
            // true as a copy only.
            string copyName = GetFilename(currentPath);
            string prompTitle = GetResource("MoveFolder", "Move Folder");
            string msgExists = GetResource("FolderExistsOverwrite", "Folder already exists! Do you want to overwrite?");
            bool isCanceled = false;
            if (copyName != null)
            {
               if (copyName.Length > 0)
               {
                  if (nextPath.LastIndexOf("\\") < (nextPath.Length-1))
                  {
                     nextPath += "\\";
                  }
                  nextPath = nextPath + copyName + "\\";

                  if (Directory.Exists(nextPath))
                  {
                     if (MBox.Show(msgExists, prompTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, false) == DialogResult.No)
                     {
                        isCanceled = true;
                     }
                  }
                  if (!isCanceled)
                  {
                     FolderCopier.CopyFolder(currentPath, nextPath);
                     if (Directory.Exists(currentPath) && Directory.Exists(nextPath))
                     {
                        success = true;

                        if ((currentPath.Length > 1) && (nextPath.Length > 1))
                        {
                           // The drive test compares the first three characters of the
                           // destination, such as "C:\", with the start of the source, after
                           // upper-casing both. A right drag skips the test and always deletes
                           // after a successful copy.
                           if (!isRightDrag && !currentPath.ToUpper().StartsWith(nextPath.ToUpper().Substring(0,3)))
                           {
                              isCanceled = true;
                           }
                        }

                        if (!isCanceled)
                        {
                           // The source is deleted only after both directories were confirmed to
                           // exist, so a failed copy never reaches this delete.
                           Directory.Delete(currentPath, true);
                        }
                     }
                  }
               }
            }
         }
         catch (Exception exc)
         {
           // An exception after the copy succeeded comes from the delete step, so the user is told
           // the items were copied but not removed, and true is still returned.
           if (!success)
           {
              Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
           }
           else
           {
              string prompTitle = GetResource("MoveFolder", "Move Folder");
              string msgNotDeleted = GetResource("FolderNotDeleted", "Folder items were copied but not deleted!");
              MBox.Show(msgNotDeleted, prompTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false);
           }
         }
         return success;
      }

      ///<summary>
      /// Moves a Data File
      ///</summary>
      public bool MoveDataFile(string currentPath, string nextPath, bool isRightDrag)
      {
         bool success = false;
         try
         {
            // Mirrors MoveDataFolder for a single file. The source is copied with overwrite, then
            // deleted unless a plain drag crosses drives.
            string copyName = GetFilename(currentPath);
            string prompTitle = GetResource("MoveFile", "Move File");
            string msgExists = GetResource("FileExists", "File already exists! Do you want to overwrite?");
            bool isCanceled = false;
            if (copyName != null)
            {
               if (copyName.Length > 0)
               {
                  if (nextPath.LastIndexOf("\\") < (nextPath.Length-1))
                  {
                     nextPath += "\\";
                  }
                  nextPath = nextPath + copyName;

                  if (File.Exists(nextPath))
                  {
                     if (MBox.Show(msgExists, prompTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, false) == DialogResult.No)
                     {
                        isCanceled = true;
                     }
                     else
                     {
                        File.Delete(nextPath);
                     }
                  }
                  if (!isCanceled)
                  {
                     File.Copy(currentPath, nextPath, true);
                     if (File.Exists(currentPath) && File.Exists(nextPath))
                     {
                        success = true;
                        // Paths of one character or less skip the drive comparison and the delete,
                        // so the file is only copied.
                        if ((currentPath.Length > 1) && (nextPath.Length > 1))
                        {
                           // Same three-character drive test as MoveDataFolder, with upper-casing
                           // in the class culture.
                           if (!isRightDrag && !currentPath.ToUpper(CI).StartsWith(nextPath.ToUpper(CI).Substring(0,3)))
                           {
                              isCanceled = true;
                           }

                           if (!isCanceled)
                           {
                              File.Delete(currentPath);
                           }
                        }
                     }
                  }
               }
            }
         }
         catch (Exception exc)
         {
           // Unlike MoveDataFolder, every exception is reported here, including one from deleting
           // the source, and success keeps whatever value it had reached.
           Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }
         return success;
      }

      ///<summary>
      /// Deletes a Data Folder
      ///</summary>
      public bool DeleteDataFolder(ref TreeNode selectedNode)
      {
         bool success = false;
         try
         {
            // The path comes from the node's FolderItem. A node whose Tag is not a FolderItem
            // gives an empty path and name, so nothing happens and false is returned.
            string deleteFolder = GetPath(selectedNode);
            string copyName = GetFilename(deleteFolder);
            string prompTitle = GetResource("DeleteFolder", "Delete Folder");
            string msgQuestion = GetResource("DeleteWarning", "Are you sure you want to delete?");
            bool isCanceled = false;

            if (copyName != null)
            {
               if (copyName.Length > 0)
               {
                  prompTitle = prompTitle + ": " + copyName;

                  // A folder that is already missing gets no prompt, and the check below then
                  // reports success.
                  if (Directory.Exists(deleteFolder))
                  {
                     if (MBox.Show(msgQuestion, prompTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, false) == DialogResult.No)
                     {
                        isCanceled = true;
                     }
                     else
                     {
                        Directory.Delete(deleteFolder, true);
                     }
                  }
                  // Success means the folder no longer exists, whether it was deleted just now or
                  // was never there.
                  if (!isCanceled)
                  {
                     if (!Directory.Exists(deleteFolder))
                     {
                        success = true;
                     }
                  }
               }
            }
         }
         catch (Exception exc)
         {
            // An exception is not reported when success is already set; after the delete, success
            // cannot yet be true, so every exception in this method is reported.
            if (!success)
            {
               Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
            }
         }
         return success;
      }

      ///<summary>
      /// Deletes a Data File
      ///</summary>
      public bool DeleteDataFile(ref TreeNode selectedNode)
      {
         bool success = false;
         try
         {
            // Mirrors DeleteDataFolder for a single file, with the same prompt and the same
            // after-the-fact existence check.
            string deleteFile = GetPath(selectedNode);
            string copyName = GetFilename(deleteFile);
            string prompTitle = GetResource("DeleteFile", "Delete File");
            string msgQuestion = GetResource("DeleteWarning", "Are you sure you want to delete?");
            bool isCanceled = false;

            if (copyName != null)
            {
               if (copyName.Length > 0)
               {
                  prompTitle = prompTitle + ": " + copyName;

                  // As in DeleteDataFolder, a file that is already gone is treated as deleted and
                  // true is returned without a prompt.
                  if (File.Exists(deleteFile))
                  {
                     if (MBox.Show(msgQuestion, prompTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, false) == DialogResult.No)
                     {
                        isCanceled = true;
                     }
                     else
                     {
                        File.Delete(deleteFile);
                     }
                  }
                  if (!isCanceled)
                  {
                     if (!File.Exists(deleteFile))
                     {
                        success = true;
                     }
                  }
               }
            }
         }
         catch (Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }

         return success;
      }

      ///<summary>
      /// Creates a Data Folder Shortcut
      ///</summary>
	   public bool CreateShortcutDataFolder(string currentPath, string nextPath)
      {
         bool success = false;
         try
         {
            string copyName = GetFilename(currentPath);
            string prompTitle = GetResource("CreateShortcut", "Create Shortcut");
            string msgExists = GetResource("FileExists", "File already exists! Do you want to overwrite?");
            bool isCanceled = false;

            // A path ending in a backslash has an empty file name, so the name is taken from the
            // path minus its last two characters. For example, "D:\" gives "D".
            if (copyName == null || copyName.Length == 0)
            {
               if (currentPath.Length > 1)
               {
                  copyName = currentPath.Substring(0, currentPath.Length - 2);
               }
            }
            if (copyName != null)
            {
               if (copyName.Length > 0)
               {
                  // A trailing backslash is added when the path holds at least two backslashes.
                  // For example, "C:\Data\Logs" becomes "C:\Data\Logs\" while "C:\Data" is left
                  // unchanged.
                  if (currentPath.IndexOf("\\") < currentPath.LastIndexOf("\\"))
                  {
                     currentPath += "\\";
                  }
                  if (nextPath.LastIndexOf("\\") < (nextPath.Length-1))
                  {
                     nextPath += "\\";
                  }
                  // The shortcut takes the source name plus ".lnk". For example, "C:\Data\Logs"
                  // into "E:\Links" gives "E:\Links\Logs.lnk".
                  nextPath = nextPath + copyName + ".lnk";

                  if (File.Exists(nextPath))
                  {
                     if (MBox.Show(msgExists, prompTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, false) == DialogResult.No)
                     {
                        isCanceled = true;
                     }
                     else
                     {
                        File.Delete(nextPath);
                     }
                  }
                  if (!isCanceled)
                  {
                     // The shortcut is built through the Windows Script Host object model; Save
                     // writes the file, and its existence afterwards decides success.
                     IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShellClass();
                     IWshRuntimeLibrary.IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(nextPath);
                     shortcut.TargetPath = currentPath;
                     shortcut.Save();
                     if (File.Exists(nextPath))
                     {
                        success = true;
                     }
                  }
               }
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }

         return success;
      }

      ///<summary>
      /// Creates a Data File Shortcut
      ///</summary>
      public bool CreateShortcutDataFile(string currentPath, string nextPath)
      {
         bool success = false;
         try
         {
            // Unlike CreateShortcutDataFolder there is no fallback for a path ending in a
            // backslash, so such a path gives an empty name and false.
            string copyName = GetFilename(currentPath);
            string prompTitle = GetResource("CreateShortcut", "Create Shortcut");
            string msgExists = GetResource("FileExists", "File already exists! Do you want to overwrite?");
            bool isCanceled = false;
            if (copyName != null)
            {
               if (copyName.Length > 0)
               {
                  if (nextPath.LastIndexOf("\\") < (nextPath.Length-1))
                  {
                     nextPath += "\\";
                  }
                  nextPath = nextPath + copyName + ".lnk";

                  // An existing shortcut is deleted only after the user answers Yes. Answering No
                  // leaves it and returns false.
                  if (File.Exists(nextPath))
                  {
                     if (MBox.Show(msgExists, prompTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, false) == DialogResult.No)
                     {
                        isCanceled = true;
                     }
                     else
                     {
                        File.Delete(nextPath);
                     }
                  }
                  if (!isCanceled)
                  {
                     IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShellClass();
                     IWshRuntimeLibrary.IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(nextPath);
                     shortcut.TargetPath = currentPath;
                     shortcut.Save();
                     if (File.Exists(nextPath))
                     {
                        success = true;
                     }
                  }
               }
            }
         }
         catch (Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }

         return success;
      }

      ///<summary>
      /// Adds a Data Folder
      ///</summary>
      public bool AddDataFolder(string path, bool isUsersDataFolder)
      {
         // Prompts for a name until the user either enters one that does not yet exist under the
         // path or cancels. Only a newly created folder that is confirmed on disk returns true.
         bool success = false;
         try
         {
            string prompTitle = GetResource("AddFolder", "Add Folder");
            string msgExists = GetResource("FolderExists", "Folder already exists");
            string instTitle = GetResource("AddFolderTitle", "New Site Name");
            string instInst = GetResource("AddFolderPrompt", "Enter the name of the new Folder");
            string txtDefValue = "";
            // The input box limits the name to 64 characters and rejects the characters in
            // InvalidFileChars.
            int maxValue = 64;
            bool ask = true;

            if (!path.EndsWith("\\"))
            {
               path += "\\";
            }

            // A null path throws at the EndsWith test above, which is reported, and the finally
            // block still restores topmost.
            InputBox ibDataFolder = new InputBox(instTitle, instInst, txtDefValue, maxValue, InvalidFileChars);
            // Topmost is lifted so the dialog is not hidden behind a realtime window, and the
            // finally block always restores it.
            Preferences.PrefsSingleton.RealtimeTopMostOff();

            while (ask)
            {
               // Any result other than OK, such as closing the dialog, ends the loop with success
               // still false.
               if(ibDataFolder.ShowDialog() == DialogResult.OK)
               {
                  Application.DoEvents();
                  // An empty name leaves the loop running and shows the prompt again.
                  if(ibDataFolder.textBox1.Text.Length > 0)
                  {
                     txtDefValue = ibDataFolder.textBox1.Text;
                     if(!Directory.Exists(path + txtDefValue))
                     {
                        ask = false;
                        Directory.CreateDirectory(path + txtDefValue);
                        // msgExists is reused for the success text. The loop has already been told
                        // to stop, so the existing-folder message is not needed again.
                        msgExists = GetResource("AddFolderPassed", "New Folder added");
                        MBox.Show(msgExists, prompTitle, MessageBoxButtons.OK, MessageBoxIcon.Information, false);
                        if(Directory.Exists(path + txtDefValue))
                        {
                           success = true;
                        }
                     }
                     else
                     {
                        MBox.Show(msgExists, prompTitle, MessageBoxButtons.OK, MessageBoxIcon.Information, false);
                     }
                  }
               }
               else
               {
                  ask = false;
               }
            }
            ibDataFolder.Dispose();
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }
         finally
         {
            // Runs on every exit path, including after an exception, so realtime topmost is always
            // turned back on.
            Preferences.PrefsSingleton.RealtimeTopMostOn();
         }

         return success;
      }

      ///<summary>
      /// Before Selecting a Tree Node
      ///</summary>
      public void BeforeSelect(ref TreeNode selectedNode)
      {
         try
         {
            // Loads a node's children on selection when its path is an existing directory, or when
            // it is not a data file and GetSpecialFolderExpandAbility allows it. Data files never
            // trigger loading.
            string path = "";
            string fileLetter = "";
            bool doingIt = false;

            path = GetPath(selectedNode);
            path = path.ToUpper();
            // The upper-cased path works here because directory lookups on Windows ignore case.
            if (Directory.Exists(path))
            {
               doingIt = true;
            }
            else
            {
               fileLetter = IsAcrFile(path);
               if (fileLetter.Length <= 0)
               {
                  // This branch covers shell items that are not directories, such as virtual
                  // folders; only the one matching the Internet Explorer title is refused.
                  if (GetSpecialFolderExpandAbility(selectedNode))
                  {
                     doingIt = true;
                  }
               }
            }
            if (doingIt)
            {
               // BeforeExpand loads only when a sole placeholder child is present, so selecting an
               // already loaded node again does not reload it.
               BeforeExpand(ref selectedNode);
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }
      }

      ///<summary>
      /// Before Expanding a Tree Node
      ///</summary>
      public void BeforeExpand(ref TreeNode expandingNode)
      {
         try
         {
            // The node's Tag must be a FolderItem that can be opened as a folder. Otherwise the
            // cast or the GetFolder call throws, the error is reported and nothing is loaded.
            FolderItem folderFsItem = (Shell32.FolderItem) expandingNode.Tag;
            Shell32.Folder shellFolder = (Shell32.Folder) folderFsItem.GetFolder;
            TreeNode lowerNode = null;
            bool lowerFolders = false;
            int iconImageIndex = 0;
            int iconSelectedIndex = 0;
            AcrFileExtensions acrFileExtension = AcrFileExtensions.NOTACR;
            bool hydrate = false;
            // Only a node with exactly one child is checked further. Nodes with zero or several
            // children are left as they are.
            if (expandingNode.Nodes.Count == 1)
            {
               hydrate = true;
            }
            if (hydrate)
            {
               // A sole child whose Tag is null throws here; the exception is reported and the
               // node is not loaded.
               if (expandingNode.Nodes[0].Tag.ToString().ToUpper(CI) == PlaceHolderNodeTag.ToUpper(CI))
               {
                  hydrate = true;
               }
               else
               {
                  hydrate = false;
               }
            }
            if (hydrate)
            {
               // The placeholder is removed before enumeration so it does not remain beside the
               // real children.
               expandingNode.Nodes.Clear();

               IconInfo fldrIconInfo;
               IconInfo fileIconInfo;

               foreach(FolderItem item in shellFolder.Items())
               {
                  // Only file-system, non-browsable folders become folder nodes here. Other
                  // folders are dropped, while DataTreeLoadFolder accepts any folder not excluded
                  // by name.
                  if (item.IsFileSystem && item.IsFolder && !item.IsBrowsable)
                  {
                     fldrIconInfo = GetFolderIconInfo(IconTypes.Folder, item.Path);
                     if(fldrIconInfo.Name == null || fldrIconInfo.Name.Length == 0)
                     {
                        fldrIconInfo.Name = item.Path;
                        fldrIconInfo.IconType = IconTypes.Folder;
                        LoadFolderItemIconInfo(ref fldrIconInfo, item);
                     }
                     iconImageIndex = fldrIconInfo.ImageIndex16;
                     iconSelectedIndex = fldrIconInfo.SelectedImageIndex16;

                     lowerNode = new TreeNode(item.Name, iconImageIndex, iconSelectedIndex);
                     expandingNode.Nodes.Add(lowerNode);
                     lowerNode.Tag = item;
                     lowerFolders = false;
                     // The helper scans the new child's own items and sets the flag at the first
                     // subfolder or data file it finds, which earns the child its placeholder.
                     BeforeExpandSubFolder(ref lowerFolders, item, folderFsItem);
                     if(lowerFolders)
                     {
                        DataTreeLoadLimb(ref lowerNode);
                     }
                  }
                  else if (!item.IsFolder)
                  {
                     acrFileExtension = GetAcrFileExtension(item.Path);
                     if (acrFileExtension != AcrFileExtensions.NOTACR)
                     {
                        fileIconInfo = GetFileIconInfo(acrFileExtension);
                        if(fileIconInfo.Name == null || fileIconInfo.Name.Length == 0)
                        {
                           fileIconInfo.Name = Enum.GetName(typeof(AcrFileExtensions), acrFileExtension);
                           fileIconInfo.IconType = IconTypes.File;
                           LoadFolderItemIconInfo(ref fileIconInfo, item);
                        }
                        iconImageIndex = fileIconInfo.ImageIndex16;
                        iconSelectedIndex = fileIconInfo.SelectedImageIndex16;

                        lowerNode = new TreeNode(item.Name, iconImageIndex, iconSelectedIndex);
                        expandingNode.Nodes.Add(lowerNode);
                        lowerNode.Tag = item;
                     }
                  }
               }
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }
      }

      ///<summary>
      /// Before Expanding a Sub Tree Node
      ///</summary>
      private void BeforeExpandSubFolder(ref bool lowerFolders, FolderItem folderItem, FolderItem item)
      {
         try
         {
            // Uses the same test as DataTreeLoadSubFolder, and like it, stops scanning at the
            // first qualifying item.
            Shell32.Folder shellFolder = (Shell32.Folder) folderItem.GetFolder;

            foreach(FolderItem item1 in shellFolder.Items())
            {
               if(item1.IsFileSystem && item1.IsFolder && !item1.IsBrowsable)
               {
                  lowerFolders = true;
               }
               else if(GetAcrFileExtension(item1.Path) != AcrFileExtensions.NOTACR)
               {
                  lowerFolders = true;
               }

               if(lowerFolders)
               {
                  break;
               }
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }
      }

      ///<summary>
      /// Crawl the Tree to find the leaf item selected
      ///</summary>
      public void TreeCrawl(TreeNodeCollection drillNodes, string path, ref bool success)
      {
         try
         {
            // Searches depth first for the node whose directory path equals the target, expanding
            // nodes along the way. The shared ref flag stops every level once a match is found.
            string nextPath = "";
            FolderItem fItem;
            foreach(TreeNode folderNode in drillNodes)
            {
               if (!success)
               {
                  fItem = (Shell32.FolderItem) folderNode.Tag;
                  nextPath = fItem.Path;
                  nextPath = nextPath.ToUpper(CI);
                  // A node whose path is not an existing directory gets an empty path. Since any
                  // string contains the empty string, the test below then always descends into
                  // such nodes, including virtual shell folders.
                  if (!Directory.Exists(nextPath))
                  {
                     nextPath = "";
                  }
                  // The match is case-sensitive but both sides are upper-cased first, so the
                  // effect is a case-insensitive match.
                  if (!success && (string.Compare(nextPath, path.ToUpper(CI), false, CI) == 0))
                  {
                     success = true;
                     folderNode.EnsureVisible();
                     break;
                  }
                  // The descent test is substring containment: a node is searched when its
                  // upper-cased path occurs anywhere in the target string.
                  if (!success && (path.IndexOf(nextPath) > -1))
                  {
                     folderNode.Expand();
                     TreeCrawl(folderNode.Nodes, path, ref success);
                  }
               }
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }
      }

      ///<summary>
      /// Compare each handed tree folder node to the folder path input
      ///</summary>
      public void RecursiveGoToFolder(TreeNodeCollection drillNodes, string path, ref bool found)
      {
         try
         {
            // Works like TreeCrawl, but uses FolderDrill to read each node's path and, on a match,
            // also makes that node the TreeView's selection.
            string nextPath = "";
            foreach(TreeNode folderNode in drillNodes)
            {
               if (!found)
               {
                  FolderDrill(ref nextPath, folderNode);
                  if (!found && (string.Compare(nextPath, path.ToUpper(CI), false, CI) == 0))
                  {
                     found = true;
                     folderNode.EnsureVisible();
                     // Setting SelectedNode raises the TreeView's selection events for that node.
                     folderNode.TreeView.SelectedNode = folderNode;
                     break;
                  }
                  if (!found && (path.IndexOf(nextPath) > -1))
                  {
                     folderNode.Expand();
                     RecursiveGoToFolder(folderNode.Nodes, path, ref found);
                  }
               }
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }
      }

      ///<summary>
      /// Drills down to the Tree Node for the input item found
      ///</summary>
      private void FolderDrill(ref string drillPath, TreeNode drillNode)
      {
         // Sets drillPath to the node's upper-cased path, or to an empty string for a
         // non-directory item, which is also expanded so its children exist before the caller
         // compares them. On an exception drillPath keeps the previous node's value.
         try
         {
            FolderItem drillItem = (Shell32.FolderItem) drillNode.Tag;
            drillPath = drillItem.Path;
            drillPath = drillPath.ToUpper(CI);
            if (!Directory.Exists(drillPath))
            {
               drillNode.Expand();
               drillPath = "";
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }
      }

      ///<summary>
      /// Compare each handed tree file node to the folder path input
      ///</summary>
      public void RecursiveGoToFile(TreeNodeCollection drillNodes, string path, string filePath, ref bool found)
      {
         try
         {
            // Looks for a file node, using folderPath-style descent for directories and a
            // file-path comparison for items that are not directories.
            string nextPath = "";
            string nextFilePath = "";
            foreach(TreeNode folderNode in drillNodes)
            {
               if (!found)
               {
                  FileDrill(ref nextPath, ref nextFilePath, folderNode);
                  // FileDrill gives a non-empty file path only for items that are not existing
                  // directories, so directory nodes can never match here.
                  if (!found && (nextFilePath.Length > 0) && (string.Compare(nextFilePath, filePath.ToUpper(CI), false, CI) == 0))
                  {
                     found = true;
                     folderNode.EnsureVisible();
                     folderNode.TreeView.SelectedNode = folderNode;
                     break;
                  }
                  // A node is descended when its directory path occurs in the folder path, or
                  // otherwise when a non-empty directory path occurs in the file path.
                  if (!found && (path.IndexOf(nextPath) > -1))
                  {
                     folderNode.Expand();
                     RecursiveGoToFile(folderNode.Nodes,path, filePath, ref found);
                  }
                  else if (!found && (nextPath.Length > 0) && (filePath.IndexOf(nextPath) > -1))
                  {
                     folderNode.Expand();
                     RecursiveGoToFile(folderNode.Nodes, path, filePath, ref found);
                  }
               }
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }
      }

      ///<summary>
      /// Drills down to the Tree Node for the input item found
      ///</summary>
      private void FileDrill(ref string drillPath, ref string drillFilePath, TreeNode drillNode)
      {
         try
         {
            // Both outputs start from the same upper-cased path. A directory keeps drillPath and
            // clears drillFilePath, and anything else is expanded, keeps drillFilePath and clears
            // drillPath.
            FolderItem drillItem = (Shell32.FolderItem) drillNode.Tag;
            drillPath = drillItem.Path;
            drillPath = drillPath.ToUpper(CI);
            drillFilePath = drillPath.ToUpper(CI);
            if (!Directory.Exists(drillPath))
            {
               drillNode.Expand();
               drillPath = "";
            }
            else
            {
               drillFilePath = "";
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }
      }

      ///<summary>
      /// Determines all expanded Tree Node Folders
      ///</summary>
      private void RecursiveGetExpand(TreeNode folderNode, ref ArrayList expandedList)
      {
         try
         {
            // Visits every descendant depth first, including those under collapsed nodes, and
            // records the path of each expanded one. Placeholder nodes give empty paths through
            // GetPath.
            foreach(TreeNode node in folderNode.Nodes)
            {
               if (node.IsExpanded)
               {
                  expandedList.Add(GetPath(node));
               }

               RecursiveGetExpand(node, ref expandedList);
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }
      }

      ///<summary>
      /// Expands all the expanded Tree Node Folders
      ///</summary>
      private void RecursiveExpander(TreeNode folderNode, ArrayList expandedList)
      {
         try
         {
            int expandedListUB;
            foreach (TreeNode node in folderNode.Nodes)
            {
               // Nodes without children are neither expanded nor descended into.
               if (node.Nodes.Count > 0)
               {
                  expandedListUB = expandedList.Count;
                  // Each recorded path is used at most once, because a match is removed from the
                  // list. The loop breaks right after removal, so the index shift does not matter.
                  for (int n = 0; n < expandedListUB; n++)
                  {
                     if (string.Compare(GetPath(node), (string)expandedList[n], true, CI) == 0)
                     {
                        node.Expand();
                        expandedList.RemoveAt(n);
                        break;
                     }
                  }
                  RecursiveExpander(node, expandedList);
               }
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }
      }

      ///<summary>
      /// Uses the DirectoryInfo class to identify the input as a Directory
      ///</summary>
      public bool IsFolder(string path)
      {
         bool success = false;
         try
         {
            // DirectoryInfo.Exists is false for a file at that path. A path with invalid
            // characters throws in the constructor, which is reported, and false is returned.
            DirectoryInfo dirInfo = new DirectoryInfo(path);
            if (dirInfo.Exists)
            {
               success = true;
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }

         return success;
      }

      ///<summary>
      /// Uses the FileInfo class to identify the input as a File
      ///</summary>
      public bool IsFile(string path)
      {
         bool success = false;
         try
         {
            // FileInfo.Exists is false for a directory at that path, so IsFolder and IsFile do not
            // both report true for one path.
            FileInfo fileInfo = new FileInfo(path);
            if (fileInfo.Exists)
            {
               success = true;
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }

         return success;
      }

      ///<summary>
      /// Identifies the file extension of a valid ACR51 File
      ///</summary>
      public AcrFileExtensions GetAcrFileExtension(string path)
      {
         // Tests each enum member name, NOTACR included, as an upper-cased suffix with no dot, in
         // the ascending value order that Enum.GetValues returns. The first match is returned, and
         // NOTACR is returned when none match or on error.
         AcrFileExtensions task = AcrFileExtensions.NOTACR;
         try
         {
            string checkerFor = "";
            path = path.ToUpper(CI);
            foreach(int checkFor in Enum.GetValues(typeof(AcrFileExtensions)))
            {
               checkerFor = Enum.GetName(typeof(AcrFileExtensions), checkFor).ToUpper(CI);

               // Because no dot is required, only the trailing letters of the path are compared
               // with the member name.
               if (path.EndsWith(checkerFor))
               {
                  task = (AcrFileExtensions) checkFor;
                  break;
               }
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }

         return task;
      }

      ///<summary>
      /// Identifies the file extension of a valid ACR51 File
      ///</summary>
      public string IsAcrFile(string path)
      {
         // Unlike GetAcrFileExtension, this uses the dotted AcrExtensions array and returns the
         // matching extension upper-cased. For example, "C:\x\run.Dlf" gives ".DLF", and a path
         // with no listed extension gives an empty string.
         string task = "";
         try
         {
            path = path.ToUpper(CI);
            int strLetterUB = AcrExtensions.Length;
            for (int n = 0; n < strLetterUB; n++)
            {
               if (path.EndsWith(AcrExtensions[n].ToUpper(CI)))
               {
                  task = AcrExtensions[n].ToUpper(CI);
                  break;
               }
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }

         return task;
      }

      ///<summary>
      /// Finds all occurrences of a single acr file type in a path
      ///</summary>
      public string[] FindAcrFiles(string path, int findElement)
      {
         // Returns a one-element array holding an empty string when the index is past the end or
         // the search fails. A negative index throws, which is reported.
         string[] foundFiles = {""};
         try
         {
            string searchPattern = "";
            if (findElement <= AcrExtensions.GetUpperBound(0))
            {
               // The pattern is "*" plus the dotted extension. Directory.GetFiles with a
               // three-letter extension pattern also returns files whose extension only begins
               // with those letters.
               searchPattern = "*" + AcrExtensions[findElement].ToUpper(CI);
               foundFiles = Directory.GetFiles(path, searchPattern);
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }

         return foundFiles;
      }

      ///<summary>
      /// Prepares the Bitmap for use with the icon retriever
      ///</summary>
      public Bitmap ImageRetrieverPrep(IconDentist.FlaggedSHGI flaggedMode)
      {
         // The bitmap is 16 by 16 pixels, or 32 by 32 for the two large modes, matching the icon
         // size the caller asked for.
         Bitmap bp16 = new Bitmap(16, 16);
         try
         {
            if (flaggedMode == IconDentist.FlaggedSHGI.Large || flaggedMode == IconDentist.FlaggedSHGI.LargeSelected)
            {
               bp16 = new Bitmap(32, 32);
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }

         return bp16;
      }

      ///<summary>
      /// Retrieves the icon for different TreeViewItems and returns it
      ///</summary>
      public Icon ImageRetriever(string path, IconDentist.FlaggedSHGI flaggedMode)
      {
         // The blank icon is created only when the extraction throws, so a failed extraction
         // still returns an icon of the requested size and no blank icon is left unused.
         Icon ic16 = null;
         try
         {
            // IconDentist.IconExtractor may return null without throwing, and callers such as
            // LoadFolderItemIconInfo check for that.
            ic16 = IconDentist.IconExtractor(path, flaggedMode);
         }
         catch(Exception exc)
         {
            ic16 = System.Drawing.Icon.FromHandle(ImageRetrieverPrep(flaggedMode).GetHicon());
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }

         return ic16;
      }

      ///<summary>
      /// Uses the FolderItem class to retrieves the path from a selected TreeNode's tag
      ///</summary>
      public string GetPath(TreeNode selected)
      {
         string path = "";
         try
         {
            // A Tag that is not a FolderItem, such as a placeholder or one of the saved-setup XML
            // strings, or a null Tag, gives an empty path with no report. Other exceptions are
            // reported.
            FolderItem folderFsItem = (Shell32.FolderItem) selected.Tag;
            path = folderFsItem.Path;
         }
         catch (InvalidCastException)
         {
         }
         catch (NullReferenceException)
         {
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }

         return path;
      }

      ///<summary>
      /// Derives the filename from the path
      ///</summary>
      public string GetFilename(string fullpath)
      {
         string filename = "";
         try
         {
            // Returns the text after the last backslash. For example, "C:\Data\run.dlf" gives
            // "run.dlf", a path without a backslash is returned whole, and a path ending in a
            // backslash gives an empty string.
            filename = fullpath.Substring(fullpath.LastIndexOf("\\") + 1);
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }
         return filename;
      }

      ///<summary>
      /// Retrieves the Icon Shell Information for Files
      ///</summary>
      public IconInfo GetFileIconInfo(AcrFileExtensions extension)
      {
         // On a miss the default IconInfo is returned, and callers test its empty Name to decide
         // whether to create and cache a new entry.
         IconInfo iiStruct = new IconInfo();
         try
         {
            IconInfo assessibleStruct = new IconInfo();
            int iconListCount = IconList.Count;
            for (int n = 0; n < iconListCount; n++)
            {
               assessibleStruct = (IconInfo) IconList[n];
               // The first File entry whose name equals the enum member name, ignoring case, wins.
               // The constructor seeds one such entry per member.
               if ((assessibleStruct.IconType == IconTypes.File) && ((assessibleStruct.Name).ToUpper(CI) == (Enum.GetName(typeof(AcrFileExtensions), extension)).ToUpper(CI)))
               {
                  iiStruct = (IconInfo) IconList[n];
                  break;
               }
            }
         }
         catch (Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }

         return iiStruct;
      }

      ///<summary>
      /// Retrieves the Icon Shell Information for Folders
      ///</summary>
      public IconInfo GetFolderIconInfo(IconTypes iTypes, string pathFromFile)
      {
         // Folder entries are matched by full path, ignoring case. A miss returns the default
         // IconInfo with an empty Name.
         IconInfo iiStruct = new IconInfo();
         try
         {
            IconInfo assessibleStruct = new IconInfo();
            int iconListCount = IconList.Count;
            for (int n = 0; n < iconListCount; n++)
            {
               assessibleStruct = (IconInfo) IconList[n];
               if ((assessibleStruct.IconType == IconTypes.Folder) && ((assessibleStruct.Name).ToUpper(CI) == pathFromFile.ToUpper(CI)))
               {
                  iiStruct = (IconInfo) IconList[n];
                  break;
               }
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }

         return iiStruct;
      }

      ///<summary>
      /// Loads the IconInfo for the selected TreeNode with a file type or a folder type
      ///</summary>
      public void LoadIconInfo(ref IconInfo iiStruct, TreeNode selectedNode)
      {
         try
         {
            // Picks the lookup that matches the node: folder by path for a directory, file by
            // extension for a data file, and folder by path for anything else. On a miss the
            // caller gets the default IconInfo, and on an exception iiStruct is left unchanged.
            string path = this.GetPath(selectedNode).ToUpper(CI);
            if (Directory.Exists(path))
            {
               iiStruct = GetFolderIconInfo(IconTypes.Folder, path);
            }
            else
            {
               AcrFileExtensions acrExtension = this.GetAcrFileExtension(path);
               if(acrExtension != AcrFileExtensions.NOTACR)
               {
                  iiStruct = this.GetFileIconInfo(acrExtension);
               }
               else
               {
                  // Non-directory shell items were cached under their path by DataTreeLoadFolder,
                  // so a folder-style lookup can still find them.
                  iiStruct = this.GetFolderIconInfo(IconTypes.Folder, path);
               }
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }
      }

      ///<summary>
      /// Loads the IconInfo for the selected TreeNode with a file type or a folder type
      ///</summary>
      private void LoadFolderItemIconInfo(ref IconInfo iiStruct, FolderItem folderItem)
      {
         try
         {
            // Extracts four icons for the item. The small ones go into ImageListIcons and the
            // large ones into ImageListIconsLarge, and each index is read as Count - 1 straight
            // after its Add, so nothing may add to those lists in between.
            Icon sf16 = ImageRetriever(folderItem.Path, IconDentist.FlaggedSHGI.Small);
            Icon sfs16 = ImageRetriever(folderItem.Path, IconDentist.FlaggedSHGI.SmallSelected);
            Icon sf32 = ImageRetriever(folderItem.Path, IconDentist.FlaggedSHGI.Large);
            Icon sfs32 = ImageRetriever(folderItem.Path, IconDentist.FlaggedSHGI.LargeSelected);

            // ImageRetriever returns a blank icon when extraction throws, so these null branches
            // are taken only when the extractor itself returns null.
            if (sf16 != null)
            {
               Preferences.PrefsSingleton.ImageListIcons.Images.Add(sf16);
               iiStruct.ImageIndex16 = Preferences.PrefsSingleton.ImageListIcons.Images.Count - 1;
            }
            else
            {
               // A missing icon falls back to the fixed index 26 in the matching image list.
               iiStruct.ImageIndex16 = 26;
            }
            if (sfs16 != null)
            {
               Preferences.PrefsSingleton.ImageListIcons.Images.Add(sfs16);
               iiStruct.SelectedImageIndex16 = Preferences.PrefsSingleton.ImageListIcons.Images.Count - 1;
            }
            else
            {
               iiStruct.SelectedImageIndex16 = 26;
            }
            if (sf32 != null)
            {
               Preferences.PrefsSingleton.ImageListIconsLarge.Images.Add(sf32);
               iiStruct.ImageIndex32 = Preferences.PrefsSingleton.ImageListIconsLarge.Images.Count - 1;
            }
            else
            {
               iiStruct.ImageIndex32 = 26;
            }
            if (sfs32 != null)
            {
               Preferences.PrefsSingleton.ImageListIconsLarge.Images.Add(sfs32);
               iiStruct.SelectedImageIndex32 = Preferences.PrefsSingleton.ImageListIconsLarge.Images.Count - 1;
            }
            else
            {
               iiStruct.SelectedImageIndex32 = 26;
            }

            // The entry is added to IconList, and because iiStruct is passed by ref, the caller
            // sees the same indexes.
            IconList.Add(iiStruct);
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }
      }

      ///<summary>
      /// Loads the IconInfo for the FileExtension types
      ///</summary>
      private void LoadFileResources()
      {
         try
         {
            // Seeds one File entry per extension enum member, in Enum.GetValues order, with
            // bitmaps taken from this assembly's resources.
            string checkerFor = "";
            string checkerForIcon = "";
            string checkerFor32 = "";
            IconInfo fileIconInfo;

            foreach(int checkFor in Enum.GetValues(typeof(AcrFileExtensions)))
            {
               //load the imagelist
               checkerFor = Enum.GetName(typeof(AcrFileExtensions), checkFor).ToUpper(CI);

               fileIconInfo = new IconInfo();
               fileIconInfo.IconType = IconTypes.File;
               fileIconInfo.Name = checkerFor;

               // Resource names are built from the upper-cased member name. For NOTACR they are
               // "FileNOTACRImage16" and "FileNOTACRImage32".
               checkerForIcon = "File" + checkerFor + "Image";
               checkerFor32 = checkerForIcon + "32";
               checkerForIcon += "16";

               Preferences.PrefsSingleton.ImageListIcons.Images.Add(GetResourceImage(checkerForIcon));
               fileIconInfo.ImageIndex16 = Preferences.PrefsSingleton.ImageListIcons.Images.Count - 1;
               fileIconInfo.SelectedImageIndex16 = Preferences.PrefsSingleton.ImageListIcons.Images.Count - 1;
               Preferences.PrefsSingleton.ImageListIconsLarge.Images.Add(GetResourceImage(checkerFor32));
               fileIconInfo.ImageIndex32 = Preferences.PrefsSingleton.ImageListIcons.Images.Count - 1;
               fileIconInfo.SelectedImageIndex32 = Preferences.PrefsSingleton.ImageListIcons.Images.Count - 1;
               IconList.Add(fileIconInfo);
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }
      }

      ///<summary>
      /// Returns the execution icon information for the calling assembly
      ///</summary>
      private Icon GetResourceIcon(string resourceName)
      {
         // A resource of another type makes the cast throw, which is reported, and null is
         // returned.
         Icon ico = null;
         try
         {
            ico = (System.Drawing.Icon) RM.GetObject(resourceName);
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }

         return ico;
      }

      ///<summary>
      /// Returns the Bitmap Image for the calling assembly from the execution icon
      ///</summary>
      private Bitmap GetResourceImage(string resourceName)
      {
         Bitmap bmp = null;
         try
         {
            // As with GetResourceIcon, a missing resource gives null from GetObject, and a
            // resource of another type is reported with null returned.
            bmp = (System.Drawing.Bitmap) RM.GetObject(resourceName);
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }

         return bmp;
      }

      ///<summary>
      /// Returns the Strings from localized Versions of Trendreader throughout the resources
      ///</summary>
      private string GetResource(string resourceName, string resourceDefault)
      {
         // Returns the localized string for the class culture. The default is kept when the lookup
         // gives null or an empty string, or throws.
         string retString = resourceDefault;
         try
         {
            string strResource = string.Empty;
            strResource = RM.GetString(resourceName, CI);

            if (strResource != null)
            {
               if(strResource.Length > 0)
               {
                  retString = strResource;
               }
            }
         }
         catch(Exception exc)
         {
            Preferences.PrefsSingleton.PromptErrorMsg(exc, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.MessageBox, true);
         }

         return retString;
      }

      ///<summary>
      /// Handles the input for acr extensions
      ///</summary>
      public string[] AcrExtensions
      {
         // IsAcrFile and FindAcrFiles read this array on every call, so a replacement array takes
         // effect at once.
         get { return m_AcrExtensions; }
         set {m_AcrExtensions = value; }
      }

      ///<summary>
      /// Handles all IconInfo within the application
      ///</summary>
      public ArrayList IconList
      {
         // Replacing the list discards the file entries seeded by the constructor. After that,
         // icon lookups miss and fresh entries are extracted and added.
         get { return m_IconList;}
         set { m_IconList = value;}
      }

      ///<summary>
      /// Handles all InvalidFileChars to check within the application
      ///</summary>
      public char[] InvalidFileChars
      {
         // Read each time AddDataFolder builds its input box, so a change applies to the next
         // prompt.
         get { return m_InvalidFileChars; }
         set {m_InvalidFileChars = value; }
      }

      ///<summary>
      /// Handles the IsFieldTextAdded for the application. This determines when to write the top of the file while logging
      ///</summary>
      public bool IsFieldTextAdded
      {
         // Setting this back to false makes the next AppendToLog write the header again, even into
         // an existing log.
         get { return m_IsFieldTextAdded; }
         set {m_IsFieldTextAdded = value; }
      }

      ///<summary>
      /// Handles the long String for KB displays
      ///</summary>
      public String KB
      {
         // Appended after file sizes in DisplayFolder; the constructor sets it from the "msgKB"
         // resource.
         get { return m_KB; }
         set {m_KB = value; }
      }

      ///<summary>
      /// Handles the formatting of the decimal output
      ///</summary>
      public NumberFormatInfo NFIFileSize
      {
         // DisplayFolder formats every file size with this object, so a replacement changes
         // grouping and decimal digits for later listings.
         get { return m_NFIFileSize; }
         set {m_NFIFileSize = value; }
      }

      ///<summary>
      /// Handles the name of the place holder node for treenodes
      ///</summary>
      public string PlaceHolderNodeTag
      {
         // BeforeExpand compares against the current value, so changing it after placeholders
         // exist makes those nodes no longer count as unloaded.
         get { return m_PlaceHolderNodeTag; }
         set {m_PlaceHolderNodeTag = value; }
      }
   }
}
