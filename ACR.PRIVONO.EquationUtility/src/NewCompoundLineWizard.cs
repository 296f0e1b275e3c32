/*
 * Declares the controls and working state of a partial Windows Forms wizard for building a
 * compound-line equation, along with its constructor and disposal. The controls include panels for
 * the category, unit, input, editor, verification and finish steps, two QWhale syntax editors
 * backed by their own text sources, and Back/Next/Cancel/Help buttons. The constructor loads the
 * compound-line variable code template into m_strDef and sets the current page to the category
 * step. It then builds the controls and configures help, in that order.
 */
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Schema;
using QWhale.Editor;
using QWhale.Syntax;
using QWhale.Syntax.Parsers;
using ACR.PRIVONO.TRPublic;

#pragma warning disable 1591

namespace ACR.PRIVONO.EquationUtility
{
	/// <summary>
	/// Summary description for NewCompoundLineWizard.
	/// </summary>
	public partial class NewCompoundLineWizard : System.Windows.Forms.Form
	{
		private float Editor2WidthRatio;
		private bool m_SecondEditExtended;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panelBaseBottom;
		private System.Windows.Forms.Splitter splitterBaseBottomRight;
		private System.Windows.Forms.Panel panelBaseBottomRight;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.Button cmdNext;
		private System.Windows.Forms.Button cmdBack;
		private System.Windows.Forms.Splitter splitterBaseBottomLeft;
		private System.Windows.Forms.Panel panelBaseBottomLeft;
		private System.Windows.Forms.Button cmdHelp;
		private System.Windows.Forms.Splitter splitterBaseBottomTop;
		private System.Windows.Forms.Panel panelBaseBottomTop;
		private ACR.PRIVONO.EquationUtility.BevelLine bevelLine1;
		private System.Windows.Forms.Panel panelCategory;
		private System.Windows.Forms.RadioButton radioButtonEdit;
		private System.Windows.Forms.RadioButton radioButtonNew;
		private System.Windows.Forms.Label labelWelcome;
		private System.Windows.Forms.Panel panelCategoryTop;
		private System.Windows.Forms.Panel panelUnit;
		private System.Windows.Forms.Label labelOutputUnit;
		private System.Windows.Forms.GroupBox groupBoxNewUnit;
		private System.Windows.Forms.TextBox textUserSubunit;
		private System.Windows.Forms.TextBox textUserUnit;
		private System.Windows.Forms.TextBox textUserSubunitSymbol;
		private System.Windows.Forms.Label labelNewUnitSymbol;
		private System.Windows.Forms.Label labelNewSubunit;
		private System.Windows.Forms.Label labelNewUnitCategory;
		private System.Windows.Forms.TextBox textUserSubunitOffset;
		private System.Windows.Forms.Label labelNewUnitOffset;
		private System.Windows.Forms.TextBox textUserSubunitScale;
		private System.Windows.Forms.Label labelNewUnitScale;
		private System.Windows.Forms.RadioButton radioUserUnit;
		private System.Windows.Forms.RadioButton radioSysUnit;
		private System.Windows.Forms.GroupBox groupBoxSystemUnit;
		private System.Windows.Forms.ComboBox comboBoxSysSubunit;
		private System.Windows.Forms.ComboBox comboBoxSysUnit;
		private System.Windows.Forms.Label labelSysSubunit;
		private System.Windows.Forms.Label labelSysUnitCategory;
		private System.Windows.Forms.TextBox textSysSubunitOffset;
		private System.Windows.Forms.Label labelSysUnitOffset;
		private System.Windows.Forms.TextBox textSysSubunitScale;
		private System.Windows.Forms.TextBox textSysSubunitSymbol;
		private System.Windows.Forms.Label labelSysUnitScale;
		private System.Windows.Forms.Label labelSysUnitSymbol;
		private System.Windows.Forms.Panel panelUnitTop;
		private System.Windows.Forms.Panel panelInput;
		private System.Windows.Forms.ListBox listBoxEqulist;
		private System.Windows.Forms.Label labelSelectEqu;
		private System.Windows.Forms.Panel panelInputTop;
		private System.Windows.Forms.Panel panelFinish;
		private System.Windows.Forms.Label labelFinish;
		private System.Windows.Forms.Panel panelFinishTop;
		private System.Windows.Forms.Panel panelVerification;
		private System.Windows.Forms.Label labelVerificationContent;
		private System.Windows.Forms.Label labelVerification;
		private System.Windows.Forms.Panel panelVerificationTop;
		private System.Windows.Forms.Panel panelEditor;
		private System.Windows.Forms.Panel panelEditorCentre;
		private System.Windows.Forms.Panel panelEditCenterLeft;
		/// <summary>
		/// First of two separate QWhale editors. Each has a matching TextSource field declared
		/// below, so the two editors can hold different text.
		/// </summary>
		private QWhale.Editor.SyntaxEdit syntaxEditor;
		private System.Windows.Forms.Splitter splitterEditorCentreRight;
		private System.Windows.Forms.Panel panelEditCenterRight;
		private QWhale.Editor.SyntaxEdit syntaxEditor2;
		private System.Windows.Forms.Splitter splitterEditorCentreTop;
		private System.Windows.Forms.Panel panelEditorCentreTop;
		private System.Windows.Forms.Label labelPara;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.Splitter splitterEditCenterRight;
		private System.Windows.Forms.Panel panelEditorBottom;
		private System.Windows.Forms.Splitter splitterEditorBottomRight;
		private System.Windows.Forms.Panel panelEditorBottomRight;
		private System.Windows.Forms.Button buttonTest;
		private System.Windows.Forms.Splitter splitterEditorBottomLeft;
		private System.Windows.Forms.Panel panelEditorBottomLeft;
		private System.Windows.Forms.Splitter splitterEditorTop;
		private System.Windows.Forms.Panel panelEditorBaseTop;
		private System.Windows.Forms.Label labelEditEqu;
		/// <summary>
		/// Text buffers for the editors. They are separate objects, so an edit in one editor does
		/// not change the other.
		/// </summary>
		private QWhale.Editor.TextSource textSource1;
		private QWhale.Editor.TextSource textSource2;
		private System.Windows.Forms.HelpProvider helpProvider;
		private Label labelDesc;
		private TextBox textBoxDescription;
		private Label labelDescOut;
		private TextBox textBoxDescOut;
		/// <summary>
		/// Container for designer-created components. Dispose releases it when it is not null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Starts empty and is replaced in the constructor by the compound-line variable code
		/// template. It therefore holds that template from construction onward.
		/// </summary>
		private string m_strDef = "" ;
		/// <summary>
		/// Two distinct VbMethodParser instances. Parsing with one does not disturb the state of
		/// the other.
		/// </summary>
		private VbMethodParser ParaParser=new VbMethodParser();
		private VbMethodParser Parser=new VbMethodParser();
		/// <summary>
		/// Logger created with the form. Each wizard instance has its own logger.
		/// </summary>
		private CLogger m_Logger=new CLogger();
		/// <summary>
		/// The wizard's current step. It starts at the category page here and is set to the same
		/// value again in the constructor.
		/// </summary>
		private enumPageIndex m_CurPage=enumPageIndex.PageCategory;
		/// <summary>
		/// Equation information, allocated up front so it is never null when the form is
		/// constructed.
		/// </summary>
		private StruEquationInfo m_EquInfo=new StruEquationInfo();
		/// <summary>
		/// Untyped ArrayLists, so their elements are stored as object and must be cast when read
		/// back.
		/// </summary>
		private ArrayList m_SysUnitList=new ArrayList();
		private ArrayList m_SysSubunitList=new ArrayList();
		private ArrayList m_EquList=new ArrayList();
    
		public NewCompoundLineWizard()
		{
			//
			// Required for Windows Form Designer support
			//
			m_strDef= EquationTemplate.GetCompoundlineEquationVariableCode();
			m_CurPage=enumPageIndex.PageCategory;
			// Creates and lays out every control field above. ConfigureHelp is called after this,
			// so the controls assigned here already exist when help is set up.
			InitializeComponent();
			//Help
			ConfigureHelp();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is true when Dispose is called explicitly and false when called from the
			// finalizer. Managed components are released only in the first case.
			if( disposing )
			{
				// components can be null if no designer component required a container, so it is
				// checked before disposing.
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Called on both paths so the Form base class always releases its own resources.
			base.Dispose( disposing );
		}
	}
}
#pragma warning restore 1591
