/*
 * Modal dialog in which the user picks one equation, or none, from the EquList of each ChElement
 * whose status is not OK. The list passed in is kept by reference, so the choices applied on OK
 * change the caller's elements directly. Column 0 of each grid row stores the element's list
 * index. MapEquations and EquationStyles are indexed the same way, which is how the edit handlers
 * and the OK handler find the element, its choices and its combo style. A chosen entry is stored
 * in the equation cell as its int position in EquList, while an untouched cell stays an empty
 * string.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Specialized;

using System.ComponentModel;
using System.Windows.Forms;
using ACR.PRIVONO;
using ACR.PRIVONO.TRPublic; 

namespace ACR.PRIVONO.LegacyFiles
{
	/// <summary>
	/// DTA checking Duplicates || Missing Channels
	/// </summary>
	public class frmDuplicateEqn : System.Windows.Forms.Form
	{
		//--------------------------------------------------------------------------
		// use Map to store info of equation combobox
		ListDictionary[]			MapEquations;
		// Cell Style for combo box
		C1.Win.C1FlexGrid.CellStyle[]				EquationStyles;
		// Cell element
		ArrayList m_List;
		private System.Windows.Forms.Label labelDesc;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.ComponentModel.Container components = null;
		private C1.Win.C1FlexGrid.C1FlexGrid c1FlexList;

		//--------------------------------------------------------------------------
		//--------------------------------------------------------------------------
		public frmDuplicateEqn(ref ArrayList chlist)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Captions come from the resources shared with ImportDTA and replace the designer
			// placeholders.
			labelDesc.Text = ImportDTA.RM.GetString("lblDesc",ImportDTA.CI);
			this.Text = ImportDTA.RM.GetString("Caption",ImportDTA.CI);
			buttonOK.Text = ImportDTA.RM.GetString("btnClose",ImportDTA.CI);
			buttonCancel.Text = ImportDTA.RM.GetString("btnCancel",ImportDTA.CI);

			// link
			m_List = chlist;
		}

		//--------------------------------------------------------------------------
		//--------------------------------------------------------------------------
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmDuplicateEqn));
			this.c1FlexList = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.labelDesc = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.c1FlexList)).BeginInit();
			this.SuspendLayout();
			// 
			// c1FlexList
			// 
			this.c1FlexList.ColumnInfo = "0,0,0,0,0,85,Columns:";
			this.c1FlexList.Location = new System.Drawing.Point(4, 95);
			this.c1FlexList.Name = "c1FlexList";
			this.c1FlexList.Rows.Count = 0;
			this.c1FlexList.Rows.Fixed = 0;
			this.c1FlexList.Size = new System.Drawing.Size(612, 201);
			this.c1FlexList.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Fixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;" +
				"}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tSearch{BackColor:High" +
				"light;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tEmptyArea{BackColor:A" +
				"ppWorkspace;Border:Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackColor:Black;For" +
				"eColor:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1" +
				"{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDar" +
				"k;ForeColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubto" +
				"tal4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDark" +
				"Dark;ForeColor:White;}\t");
			this.c1FlexList.TabIndex = 5;
			this.c1FlexList.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexList_AfterEdit);
			this.c1FlexList.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexList_BeforeEdit);
			// 
			// labelDesc
			// 
			this.labelDesc.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelDesc.Location = new System.Drawing.Point(8, 8);
			this.labelDesc.Name = "labelDesc";
			this.labelDesc.Size = new System.Drawing.Size(600, 80);
			this.labelDesc.TabIndex = 6;
			this.labelDesc.Text = "label1";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(440, 304);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 7;
			this.buttonOK.Text = "button1";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(536, 304);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 8;
			this.buttonCancel.Text = "button1";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// frmDuplicateEqn
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(618, 333);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.labelDesc);
			this.Controls.Add(this.c1FlexList);
			this.DockPadding.All = 4;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmDuplicateEqn";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "frmDuplicateEqn";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmDuplicateEqn_Closing);
			this.Load += new System.EventHandler(this.frmDuplicateEqn_Load);
			((System.ComponentModel.ISupportInitialize)(this.c1FlexList)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		// -------------------------------------------------------------------
		// -------------------------------------------------------------------
		// -------------------------------------------------------------------
		// -------------------------------------------------------------------
		#region Array_Cells_to_C1FlexGrid
		/// <summary>
		/// Form load - Bind array_cells to C1FlexGrid
		/// </summary>
		private void frmDuplicateEqn_Load(object sender, System.EventArgs e)
		{
			int iCol = 0;

			// Four columns, the first fixed as a row header; the single fixed row carries the
			// column captions.
			c1FlexList.Cols.Count = 4;
			c1FlexList.Rows.Count = 1;
			c1FlexList.Cols.Fixed = 1; 
			c1FlexList.Rows.Fixed=1;
			
			c1FlexList[0,iCol] = ImportDTA.RM.GetString("col2",ImportDTA.CI);
			c1FlexList.Cols[iCol++].Name = "Ch";

			c1FlexList[0,iCol] = ImportDTA.RM.GetString("col3",ImportDTA.CI);
			c1FlexList.Cols[iCol++].Name = "Description";
			
			c1FlexList[0,iCol] = ImportDTA.RM.GetString("Equation",ImportDTA.CI);
			c1FlexList.Cols[iCol++].Name = "Equation";

			c1FlexList[0,iCol] = ImportDTA.RM.GetString("Reason",ImportDTA.CI);
			c1FlexList.Cols[iCol++].Name = "Reason";
			
			// One map and one style per element, including OK elements that get no row, so both
			// arrays can be indexed by the element's position in m_List.
			MapEquations= new ListDictionary[m_List.Count];
			EquationStyles = new C1.Win.C1FlexGrid.CellStyle[m_List.Count];

			for(int iIdx = 0; iIdx<m_List.Count;iIdx++)
			{
				ChElement elem = (ChElement)m_List[iIdx];
                MapEquations[iIdx] = new ListDictionary();
				EquationStyles[iIdx]= this.c1FlexList.Styles.Add("EquationStyle"+iIdx);
				EquationStyles[iIdx].DataType = typeof(System.Int32);
				EquationStyles[iIdx].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
				ArrayList equ = elem.EquList;
				// Only elements that need a decision get a row, and the Reason text is looked up
				// by the status name.
				if (elem.Status != ChStatus.OK)
				{
					int jCol = 0;
					object[] olist = new object[4];
					// Column 0 keeps the list index as a string, and the handlers parse it back to
					// reach the element.
					olist[jCol++] = iIdx.ToString();
					olist[jCol++] = elem.Description;
					// An empty string marks the equation as not yet chosen.
					olist[jCol++] = "";
					olist[jCol++] = ImportDTA.RM.GetString(elem.Status.ToString(),ImportDTA.CI);
					c1FlexList.AddItem(olist);

					for (int iEqu = 0; iEqu<equ.Count; iEqu++)
					{
						StruExtShortEquation curEqu = (StruExtShortEquation)equ[iEqu];
						// The map key iEqu equals the entry's position in EquList, so on OK the
						// chosen key indexes the list directly. The equation number is padded to
						// three digits, so 7 shows as [007]. The channel type is passed already as
						// a string, so the two-digit format does not pad it.
						string str =String.Format("{0}: [{1:000}] {2} {3} {4}: [{5:00}] {6}",new object[]{ImportDTA.RM.GetString("Equation",ImportDTA.CI),curEqu.EquInfo.EqnNumber,curEqu.EquInfo.EqnDescription,ImportDTA.RM.GetString("For",ImportDTA.CI),
						ImportDTA.RM.GetString("ChType",ImportDTA.CI),curEqu.EquInfo.ChannelType.ToString(),curEqu.ChannelDesc});

						MapEquations[iIdx].Add(iEqu,str);
					}
				}
			}

			// Only the equation column can be edited.
			c1FlexList.Cols[0].AllowEditing =false;
			c1FlexList.Cols[1].AllowEditing =false;
			c1FlexList.Cols[2].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;             
			c1FlexList.Cols[3].AllowEditing =false;
			c1FlexList.Cols[2].Width = 200;
			c1FlexList.Cols[3].Width = 150;
			this.c1FlexList.Invalidate();
		}

		private void c1FlexList_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// Before editing, the cell gets this element's Int32 style, whose data map holds only
			// that element's choices, so the dropdown lists them and stores the picked key as an
			// int.
			if (e.Col == 2)
			{
				c1FlexList.Cols[e.Col].DataType = typeof(System.Int32);
				int iIndex = int.Parse((string)c1FlexList[e.Row,0]);
				EquationStyles[iIndex].DataMap = MapEquations[iIndex];
				C1.Win.C1FlexGrid.CellRange cr;
				cr = c1FlexList.GetCellRange(e.Row,e.Col,e.Row,e.Col);
				cr.Style = EquationStyles[iIndex];
			}
		}

		private void c1FlexList_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// Resizes only once a real choice is stored; a null or still-string cell means nothing
			// was chosen.
			if (e.Col == 2)
			{
				if (c1FlexList[e.Row, e.Col] == null) return;
				object obj = c1FlexList[e.Row, e.Col];
				if (obj.GetType() == typeof(System.String)) return;
				c1FlexList.AutoSizeCol(e.Col);
				c1FlexList.AutoSizeCol(3);
			}
		}

		#endregion

		// -------------------------------------------------------------------
		// -------------------------------------------------------------------
		// -------------------------------------------------------------------
		// -------------------------------------------------------------------
		#region OnClose 
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// Runs before the dialog closes with OK, and data rows start at 1 because row 0 holds
			// headers. A null equation cell ends the loop and leaves the elements of the remaining
			// rows unchanged.
			for (int iIdx = 1; iIdx < c1FlexList.Rows.Count; iIdx++)
			{
				if (c1FlexList[iIdx,2] == null) return;
				int iChIndex = int.Parse((string)c1FlexList[iIdx,0]); 
				ChElement chElement = (ChElement)m_List[iChIndex];
				object obj = c1FlexList[iIdx,2];
				// No choice was made, so the element's list is emptied, which the importer treats
				// as a missing equation.
				if (obj.GetType() == typeof(string))
				{
					chElement.EquList.Clear();
				}
				else
				{
					int iEqu = (int)c1FlexList[iIdx,2];
					ArrayList equ = chElement.EquList;
					// The chosen entry is read before Clear so it can be put back as the only
					// entry.
					StruExtShortEquation sEqu = (StruExtShortEquation)equ[iEqu];
					equ.Clear();
					equ.Add(sEqu);
				}
			}
		}
	
		private void frmDuplicateEqn_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		
		}

		
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			
		}
		#endregion
	}
}
