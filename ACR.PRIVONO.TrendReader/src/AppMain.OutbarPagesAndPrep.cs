/*
 * Builds the left-hand outbar pages of the main form and runs its startup preparation. The
 * connection and site pages are columns of picture-box buttons with caption labels. Clicking a
 * site button selects the matching node under the Sites node of trNodes and bolds that button's
 * caption. The data and desktop pages get a header built from the selected tree node. Startup
 * creates the preferences singleton, gates modules by their dependencies, reads the OEM version
 * from a registry revision string and rebuilds the recent-files menu. PrePrepCritical must run
 * first, because every catch block here except its own reports through Preferences.PrefsSingleton,
 * and PrepAppMain must run before the site and page methods because it creates trNodes.
 */
using System;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;

using ACR.PRIVONO.DataFolders;
using ACR.PRIVONO.TRFileFrames;
using ACR.PRIVONO.TRPublic;

using System.Reflection;

using C1.Win.C1Command;
using AxSHDocVw;

namespace ACR.PRIVONO.TrendReader {
    public partial class AppMain : Form {
		
		#region "Page One - Connections"

        /// <summary>
        /// Swaps the icon of each connection button whose Name matches name, ignoring case, so
        /// "Site1" matches "SITE1". There is no break, so every matching button is updated. Only
        /// picture boxes that hold a child control, the caption label, are considered.
        /// </summary>
        private void PageConnectionsButtonImager(string name, int imageIndex) {
			try {
                foreach (PictureBox pic in panelLeftConns.Controls) {
                    if (pic.Controls.Count > 0 && name.ToUpper() == pic.Name.ToUpper()) {
                        pic.Image = imageListIconL.Images[imageIndex];
                    }
                }
			} catch (Exception ex) {
                // Reports the exception with the current method's name and its declaring type's
                // name so the message shows where it occurred; every handler in this class but
                // PrePrepCritical passes the same OutputKey.Both, true, false.
                Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.Both, true, false);
			}
		}

        #endregion

        #region "Page Two - Sites"

