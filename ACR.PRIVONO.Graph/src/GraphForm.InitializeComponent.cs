/*
 * Builds the graph window: a chart, two tabbed grids, menus and toolbars whose links reuse
 * commands from one command holder.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TRFileFrames;
using C1.Win.C1Command;

namespace ACR.PRIVONO.Graph
{
  public partial class GraphForm : System.Windows.Forms.Form
  {

    /// <summary>
    /// Layout stays suspended until every child is added, and the command holder's layout string
    /// comes from application settings.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.Configuration.AppSettingsReader resources = new System.Configuration.AppSettingsReader();
      System.Resources.ResourceManager resources2 = new System.Resources.ResourceManager(typeof(GraphForm));
      this.label3 = new System.Windows.Forms.Label();
      this.peGraph = new Gigasoft.ProEssentials.Pego();
      this.c1CommandHolderGraph = new C1.Win.C1Command.C1CommandHolder();
      this.c1ContextMenu = new C1.Win.C1Command.C1ContextMenu();
      this.c1CommandLink47 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command38 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink44 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command13 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink48 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command39 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink49 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command40 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink50 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command41 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink58 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command51 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink54 = new C1.Win.C1Command.C1CommandLink();
      this.c1CommandMenu9 = new C1.Win.C1Command.C1CommandMenu();
      this.c1CommandLink55 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command46 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink56 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command47 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink91 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command64 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink51 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command42 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink52 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command43 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink92 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command73 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink53 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command45 = new C1.Win.C1Command.C1Command();
      this.c1CLinkCMAddCL = new C1.Win.C1Command.C1CommandLink();
      this.c1CommandCMAddCL = new C1.Win.C1Command.C1Command();
      this.c1CommandMenu1 = new C1.Win.C1Command.C1CommandMenu();
      this.c1CommandLink2 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command53 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink60 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command54 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink79 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command71 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink62 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command56 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink64 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command58 = new C1.Win.C1Command.C1Command();
      this.c1CommandMenu2 = new C1.Win.C1Command.C1CommandMenu();
      this.c1CommandLink4 = new C1.Win.C1Command.C1CommandLink();
      this.c1CommandMenu4 = new C1.Win.C1Command.C1CommandMenu();
      this.c1CommandLink7 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command1 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink8 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command2 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink9 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command3 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink10 = new C1.Win.C1Command.C1CommandLink();
      this.c1CommandMenu5 = new C1.Win.C1Command.C1CommandMenu();
      this.c1CommandLink11 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command4 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink12 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command5 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink13 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command6 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink14 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command7 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink15 = new C1.Win.C1Command.C1CommandLink();
      this.c1CommandMenu6 = new C1.Win.C1Command.C1CommandMenu();
      this.c1CommandLink16 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command8 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink17 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command9 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink18 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command10 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink19 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command11 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink20 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command12 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink22 = new C1.Win.C1Command.C1CommandLink();
      this.c1CommandMenu7 = new C1.Win.C1Command.C1CommandMenu();
      this.c1CommandLink23 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command14 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink25 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command16 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink26 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command17 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink27 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command18 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink28 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command19 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink30 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command21 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink31 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command22 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink32 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command23 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink33 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command24 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink34 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command25 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink35 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command26 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink59 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command52 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink37 = new C1.Win.C1Command.C1CommandLink();
      this.c1CommandMenu8 = new C1.Win.C1Command.C1CommandMenu();
      this.c1CommandLink38 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command28 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink39 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command29 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink90 = new C1.Win.C1Command.C1CommandLink();
      this.c1CommandLink40 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command30 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink41 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command31 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink21 = new C1.Win.C1Command.C1CommandLink();
      this.c1CommandMenu13 = new C1.Win.C1Command.C1CommandMenu();
      this.c1CommandLink43 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command33 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink24 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command72 = new C1.Win.C1Command.C1Command();
      this.c1CommandLinkMenuUnit = new C1.Win.C1Command.C1CommandLink();
      this.c1CommandUnit = new C1.Win.C1Command.C1Command();
      this.c1CommandLink45 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command36 = new C1.Win.C1Command.C1Command();
      this.c1CommandMenu3 = new C1.Win.C1Command.C1CommandMenu();
      this.c1CommandLink6 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command59 = new C1.Win.C1Command.C1Command();
      this.c1CommandMenu10 = new C1.Win.C1Command.C1CommandMenu();
      this.c1CommandLink73 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command60 = new C1.Win.C1Command.C1Command();
      this.c1CommandMenu11 = new C1.Win.C1Command.C1CommandMenu();
      this.c1CommandLink71 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command68 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink87 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command69 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink89 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command70 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink75 = new C1.Win.C1Command.C1CommandLink();
      this.c1CommandMenu12 = new C1.Win.C1Command.C1CommandMenu();
      this.c1CommandLink84 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command61 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink85 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command62 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink86 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command63 = new C1.Win.C1Command.C1Command();
      this.c1CommandLink88 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command65 = new C1.Win.C1Command.C1Command();
      this.c1Command66 = new C1.Win.C1Command.C1Command();
      this.c1Command67 = new C1.Win.C1Command.C1Command();
      this.c1ContextMenuTable = new C1.Win.C1Command.C1ContextMenu();
      this.c1CommandLink36 = new C1.Win.C1Command.C1CommandLink();
      this.c1Command74 = new C1.Win.C1Command.C1Command();
      this.c1Command75 = new C1.Win.C1Command.C1Command();
      this.imageList1 = new System.Windows.Forms.ImageList(this.components);
      this.c1DockingTab1 = new C1.Win.C1Command.C1DockingTab();
      this.c1DockingTabPage1 = new C1.Win.C1Command.C1DockingTabPage();
      this.fgStats = new C1.Win.C1FlexGrid.C1FlexGrid();
      this.c1DockingTabPage2 = new C1.Win.C1Command.C1DockingTabPage();
      this.fgData = new C1.Win.C1FlexGrid.C1FlexGrid();
      this.vScrollBarDT = new System.Windows.Forms.VScrollBar();
      this.c1ToolBar1 = new C1.Win.C1Command.C1ToolBar();
      this.c1CommandLink65 = new C1.Win.C1Command.C1CommandLink();
      this.c1CommandLink66 = new C1.Win.C1Command.C1CommandLink();
      this.c1CommandLink42 = new C1.Win.C1Command.C1CommandLink();
      this.c1CommandLink67 = new C1.Win.C1Command.C1CommandLink();
      this.c1CommandLink68 = new C1.Win.C1Command.C1CommandLink();
      this.c1MainMenu1 = new C1.Win.C1Command.C1MainMenu();
      this.c1CommandLink1 = new C1.Win.C1Command.C1CommandLink();
      this.c1CommandLink72 = new C1.Win.C1Command.C1CommandLink();
      this.c1CommandLink74 = new C1.Win.C1Command.C1CommandLink();
      this.c1CommandLink3 = new C1.Win.C1Command.C1CommandLink();
      this.c1CommandLink5 = new C1.Win.C1Command.C1CommandLink();
      this.c1CommandDock1 = new C1.Win.C1Command.C1CommandDock();
      this.c1ToolBar2 = new C1.Win.C1Command.C1ToolBar();
      this.c1CommandLink80 = new C1.Win.C1Command.C1CommandLink();
      this.c1CommandLink70 = new C1.Win.C1Command.C1CommandLink();
      this.c1CommandLinkUnit = new C1.Win.C1Command.C1CommandLink();
      this.c1CommandLink29 = new C1.Win.C1Command.C1CommandLink();
      this.c1ToolBar3 = new C1.Win.C1Command.C1ToolBar();
      this.c1CommandLink69 = new C1.Win.C1Command.C1CommandLink();
      this.c1CommandLink81 = new C1.Win.C1Command.C1CommandLink();
      this.c1CommandLink82 = new C1.Win.C1Command.C1CommandLink();
      this.c1CommandLink83 = new C1.Win.C1Command.C1CommandLink();
      this.statusBar = new System.Windows.Forms.StatusBar();
      this.StatusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
      this.pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
      this.printDocument1 = new System.Drawing.Printing.PrintDocument();
      this.printDialog1 = new System.Windows.Forms.PrintDialog();
      this.helpProvider = new System.Windows.Forms.HelpProvider();
      this.pnlMain = new System.Windows.Forms.Panel();
      this.c1CommandDock2 = new C1.Win.C1Command.C1CommandDock();
      this.c1CommandDock4 = new C1.Win.C1Command.C1CommandDock();
      this.c1CommandDock3 = new C1.Win.C1Command.C1CommandDock();
      ((System.ComponentModel.ISupportInitialize)(this.c1CommandHolderGraph)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).BeginInit();
      this.c1DockingTab1.SuspendLayout();
      this.c1DockingTabPage1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.fgStats)).BeginInit();
      this.c1DockingTabPage2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.fgData)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.c1CommandDock1)).BeginInit();
      this.c1CommandDock1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.StatusBarPanel1)).BeginInit();
      this.pnlMain.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.c1CommandDock2)).BeginInit();
      this.c1CommandDock2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.c1CommandDock4)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.c1CommandDock3)).BeginInit();
      this.SuspendLayout();
      // 
      // label3
      // 
      this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
      this.label3.Location = new System.Drawing.Point(32, 0);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(728, 383);
      this.label3.TabIndex = 4;
      this.label3.Text = "label3";
      this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // peGraph
      // 
      this.c1CommandHolderGraph.SetC1ContextMenu(this.peGraph, this.c1ContextMenu);
      this.peGraph.Dock = System.Windows.Forms.DockStyle.Fill;
      this.peGraph.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.helpProvider.SetHelpKeyword(this.peGraph, "grapharea.htm");
      this.helpProvider.SetHelpNavigator(this.peGraph, System.Windows.Forms.HelpNavigator.Topic);
      this.peGraph.Location = new System.Drawing.Point(32, 0);
      this.peGraph.Name = "peGraph";
      this.helpProvider.SetShowHelp(this.peGraph, true);
      this.peGraph.Size = new System.Drawing.Size(728, 383);
      this.peGraph.TabIndex = 0;
      this.peGraph.PeGraphAnnotHotSpot += new Gigasoft.ProEssentials.Pego.GraphAnnotHotSpotEventHandler(this.peGraph_PeGraphAnnotHotSpot);
      this.peGraph.PeZoomIn += new Gigasoft.ProEssentials.Pego.ZoomInEventHandler(this.peGraph_PeZoomIn);
      this.peGraph.Enter += new System.EventHandler(this.TabularArea_Leave);
      this.peGraph.MouseDown += new System.Windows.Forms.MouseEventHandler(this.peGraph_MouseDown);
      this.peGraph.MouseMove += new System.Windows.Forms.MouseEventHandler(this.peGraph_MouseMove);
      this.peGraph.MouseUp += new System.Windows.Forms.MouseEventHandler(this.peGraph_MouseUp);
      this.peGraph.PeHorzScroll += new Gigasoft.ProEssentials.Pego.HorzScrollEventHandler(this.peGraph_PeHorzScroll);
      this.peGraph.PeCustomGridNumber += new Gigasoft.ProEssentials.Pego.CustomGridNumberEventHandler(this.peGraph_PeCustomGridNumber);
      this.peGraph.PeZoomOut += new Gigasoft.ProEssentials.Pego.ZoomOutEventHandler(this.peGraph_PeZoomOut);
      this.peGraph.Click += new System.EventHandler(this.peGraph_Click);
      // 
      // c1CommandHolderGraph
      // 
      this.c1CommandHolderGraph.Commands.Add(this.c1CommandMenu1);
      this.c1CommandHolderGraph.Commands.Add(this.c1CommandMenu2);
      this.c1CommandHolderGraph.Commands.Add(this.c1CommandMenu3);
      this.c1CommandHolderGraph.Commands.Add(this.c1CommandMenu4);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command1);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command2);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command3);
      this.c1CommandHolderGraph.Commands.Add(this.c1CommandMenu5);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command4);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command5);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command6);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command7);
      this.c1CommandHolderGraph.Commands.Add(this.c1CommandMenu6);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command8);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command9);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command10);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command11);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command12);
      this.c1CommandHolderGraph.Commands.Add(this.c1CommandMenu7);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command14);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command16);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command17);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command18);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command19);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command21);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command22);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command23);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command24);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command25);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command26);
      this.c1CommandHolderGraph.Commands.Add(this.c1CommandMenu8);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command28);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command29);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command30);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command31);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command33);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command36);
      this.c1CommandHolderGraph.Commands.Add(this.c1CommandUnit);
      this.c1CommandHolderGraph.Commands.Add(this.c1ContextMenu);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command38);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command39);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command40);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command41);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command42);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command43);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command45);
      this.c1CommandHolderGraph.Commands.Add(this.c1CommandCMAddCL);
      this.c1CommandHolderGraph.Commands.Add(this.c1CommandMenu9);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command46);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command47);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command51);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command52);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command53);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command54);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command56);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command58);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command59);
      this.c1CommandHolderGraph.Commands.Add(this.c1CommandMenu10);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command60);
      this.c1CommandHolderGraph.Commands.Add(this.c1CommandMenu11);
      this.c1CommandHolderGraph.Commands.Add(this.c1CommandMenu12);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command61);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command62);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command63);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command65);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command66);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command67);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command69);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command70);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command68);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command71);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command64);
      this.c1CommandHolderGraph.Commands.Add(this.c1CommandMenu13);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command72);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command73);
      this.c1CommandHolderGraph.Commands.Add(this.c1ContextMenuTable);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command74);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command75);
      this.c1CommandHolderGraph.Commands.Add(this.c1Command13);
      this.c1CommandHolderGraph.ImageList = this.imageList1;
      this.c1CommandHolderGraph.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.c1CommandHolderGraph.Layout = ((string)(resources.GetValue("c1CommandHolderGraph.Layout", typeof(string))));
      this.c1CommandHolderGraph.LayoutKeyName = "c1CommandHolderGraph.Layout";
      this.c1CommandHolderGraph.LookAndFeel = C1.Win.C1Command.LookAndFeelEnum.WinXP;
      this.c1CommandHolderGraph.Owner = this;
      this.c1CommandHolderGraph.LayoutLoad += new EventHandler(c1CommandHolderGraph_LayoutLoad);
      // 
      // c1ContextMenu
      // 
      this.c1ContextMenu.CommandLinks.Add(this.c1CommandLink47);
      this.c1ContextMenu.CommandLinks.Add(this.c1CommandLink44);
      this.c1ContextMenu.CommandLinks.Add(this.c1CommandLink48);
      this.c1ContextMenu.CommandLinks.Add(this.c1CommandLink49);
      this.c1ContextMenu.CommandLinks.Add(this.c1CommandLink50);
      this.c1ContextMenu.CommandLinks.Add(this.c1CommandLink58);
      this.c1ContextMenu.CommandLinks.Add(this.c1CommandLink54);
      this.c1ContextMenu.CommandLinks.Add(this.c1CommandLink51);
      this.c1ContextMenu.CommandLinks.Add(this.c1CommandLink52);
      this.c1ContextMenu.CommandLinks.Add(this.c1CommandLink92);
      this.c1ContextMenu.CommandLinks.Add(this.c1CLinkCMAddCL);
      this.c1ContextMenu.CommandLinks.Add(this.c1CommandLink53);
      this.c1ContextMenu.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
      this.c1ContextMenu.HideNonRecentLinks = false;
      this.c1ContextMenu.Name = "c1ContextMenu";
      this.c1ContextMenu.Popup += new System.EventHandler(this.c1ContextMenu_Popup);
      // 
      // c1CommandLink47
      // 
      this.c1CommandLink47.Command = this.c1Command38;
      // 
      // c1Command38
      // 
      this.c1Command38.Name = "c1Command38";
      this.c1Command38.Click += new C1.Win.C1Command.ClickEventHandler(c1Command38_Click);
      // 
      // c1CommandLink44
      // 
      this.c1CommandLink44.Command = this.c1Command13;
      // 
      // c1Command13
      // 
      this.c1Command13.Name = "c1Command13";
      this.c1Command13.Click += new C1.Win.C1Command.ClickEventHandler(c1Command13_Click);
      // 
      // c1CommandLink48
      // 
      this.c1CommandLink48.Command = this.c1Command39;
      // 
      // c1Command39
      // 
      this.c1Command39.Name = "c1Command39";
      this.c1Command39.Click += new C1.Win.C1Command.ClickEventHandler(c1Command38_Click);
      // 
      // c1CommandLink49
      // 
      this.c1CommandLink49.Command = this.c1Command40;
      // 
      // c1Command40
      // 
      this.c1Command40.Name = "c1Command40";
      this.c1Command40.Click += new C1.Win.C1Command.ClickEventHandler(c1Command40_Click);
      // 
      // c1CommandLink50
      // 
      this.c1CommandLink50.Command = this.c1Command41;
      // 
      // c1Command41
      // 
      this.c1Command41.Name = "c1Command41";
      this.c1Command41.Click += new C1.Win.C1Command.ClickEventHandler(c1Command41_Click);
      // 
      // c1CommandLink58
      // 
      this.c1CommandLink58.Command = this.c1Command51;
      this.c1CommandLink58.Delimiter = true;
      this.c1Command51.ImageIndex = 11;
      this.c1Command51.Name = "c1Command51";
      this.c1Command51.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command51_Click);
      // 
      // c1CommandLink54
      // 
      this.c1CommandLink54.Command = this.c1CommandMenu9;
      this.c1CommandLink54.Delimiter = true;
      this.c1CommandMenu9.CommandLinks.Add(this.c1CommandLink55);
      this.c1CommandMenu9.CommandLinks.Add(this.c1CommandLink56);
      this.c1CommandMenu9.CommandLinks.Add(this.c1CommandLink91);
      this.c1CommandMenu9.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
      this.c1CommandMenu9.Name = "c1CommandMenu9";
      // 
      // c1CommandLink55
      // 
      this.c1CommandLink55.Command = this.c1Command46;
      // 
      // c1Command46
      // 
      this.c1Command46.ImageIndex = 6;
      this.c1Command46.Name = "c1Command46";
      this.c1Command46.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command28_Click);
      // 
      // c1CommandLink56
      // 
      this.c1CommandLink56.Command = this.c1Command47;
      // 
      // c1Command47
      // 
      this.c1Command47.ImageIndex = 7;
      this.c1Command47.Name = "c1Command47";
      this.c1Command47.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command29_Click);
      // 
      // c1CommandLink91
      // 
      this.c1CommandLink91.Command = this.c1Command64;
      this.c1CommandLink91.Delimiter = true;
      // 
      // c1Command64
      // 
      this.c1Command64.Name = "c1Command64";
      this.c1Command64.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command64_Click);
      // 
      // c1CommandLink51
      // 
      this.c1CommandLink51.Command = this.c1Command42;
      // 
      // c1Command42
      // 
      this.c1Command42.ImageIndex = 9;
      this.c1Command42.Name = "c1Command42";
      this.c1Command42.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command30_Click);
      // 
      // c1CommandLink52
      // 
      this.c1CommandLink52.Command = this.c1Command43;
      // 
      // c1Command43
      // 
      this.c1Command43.ImageIndex = 10;
      this.c1Command43.Name = "c1Command43";
      this.c1Command43.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command31_Click);
      // 
      // c1CommandLink92
      // 
      this.c1CommandLink92.Command = this.c1Command73;
      this.c1CommandLink92.Delimiter = true;
      // 
      // c1Command73
      // 
      this.c1Command73.ImageIndex = 12;
      this.c1Command73.Name = "c1Command73";
      this.c1Command73.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command60_Click);
      // 
      // c1CommandLink53
      // 
      this.c1CommandLink53.Command = this.c1Command45;
      this.c1CommandLink53.Delimiter = true;
      this.c1Command45.ImageIndex = 5;
      this.c1Command45.Name = "c1Command45";
      this.c1Command45.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command36_Click);
      // 
      // c1CLinkCMAddCL
      // 
      this.c1CLinkCMAddCL.Command = this.c1CommandCMAddCL;
      this.c1CLinkCMAddCL.Delimiter = true;
      // 
      // c1CommandCMAddCL
      // 
      this.c1CommandCMAddCL.Name = "c1CommandCMAddCL";
      this.c1CommandCMAddCL.Text = "Add Compound Line ...";
      this.c1CommandCMAddCL.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command33_Click);
      // 
      // c1CommandMenu1
      // 
      this.c1CommandMenu1.CommandLinks.Add(this.c1CommandLink2);
      this.c1CommandMenu1.CommandLinks.Add(this.c1CommandLink60);
      this.c1CommandMenu1.CommandLinks.Add(this.c1CommandLink79);
      this.c1CommandMenu1.CommandLinks.Add(this.c1CommandLink62);
      this.c1CommandMenu1.CommandLinks.Add(this.c1CommandLink64);
      this.c1CommandMenu1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
      this.c1CommandMenu1.HideNonRecentLinks = false;
      this.c1CommandMenu1.Name = "c1CommandMenu1";
      // 
      // c1CommandLink2
      // 
      this.c1CommandLink2.Command = this.c1Command53;
      // 
      // c1Command53
      // 
      this.c1Command53.ImageIndex = 0;
      this.c1Command53.Name = "c1Command53";
      this.c1Command53.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
      this.c1Command53.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command53_Click);
      // 
      // c1CommandLink60
      // 
      this.c1CommandLink60.Command = this.c1Command54;
      // 
      // c1Command54
      // 
      this.c1Command54.Name = "c1Command54";
      this.c1Command54.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command54_Click);
      // 
      // c1CommandLink79
      // 
      this.c1CommandLink79.Command = this.c1Command71;
      this.c1CommandLink79.Delimiter = true;
      // 
      // c1Command71
      // 
      this.c1Command71.Name = "c1Command71";
      this.c1Command71.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command71_Click);
      // 
      // c1CommandLink62
      // 
      this.c1CommandLink62.Command = this.c1Command56;
      // 
      // c1Command56
      // 
      this.c1Command56.ImageIndex = 2;
      this.c1Command56.Name = "c1Command56";
      this.c1Command56.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
      this.c1Command56.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command56_Click);
      // 
      // c1CommandLink64
      // 
      this.c1CommandLink64.Command = this.c1Command58;
      this.c1CommandLink64.Delimiter = true;
      // 
      // c1Command58
      // 
      this.c1Command58.Name = "c1Command58";
      this.c1Command58.Shortcut = System.Windows.Forms.Shortcut.AltF4;
      this.c1Command58.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command58_Click);
      // 
      // c1CommandMenu2
      // 
      this.c1CommandMenu2.CommandLinks.Add(this.c1CommandLink4);
      this.c1CommandMenu2.CommandLinks.Add(this.c1CommandLink10);
      this.c1CommandMenu2.CommandLinks.Add(this.c1CommandLink15);
      this.c1CommandMenu2.CommandLinks.Add(this.c1CommandLink22);
      this.c1CommandMenu2.CommandLinks.Add(this.c1CommandLink34);
      this.c1CommandMenu2.CommandLinks.Add(this.c1CommandLink35);
      this.c1CommandMenu2.CommandLinks.Add(this.c1CommandLink59);
      this.c1CommandMenu2.CommandLinks.Add(this.c1CommandLink37);
      this.c1CommandMenu2.CommandLinks.Add(this.c1CommandLink40);
      this.c1CommandMenu2.CommandLinks.Add(this.c1CommandLink41);
      this.c1CommandMenu2.CommandLinks.Add(this.c1CommandLink21);
      this.c1CommandMenu2.CommandLinks.Add(this.c1CommandLinkMenuUnit);
      this.c1CommandMenu2.CommandLinks.Add(this.c1CommandLink45);
      this.c1CommandMenu2.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
      this.c1CommandMenu2.HideNonRecentLinks = false;
      this.c1CommandMenu2.Name = "c1CommandMenu2";
      // 
      // c1CommandLink4
      // 
      this.c1CommandLink4.Command = this.c1CommandMenu4;
      this.c1CommandMenu4.CommandLinks.Add(this.c1CommandLink7);
      this.c1CommandMenu4.CommandLinks.Add(this.c1CommandLink8);
      this.c1CommandMenu4.CommandLinks.Add(this.c1CommandLink9);
      this.c1CommandMenu4.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
      this.c1CommandMenu4.HideNonRecentLinks = false;
      this.c1CommandMenu4.Name = "c1CommandMenu4";
      // 
      // c1CommandLink7
      // 
      this.c1CommandLink7.Command = this.c1Command1;
      // 
      // c1Command1
      // 
      this.c1Command1.ImageIndex = 4;
      this.c1Command1.Name = "c1Command1";
      this.c1Command1.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command1_Click);
      // 
      // c1CommandLink8
      // 
      this.c1CommandLink8.Command = this.c1Command2;
      // 
      // c1Command2
      // 
      this.c1Command2.ImageIndex = 3;
      this.c1Command2.Name = "c1Command2";
      this.c1Command2.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command2_Click);
      // 
      // c1CommandLink9
      // 
      this.c1CommandLink9.Command = this.c1Command3;
      // 
      // c1Command3
      // 
      this.c1Command3.ImageIndex = 17;
      this.c1Command3.Name = "c1Command3";
      this.c1Command3.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command3_Click);
      // 
      // c1CommandLink10
      // 
      this.c1CommandLink10.Command = this.c1CommandMenu5;
      this.c1CommandMenu5.CommandLinks.Add(this.c1CommandLink11);
      this.c1CommandMenu5.CommandLinks.Add(this.c1CommandLink12);
      this.c1CommandMenu5.CommandLinks.Add(this.c1CommandLink13);
      this.c1CommandMenu5.CommandLinks.Add(this.c1CommandLink14);
      this.c1CommandMenu5.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
      this.c1CommandMenu5.HideNonRecentLinks = false;
      this.c1CommandMenu5.Name = "c1CommandMenu5";
      // 
      // c1CommandLink11
      // 
      this.c1CommandLink11.Command = this.c1Command4;
      // 
      // c1Command4
      // 
      this.c1Command4.Name = "c1Command4";
      this.c1Command4.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command4_Click);
      // 
      // c1CommandLink12
      // 
      this.c1CommandLink12.Command = this.c1Command5;
      // 
      // c1Command5
      // 
      this.c1Command5.Name = "c1Command5";
      this.c1Command5.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command5_Click);
      // 
      // c1CommandLink13
      // 
      this.c1CommandLink13.Command = this.c1Command6;
      // 
      // c1Command6
      // 
      this.c1Command6.Name = "c1Command6";
      this.c1Command6.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command6_Click);
      // 
      // c1CommandLink14
      // 
      this.c1CommandLink14.Command = this.c1Command7;
      // 
      // c1Command7
      // 
      this.c1Command7.Name = "c1Command7";
      this.c1Command7.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command7_Click);
      // 
      // c1CommandLink15
      // 
      this.c1CommandLink15.Command = this.c1CommandMenu6;
      this.c1CommandMenu6.CommandLinks.Add(this.c1CommandLink16);
      this.c1CommandMenu6.CommandLinks.Add(this.c1CommandLink17);
      this.c1CommandMenu6.CommandLinks.Add(this.c1CommandLink18);
      this.c1CommandMenu6.CommandLinks.Add(this.c1CommandLink19);
      this.c1CommandMenu6.CommandLinks.Add(this.c1CommandLink20);
      this.c1CommandMenu6.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
      this.c1CommandMenu6.HideNonRecentLinks = false;
      this.c1CommandMenu6.Name = "c1CommandMenu6";
      // 
      // c1CommandLink16
      // 
      this.c1CommandLink16.Command = this.c1Command8;
      // 
      // c1Command8
      // 
      this.c1Command8.Name = "c1Command8";
      this.c1Command8.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command8_Click);
      // 
      // c1CommandLink17
      // 
      this.c1CommandLink17.Command = this.c1Command9;
      this.c1CommandLink17.Delimiter = true;
      // 
      // c1Command9
      // 
      this.c1Command9.Name = "c1Command9";
      this.c1Command9.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command9_Click);
      // 
      // c1CommandLink18
      // 
      this.c1CommandLink18.Command = this.c1Command10;
      // 
      // c1Command10
      // 
      this.c1Command10.Name = "c1Command10";
      this.c1Command10.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command10_Click);
      // 
      // c1CommandLink19
      // 
      this.c1CommandLink19.Command = this.c1Command11;
      // 
      // c1Command11
      // 
      this.c1Command11.Name = "c1Command11";
      this.c1Command11.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command11_Click);
      // 
      // c1CommandLink20
      // 
      this.c1CommandLink20.Command = this.c1Command12;
      // 
      // c1Command12
      // 
      this.c1Command12.Name = "c1Command12";
      this.c1Command12.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command12_Click);
      // 
      // c1CommandLink22
      // 
      this.c1CommandLink22.Command = this.c1CommandMenu7;
      this.c1CommandMenu7.CommandLinks.Add(this.c1CommandLink23);
      this.c1CommandMenu7.CommandLinks.Add(this.c1CommandLink25);
      this.c1CommandMenu7.CommandLinks.Add(this.c1CommandLink26);
      this.c1CommandMenu7.CommandLinks.Add(this.c1CommandLink27);
      this.c1CommandMenu7.CommandLinks.Add(this.c1CommandLink28);
      this.c1CommandMenu7.CommandLinks.Add(this.c1CommandLink30);
      this.c1CommandMenu7.CommandLinks.Add(this.c1CommandLink31);
      this.c1CommandMenu7.CommandLinks.Add(this.c1CommandLink32);
      this.c1CommandMenu7.CommandLinks.Add(this.c1CommandLink33);
      this.c1CommandMenu7.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
      this.c1CommandMenu7.HideNonRecentLinks = false;
      this.c1CommandMenu7.Name = "c1CommandMenu7";
      // 
      // c1CommandLink23
      // 
      this.c1CommandLink23.Command = this.c1Command14;
      // 
      // c1Command14
      // 
      this.c1Command14.Name = "c1Command14";
      this.c1Command14.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command14_Click);
      // 
      // c1CommandLink25
      // 
      this.c1CommandLink25.Command = this.c1Command16;
      this.c1CommandLink25.Delimiter = true;
      // 
      // c1Command16
      // 
      this.c1Command16.Name = "c1Command16";
      this.c1Command16.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command16_Click);
      // 
      // c1CommandLink26
      // 
      this.c1CommandLink26.Command = this.c1Command17;
      // 
      // c1Command17
      // 
      this.c1Command17.Name = "c1Command17";
      this.c1Command17.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command17_Click);
      // 
      // c1CommandLink27
      // 
      this.c1CommandLink27.Command = this.c1Command18;
      // 
      // c1Command18
      // 
      this.c1Command18.Name = "c1Command18";
      this.c1Command18.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command18_Click);
      // 
      // c1CommandLink28
      // 
      this.c1CommandLink28.Command = this.c1Command19;
      // 
      // c1Command19
      // 
      this.c1Command19.Name = "c1Command19";
      this.c1Command19.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command19_Click);
      // 
      // c1CommandLink30
      // 
      this.c1CommandLink30.Command = this.c1Command21;
      this.c1CommandLink30.Delimiter = true;
      // 
      // c1Command21
      // 
      this.c1Command21.Name = "c1Command21";
      this.c1Command21.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command21_Click);
      // 
      // c1CommandLink31
      // 
      this.c1CommandLink31.Command = this.c1Command22;
      // 
      // c1Command22
      // 
      this.c1Command22.Name = "c1Command22";
      this.c1Command22.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command22_Click);
      // 
      // c1CommandLink32
      // 
      this.c1CommandLink32.Command = this.c1Command23;
      // 
      // c1Command23
      // 
      this.c1Command23.Name = "c1Command23";
      this.c1Command23.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command23_Click);
      // 
      // c1CommandLink33
      // 
      this.c1CommandLink33.Command = this.c1Command24;
      // 
      // c1Command24
      // 
      this.c1Command24.Name = "c1Command24";
      this.c1Command24.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command24_Click);
      // 
      // c1CommandLink34
      // 
      this.c1CommandLink34.Command = this.c1Command25;
      // 
      // c1Command25
      // 
      this.c1Command25.ImageIndex = 8;
      this.c1Command25.Name = "c1Command25";
      this.c1Command25.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command25_Click);
      // 
      // c1CommandLink35
      // 
      this.c1CommandLink35.Command = this.c1Command26;
      // 
      // c1Command26
      // 
      this.c1Command26.ImageIndex = 16;
      this.c1Command26.Name = "c1Command26";
      this.c1Command26.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command26_Click);
      // 
      // c1CommandLink59
      // 
      this.c1CommandLink59.Command = this.c1Command52;
      // 
      // c1Command52
      // 
      this.c1Command52.Name = "c1Command52";
      this.c1Command52.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command52_Click);
      // 
      // c1CommandLink37
      // 
      this.c1CommandLink37.Command = this.c1CommandMenu8;
      this.c1CommandLink37.Delimiter = true;
      this.c1CommandMenu8.CommandLinks.Add(this.c1CommandLink38);
      this.c1CommandMenu8.CommandLinks.Add(this.c1CommandLink39);
      this.c1CommandMenu8.CommandLinks.Add(this.c1CommandLink90);
      this.c1CommandMenu8.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
      this.c1CommandMenu8.HideNonRecentLinks = false;
      this.c1CommandMenu8.Name = "c1CommandMenu8";
      // 
      // c1CommandLink38
      // 
      this.c1CommandLink38.Command = this.c1Command28;
      // 
      // c1Command28
      // 
      this.c1Command28.ImageIndex = 6;
      this.c1Command28.Name = "c1Command28";
      this.c1Command28.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command28_Click);
      // 
      // c1CommandLink39
      // 
      this.c1CommandLink39.Command = this.c1Command29;
      // 
      // c1Command29
      // 
      this.c1Command29.ImageIndex = 7;
      this.c1Command29.Name = "c1Command29";
      this.c1Command29.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command29_Click);
      // 
      // c1CommandLink90
      // 
      this.c1CommandLink90.Command = this.c1Command64;
      this.c1CommandLink90.Delimiter = true;
      // 
      // c1CommandLink40
      // 
      this.c1CommandLink40.Command = this.c1Command30;
      // 
      // c1Command30
      // 
      this.c1Command30.ImageIndex = 9;
      this.c1Command30.Name = "c1Command30";
      this.c1Command30.Shortcut = System.Windows.Forms.Shortcut.CtrlL;
      this.c1Command30.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command30_Click);
      // 
      // c1CommandLink41
      // 
      this.c1CommandLink41.Command = this.c1Command31;
      // 
      // c1Command31
      // 
      this.c1Command31.ImageIndex = 10;
      this.c1Command31.Name = "c1Command31";
      this.c1Command31.Shortcut = System.Windows.Forms.Shortcut.CtrlU;
      this.c1Command31.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command31_Click);
      // 
      // c1CommandLink21
      // 
      this.c1CommandLink21.Command = this.c1CommandMenu13;
      this.c1CommandLink21.Delimiter = true;
      this.c1CommandMenu13.CommandLinks.Add(this.c1CommandLink43);
      this.c1CommandMenu13.CommandLinks.Add(this.c1CommandLink24);
      this.c1CommandMenu13.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
      this.c1CommandMenu13.HideNonRecentLinks = false;
      this.c1CommandMenu13.Name = "c1CommandMenu13";
      this.c1CommandMenu13.Popup += new System.EventHandler(this.c1CommandMenu13_Popup);
      // 
      // c1CommandLink43
      // 
      this.c1CommandLink43.Command = this.c1Command33;
      // 
      // c1Command33
      // 
      this.c1Command33.Name = "c1Command33";
      this.c1Command33.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command33_Click);
      // 
      // c1CommandLink24
      // 
      this.c1CommandLink24.Command = this.c1Command72;
      // 
      // c1Command72
      // 
      this.c1Command72.Name = "c1Command72";
      this.c1Command72.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command72_Click);
      // 
      // c1CommandLinkMenuUnit
      // 
      this.c1CommandLinkMenuUnit.Command = this.c1CommandUnit;
      this.c1CommandLinkMenuUnit.Delimiter = true;
      this.c1CommandUnit.ImageIndex = 18;
      this.c1CommandUnit.Name = "c1CommandUnit";
      this.c1CommandUnit.Click += new C1.Win.C1Command.ClickEventHandler(this.ChangeUnit_Click);
      // 
      // c1CommandLink45
      // 
      this.c1CommandLink45.Command = this.c1Command36;
      this.c1Command36.ImageIndex = 5;
      this.c1Command36.Name = "c1Command36";
      this.c1Command36.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command36_Click);
      // 
      // c1CommandMenu3
      // 
      this.c1CommandMenu3.CommandLinks.Add(this.c1CommandLink6);
      this.c1CommandMenu3.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
      this.c1CommandMenu3.HideNonRecentLinks = false;
      this.c1CommandMenu3.Name = "c1CommandMenu3";
      // 
      // c1CommandLink6
      // 
      this.c1CommandLink6.Command = this.c1Command59;
      // 
      // c1Command59
      // 
      this.c1Command59.ImageIndex = 1;
      this.c1Command59.Name = "c1Command59";
      this.c1Command59.Shortcut = System.Windows.Forms.Shortcut.F1;
      this.c1Command59.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command59_Click);
      // 
      // c1CommandMenu10
      // 
      this.c1CommandMenu10.CommandLinks.Add(this.c1CommandLink73);
      this.c1CommandMenu10.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
      this.c1CommandMenu10.HideNonRecentLinks = false;
      this.c1CommandMenu10.Name = "c1CommandMenu10";
      // 
      // c1CommandLink73
      // 
      this.c1CommandLink73.Command = this.c1Command60;
      // 
      // c1Command60
      // 
      this.c1Command60.ImageIndex = 12;
      this.c1Command60.Name = "c1Command60";
      this.c1Command60.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
      this.c1Command60.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command60_Click);
      // 
      // c1CommandMenu11
      // 
      this.c1CommandMenu11.CommandLinks.Add(this.c1CommandLink71);
      this.c1CommandMenu11.CommandLinks.Add(this.c1CommandLink87);
      this.c1CommandMenu11.CommandLinks.Add(this.c1CommandLink89);
      this.c1CommandMenu11.CommandLinks.Add(this.c1CommandLink75);
      this.c1CommandMenu11.CommandLinks.Add(this.c1CommandLink88);
      this.c1CommandMenu11.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
      this.c1CommandMenu11.HideNonRecentLinks = false;
      this.c1CommandMenu11.Name = "c1CommandMenu11";
      this.c1CommandMenu11.Popup += new System.EventHandler(this.c1CommandMenu11_Popup);
      // 
      // c1CommandLink71
      // 
      this.c1CommandLink71.Command = this.c1Command68;
      // 
      // c1Command68
      // 
      this.c1Command68.ImageIndex = 13;
      this.c1Command68.Name = "c1Command68";
      this.c1Command68.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command68_Click);
      // 
      // c1CommandLink87
      // 
      this.c1CommandLink87.Command = this.c1Command69;
      // 
      // c1Command69
      // 
      this.c1Command69.ImageIndex = 14;
      this.c1Command69.Name = "c1Command69";
      this.c1Command69.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command69_Click);
      // 
      // c1CommandLink89
      // 
      this.c1CommandLink89.Command = this.c1Command70;
      // 
      // c1Command70
      // 
      this.c1Command70.ImageIndex = 15;
      this.c1Command70.Name = "c1Command70";
      this.c1Command70.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command70_Click);
      // 
      // c1CommandLink75
      // 
      this.c1CommandLink75.Command = this.c1CommandMenu12;
      this.c1CommandLink75.Delimiter = true;
      this.c1CommandMenu12.CommandLinks.Add(this.c1CommandLink84);
      this.c1CommandMenu12.CommandLinks.Add(this.c1CommandLink85);
      this.c1CommandMenu12.CommandLinks.Add(this.c1CommandLink86);
      this.c1CommandMenu12.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
      this.c1CommandMenu12.HideNonRecentLinks = false;
      this.c1CommandMenu12.Name = "c1CommandMenu12";
      this.c1CommandMenu12.Popup += new System.EventHandler(this.c1CommandMenu12_Popup);
      // 
      // c1CommandLink84
      // 
      this.c1CommandLink84.Command = this.c1Command61;
      // 
      // c1Command61
      // 
      this.c1Command61.Name = "c1Command61";
      this.c1Command61.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command61_Click);
      // 
      // c1CommandLink85
      // 
      this.c1CommandLink85.Command = this.c1Command62;
      // 
      // c1Command62
      // 
      this.c1Command62.Name = "c1Command62";
      this.c1Command62.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command62_Click);
      // 
      // c1CommandLink86
      // 
      this.c1CommandLink86.Command = this.c1Command63;
      // 
      // c1Command63
      // 
      this.c1Command63.Name = "c1Command63";
      this.c1Command63.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command63_Click);
      // 
      // c1CommandLink88
      // 
      this.c1CommandLink88.Command = this.c1Command65;
      // 
      // c1Command65
      // 
      this.c1Command65.Name = "c1Command65";
      this.c1Command65.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command65_Click);
      // 
      // c1Command66
      // 
      this.c1Command66.Name = "c1Command66";
      this.c1Command66.Text = "New Command";
      // 
      // c1Command67
      // 
      this.c1Command67.Name = "c1Command67";
      this.c1Command67.Text = "New Command";
      // 
      // c1ContextMenuTable
      // 
      this.c1ContextMenuTable.CommandLinks.Add(this.c1CommandLink36);
      this.c1ContextMenuTable.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
      this.c1ContextMenuTable.Name = "c1ContextMenuTable";
      // 
      // c1CommandLink36
      // 
      this.c1CommandLink36.Command = this.c1Command60;
      // 
      // c1Command74
      // 
      this.c1Command74.Name = "c1Command74";
      this.c1Command74.Text = "Show Tab1";
      // 
      // c1Command75
      // 
      this.c1Command75.Name = "c1Command75";
      this.c1Command75.Text = "Show Tab2";
      // 
      // imageList1
      // 
      this.imageList1.ImageSize = new System.Drawing.Size(24, 24);
      this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources2.GetObject("imageList1.ImageStream")));
      this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
      // 
      // c1DockingTab1
      // 
      this.c1DockingTab1.Animate = false;
      this.c1DockingTab1.BackColor = System.Drawing.SystemColors.Control;
      this.c1CommandHolderGraph.SetC1ContextMenu(this.c1DockingTab1, this.c1ContextMenuTable);
      this.c1DockingTab1.Controls.Add(this.c1DockingTabPage1);
      this.c1DockingTab1.Controls.Add(this.c1DockingTabPage2);
      this.c1DockingTab1.HotTrack = true;
      this.c1DockingTab1.Location = new System.Drawing.Point(0, 0);
      this.c1DockingTab1.Name = "c1DockingTab1";
      this.c1DockingTab1.SelectedIndex = 0;
      this.c1DockingTab1.Size = new System.Drawing.Size(728, 131);
      this.c1DockingTab1.TabIndex = 6;
      this.c1DockingTab1.TabLook = C1.Win.C1Command.ButtonLookFlags.Text;
      this.c1DockingTab1.TabStyle = C1.Win.C1Command.TabStyleEnum.Rounded;
      this.c1DockingTab1.Click += new System.EventHandler(this.c1DockingTab1_Click);
      // 
      // c1DockingTabPage1
      // 
      this.c1CommandHolderGraph.SetC1ContextMenu(this.c1DockingTabPage1, this.c1ContextMenuTable);
      this.c1DockingTabPage1.Controls.Add(this.fgStats);
      this.helpProvider.SetHelpKeyword(this.c1DockingTabPage1, "statisticstable.htm");
      this.helpProvider.SetHelpNavigator(this.c1DockingTabPage1, System.Windows.Forms.HelpNavigator.Topic);
      this.c1DockingTabPage1.ImageIndex = -1;
      this.c1DockingTabPage1.Location = new System.Drawing.Point(1, 27);
      this.c1DockingTabPage1.Name = "c1DockingTabPage1";
      this.helpProvider.SetShowHelp(this.c1DockingTabPage1, true);
      this.c1DockingTabPage1.Size = new System.Drawing.Size(726, 103);
      this.c1DockingTabPage1.TabIndex = 0;
      this.c1DockingTabPage1.Text = "P1";
      // 
      // fgStats
      // 
      this.fgStats.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
      this.fgStats.AllowEditing = false;
      this.fgStats.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Free;
      this.fgStats.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
      this.fgStats.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
      this.fgStats.AutoResize = false;
      this.fgStats.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Light3D;
      this.fgStats.ColumnInfo = "7,0,0,0,0,85,Columns:";
      this.fgStats.Dock = System.Windows.Forms.DockStyle.Fill;
      this.fgStats.ExtendLastCol = true;
      this.fgStats.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
      this.fgStats.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
      this.fgStats.Location = new System.Drawing.Point(0, 0);
      this.fgStats.Name = "fgStats";
      this.fgStats.Rows.Count = 0;
      this.fgStats.Rows.Fixed = 0;
      this.fgStats.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
      this.fgStats.ShowSort = false;
      this.fgStats.Size = new System.Drawing.Size(726, 103);
      this.fgStats.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(@"Normal{Border:None,1,Black,Both;}	Fixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;}	Highlight{BackColor:Highlight;ForeColor:HighlightText;}	Search{BackColor:Highlight;ForeColor:HighlightText;}	Frozen{BackColor:Beige;}	EmptyArea{BackColor:AppWorkspace;Border:Flat,1,ControlDarkDark,Both;}	GrandTotal{BackColor:Black;ForeColor:White;}	Subtotal0{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal1{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal2{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal3{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal4{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal5{BackColor:ControlDarkDark;ForeColor:White;}	");
      this.fgStats.TabIndex = 0;
      this.fgStats.Tree.Column = 0;
      this.fgStats.Tree.Indent = 10;
      this.fgStats.Tree.Style = ((C1.Win.C1FlexGrid.TreeStyleFlags)((C1.Win.C1FlexGrid.TreeStyleFlags.Simple | C1.Win.C1FlexGrid.TreeStyleFlags.Leaf)));
      this.fgStats.Click += new System.EventHandler(this.fgStats_Click);
      this.fgStats.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fgStats_MouseDown);
      this.fgStats.AfterCollapse += new C1.Win.C1FlexGrid.RowColEventHandler(this.fgStats_AfterCollapse);
      // 
      // c1DockingTabPage2
      // 
      this.c1CommandHolderGraph.SetC1ContextMenu(this.c1DockingTabPage2, this.c1ContextMenuTable);
      this.c1DockingTabPage2.Controls.Add(this.fgData);
      this.c1DockingTabPage2.Controls.Add(this.vScrollBarDT);
      this.helpProvider.SetHelpKeyword(this.c1DockingTabPage2, "datatable.htm");
      this.helpProvider.SetHelpNavigator(this.c1DockingTabPage2, System.Windows.Forms.HelpNavigator.Topic);
      this.c1DockingTabPage2.ImageIndex = -1;
      this.c1DockingTabPage2.Location = new System.Drawing.Point(1, 27);
      this.c1DockingTabPage2.Name = "c1DockingTabPage2";
      this.helpProvider.SetShowHelp(this.c1DockingTabPage2, true);
      this.c1DockingTabPage2.Size = new System.Drawing.Size(726, 103);
      this.c1DockingTabPage2.TabIndex = 1;
      this.c1DockingTabPage2.Text = "P2";
      this.c1DockingTabPage2.Visible = false;
      this.c1DockingTabPage2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.c1DockingTabPage2_KeyDown);
      // 
      // fgData
      // 
      this.fgData.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
      this.fgData.AllowEditing = false;
      this.fgData.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
      this.fgData.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
      this.fgData.AutoResize = false;
      this.fgData.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Light3D;
      this.fgData.CausesValidation = false;
      this.fgData.ColumnInfo = "5,0,0,0,0,85,Columns:0{TextAlignFixed:CenterCenter;}\t1{TextAlignFixed:CenterCe" +
          "nter;}\t2{TextAlignFixed:CenterCenter;}\t3{TextAlignFixed:CenterCenter;}\t4{TextAl" +
          "ignFixed:CenterCenter;}\t";
      this.fgData.Dock = System.Windows.Forms.DockStyle.Fill;
      this.fgData.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
      this.fgData.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
      this.fgData.Location = new System.Drawing.Point(0, 0);
      this.fgData.Name = "fgData";
      this.fgData.ScrollBars = System.Windows.Forms.ScrollBars.None;
      this.fgData.ScrollTrack = false;
      this.fgData.ShowSort = false;
      this.fgData.Size = new System.Drawing.Size(710, 103);
      this.fgData.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(@"Normal{Border:Raised,1,Black,Both;}	Fixed{Font:Microsoft Sans Serif, 8.25pt, style=Bold;BackColor:Control;ForeColor:ControlText;TextAlign:CenterCenter;Trimming:EllipsisCharacter;Border:Flat,1,ControlDark,Both;}	Highlight{BackColor:Highlight;ForeColor:HighlightText;}	Search{BackColor:Highlight;ForeColor:HighlightText;}	Frozen{BackColor:White;}	EmptyArea{BackColor:AppWorkspace;Border:Flat,1,ControlDarkDark,Both;}	GrandTotal{BackColor:Black;ForeColor:White;}	Subtotal0{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal1{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal2{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal3{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal4{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal5{BackColor:ControlDarkDark;ForeColor:White;}	");
      this.fgData.TabIndex = 8;
      this.fgData.TabStop = false;
      this.fgData.Click += new System.EventHandler(this.fgData_Click);
      this.fgData.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fgData_MouseDown);
      this.fgData.Enter += new System.EventHandler(this.TabularArea_Enter);
      this.fgData.KeyDown += new System.Windows.Forms.KeyEventHandler(this.fgData_KeyDown);
      // 
      // vScrollBarDT
      // 
      this.vScrollBarDT.Dock = System.Windows.Forms.DockStyle.Right;
      this.vScrollBarDT.Location = new System.Drawing.Point(710, 0);
      this.vScrollBarDT.Minimum = 1;
      this.vScrollBarDT.Name = "vScrollBarDT";
      this.vScrollBarDT.Size = new System.Drawing.Size(16, 103);
      this.vScrollBarDT.TabIndex = 1;
      this.vScrollBarDT.Value = 1;
      this.vScrollBarDT.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBarDT_Scroll);
      // 
      // c1ToolBar1
      // 
      this.c1ToolBar1.ButtonLookHorz = C1.Win.C1Command.ButtonLookFlags.TextAndImage;
      this.c1ToolBar1.ButtonLookVert = C1.Win.C1Command.ButtonLookFlags.TextAndImage;
      this.c1ToolBar1.CommandHolder = this.c1CommandHolderGraph;
      this.c1ToolBar1.CommandLinks.Add(this.c1CommandLink65);
      this.c1ToolBar1.CommandLinks.Add(this.c1CommandLink66);
      this.c1ToolBar1.CommandLinks.Add(this.c1CommandLink42);
      this.c1ToolBar1.Cursor = System.Windows.Forms.Cursors.Arrow;
      this.helpProvider.SetHelpKeyword(this.c1ToolBar1, "/grapharea.htm");
      this.helpProvider.SetHelpNavigator(this.c1ToolBar1, System.Windows.Forms.HelpNavigator.Topic);
      this.c1ToolBar1.Location = new System.Drawing.Point(0, 0);
      this.c1ToolBar1.Name = "c1ToolBar1";
      this.helpProvider.SetShowHelp(this.c1ToolBar1, true);
      this.c1ToolBar1.Size = new System.Drawing.Size(98, 24);
      this.c1ToolBar1.SizeChanged += new System.EventHandler(this.Update_Toolbars);
      // 
      // c1CommandLink65
      // 
      this.c1CommandLink65.Command = this.c1Command53;
      // 
      // c1CommandLink66
      // 
      this.c1CommandLink66.Command = this.c1Command56;
      // 
      // c1CommandLink42
      // 
      this.c1CommandLink42.Command = this.c1Command60;
      this.c1CommandLink42.Delimiter = true;
      // 
      // c1CommandLink67
      // 
      this.c1CommandLink67.Command = this.c1Command1;
      // 
      // c1CommandLink68
      // 
      this.c1CommandLink68.Command = this.c1Command2;
      // 
      // c1MainMenu1
      // 
      this.c1MainMenu1.CanMerge = false;
      this.c1MainMenu1.CommandHolder = this.c1CommandHolderGraph;
      this.c1MainMenu1.CommandLinks.Add(this.c1CommandLink1);
      this.c1MainMenu1.CommandLinks.Add(this.c1CommandLink72);
      this.c1MainMenu1.CommandLinks.Add(this.c1CommandLink74);
      this.c1MainMenu1.CommandLinks.Add(this.c1CommandLink3);
      this.c1MainMenu1.CommandLinks.Add(this.c1CommandLink5);
      this.c1MainMenu1.Dock = System.Windows.Forms.DockStyle.Top;
      this.c1MainMenu1.Location = new System.Drawing.Point(0, 0);
      this.c1MainMenu1.Name = "c1MainMenu1";
      this.c1MainMenu1.Size = new System.Drawing.Size(792, 19);
      this.c1MainMenu1.Text = "c1MainMenu1";
      // 
      // c1CommandLink1
      // 
      this.c1CommandLink1.Command = this.c1CommandMenu1;
      // 
      // c1CommandLink72
      // 
      this.c1CommandLink72.Command = this.c1CommandMenu10;
      // 
      // c1CommandLink74
      // 
      this.c1CommandLink74.Command = this.c1CommandMenu11;
      // 
      // c1CommandLink3
      // 
      this.c1CommandLink3.Command = this.c1CommandMenu2;
      // 
      // c1CommandLink5
      // 
      this.c1CommandLink5.Command = this.c1CommandMenu3;
      // 
      // c1CommandDock1
      // 
      this.c1CommandDock1.AutoDockBottom = false;
      this.c1CommandDock1.AutoDockLeft = false;
      this.c1CommandDock1.AutoDockRight = false;
      this.c1CommandDock1.AutoDockTop = false;
      this.c1CommandDock1.Controls.Add(this.c1ToolBar1);
      this.c1CommandDock1.Controls.Add(this.c1ToolBar2);
      this.c1CommandDock1.Controls.Add(this.c1ToolBar3);
      this.c1CommandDock1.Id = 1;
      this.c1CommandDock1.Location = new System.Drawing.Point(0, 19);
      this.c1CommandDock1.Name = "c1CommandDock1";
      this.c1CommandDock1.Size = new System.Drawing.Size(792, 24);
      this.c1CommandDock1.Tag = "";
      // 
      // c1ToolBar2
      // 
      this.c1ToolBar2.ButtonLookHorz = C1.Win.C1Command.ButtonLookFlags.TextAndImage;
      this.c1ToolBar2.ButtonLookVert = C1.Win.C1Command.ButtonLookFlags.TextAndImage;
      this.c1ToolBar2.CommandHolder = this.c1CommandHolderGraph;
      this.c1ToolBar2.CommandLinks.Add(this.c1CommandLink67);
      this.c1ToolBar2.CommandLinks.Add(this.c1CommandLink68);
      this.c1ToolBar2.CommandLinks.Add(this.c1CommandLink80);
      this.c1ToolBar2.CommandLinks.Add(this.c1CommandLink70);
      this.c1ToolBar2.CommandLinks.Add(this.c1CommandLinkUnit);
      this.c1ToolBar2.CommandLinks.Add(this.c1CommandLink29);
      this.c1ToolBar2.Cursor = System.Windows.Forms.Cursors.Arrow;
      this.helpProvider.SetHelpKeyword(this.c1ToolBar2, "/grapharea.htm");
      this.helpProvider.SetHelpNavigator(this.c1ToolBar2, System.Windows.Forms.HelpNavigator.Topic);
      this.c1ToolBar2.Location = new System.Drawing.Point(98, 0);
      this.c1ToolBar2.Name = "c1ToolBar2";
      this.helpProvider.SetShowHelp(this.c1ToolBar2, true);
      this.c1ToolBar2.Size = new System.Drawing.Size(192, 24);
      this.c1ToolBar2.SizeChanged += new System.EventHandler(this.Update_Toolbars);
      // 
      // c1CommandLink80
      // 
      this.c1CommandLink80.Command = this.c1Command25;
      this.c1CommandLink80.Delimiter = true;
      // 
      // c1CommandLink70
      // 
      this.c1CommandLink70.Command = this.c1Command26;
      // 
      // c1CommandLinkUnit
      // 
      this.c1CommandLinkUnit.Command = this.c1CommandUnit;
      this.c1CommandLinkUnit.Delimiter = true;
      // 
      // c1CommandLink29
      // 
      this.c1CommandLink29.Command = this.c1Command36;
      // 
      // c1ToolBar3
      // 
      this.c1ToolBar3.ButtonLookHorz = C1.Win.C1Command.ButtonLookFlags.TextAndImage;
      this.c1ToolBar3.ButtonLookVert = C1.Win.C1Command.ButtonLookFlags.TextAndImage;
      this.c1ToolBar3.CommandHolder = this.c1CommandHolderGraph;
      this.c1ToolBar3.CommandLinks.Add(this.c1CommandLink69);
      this.c1ToolBar3.CommandLinks.Add(this.c1CommandLink81);
      this.c1ToolBar3.CommandLinks.Add(this.c1CommandLink82);
      this.c1ToolBar3.CommandLinks.Add(this.c1CommandLink83);
      this.c1ToolBar3.Cursor = System.Windows.Forms.Cursors.Arrow;
      this.helpProvider.SetHelpKeyword(this.c1ToolBar3, "/grapharea.htm");
      this.helpProvider.SetHelpNavigator(this.c1ToolBar3, System.Windows.Forms.HelpNavigator.Topic);
      this.c1ToolBar3.Location = new System.Drawing.Point(402, 0);
      this.c1ToolBar3.Name = "c1ToolBar3";
      this.helpProvider.SetShowHelp(this.c1ToolBar3, true);
      this.c1ToolBar3.Size = new System.Drawing.Size(128, 24);
      this.c1ToolBar3.SizeChanged += new System.EventHandler(this.Update_Toolbars);
      // 
      // c1CommandLink69
      // 
      this.c1CommandLink69.Command = this.c1Command28;
      // 
      // c1CommandLink81
      // 
      this.c1CommandLink81.Command = this.c1Command29;
      // 
      // c1CommandLink82
      // 
      this.c1CommandLink82.Command = this.c1Command30;
      this.c1CommandLink82.Delimiter = true;
      // 
      // c1CommandLink83
      // 
      this.c1CommandLink83.Command = this.c1Command31;
      // 
      // statusBar
      // 
      this.statusBar.Location = new System.Drawing.Point(0, 557);
      this.statusBar.Name = "statusBar";
      this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.StatusBarPanel1});
      this.statusBar.ShowPanels = true;
      this.statusBar.Size = new System.Drawing.Size(792, 16);
      this.statusBar.TabIndex = 15;
      this.statusBar.TextChanged += new System.EventHandler(this.statusBar_TextChanged);
      // 
      // StatusBarPanel1
      // 
      this.StatusBarPanel1.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
      this.StatusBarPanel1.Width = 776;
      // 
      // pageSetupDialog1
      // 
      this.pageSetupDialog1.Document = this.printDocument1;
      // 
      // printDocument1
      // 
      this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
      // 
      // printDialog1
      // 
      this.printDialog1.Document = this.printDocument1;
      // 
      // helpProvider
      // 
      this.helpProvider.HelpNamespace = "";
      // 
      // pnlMain
      // 
      this.pnlMain.Controls.Add(this.label3);
      this.pnlMain.Controls.Add(this.peGraph);
      this.pnlMain.Controls.Add(this.c1CommandDock2);
      this.pnlMain.Controls.Add(this.c1CommandDock4);
      this.pnlMain.Controls.Add(this.c1CommandDock3);
      this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnlMain.Location = new System.Drawing.Point(0, 43);
      this.pnlMain.Name = "pnlMain";
      this.pnlMain.Size = new System.Drawing.Size(792, 514);
      this.pnlMain.TabIndex = 20;
      this.pnlMain.Resize += new System.EventHandler(this.pnlMain_Resize);
      // 
      // c1CommandDock2
      // 
      this.c1CommandDock2.AllowFloat = false;
      this.c1CommandDock2.AutoDockBottom = false;
      this.c1CommandDock2.AutoDockLeft = false;
      this.c1CommandDock2.AutoDockRight = false;
      this.c1CommandDock2.AutoDockTop = false;
      this.c1CommandDock2.Controls.Add(this.c1DockingTab1);
      this.c1CommandDock2.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.c1CommandDock2.Id = 2;
      this.c1CommandDock2.Location = new System.Drawing.Point(32, 383);
      this.c1CommandDock2.Name = "c1CommandDock2";
      this.c1CommandDock2.Size = new System.Drawing.Size(728, 131);
      // 
      // c1CommandDock4
      // 
      this.c1CommandDock4.AllowFloat = false;
      this.c1CommandDock4.AutoDockBottom = false;
      this.c1CommandDock4.AutoDockLeft = false;
      this.c1CommandDock4.AutoDockRight = false;
      this.c1CommandDock4.AutoDockTop = false;
      this.c1CommandDock4.Dock = System.Windows.Forms.DockStyle.Right;
      this.c1CommandDock4.Id = 4;
      this.c1CommandDock4.Location = new System.Drawing.Point(760, 0);
      this.c1CommandDock4.Name = "c1CommandDock4";
      this.c1CommandDock4.Size = new System.Drawing.Size(32, 514);
      // 
      // c1CommandDock3
      // 
      this.c1CommandDock3.AllowFloat = false;
      this.c1CommandDock3.AutoDockBottom = false;
      this.c1CommandDock3.AutoDockLeft = false;
      this.c1CommandDock3.AutoDockRight = false;
      this.c1CommandDock3.AutoDockTop = false;
      this.c1CommandDock3.Dock = System.Windows.Forms.DockStyle.Left;
      this.c1CommandDock3.Id = 3;
      this.c1CommandDock3.Location = new System.Drawing.Point(0, 0);
      this.c1CommandDock3.Name = "c1CommandDock3";
      this.c1CommandDock3.Size = new System.Drawing.Size(32, 514);
      // 
      // GraphForm
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(792, 573);
      this.Controls.Add(this.pnlMain);
      this.Controls.Add(this.c1CommandDock1);
      this.Controls.Add(this.c1MainMenu1);
      this.Controls.Add(this.statusBar);
      this.helpProvider.SetHelpKeyword(this, "introdutiontographing.htm");
      this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
      this.Icon = ((System.Drawing.Icon)(resources2.GetObject("$this.Icon")));
      this.MinimumSize = new System.Drawing.Size(320, 240);
      this.Name = "GraphForm";
      this.helpProvider.SetShowHelp(this, true);
      this.Tag = "";
      this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
      this.Closing += new System.ComponentModel.CancelEventHandler(this.GraphForm_Closing);
      this.Load += new System.EventHandler(this.GraphForm_Load);
      ((System.ComponentModel.ISupportInitialize)(this.c1CommandHolderGraph)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).EndInit();
      this.c1DockingTab1.ResumeLayout(false);
      this.c1DockingTabPage1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.fgStats)).EndInit();
      this.c1DockingTabPage2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.fgData)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.c1CommandDock1)).EndInit();
      this.c1CommandDock1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.StatusBarPanel1)).EndInit();
      this.pnlMain.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.c1CommandDock2)).EndInit();
      this.c1CommandDock2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.c1CommandDock4)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.c1CommandDock3)).EndInit();
      this.ResumeLayout(false);

    }

  }
}
