/*
 * Fills a read-only comparison dialog from one FinalEquationElementPair. The import pane always
 * shows NewEquation, while the existing pane shows ExistEquation only when IsDuplicate is true and
 * is otherwise collapsed away. Both code panes share a single VB parser for highlighting, and the
 * channel rows depend on LoggerResolution and ChannelExist. Three float ratios hold the pane
 * proportions as shared state: the constructor seeds them from the designed layout, splitter drags
 * overwrite them, and form resizes apply them. Load reapplies the ratios and then swaps the
 * designer texts for localized resource strings.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using QWhale.Editor;
using QWhale.Syntax;
using QWhale.Syntax.Parsers;

namespace ACR.PRIVONO.EquationUtility
{
	/// <summary>
	/// Shows an imported equation beside the existing equation with the same identity. The panes
	/// keep their width and height proportions when the form is resized.
	/// </summary>
	public class frmDupEquation : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panelTop;
		private System.Windows.Forms.Splitter splitterTop;
		private System.Windows.Forms.Panel panelBottom;
		private System.Windows.Forms.Panel panelTopLeft;
		private System.Windows.Forms.Splitter splitterTopLeft;
		private System.Windows.Forms.Panel panelTopRight;
		private System.Windows.Forms.Panel panelTopLeftTop;
		private System.Windows.Forms.Splitter splitterTopLeftTop;
		private QWhale.Editor.SyntaxEdit syntaxEditorImport;
		private System.Windows.Forms.Label labelEquImport;
		private System.Windows.Forms.Panel panelTopRightTop;
		private System.Windows.Forms.Splitter splitterTopRightTop;
		private QWhale.Editor.SyntaxEdit syntaxEditorExist;
		private System.Windows.Forms.Panel panelBottomLeft;
		private System.Windows.Forms.Splitter splitterBottomLeft;
		private System.Windows.Forms.Panel panelBottomLeftTop;
		private System.Windows.Forms.Label labelEquExist;
		private System.Windows.Forms.Splitter splitterBottomLeftTop;
		private System.Windows.Forms.Panel panelBottomRightTop;
		private System.Windows.Forms.Splitter splitterBottomRightTop;
		private System.Windows.Forms.Label labelUnit;
		private System.Windows.Forms.Label labelEquNumber;
		private System.Windows.Forms.Label labelCh;
		private System.Windows.Forms.Label labelExistEquNumber;
		private System.Windows.Forms.Label labelExistChannel;
		private System.Windows.Forms.Label labelExistUnit;
		private System.Windows.Forms.Panel panelBottomRightBottom;
		private System.Windows.Forms.TextBox textBoxEquImport;
		private System.Windows.Forms.TextBox textBoxChannelImport;
		private System.Windows.Forms.TextBox textBoxUnitImport;
		private System.Windows.Forms.TextBox textBoxEquExist;
		private System.Windows.Forms.TextBox textBoxChannelExist;
		private System.Windows.Forms.TextBox textBoxUnitExist;
		/// <summary>
		/// Registered with the parser as the object named Logger; nothing else in the form uses it.
		/// </summary>
		private CLogger m_Logger = new CLogger();
		/// <summary>
		/// m_ratio1 and m_ratio2 are the left pane's share of the top and bottom rows, and
		/// m_ratiohorizon is the top row's share of the form Height. Each is written by the
		/// constructor and by its own splitter handler, and is read only by frmDupEquation_Resize.
		/// </summary>
		private float m_ratio2;
		private float m_ratio1;
		private float m_ratiohorizon;

		private System.ComponentModel.IContainer components;
		private QWhale.Editor.TextSource textSource1;
		private QWhale.Editor.TextSource textSource2;
		/// <summary>
		/// Supplies every value the form displays; the form only reads it and never changes it.
		/// </summary>
		private FinalEquationElementPair m_EquPair;
		private VbMethodParser Parser = new VbMethodParser();
		public frmDupEquation(FinalEquationElementPair equpair)
		{
			m_EquPair = equpair;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The ratios are taken from the designed sizes, before the form scales itself to its
			// font, so the Resize that the scaling raises keeps the proportions. For example,
			// 448/624 gives 0.718, so an 800-pixel-wide form gets a 574-pixel left pane.
			m_ratio1 = (float)this.panelTopLeft.Width/(float)this.panelTop.Width;
			m_ratio2 = (float)this.panelBottomLeft.Width/(float)this.panelBottom.Width;
			// This is measured against the form's full Height, which is the same value
			// frmDupEquation_Resize multiplies by.
			m_ratiohorizon = (float)this.panelTop.Height/(float)this.Height;
			// One parser serves both editors. The registered namespaces, type and object are there
			// for highlighting the equation source.
			Parser.RegisterNamespace("System");
			Parser.RegisterNamespace("System.Windows.Forms");
			Parser.RegisterNamespace("ACR.PRIVONO.EquationUtility");
			Parser.RegisterNamespace("Microsoft.VisualBasic");
            Parser.RegisterType("CDocument", typeof(CDocument),true);
			Parser.RegisterObject("Logger",m_Logger);
			this.textSource1.Readonly = true;
			this.textSource1.Lexer = Parser;
			syntaxEditorImport.Lexer = Parser;
			syntaxEditorImport.Source = this.textSource1;
			syntaxEditorImport.Gutter.Options |= GutterOptions.PaintLineNumbers;
			this.syntaxEditorExist.Gutter.Options |= GutterOptions.PaintLineNumbers;
			// The source starts on the third line of the editor, after two empty lines, and ends
			// with a line break; the painted line numbers count these padding lines too.
			this.textSource1.Text = "\r\n\r\n" + m_EquPair.NewEquation.EqnSource + "\r\n";
			// Shows the unit as its description followed by its number in brackets, so a
			// description Volt with number 5 reads Volt [5].
			this.textBoxUnitImport.Text =  string.Format("{0} [{1}]", m_EquPair.NewEquation.DefSubUnitDescription, m_EquPair.NewEquation.EqnUnitNumber);
			if (this.m_EquPair.IsDuplicate == true)
			{
				// The existing editor gets the same read-only, highlighted setup on its own text
				// source, so the two panes never share text.
				this.textSource2.Readonly = true;
				this.textSource2.Lexer = Parser;
				this.syntaxEditorExist.Lexer = Parser;
				this.syntaxEditorExist.Source = this.textSource2;
				this.textSource2.Text = "\r\n\r\n" + m_EquPair.ExistEquation.EqnSource + "\r\n";
				this.textBoxUnitExist.Text =  string.Format("{0} [{1}]", m_EquPair.ExistEquation.DefSubUnitDescription, m_EquPair.ExistEquation.EqnUnitNumber);
			}
			else
				this.syntaxEditorExist.Visible = false;
			this.textBoxEquImport.Text = m_EquPair.NewEquation.EqnNumber.ToString();
			// A LoggerResolution of 0 hides the channel rows for both the import and the existing
			// equation.
			if (m_EquPair.NewEquation.LoggerResolution != 0)
			{
				this.textBoxChannelImport.Text = m_EquPair.ChannelElement.Description;
			}
			else
			{
				this.textBoxChannelImport.Visible = false;
				this.labelCh.Visible = false;
				this.textBoxChannelExist.Visible = false;
				this.labelExistChannel.Visible = false;
			}
			this.textBoxEquExist.Text = m_EquPair.ExistEquation.EqnNumber.ToString();
			if (m_EquPair.ChannelExist == true)
			{
				// This copies the import channel text rather than reading the existing equation.
				// When LoggerResolution is 0, both channel rows were already hidden above, and
				// this branch leaves them hidden.
				this.textBoxChannelExist.Text = this.textBoxChannelImport.Text;
			}
			else
			{
				this.textBoxChannelExist.Visible = false;
				this.labelExistChannel.Visible = false;
			}

			if (this.m_EquPair.IsDuplicate == false)
			{
				this.labelEquExist.Visible = false;
				this.panelBottom.Visible = false;
				// With no duplicate, the split is pushed to the full form height and the bottom
				// pane is hidden, so the import pane fills the form.
				this.splitterTop.SplitPosition = this.Height;
				this.splitterTop.Visible = false;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// textSource1, textSource2 and both SyntaxEdit controls were created with this
			// container, so disposing it disposes them; the other controls are disposed with the
			// form's Controls in base.Dispose.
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmDupEquation));
			this.textSource1 = new QWhale.Editor.TextSource(this.components);
			this.textSource2 = new QWhale.Editor.TextSource(this.components);
			this.panelTop = new System.Windows.Forms.Panel();
			this.panelTopRight = new System.Windows.Forms.Panel();
			this.textBoxUnitImport = new System.Windows.Forms.TextBox();
			this.textBoxChannelImport = new System.Windows.Forms.TextBox();
			this.textBoxEquImport = new System.Windows.Forms.TextBox();
			this.labelCh = new System.Windows.Forms.Label();
			this.labelEquNumber = new System.Windows.Forms.Label();
			this.splitterTopRightTop = new System.Windows.Forms.Splitter();
			this.panelTopRightTop = new System.Windows.Forms.Panel();
			this.labelUnit = new System.Windows.Forms.Label();
			this.splitterTopLeft = new System.Windows.Forms.Splitter();
			this.panelTopLeft = new System.Windows.Forms.Panel();
			this.syntaxEditorImport = new QWhale.Editor.SyntaxEdit(this.components);
			this.splitterTopLeftTop = new System.Windows.Forms.Splitter();
			this.panelTopLeftTop = new System.Windows.Forms.Panel();
			this.labelEquImport = new System.Windows.Forms.Label();
			this.splitterTop = new System.Windows.Forms.Splitter();
			this.panelBottom = new System.Windows.Forms.Panel();
			this.panelBottomRightBottom = new System.Windows.Forms.Panel();
			this.textBoxUnitExist = new System.Windows.Forms.TextBox();
			this.textBoxChannelExist = new System.Windows.Forms.TextBox();
			this.textBoxEquExist = new System.Windows.Forms.TextBox();
			this.labelExistEquNumber = new System.Windows.Forms.Label();
			this.labelExistChannel = new System.Windows.Forms.Label();
			this.labelExistUnit = new System.Windows.Forms.Label();
			this.splitterBottomRightTop = new System.Windows.Forms.Splitter();
			this.panelBottomRightTop = new System.Windows.Forms.Panel();
			this.splitterBottomLeft = new System.Windows.Forms.Splitter();
			this.panelBottomLeft = new System.Windows.Forms.Panel();
			this.syntaxEditorExist = new QWhale.Editor.SyntaxEdit(this.components);
			this.splitterBottomLeftTop = new System.Windows.Forms.Splitter();
			this.panelBottomLeftTop = new System.Windows.Forms.Panel();
			this.labelEquExist = new System.Windows.Forms.Label();
			this.panelTop.SuspendLayout();
			this.panelTopRight.SuspendLayout();
			this.panelTopLeft.SuspendLayout();
			this.panelTopLeftTop.SuspendLayout();
			this.panelBottom.SuspendLayout();
			this.panelBottomRightBottom.SuspendLayout();
			this.panelBottomLeft.SuspendLayout();
			this.panelBottomLeftTop.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelTop
			// 
			this.panelTop.Controls.Add(this.panelTopRight);
			this.panelTop.Controls.Add(this.splitterTopLeft);
			this.panelTop.Controls.Add(this.panelTopLeft);
			this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTop.Location = new System.Drawing.Point(4, 4);
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new System.Drawing.Size(624, 220);
			this.panelTop.TabIndex = 0;
			this.panelTop.Resize += new System.EventHandler(this.panelTop_Resize);
			// 
			// panelTopRight
			// 
			this.panelTopRight.Controls.Add(this.textBoxUnitImport);
			this.panelTopRight.Controls.Add(this.textBoxChannelImport);
			this.panelTopRight.Controls.Add(this.textBoxEquImport);
			this.panelTopRight.Controls.Add(this.labelCh);
			this.panelTopRight.Controls.Add(this.labelEquNumber);
			this.panelTopRight.Controls.Add(this.splitterTopRightTop);
			this.panelTopRight.Controls.Add(this.panelTopRightTop);
			this.panelTopRight.Controls.Add(this.labelUnit);
			this.panelTopRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelTopRight.Location = new System.Drawing.Point(451, 0);
			this.panelTopRight.Name = "panelTopRight";
			this.panelTopRight.Size = new System.Drawing.Size(173, 220);
			this.panelTopRight.TabIndex = 2;
			this.panelTopRight.Resize += new System.EventHandler(this.panelTopRight_Resize);
			// 
			// textBoxUnitImport
			// 
			this.textBoxUnitImport.Location = new System.Drawing.Point(8, 120);
			this.textBoxUnitImport.Name = "textBoxUnitImport";
			this.textBoxUnitImport.ReadOnly = true;
			this.textBoxUnitImport.Size = new System.Drawing.Size(160, 20);
			this.textBoxUnitImport.TabIndex = 9;
			this.textBoxUnitImport.Text = "textBox1";
			// 
			// textBoxChannelImport
			// 
			this.textBoxChannelImport.Location = new System.Drawing.Point(8, 80);
			this.textBoxChannelImport.Name = "textBoxChannelImport";
			this.textBoxChannelImport.ReadOnly = true;
			this.textBoxChannelImport.Size = new System.Drawing.Size(160, 20);
			this.textBoxChannelImport.TabIndex = 8;
			this.textBoxChannelImport.Text = "textBox1";
			// 
			// textBoxEquImport
			// 
			this.textBoxEquImport.Location = new System.Drawing.Point(8, 40);
			this.textBoxEquImport.Name = "textBoxEquImport";
			this.textBoxEquImport.ReadOnly = true;
			this.textBoxEquImport.Size = new System.Drawing.Size(160, 20);
			this.textBoxEquImport.TabIndex = 7;
			this.textBoxEquImport.Text = "textBox1";
			// 
			// labelCh
			// 
			this.labelCh.AutoSize = true;
			this.labelCh.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelCh.Location = new System.Drawing.Point(8, 64);
			this.labelCh.Name = "labelCh";
			this.labelCh.Size = new System.Drawing.Size(50, 16);
			this.labelCh.TabIndex = 5;
			this.labelCh.Text = "Channel:";
			// 
			// labelEquNumber
			// 
			this.labelEquNumber.AutoSize = true;
			this.labelEquNumber.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelEquNumber.Location = new System.Drawing.Point(8, 24);
			this.labelEquNumber.Name = "labelEquNumber";
			this.labelEquNumber.Size = new System.Drawing.Size(95, 16);
			this.labelEquNumber.TabIndex = 3;
			this.labelEquNumber.Text = "Equation Number:";
			// 
			// splitterTopRightTop
			// 
			this.splitterTopRightTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitterTopRightTop.Enabled = false;
			this.splitterTopRightTop.Location = new System.Drawing.Point(0, 16);
			this.splitterTopRightTop.Name = "splitterTopRightTop";
			this.splitterTopRightTop.Size = new System.Drawing.Size(173, 3);
			this.splitterTopRightTop.TabIndex = 1;
			this.splitterTopRightTop.TabStop = false;
			// 
			// panelTopRightTop
			// 
			this.panelTopRightTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTopRightTop.Location = new System.Drawing.Point(0, 0);
			this.panelTopRightTop.Name = "panelTopRightTop";
			this.panelTopRightTop.Size = new System.Drawing.Size(173, 16);
			this.panelTopRightTop.TabIndex = 0;
			// 
			// labelUnit
			// 
			this.labelUnit.AutoSize = true;
			this.labelUnit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelUnit.Location = new System.Drawing.Point(8, 104);
			this.labelUnit.Name = "labelUnit";
			this.labelUnit.Size = new System.Drawing.Size(28, 16);
			this.labelUnit.TabIndex = 0;
			this.labelUnit.Text = "Unit:";
			// 
			// splitterTopLeft
			// 
			this.splitterTopLeft.Location = new System.Drawing.Point(448, 0);
			this.splitterTopLeft.Name = "splitterTopLeft";
			this.splitterTopLeft.Size = new System.Drawing.Size(3, 220);
			this.splitterTopLeft.TabIndex = 1;
			this.splitterTopLeft.TabStop = false;
			this.splitterTopLeft.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitterTopLeft_SplitterMoved);
			// 
			// panelTopLeft
			// 
			this.panelTopLeft.Controls.Add(this.syntaxEditorImport);
			this.panelTopLeft.Controls.Add(this.splitterTopLeftTop);
			this.panelTopLeft.Controls.Add(this.panelTopLeftTop);
			this.panelTopLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelTopLeft.Location = new System.Drawing.Point(0, 0);
			this.panelTopLeft.Name = "panelTopLeft";
			this.panelTopLeft.Size = new System.Drawing.Size(448, 220);
			this.panelTopLeft.TabIndex = 0;
			// 
			// syntaxEditorImport
			// 
			this.syntaxEditorImport.BackColor = System.Drawing.SystemColors.Window;
			this.syntaxEditorImport.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.syntaxEditorImport.Dock = System.Windows.Forms.DockStyle.Fill;
			this.syntaxEditorImport.Font = new System.Drawing.Font("Courier New", 10F);
			this.syntaxEditorImport.Location = new System.Drawing.Point(0, 19);
			this.syntaxEditorImport.Name = "syntaxEditorImport";
			this.syntaxEditorImport.Readonly = true;
			this.syntaxEditorImport.ReadonlyBackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.syntaxEditorImport.Size = new System.Drawing.Size(448, 201);
			this.syntaxEditorImport.TabIndex = 2;
			this.syntaxEditorImport.Text = "syntaxEdit1";
			// 
			// splitterTopLeftTop
			// 
			this.splitterTopLeftTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitterTopLeftTop.Enabled = false;
			this.splitterTopLeftTop.Location = new System.Drawing.Point(0, 16);
			this.splitterTopLeftTop.Name = "splitterTopLeftTop";
			this.splitterTopLeftTop.Size = new System.Drawing.Size(448, 3);
			this.splitterTopLeftTop.TabIndex = 1;
			this.splitterTopLeftTop.TabStop = false;
			// 
			// panelTopLeftTop
			// 
			this.panelTopLeftTop.Controls.Add(this.labelEquImport);
			this.panelTopLeftTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTopLeftTop.Location = new System.Drawing.Point(0, 0);
			this.panelTopLeftTop.Name = "panelTopLeftTop";
			this.panelTopLeftTop.Size = new System.Drawing.Size(448, 16);
			this.panelTopLeftTop.TabIndex = 0;
			// 
			// labelEquImport
			// 
			this.labelEquImport.AutoSize = true;
			this.labelEquImport.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelEquImport.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelEquImport.Location = new System.Drawing.Point(0, 0);
			this.labelEquImport.Name = "labelEquImport";
			this.labelEquImport.Size = new System.Drawing.Size(99, 16);
			this.labelEquImport.TabIndex = 0;
			this.labelEquImport.Text = "Equation to import:";
			// 
			// splitterTop
			// 
			this.splitterTop.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.splitterTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitterTop.Location = new System.Drawing.Point(4, 224);
			this.splitterTop.Name = "splitterTop";
			this.splitterTop.Size = new System.Drawing.Size(624, 5);
			this.splitterTop.TabIndex = 1;
			this.splitterTop.TabStop = false;
			this.splitterTop.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitterTop_SplitterMoved);
			// 
			// panelBottom
			// 
			this.panelBottom.Controls.Add(this.panelBottomRightBottom);
			this.panelBottom.Controls.Add(this.splitterBottomRightTop);
			this.panelBottom.Controls.Add(this.panelBottomRightTop);
			this.panelBottom.Controls.Add(this.splitterBottomLeft);
			this.panelBottom.Controls.Add(this.panelBottomLeft);
			this.panelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelBottom.Location = new System.Drawing.Point(4, 229);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.Size = new System.Drawing.Size(624, 214);
			this.panelBottom.TabIndex = 2;
			// 
			// panelBottomRightBottom
			// 
			this.panelBottomRightBottom.Controls.Add(this.textBoxUnitExist);
			this.panelBottomRightBottom.Controls.Add(this.textBoxChannelExist);
			this.panelBottomRightBottom.Controls.Add(this.textBoxEquExist);
			this.panelBottomRightBottom.Controls.Add(this.labelExistEquNumber);
			this.panelBottomRightBottom.Controls.Add(this.labelExistChannel);
			this.panelBottomRightBottom.Controls.Add(this.labelExistUnit);
			this.panelBottomRightBottom.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelBottomRightBottom.Location = new System.Drawing.Point(451, 27);
			this.panelBottomRightBottom.Name = "panelBottomRightBottom";
			this.panelBottomRightBottom.Size = new System.Drawing.Size(173, 187);
			this.panelBottomRightBottom.TabIndex = 10;
			this.panelBottomRightBottom.Resize += new System.EventHandler(this.panelBottomRightBottom_Resize);
			// 
			// textBoxUnitExist
			// 
			this.textBoxUnitExist.Location = new System.Drawing.Point(8, 104);
			this.textBoxUnitExist.Name = "textBoxUnitExist";
			this.textBoxUnitExist.ReadOnly = true;
			this.textBoxUnitExist.Size = new System.Drawing.Size(160, 20);
			this.textBoxUnitExist.TabIndex = 11;
			this.textBoxUnitExist.Text = "textBox1";
			// 
			// textBoxChannelExist
			// 
			this.textBoxChannelExist.Location = new System.Drawing.Point(8, 64);
			this.textBoxChannelExist.Name = "textBoxChannelExist";
			this.textBoxChannelExist.ReadOnly = true;
			this.textBoxChannelExist.Size = new System.Drawing.Size(160, 20);
			this.textBoxChannelExist.TabIndex = 10;
			this.textBoxChannelExist.Text = "textBox1";
			// 
			// textBoxEquExist
			// 
			this.textBoxEquExist.Location = new System.Drawing.Point(8, 24);
			this.textBoxEquExist.Name = "textBoxEquExist";
			this.textBoxEquExist.ReadOnly = true;
			this.textBoxEquExist.Size = new System.Drawing.Size(160, 20);
			this.textBoxEquExist.TabIndex = 9;
			this.textBoxEquExist.Text = "textBox1";
			// 
			// labelExistEquNumber
			// 
			this.labelExistEquNumber.AutoSize = true;
			this.labelExistEquNumber.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelExistEquNumber.Location = new System.Drawing.Point(8, 8);
			this.labelExistEquNumber.Name = "labelExistEquNumber";
			this.labelExistEquNumber.Size = new System.Drawing.Size(95, 16);
			this.labelExistEquNumber.TabIndex = 4;
			this.labelExistEquNumber.Text = "Equation Number:";
			// 
			// labelExistChannel
			// 
			this.labelExistChannel.AutoSize = true;
			this.labelExistChannel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelExistChannel.Location = new System.Drawing.Point(8, 48);
			this.labelExistChannel.Name = "labelExistChannel";
			this.labelExistChannel.Size = new System.Drawing.Size(50, 16);
			this.labelExistChannel.TabIndex = 6;
			this.labelExistChannel.Text = "Channel:";
			// 
			// labelExistUnit
			// 
			this.labelExistUnit.AutoSize = true;
			this.labelExistUnit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelExistUnit.Location = new System.Drawing.Point(8, 88);
			this.labelExistUnit.Name = "labelExistUnit";
			this.labelExistUnit.Size = new System.Drawing.Size(28, 16);
			this.labelExistUnit.TabIndex = 8;
			this.labelExistUnit.Text = "Unit:";
			// 
			// splitterBottomRightTop
			// 
			this.splitterBottomRightTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitterBottomRightTop.Location = new System.Drawing.Point(451, 24);
			this.splitterBottomRightTop.Name = "splitterBottomRightTop";
			this.splitterBottomRightTop.Size = new System.Drawing.Size(173, 3);
			this.splitterBottomRightTop.TabIndex = 3;
			this.splitterBottomRightTop.TabStop = false;
			// 
			// panelBottomRightTop
			// 
			this.panelBottomRightTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelBottomRightTop.Location = new System.Drawing.Point(451, 0);
			this.panelBottomRightTop.Name = "panelBottomRightTop";
			this.panelBottomRightTop.Size = new System.Drawing.Size(173, 24);
			this.panelBottomRightTop.TabIndex = 2;
			// 
			// splitterBottomLeft
			// 
			this.splitterBottomLeft.Location = new System.Drawing.Point(448, 0);
			this.splitterBottomLeft.Name = "splitterBottomLeft";
			this.splitterBottomLeft.Size = new System.Drawing.Size(3, 214);
			this.splitterBottomLeft.TabIndex = 1;
			this.splitterBottomLeft.TabStop = false;
			this.splitterBottomLeft.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitterBottomLeft_SplitterMoved);
			// 
			// panelBottomLeft
			// 
			this.panelBottomLeft.Controls.Add(this.syntaxEditorExist);
			this.panelBottomLeft.Controls.Add(this.splitterBottomLeftTop);
			this.panelBottomLeft.Controls.Add(this.panelBottomLeftTop);
			this.panelBottomLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelBottomLeft.Location = new System.Drawing.Point(0, 0);
			this.panelBottomLeft.Name = "panelBottomLeft";
			this.panelBottomLeft.Size = new System.Drawing.Size(448, 214);
			this.panelBottomLeft.TabIndex = 0;
			// 
			// syntaxEditorExist
			// 
			this.syntaxEditorExist.BackColor = System.Drawing.SystemColors.Window;
			this.syntaxEditorExist.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.syntaxEditorExist.Dock = System.Windows.Forms.DockStyle.Fill;
			this.syntaxEditorExist.Font = new System.Drawing.Font("Courier New", 10F);
			this.syntaxEditorExist.Location = new System.Drawing.Point(0, 27);
			this.syntaxEditorExist.Name = "syntaxEditorExist";
			this.syntaxEditorExist.Readonly = true;
			this.syntaxEditorExist.ReadonlyBackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.syntaxEditorExist.Size = new System.Drawing.Size(448, 187);
			this.syntaxEditorExist.TabIndex = 2;
			this.syntaxEditorExist.Text = "syntaxEdit1";
			// 
			// splitterBottomLeftTop
			// 
			this.splitterBottomLeftTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitterBottomLeftTop.Enabled = false;
			this.splitterBottomLeftTop.Location = new System.Drawing.Point(0, 24);
			this.splitterBottomLeftTop.Name = "splitterBottomLeftTop";
			this.splitterBottomLeftTop.Size = new System.Drawing.Size(448, 3);
			this.splitterBottomLeftTop.TabIndex = 1;
			this.splitterBottomLeftTop.TabStop = false;
			// 
			// panelBottomLeftTop
			// 
			this.panelBottomLeftTop.Controls.Add(this.labelEquExist);
			this.panelBottomLeftTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelBottomLeftTop.Location = new System.Drawing.Point(0, 0);
			this.panelBottomLeftTop.Name = "panelBottomLeftTop";
			this.panelBottomLeftTop.Size = new System.Drawing.Size(448, 24);
			this.panelBottomLeftTop.TabIndex = 0;
			// 
			// labelEquExist
			// 
			this.labelEquExist.AutoSize = true;
			this.labelEquExist.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.labelEquExist.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelEquExist.Location = new System.Drawing.Point(0, 8);
			this.labelEquExist.Name = "labelEquExist";
			this.labelEquExist.Size = new System.Drawing.Size(103, 16);
			this.labelEquExist.TabIndex = 0;
			this.labelEquExist.Text = "Equaiton in system:";
			this.labelEquExist.Click += new System.EventHandler(this.labelEquExist_Click);
			// 
			// frmDupEquation
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(632, 453);
			this.Controls.Add(this.panelBottom);
			this.Controls.Add(this.splitterTop);
			this.Controls.Add(this.panelTop);
			this.DockPadding.Bottom = 10;
			this.DockPadding.Left = 4;
			this.DockPadding.Right = 4;
			this.DockPadding.Top = 4;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimizeBox = false;
			this.Name = "frmDupEquation";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Duplicate Equations";
			this.Resize += new System.EventHandler(this.frmDupEquation_Resize);
			this.Load += new System.EventHandler(this.frmDupEquation_Load);
			this.panelTop.ResumeLayout(false);
			this.panelTopRight.ResumeLayout(false);
			this.panelTopLeft.ResumeLayout(false);
			this.panelTopLeftTop.ResumeLayout(false);
			this.panelBottom.ResumeLayout(false);
			this.panelBottomRightBottom.ResumeLayout(false);
			this.panelBottomLeft.ResumeLayout(false);
			this.panelBottomLeftTop.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Each key is looked up in EquationUtility.RM for the culture EquationUtility.CI, and the
		/// form title comes from the key Equation. ResourceManager.GetString returns null for a
		/// missing key, and a control shows a null Text as empty.
		/// </summary>
		private void LoadResource()
		{
			this.labelEquImport.Text = EquationUtility.RM.GetString("ImportEqu_labelEquImport", EquationUtility.CI);
			this.labelEquExist.Text = EquationUtility.RM.GetString("ImportEqu_labelEquExist", EquationUtility.CI);
			this.labelEquNumber.Text = EquationUtility.RM.GetString("EquNumber", EquationUtility.CI);
			this.labelCh.Text = EquationUtility.RM.GetString("ChannelType", EquationUtility.CI);
			this.labelUnit.Text = EquationUtility.RM.GetString("Unit", EquationUtility.CI);
			// The bottom labels reuse the localized top texts, so they must be set after those.
			this.labelExistEquNumber.Text = this.labelEquNumber.Text;
			this.labelExistChannel.Text = this.labelCh.Text;
			this.labelExistUnit.Text = this.labelUnit.Text;
			this.Text = EquationUtility.RM.GetString("Equation", EquationUtility.CI);
		}

		private void labelEquExist_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// The left panes take a share of the whole form Width, and the top panel takes a share of
		/// its Height; the Fill-docked right panes and bottom panel take what is left. The casts
		/// truncate, so 0.718 times 801 gives 575.1 and a 575-pixel pane.
		/// </summary>
		private void frmDupEquation_Resize(object sender, System.EventArgs e)
		{
			this.panelTopLeft.Width = (int)(m_ratio1*this.Width);
			this.panelBottomLeft.Width = (int)(m_ratio2*this.Width);
			// splitterTop is docked below panelTop, so it moves with this height, and panelBottom
			// fills the rest.
			this.panelTop.Height = (int)(m_ratiohorizon*this.Height);
		}

		private void frmDupEquation_Load(object sender, System.EventArgs e)
		{
			// Scaling to the font, before Load, sized the panes by these ratios and then scaled
			// them once more with their panels, so the ratios are applied again here.
			frmDupEquation_Resize(this, e);
			// Resource strings replace the designer texts here.
			LoadResource();
		}

		/// <summary>
		/// Dragging a splitter stores the new proportion, which later resizes then keep.
		/// </summary>
		private void splitterTopLeft_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)
		{
			m_ratio1 = (float)this.panelTopLeft.Width/(float)this.panelTop.Width;
		}

		private void splitterBottomLeft_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)
		{
			// When the bottom panel is hidden, its splitter cannot be dragged, so m_ratio2 keeps
			// its constructor value.
			m_ratio2 = (float)this.panelBottomLeft.Width/(float)this.panelBottom.Width;
		}

		private void panelTopRight_Resize(object sender, System.EventArgs e)
		{
			// The text boxes sit at x=8, so this leaves a 2-pixel right margin. For example, a
			// 173-wide panel gives 163-wide boxes.
			this.textBoxChannelImport.Width = this.panelTopRight.Width - 10;
			this.textBoxEquImport.Width = this.textBoxChannelImport.Width;
			this.textBoxUnitImport.Width = this.textBoxChannelImport.Width;
		}

		private void panelBottomRightBottom_Resize(object sender, System.EventArgs e)
		{
			// Keeps the same 2-pixel right margin as the import boxes; the unit box takes the
			// width and the number and channel boxes copy it, so all three stay equal.
			this.textBoxUnitExist.Width = this.panelBottomRightBottom.Width - 10;
			this.textBoxEquExist.Width = this.textBoxUnitExist.Width;
			this.textBoxChannelExist.Width = this.textBoxUnitExist.Width;
		}

		private void splitterTop_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)
		{
			// If a drag leaves panelTop 300 pixels high on a 500-pixel-high form, the ratio
			// becomes 0.6, and a later resize to 600 pixels sets the top panel to 360.
			this.m_ratiohorizon = (float)this.panelTop.Height/(float)this.Height;
		}

		private void panelTop_Resize(object sender, System.EventArgs e)
		{
		}
	}
}