        /// <summary>
        /// Selects the site on mouse press, so the tree selection follows before the click
        /// completes. The sender may be the picture box or its caption label; both carry the same
        /// Name, so either one matches.
        /// </summary>
        private void PageSitesMouseDownHandler(object sender, MouseEventArgs e) {
            try {
                PageSitesNodeSelector(ref sender);
            } catch (Exception ex) {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.Both, true, false);
            }
        }

        /// <summary>
        /// Click routes to the same selector as MouseDown, so a click that follows a press runs the
        /// selection again with the same result.
        /// </summary>
        private void PageSitesClickHandler(object sender, System.EventArgs e) {
            try {
                PageSitesNodeSelector(ref sender);
            } catch (Exception ex) {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.Both, true, false);
            }
        }

        /// <summary>
        /// Double-click selects the site and then scans the tree's selected node for loggers. If no
        /// site node matched, SelectedNode is left as it was, so the scan runs on the earlier
        /// selection.
        /// </summary>
        private void PageSitesDoubleClickHandler(object sender, EventArgs e) {
            try {
                PageSitesNodeSelector(ref sender);
                TreeNode selectedNode = treeLeft.SelectedNode;
                ScanSiteForLoggers(selectedNode, true, 0);
            } catch (Exception ex) {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.Both, true, false);
            }
        }

        /// <summary>
        /// Adds one site button: a 64-pixel picture box docked to the top, holding a 16-pixel
        /// caption label docked to its bottom. The user-facing name goes in Name and the driver
        /// name in Tag.
        /// </summary>
        private void PageSitesButtonAdder(SConnection siteX, int siteImageIndex) {
            try {
                PictureBox connButton = new PictureBox();
                connButton.SizeMode = PictureBoxSizeMode.CenterImage;
                // An image index outside the large icon list throws ArgumentOutOfRangeException.
                // The first catch swallows it silently, and because this happens before anything
                // is added to the panel, the site gets no button.
                connButton.Image = imageListIconL.Images[siteImageIndex];
                connButton.Height = 64;
                connButton.Dock = DockStyle.Top;
                // Name must equal NameFromUser, because PageSitesNodeSelector and the highlight
                // methods match buttons to site nodes by Name, ignoring case.
                connButton.Name = siteX.NameFromUser;
                connButton.Tag = siteX.NameFromDriver;

                Label captionLabel = new Label();
                captionLabel.Height = 16;
                captionLabel.Dock = DockStyle.Bottom;
                captionLabel.Text = siteX.NameFromUser;
                captionLabel.TextAlign = ContentAlignment.MiddleCenter;
                captionLabel.Name = siteX.NameFromUser;
                captionLabel.Tag = siteX.NameFromDriver;

                // The label becomes the picture box's only child. The highlight methods rely on
                // this through their Controls.Count > 0 test and Controls[0].
                connButton.Controls.Add(captionLabel);
                panelLeftSites.Controls.Add(connButton);

                // WinForms docks controls from the back of the z-order. Bringing the new button to
                // the front docks it after the existing ones, so buttons stack from the top in the
                // order they were added.
                connButton.BringToFront();
                connButton.Click += new EventHandler(PageSitesClickHandler);
                connButton.DoubleClick += new EventHandler(PageSitesDoubleClickHandler);
                connButton.MouseDown += new MouseEventHandler(PageSitesMouseDownHandler);

                // The label covers the bottom of the picture box and would otherwise take clicks
                // on the caption, so it gets the same three handlers.
                captionLabel.Click += new EventHandler(PageSitesClickHandler);
                captionLabel.DoubleClick += new EventHandler(PageSitesDoubleClickHandler);
                captionLabel.MouseDown += new MouseEventHandler(PageSitesMouseDownHandler);

            } catch (ArgumentOutOfRangeException) {
            } catch (Exception ex) {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.Both, true, false);
            }
        }

        /// <summary>
        /// Bolds the caption of each button whose Name matches the sender's Name and sets every
        /// other caption to regular, making a new Font from each label's current font. Every panel
        /// child is cast to PictureBox.
        /// </summary>
        private void PageSitesButtonPressed(ref object sender) {
            try {
                Control selectedControl = (Control)sender;
                FontStyle plainTextStyle = FontStyle.Regular;
                FontStyle boldTextStyle = FontStyle.Bold;

                for (int i = 0; i < panelLeftSites.Controls.Count; i++) {
                    PictureBox pic = ((PictureBox)(panelLeftSites.Controls[i]));
                    if (pic.Controls.Count > 0) {
                        // Matching by Name lets the sender be either the picture box or its label.
                        if (selectedControl.Name.ToUpper() == pic.Name.ToUpper()) {
                            pic.Controls[0].Font = new Font(pic.Controls[0].Font, boldTextStyle);
                        } else {
                            pic.Controls[0].Font = new Font(pic.Controls[0].Font, plainTextStyle);
                        }
                    }
                }
            } catch (Exception ex) {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.Both, true, false);
            }
        }

        /// <summary>
        /// Applies the same highlighting as PageSitesButtonPressed, but takes a name string instead
        /// of a clicked control.
        /// </summary>
        private void PageSitesButtonSelect(string name) {
            try {
                FontStyle plainTextStyle = FontStyle.Regular;
                FontStyle boldTextStyle = FontStyle.Bold;

                for (int i = 0; i < panelLeftSites.Controls.Count; i++) {
                    PictureBox pic = ((PictureBox)(panelLeftSites.Controls[i]));
                    if (pic.Controls.Count > 0) {
                        if (name.ToUpper() == pic.Name.ToUpper()) {
                            pic.Controls[0].Font = new Font(pic.Controls[0].Font, boldTextStyle);
                        } else {
                            pic.Controls[0].Font = new Font(pic.Controls[0].Font, plainTextStyle);
                        }
                    }
                }
            } catch (Exception ex) {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.Both, true, false);
            }
        }

        /// <summary>
        /// Walks the child nodes of the Sites node, casting each Tag to SConnection. The first node
        /// whose NameFromUser matches the sender's Name, ignoring case, becomes treeLeft's
        /// selection and has its button bolded. The break means duplicate names resolve to the
        /// earliest node; with no match, neither the tree nor the buttons change.
        /// </summary>
        private void PageSitesNodeSelector(ref object sender) {
            try {
                Control selectedControl = (Control)sender;
                SConnection node;

                foreach (TreeNode siteNode in trNodes.Sites.Node.Nodes) {
                    node = (SConnection)(siteNode.Tag);

                    if (node.NameFromUser.ToUpper() == selectedControl.Name.ToUpper()) {
                        treeLeft.SelectedNode = siteNode;
                        // Highlighting happens only when a node matched, so the buttons and the
                        // tree selection stay in step.
                        PageSitesButtonPressed(ref sender);
                        break;
                    }
                }

            } catch (Exception ex) {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.Both, true, false);
            }
        }

        #endregion

        #region "Page Three - Data"

        /// <summary>
        /// Builds the data page header in panelLeftData: a 38-pixel inset strip holding a 32x32
        /// icon at (4,4), a bold 12-point caption, a 7-pixel splitter, and a label filling the rest
        /// with the localized double-click prompt.
        /// </summary>
        private void PageDataButtonAdder(TreeNode selectedNode) {
            try {
                IconInfo drInfo = new IconInfo();
                // LoadIconInfo fills drInfo through ref; it is called even when the defaults below
                // are kept and drInfo goes unused.
                DataFolder.DataFolderSingleton.LoadIconInfo(ref drInfo, selectedNode);

                // The header defaults to the My Data root's icon and text. The node's own 32-pixel
                // icon and text are used only when it has a grandparent, so a root or its direct
                // child shows the root caption and a grandchild shows its own.
                int imageIndex = trNodes.MyData.Node.ImageIndex;
                string captionName = trNodes.MyData.Node.Text;

                if (selectedNode.Parent != null && selectedNode.Parent.Parent != null) {
                    imageIndex = drInfo.ImageIndex32;
                    captionName = selectedNode.Text;
                }

                PictureBox pic32 = new PictureBox();
                pic32.SizeMode = PictureBoxSizeMode.StretchImage;
                pic32.Image = imageListIconL.Images[imageIndex];
                pic32.Height = 32;
                pic32.Width = 32;
                pic32.Top = 4;
                pic32.Left = 4;
                pic32.Dock = DockStyle.None;
                pic32.Name = captionName;
                pic32.Tag = captionName;

                Label captionLabel = new Label();
                captionLabel.Height = 22;
                captionLabel.Dock = DockStyle.Top;
                captionLabel.Text = captionName;
                captionLabel.TextAlign = ContentAlignment.MiddleLeft;
                captionLabel.BackColor = Color.Transparent;
                // The caption font is set in two steps: first size 12 in the same family, then
                // Bold added to whatever style that font carries.
                captionLabel.Font = new Font(captionLabel.Font.FontFamily, 12);
                captionLabel.Font = new Font(captionLabel.Font, captionLabel.Font.Style | FontStyle.Bold);
                captionLabel.Name = captionName;
                captionLabel.Tag = captionName;

                PictureBox picInset = new PictureBox();
                picInset.SizeMode = PictureBoxSizeMode.StretchImage;
                picInset.Image = pictureExplorerInset.Image;
                picInset.Height = 38;
                picInset.Dock = DockStyle.Top;

                PictureBox picSplitter = new PictureBox();
                picSplitter.SizeMode = PictureBoxSizeMode.StretchImage;
                picSplitter.Image = pictureExplorerSplit.Image;
                picSplitter.Height = 7;
                picSplitter.Dock = DockStyle.Top;

                Label DoubleClickToOpen = new Label();
                DoubleClickToOpen.Dock = DockStyle.Fill;
                DoubleClickToOpen.Text = myMessages.DoubleClickToOpen.ResourcedValue;
                DoubleClickToOpen.TextAlign = ContentAlignment.TopLeft;
                DoubleClickToOpen.BackColor = Color.Transparent;

                // picInset is added first and never brought forward, so it docks at the very top.
                // The caption, splitter and fill label are each brought to the front as they are
                // added, so they stack below it in that order and the fill label takes the
                // remaining space.
                picInset.Controls.Add(pic32);
                panelLeftData.Controls.Add(picInset);
                panelLeftData.Controls.Add(captionLabel);
                captionLabel.BringToFront();
                panelLeftData.Controls.Add(picSplitter);
                picSplitter.BringToFront();
                panelLeftData.Controls.Add(DoubleClickToOpen);
                DoubleClickToOpen.BringToFront();
            } catch (ArgumentOutOfRangeException) {
            } catch (Exception ex) {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.Both, true, false);
            }
        }

        #endregion

        #region "Page Four - Desktop"

        /// <summary>
        /// Mirrors PageDataButtonAdder for panelLeftDesktop. It falls back to the Desktop root's
        /// icon and text, and places the icon at (6,6) instead of (4,4).
        /// </summary>
        private void PageDesktopButtonAdder(TreeNode selectedNode) {
            try {
                IconInfo drInfo = new IconInfo(); 
                DataFolder.DataFolderSingleton.LoadIconInfo(ref drInfo, selectedNode);

                int imageIndex = trNodes.Desktop.Node.ImageIndex;
                string captionName = trNodes.Desktop.Node.Text;

                // As on the data page, only nodes at least two levels deep replace the root's icon
                // and caption with their own.
                if (selectedNode.Parent != null && selectedNode.Parent.Parent != null) {
                    imageIndex = drInfo.ImageIndex32;
                    captionName = selectedNode.Text;
                }

                PictureBox pic32 = new PictureBox();
                pic32.SizeMode = PictureBoxSizeMode.StretchImage;
                pic32.Image = imageListIconL.Images[imageIndex];
                pic32.Height = 32;
                pic32.Width = 32;
                pic32.Top = 6;
                pic32.Left = 6;
                pic32.Dock = DockStyle.None;
                pic32.Name = captionName;
                pic32.Tag = captionName;

                Label captionLabel = new Label();
                captionLabel.Height = 22;
                captionLabel.Dock = DockStyle.Top;
                captionLabel.Text = captionName;
                captionLabel.TextAlign = ContentAlignment.MiddleLeft;
                captionLabel.BackColor = Color.Transparent;
                captionLabel.Font = new Font(captionLabel.Font.FontFamily, 12);
                captionLabel.Font = new Font(captionLabel.Font, captionLabel.Font.Style | FontStyle.Bold);
                captionLabel.Name = captionName;
                captionLabel.Tag = captionName;

                PictureBox picInset = new PictureBox();
                picInset.SizeMode = PictureBoxSizeMode.StretchImage;
                picInset.Image = pictureExplorerInset.Image;
                picInset.Height = 38;
                picInset.Dock = DockStyle.Top;

                PictureBox picSplitter = new PictureBox();
                picSplitter.SizeMode = PictureBoxSizeMode.StretchImage;
                picSplitter.Image = pictureExplorerSplit.Image;
                picSplitter.Height = 7;
                picSplitter.Dock = DockStyle.Top;

                Label DoubleClickToOpen = new Label();
                DoubleClickToOpen.Dock = DockStyle.Fill;
                DoubleClickToOpen.Text = myMessages.DoubleClickToOpen.ResourcedValue;
                DoubleClickToOpen.TextAlign = ContentAlignment.TopLeft;
                DoubleClickToOpen.BackColor = Color.Transparent;

                // The same z-order sequence as the data page gives inset, caption, splitter and
                // then the fill label from top to bottom.
                picInset.Controls.Add(pic32);
                this.panelLeftDesktop.Controls.Add(picInset);
                this.panelLeftDesktop.Controls.Add(captionLabel);
                captionLabel.BringToFront();
                this.panelLeftDesktop.Controls.Add(picSplitter);
                picSplitter.BringToFront();
                this.panelLeftDesktop.Controls.Add(DoubleClickToOpen);
                DoubleClickToOpen.BringToFront();
            } catch (ArgumentOutOfRangeException) {
            } catch (Exception ex) {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.Both, true, false);
            }
        }

        #endregion

        #region "Prep Local - Critical"

        /// <summary>
        /// Preps all defined interfaces used by the applications primary UI
        /// </summary>
        private void PrePrepCritical() {
            // Errors here go to ErrorMessageDisplays.ShowError instead of the preferences
            // singleton, because that singleton may not exist yet when this fails.
            try {
                // Creates the singleton that every other catch block in this class reports
                // through, so this must run before any of them.
                Preferences.PrefsSingleton = new Preferences();

                // Routes the singleton's error and message events to this form's output handlers,
                // and its realtime top-most events to the form's switches.
                Preferences.PrefsSingleton.OutputErrorMsg += new EventHandler(this.OutputErrorMessage);
                Preferences.PrefsSingleton.OutputMsg += new EventHandler(this.OutputMessage);

                Preferences.PrefsSingleton.SetRealtimeTopMostOff += new EventHandler(this.SetRTDTopMostOff);
                Preferences.PrefsSingleton.SetRealtimeTopMostOn += new EventHandler(this.SetRTDTopMostOn);

                // Stores the form, status bar and image lists on the singleton so they can be
                // reached through it.
                Preferences.PrefsSingleton.FormMain = this;
                Preferences.PrefsSingleton.StatusBarDisplay = statusMain;
                Preferences.PrefsSingleton.ImageListDrivers = imageListDrivers;
                Preferences.PrefsSingleton.ImageListDriverLogos = imageListDriverLogos;
                Preferences.PrefsSingleton.ImageListIcons = imageListIcon;
                Preferences.PrefsSingleton.ImageListIconsLarge = imageListIconL;
                Preferences.PrefsSingleton.ImageListMainMenus = imageListMenu;
            } catch (Exception ex) {
                ErrorMessageDisplays.ShowError(ex, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        #endregion

        #region "Prep Local - Non-Critical"

        /// <summary>
        /// Preps the module statuses required by the applications primary UI
        /// </summary>
        private void PrePrepNonCritical() {
            // IsExistings is indexed by MyModuleKeys and gates each module's prep. Sites need
            // driver bases, and communications need sites. When a prerequisite is absent, the
            // dependent flags are cleared so later checks treat those modules as absent too. The
            // equation utility and data folders do not depend on the others.
            try {
                if (IsExistings[(int)MyModuleKeys.xcEquationUtility]) { PrepEquationUtility(); }
                // Driver bases
                if (IsExistings[(int)MyModuleKeys.BaseXX]) { 
                    PrepDriverBases();
                    // Sites
                    if (IsExistings[(int)MyModuleKeys.SitesX]) {
                        PrepSites();
                        // Communications
                        if (IsExistings[(int)MyModuleKeys.CommX]) { PrepCommunications(true); }
                    } else { IsExistings[(int)MyModuleKeys.CommX] = false; }
                } else {
                    // For example, with BaseXX false, SitesX and CommX are set false even if they
                    // were true.
                    IsExistings[(int)MyModuleKeys.SitesX] = false;
                    IsExistings[(int)MyModuleKeys.CommX] = false;
                }
                // Data Folders
                if (IsExistings[(int)MyModuleKeys.DataFolders]) { PrepDataFolders(); }
            } catch (Exception ex) {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.Both, true, false);
            }
        }

        #endregion

        #region "Prep Local"

        /// <summary>
        /// Sets engineering mode from isEng and reads it back into m_WebEnabled. It then shows or
        /// hides the status bar from preferences, sets the output limit and creates trNodes.
        /// </summary>
        private void PrepAppMain(bool isEng) {
            try {
                Preferences.SetEngMode("acreng", isEng);
                m_WebEnabled = Preferences.GetEngMode();
                statusMain.Visible = Preferences.PrefsSingleton.StatusBarMain;
                // The panes clear once they reach a rich edit box's default text limit.
                MaxOutputLength = 32767;
                // trNodes supplies the Sites, MyData and Desktop nodes read by the outbar page
                // methods.
                trNodes = new TRTreeNodes(this);
            } catch (Exception ex) {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.Both, true, false);
            }
        }

        #endregion

        #region "Utilities: OEM / Queues / Files"

        /// <summary>
        /// Splits a three-character registry revision into major, minor and build characters. A
        /// null value or any other length keeps the "+" placeholders, giving the suffix "+++" and
        /// the Generic OEM key.
        /// </summary>
        private void SetOemVersion() {
            try { 
                string regRevision = RegistryUtility.GetRevisionVersion(true);
                string validationMarker = "-";
                string majorRev = "+"; string minorRev = "+"; string buildRev = "+";
                // For example, "-A3" gives the suffix "-A3", marks the build as non-beta through
                // the "-" major character, and picks the key mapped to "A".
                if (regRevision != null && regRevision.Length == 3) {
                    majorRev = regRevision.Substring(0, 1);
                    minorRev = regRevision.Substring(1, 1);
                    buildRev = regRevision.Substring(2, 1);
                }
                Preferences.PrefsSingleton.OemSuffix = majorRev + minorRev + buildRev;
                // IsNonBeta is only ever set true here; any other major character leaves its
                // existing value.
                if (majorRev == validationMarker) { Preferences.PrefsSingleton.IsNonBeta = true; }
                // The minor character alone selects the OEM key. "1" and "A" to "D" map to
                // specific keys, and anything else, including the "+" placeholder, falls to
                // Generic.
                switch (minorRev) {
                    case "1": {
                        Preferences.PrefsSingleton.OemVersion = OemKey.ACR;
                        break;
                    }
                    case "A": {
                        Preferences.PrefsSingleton.OemVersion = OemKey.Synorix;
                        break;
                    }
                    case "B": {
                        Preferences.PrefsSingleton.OemVersion = OemKey.Dorrator;
                        break;
                    }
                    case "C": {
                        Preferences.PrefsSingleton.OemVersion = OemKey.lorreRa;
                        break;
                    }
                    case "D": {
                        Preferences.PrefsSingleton.OemVersion = OemKey.Siemens;
                        break;
                    }
				default: {
					    Preferences.PrefsSingleton.OemVersion = OemKey.Generic;
					    break;
				    }
			    }
			} catch (Exception ex) {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.Both, true, false);
            }
        }

        /// <summary>
        /// Rebuilds the recent-files submenu from the pipe-delimited list in preferences,
        /// considering at most NumberOfRecentFiles entries and adding a link only for each file
        /// that still exists.
        /// </summary>
        private void RecentFilesUpdate() {
            try { 
                string rflString = Preferences.PrefsSingleton.RecentFileList;
                string[] rflAry = rflString.Split('|');
                // Files that no longer exist still count against the limit. With a limit of 4 and
                // "a|b|c|d|e" where b is missing, the menu gets "&1 a", "&2 c" and "&3 d", and e
                // is never checked.
                int rflCount = Math.Min(rflAry.Length, Preferences.PrefsSingleton.NumberOfRecentFiles);
                int rflUse = 0;
                // Clearing first makes repeated calls rebuild the menu instead of appending
                // duplicate links.
                c1CommandFileRecentFiles.CommandLinks.Clear();
                for (int i = 0; i < rflCount; i++) {
                    if (ExtendedIOFunctionality.GetIsExists(rflAry[i])) {
                        rflUse++;
                        C1.Win.C1Command.C1CommandLink rFile = new C1CommandLink(c1CommandFileRecentFile);
                        // The "&" makes the number an access key. rflUse is used instead of i so
                        // the numbering has no gaps where files were skipped.
                        rFile.Text = "&" + rflUse.ToString() + " " + rflAry[i];
                        c1CommandFileRecentFiles.CommandLinks.Add(rFile);
                    }
                }
			} catch (Exception ex) {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodBase.GetCurrentMethod().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.Both, true, false);
            }
		    
        }

		#endregion

    }
}
