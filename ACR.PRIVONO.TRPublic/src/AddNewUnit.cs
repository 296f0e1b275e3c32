/*
 * A modal dialog that collects a unit category, a subunit description and a symbol. On load it
 * swaps each caption for a localized string from Preferences.RM in culture Preferences.CI, then
 * fills the symbol combo box from Preferences.PrefsSingleton.LoadAllSubunitsSymbols. Add closes
 * the dialog with OK only when IsValidUnit finds no blank field, and Cancel closes it with Cancel
 * through that button's DialogResult property. The caller can read the entered values through the
 * three getters once ShowDialog returns.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Resources;
using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.TRPublic
{
	/// <summary>
	/// Summary description for AddNewUnit.
	/// </summary>
	public class AddNewUnit : Form
	{
        #region Private Data Members

        /// <summary>
        /// InitializeComponent caps this box at 50 characters, the description at 30 and the symbol
        /// at 10.
        /// </summary>
        private TextBox textBoxUnit;

        private Label lblUnitCategory;

        private Label lblSubunitDesc;

        private TextBox textBoxSubunitDesc;

        private Label labelSymbol;

        private Button btnMap;

        private Button btnCancel;

        private Button btnAdd;

        private ComboBox comboBoxSymbol;

        // Required designer variable.
        private System.ComponentModel.Container components = null;

        #endregion // Data members

		#region Constructor
		
		/// <summary>
		/// The captions set here are placeholders until AddNewUnit_Load replaces them.
		/// </summary>
		public AddNewUnit()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		#endregion

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            // InitializeComponent never assigns components, so unless other code does, only the
            // base class cleanup runs.
            if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

        #region Windows Form Designer generated code
		
        /// <summary>
        /// Tab order follows TabIndex, so focus moves from the description box to Character Map,
        /// Cancel and Add before reaching the symbol combo box at index 9. The "comboBox1" text is
        /// overwritten in Load.
        /// </summary>
        private void InitializeComponent()
		{
            System.Resources.ResourceManager rm = new 
            System.Resources.ResourceManager(typeof(AddNewUnit));

            this.lblUnitCategory = new System.Windows.Forms.Label();
            this.textBoxUnit = new System.Windows.Forms.TextBox();
            this.lblSubunitDesc = new System.Windows.Forms.Label();
            this.textBoxSubunitDesc = new System.Windows.Forms.TextBox();
            this.labelSymbol = new System.Windows.Forms.Label();
            this.btnMap = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.comboBoxSymbol = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // lblUnitCategory
            // 
            this.lblUnitCategory.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblUnitCategory.Location = new System.Drawing.Point(8, 8);
            this.lblUnitCategory.Name = "lblUnitCategory";
            this.lblUnitCategory.Size = new System.Drawing.Size(416, 16);
            this.lblUnitCategory.TabIndex = 0;
            this.lblUnitCategory.Text = "Unit Category:";
            // 
            // textBoxUnit
            // 
            this.textBoxUnit.Location = new System.Drawing.Point(8, 24);
            this.textBoxUnit.MaxLength = 50;
            this.textBoxUnit.Name = "textBoxUnit";
            this.textBoxUnit.Size = new System.Drawing.Size(416, 20);
            this.textBoxUnit.TabIndex = 1;
            this.textBoxUnit.Text = "";
            this.textBoxUnit.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxUnit_Validating);
            // 
            // lblSubunitDesc
            // 
            this.lblSubunitDesc.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblSubunitDesc.Location = new System.Drawing.Point(8, 56);
            this.lblSubunitDesc.Name = "lblSubunitDesc";
            this.lblSubunitDesc.Size = new System.Drawing.Size(288, 16);
            this.lblSubunitDesc.TabIndex = 2;
            this.lblSubunitDesc.Text = "Subunit Description:";
            this.lblSubunitDesc.Click += new System.EventHandler(this.lblSubunitDesc_Click);
            // 
            // textBoxSubunitDesc
            // 
            this.textBoxSubunitDesc.Location = new System.Drawing.Point(8, 72);
            this.textBoxSubunitDesc.MaxLength = 30;
            this.textBoxSubunitDesc.Name = "textBoxSubunitDesc";
            this.textBoxSubunitDesc.Size = new System.Drawing.Size(288, 20);
            this.textBoxSubunitDesc.TabIndex = 3;
            this.textBoxSubunitDesc.Text = "";
            this.textBoxSubunitDesc.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxSubunitDesc_Validating);
            // 
            // labelSymbol
            // 
            this.labelSymbol.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelSymbol.Location = new System.Drawing.Point(312, 56);
            this.labelSymbol.Name = "labelSymbol";
            this.labelSymbol.Size = new System.Drawing.Size(112, 16);
            this.labelSymbol.TabIndex = 4;
            this.labelSymbol.Text = "Symbol:";
            // 
            // btnMap
            // 
            this.btnMap.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnMap.Location = new System.Drawing.Point(8, 104);
            this.btnMap.Name = "btnMap";
            this.btnMap.Size = new System.Drawing.Size(176, 24);
            this.btnMap.TabIndex = 6;
            this.btnMap.Text = "Character &Map";
            this.btnMap.Click += new System.EventHandler(this.btnMap_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Location = new System.Drawing.Point(320, 104);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(104, 24);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "&Cancel";
            // 
            // btnAdd
            // 
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnAdd.Location = new System.Drawing.Point(208, 104);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(104, 24);
            this.btnAdd.TabIndex = 8;
            this.btnAdd.Text = "&Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // comboBoxSymbol
            // 
            this.comboBoxSymbol.Location = new System.Drawing.Point(312, 72);
            this.comboBoxSymbol.MaxLength = 10;
            this.comboBoxSymbol.Name = "comboBoxSymbol";
            this.comboBoxSymbol.Size = new System.Drawing.Size(112, 21);
            this.comboBoxSymbol.TabIndex = 9;
            this.comboBoxSymbol.Text = "comboBox1";
            this.comboBoxSymbol.Validating += new System.ComponentModel.CancelEventHandler(this.comboBoxSymbol_Validating);
            // 
            // AddNewUnit
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(434, 138);
            this.Controls.Add(this.comboBoxSymbol);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnMap);
            this.Controls.Add(this.labelSymbol);
            this.Controls.Add(this.textBoxSubunitDesc);
            this.Controls.Add(this.lblSubunitDesc);
            this.Controls.Add(this.textBoxUnit);
            this.Controls.Add(this.lblUnitCategory);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(rm.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddNewUnit";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "AddNewUnit";
            this.Load += new System.EventHandler(this.AddNewUnit_Load);
            this.ResumeLayout(false);
        }
        #endregion

        #region Private Methods
        private bool IsValidUnit()
        {
            bool ret_val = false;

            // Whitespace-only input counts as blank, because each field is trimmed before its
            // length is checked.
            if( (textBoxUnit.Text.Trim().Length == 0) ||
                (textBoxSubunitDesc.Text.Trim().Length == 0) ||
                (comboBoxSymbol.Text.Trim().Length == 0)
              )
            {
                ret_val = false;
            }
            else
            {
                ret_val = true;
            }

            return ret_val;
        }


        #endregion // Private Methods

        #region Event Handlers

        private void AddNewUnit_Load(object sender, System.EventArgs e)
        {
            // These lookups run on every load, so the captions follow whatever culture
            // Preferences.CI holds at that moment.
            lblUnitCategory.Text = Preferences.RM.GetString("lblUnitCategory", Preferences.CI);
            lblSubunitDesc.Text = Preferences.RM.GetString("lblSubunitDesc", Preferences.CI);
            labelSymbol.Text = Preferences.RM.GetString("Col1", Preferences.CI);
            btnMap.Text = Preferences.RM.GetString("btnmap", Preferences.CI);
            btnAdd.Text = Preferences.RM.GetString("btnAdd", Preferences.CI);
            btnCancel.Text = Preferences.RM.GetString("button2", Preferences.CI);
            this.Text = Preferences.RM.GetString("btnAddNewUnit", Preferences.CI);

            textBoxUnit.Text= "";
            textBoxSubunitDesc.Text="";
            // This text is not blank, so it passes IsValidUnit unless the user clears or replaces
            // it.
            comboBoxSymbol.Text="Symbol";

            // Now add all symbols to the combo box.

            ArrayList symbolList= new ArrayList();

			// The call fills the local list through the ref parameter, and each entry is then
			// copied into the combo box.
			Preferences.PrefsSingleton.LoadAllSubunitsSymbols(ref symbolList);

			for(int i= 0; i < symbolList.Count; i++)
			{
				// Every entry must be a string, or this cast throws InvalidCastException.
				comboBoxSymbol.Items.Add((string) symbolList[i]);
			}

			// Clearing the local list does not affect the combo box, which already holds its own
			// copies of the entries.
			symbolList.Clear();
        }

        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            // The Add button has no DialogResult of its own: the dialog closes with OK only when
            // no field is blank.
            if( ! IsValidUnit())
        	{
        		// The dialog stays open after this message, so the user can correct the fields and
        		// press Add again.
        		MessageBox.Show( Preferences.RM.GetString( "InputBlank", Preferences.CI ),
        			Preferences.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);

        	}
            else
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        private void btnMap_Click(object sender, System.EventArgs e)
        {
            // Starts the system character map as a separate process; the dialog does not wait for
            // it, and a failed launch raises an exception out of this handler.
            Process.Start( "charmap.exe" ); 
        }

        private void lblSubunitDesc_Click(object sender, System.EventArgs e)
        {
		
        }

        /// <summary>
        /// The getters return the text as typed, not trimmed.
        /// </summary>
        public string GetUnitCategory()
        {
            return( textBoxUnit.Text );
        }

        public string GetSubunitDescription()
        {
            return( textBoxSubunitDesc.Text );
        }

        public string GetSymbol()
        {
            return( comboBoxSymbol.Text );
        }

        /// <summary>
        /// These Validating handlers never set e.Cancel, so focus can always leave the fields and
        /// blank checks happen only in btnAdd_Click.
        /// </summary>
        private void textBoxUnit_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void textBoxSubunitDesc_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void comboBoxSymbol_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }
        #endregion // Event Handlers
    }
}
