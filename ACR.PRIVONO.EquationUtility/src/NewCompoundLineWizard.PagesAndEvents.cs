/*
 * Runs a multi-page wizard that either creates a new compound-line equation with a system unit or
 * a newly defined output unit, or edits an existing equation, and then saves it through
 * PrefsSingleton. cmdNext_Click and cmdBack_Click move the shared m_CurPage field between pages
 * and then call ShowPage, which toggles panel visibility and the navigation buttons. A new
 * equation goes Category, Unit, Equation, Verification, Finish; an edit goes Category, Input,
 * Equation, Verification, Finish. The page handlers fill the shared m_EquInfo record and the lists
 * m_EquList, m_SysUnitList and m_SysSubunitList, and AddEquationToDB reads m_EquInfo at the end.
 * NewCompoundLineWizard_Load sets up the syntax editors and the localized text before the first
 * page is shown.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;

using ACR.PRIVONO.TRPublic;
using static ACR.PRIVONO.TRPublic.Preferences;

namespace ACR.PRIVONO.EquationUtility
{
	public partial class NewCompoundLineWizard : System.Windows.Forms.Form
	{
		#region private member
		/// <summary>
		/// Rebuilds m_EquList from the database, with both filter arguments 0, and adds each
		/// description to listBoxEqulist in the same order. A list box index is therefore also an
		/// index into m_EquList, which cmdNext_Click relies on when leaving the Input page. Returns
		/// the database call's result; on false the list box is not rebuilt.
		/// </summary>
		private bool LoadEquationsFromDB() 
		{
			try
			{
				// Load equation list from the database
				m_EquList.Clear();
				// m_EquList is passed by ref so the call can fill the list that was just cleared.
				bool bRet = PrefsSingleton.GetApplicableEquations(0, 0, ref m_EquList);
				if (bRet)
				{
					// Create list of equation descriptions
					this.listBoxEqulist.Items.Clear();
					for (int i = 0; i < m_EquList.Count; i++)
					{
						StruShortEquationInfo info = (StruShortEquationInfo)m_EquList[i];
						this.listBoxEqulist.Items.Add(string.Format("{0}", info.EqnDescription));
					}
				}
				
				// Selecting the first row gives the Input page a valid selection whenever any
				// equation exists; an empty list leaves SelectedIndex at -1.
				if (this.listBoxEqulist.Items.Count > 0)
				{
					this.listBoxEqulist.SelectedIndex = 0;
				}

				return bRet;
			}
			catch (Exception ex) 
			{
				throw ex;
			}
		}

		/// <summary>
		/// Saves m_EquInfo. For a new equation it first sets the output unit, either by creating a
		/// new unit record or by taking the number of the selected system unit, and then inserts
		/// the equation; for an edit it updates the existing entry. It returns false as soon as a
		/// database call reports failure and skips the later steps, so cmdNext_Click stays on the
		/// Verification page.
		/// </summary>
		private bool AddEquationToDB()
		{
			try
			{
				StruUnitInfo unitInfo = new StruUnitInfo();

				// Output equation settings
				m_EquInfo.EqnLoggerType     = 0; 
				m_EquInfo.EqnChannelType    = 0; 
				m_EquInfo.EqnFactory        = false;
				// cmdNext_Click filled this text box with the trimmed description when it left the
				// Equation page.
				m_EquInfo.EqnDescription    = this.textBoxDescOut.Text;
				m_EquInfo.LoggerResolution  = 0;
				
				if (this.radioButtonNew.Checked) // Create a new equation
				{
					int iUnitNum = 0;

					// radioSysUnit unchecked means the user-defined unit fields on the Unit page
					// are used.
					if (!this.radioSysUnit.Checked) // Create a new unit
					{
						iUnitNum = 999;
						// get last unit
						StruUnitInfo lastUnitInfo = new StruUnitInfo(); 
						lastUnitInfo = (StruUnitInfo)m_SysUnitList[(m_SysUnitList.Count - 1)];

						// The number from GetNextAvailableUnitNumber is used both as the
						// equation's unit and as the id of the unit record created below.
						iUnitNum = PrefsSingleton.GetNextAvailableUnitNumber();
						m_EquInfo.EqnUnitNumber         = iUnitNum;
						m_EquInfo.DefSubUnitSymbol      = this.textUserSubunitSymbol.Text;
						m_EquInfo.EqnUnitDescription    = this.textUserUnit.Text;
                        // double.Parse uses the current culture; text that does not parse throws,
                        // and the exception is rethrown to cmdNext_Click, which shows it through
                        // PromptErrorMsg.
                        m_EquInfo.DefSubUnitScale       = double.Parse(this.textUserSubunitScale.Text);
						// The new unit gets a single subunit numbered 1, which also becomes the
						// equation's default subunit.
						m_EquInfo.DefSubUnit            = 1;
                        m_EquInfo.DefSubUnitOffset      = double.Parse(this.textUserSubunitOffset.Text);
						m_EquInfo.DefSubUnitDescription = this.textUserSubunit.Text;

						// Add the new unit to the database
						ArrayList subUnitList = new ArrayList();
						// The subunit record copies the values just stored in m_EquInfo, so the
						// unit tables and the equation hold the same number, scale, offset and
						// symbol.
						StruSubUnitInfo subUnitInfo = new StruSubUnitInfo();
						subUnitInfo.Unit				= m_EquInfo.EqnUnitNumber;
						subUnitInfo.UnitDescription		= m_EquInfo.EqnUnitDescription;
						subUnitInfo.SubUnit				= m_EquInfo.DefSubUnit;
						subUnitInfo.SubUnitDescription	= m_EquInfo.DefSubUnitDescription;
						subUnitInfo.SubUnitOffset		= m_EquInfo.DefSubUnitOffset;
						subUnitInfo.SubUnitScale		= m_EquInfo.DefSubUnitScale;
						subUnitInfo.SubUnitSymbol		= m_EquInfo.DefSubUnitSymbol;
						subUnitList.Add(subUnitInfo);
						unitInfo.Unit           = m_EquInfo.EqnUnitNumber;
						unitInfo.UnitDescription= m_EquInfo.EqnUnitDescription;
						// If the unit cannot be added, the method returns before AddEquationToDB,
						// so no equation is saved that points to a missing unit.
						if(!PrefsSingleton.AddUnitToDB(ref unitInfo, ref subUnitList))
						{
							return false;
						}
					}
					else
					{
						m_EquInfo.DefSubUnitSymbol      = this.textSysSubunitSymbol.Text;
						// This index is valid for m_SysUnitList because UpdateUnitControls fills
						// the list and comboBoxSysUnit in the same order.
						StruUnitInfo sysUnitInfo = (StruUnitInfo)m_SysUnitList[this.comboBoxSysUnit.SelectedIndex];
						m_EquInfo.EqnUnitNumber         = sysUnitInfo.Unit;
					}

					if (!PrefsSingleton.AddEquationToDB(m_EquInfo))
					{
						return false;
					}
				}
				else // Update an existing equation
				{
					// In edit mode m_EquInfo holds the record loaded by GetEquationSource on the
					// Input page. Its source and description are replaced on later pages before
					// this update.
					if (!PrefsSingleton.UpdateEquListEntry(m_EquInfo))
                    {
						return false;
					}
				}

				return true;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Sets every caption from EquationUtility.RM using the culture EquationUtility.CI.
		/// System-unit and new-unit labels share the same resource keys, and so do the two
		/// description labels.
		/// </summary>
		private void LoadResources()
		{
			this.Text = EquationUtility.RM.GetString("CompoundWizard", EquationUtility.CI);
			this.labelEditEqu.Text  = EquationUtility.RM.GetString("EditEquation", EquationUtility.CI);
			this.labelDesc.Text = EquationUtility.RM.GetString("EquDesc", EquationUtility.CI);
			this.labelDescOut.Text = EquationUtility.RM.GetString("EquDesc", EquationUtility.CI);
			this.buttonTest.Text = EquationUtility.RM.GetString("ValidateEquation", EquationUtility.CI);
			this.cmdHelp.Text = EquationUtility.RM.GetString("Help", EquationUtility.CI);
			this.cmdBack.Text = EquationUtility.RM.GetString("Back", EquationUtility.CI);
			this.cmdNext.Text = EquationUtility.RM.GetString("Next", EquationUtility.CI);
			this.cmdCancel.Text = EquationUtility.RM.GetString("Cancel", EquationUtility.CI);

			this.labelOutputUnit.Text = EquationUtility.RM.GetString("OutputUnit", EquationUtility.CI);
            this.radioSysUnit.Text = EquationUtility.RM.GetString("SystemUnit", EquationUtility.CI);
            this.radioUserUnit.Text = EquationUtility.RM.GetString("NewUnit", EquationUtility.CI);
			this.groupBoxSystemUnit.Text = EquationUtility.RM.GetString("SystemUnit", EquationUtility.CI);
			this.groupBoxNewUnit.Text = EquationUtility.RM.GetString("NewUnit", EquationUtility.CI);
			this.labelSysUnitCategory.Text = EquationUtility.RM.GetString("UnitCategory", EquationUtility.CI);
			this.labelNewUnitCategory.Text = EquationUtility.RM.GetString("UnitCategory", EquationUtility.CI);
			this.labelSysSubunit.Text = EquationUtility.RM.GetString("SubUnit", EquationUtility.CI);
			this.labelNewSubunit.Text = EquationUtility.RM.GetString("SubUnit", EquationUtility.CI);
			this.labelSysUnitSymbol.Text = EquationUtility.RM.GetString("UnitSymbol", EquationUtility.CI);
			this.labelNewUnitSymbol.Text = EquationUtility.RM.GetString("UnitSymbol", EquationUtility.CI);
			this.labelSysUnitScale.Text = EquationUtility.RM.GetString("UnitScale", EquationUtility.CI);
			this.labelNewUnitScale.Text = EquationUtility.RM.GetString("UnitScale", EquationUtility.CI);
			this.labelSysUnitOffset.Text = EquationUtility.RM.GetString("UnitOffset", EquationUtility.CI);
			this.labelNewUnitOffset.Text = EquationUtility.RM.GetString("UnitOffset", EquationUtility.CI);

			this.labelSelectEqu.Text  = EquationUtility.RM.GetString("SelectEquation", EquationUtility.CI);
			this.labelWelcome.Text  = EquationUtility.RM.GetString("CompoundLine_Welcome", EquationUtility.CI);
			this.radioButtonNew.Text  = EquationUtility.RM.GetString("CreateNewEqu", EquationUtility.CI);
			this.radioButtonEdit.Text  = EquationUtility.RM.GetString("EditExistingEqu", EquationUtility.CI);

			this.labelFinish.Text  = EquationUtility.RM.GetString("CompoundLine_Finish", EquationUtility.CI);

			this.labelVerification.Text  = EquationUtility.RM.GetString("Confirmation", EquationUtility.CI);
			this.labelVerificationContent.Text = EquationUtility.RM.GetString("CompoundLine_VerificationContent", EquationUtility.CI);

			// These QWhale captions are static members assigned through the type name, so they
			// apply to every QWhale editor in the process, not only to this form.
			QWhale.Common.StringConsts.MenuUndoCaption = EquationUtility.RM.GetString("MenuUndo", EquationUtility.CI);
			QWhale.Common.StringConsts.MenuRedoCaption = EquationUtility.RM.GetString("MenuRedo", EquationUtility.CI);
			QWhale.Common.StringConsts.MenuCutCaption = EquationUtility.RM.GetString("MenuCut", EquationUtility.CI);
			QWhale.Common.StringConsts.MenuCopyCaption = EquationUtility.RM.GetString("MenuCopy", EquationUtility.CI);
			QWhale.Common.StringConsts.MenuPasteCaption = EquationUtility.RM.GetString("MenuPaste", EquationUtility.CI);
			QWhale.Common.StringConsts.MenuDeleteCaption = EquationUtility.RM.GetString("MenuDelete", EquationUtility.CI);
			QWhale.Common.StringConsts.MenuSelectAllCaption = EquationUtility.RM.GetString("MenuSelectAll", EquationUtility.CI);
		}

		/// <summary>
		/// Shows exactly one of the six panels for the given page and sets Back, Next and their
		/// captions; a value outside the six cases changes nothing. Next's enabled state is left to
		/// the callers on the middle pages.
		/// </summary>
		private void ShowPage(enumPageIndex index)
		{
			Guid eqGUID;

			switch (index)
			{
				// The Category page is the start, so Back is disabled there.
				case enumPageIndex.PageCategory:
					this.panelVerification.Visible = false;
					this.panelCategory.Visible = true;
					this.panelFinish.Visible = false;
					this.panelUnit.Visible = false;
					this.panelEditor.Visible = false;
					this.panelInput.Visible = false;

					this.cmdBack.Enabled = false;
					this.cmdNext.Enabled = true;
					this.cmdNext.Text = EquationUtility.RM.GetString("Next", EquationUtility.CI);

					// Init. loginfo
					eqGUID = Guid.NewGuid();
					m_EquInfo.EqnGUID = eqGUID.ToString();
					m_EquInfo.EqnGUID = m_EquInfo.EqnGUID.Replace("-", "");
					m_EquInfo.EqnLoggerType = 0;
					m_EquInfo.EqnChannelType = 0;
					break;
				case enumPageIndex.PageEquation:  
					this.panelVerification.Visible = false;
					this.panelCategory.Visible = false;
					this.panelFinish.Visible = false;
					this.panelUnit.Visible = false;
					this.panelEditor.Visible = true;
					this.panelInput.Visible = false;

					this.cmdBack.Enabled = true;
					this.cmdNext.Text = EquationUtility.RM.GetString("Next", EquationUtility.CI);
					break;
				case enumPageIndex.PageInput:
					this.panelVerification.Visible = false;
					this.panelCategory.Visible = false;
					this.panelFinish.Visible = false;
					this.panelUnit.Visible = false;
					this.panelEditor.Visible = false;
					this.panelInput.Visible = true;

					this.cmdBack.Enabled = true;
					this.cmdNext.Text = EquationUtility.RM.GetString("Next", EquationUtility.CI);
					break;
				case enumPageIndex.PageUnit: 
					this.panelVerification.Visible = false;
					this.panelCategory.Visible = false;
					this.panelFinish.Visible = false;
					this.panelUnit.Visible = true;
					this.panelEditor.Visible = false;
					this.panelInput.Visible = false;

					this.cmdBack.Enabled = true;
					this.cmdNext.Text = EquationUtility.RM.GetString("Next", EquationUtility.CI);
					break;
				case enumPageIndex.PageVerification:
					this.panelVerification.Visible = true; 
					this.panelCategory.Visible = false;
					this.panelFinish.Visible = false;
					this.panelUnit.Visible = false;
					this.panelEditor.Visible = false;
					this.panelInput.Visible = false;

					this.cmdBack.Enabled = true;
					this.cmdNext.Text = EquationUtility.RM.GetString("Next", EquationUtility.CI);
					break;
				case enumPageIndex.PageFinish:
					this.panelVerification.Visible = false;
					this.panelCategory.Visible = false;
					this.panelFinish.Visible = true;
					this.panelUnit.Visible = false;
					this.panelEditor.Visible = false;
					this.panelInput.Visible = false;

					// On Finish, Back and Cancel are disabled and Next reads "Finish";
					// cmdNext_Click closes the form from this page.
					this.cmdBack.Enabled = false;
					this.cmdCancel.Enabled = false;
					this.cmdNext.Text = EquationUtility.RM.GetString("Finish", EquationUtility.CI);
					break;
			}
		}

		/// <summary>
		/// Reloads m_SysUnitList and rebuilds comboBoxSysUnit in the same order. When editing, it
		/// preselects the unit whose number equals m_EquInfo.EqnUnitNumber. For a new equation, or
		/// when no unit matches, iIndex stays -1 and nothing is selected. Returns false only when
		/// the unit list fails to load.
		/// </summary>
		private bool UpdateUnitControls()
		{
			try
			{
				int iIndex = -1;

				// Load system units from the database for combo boxes
				m_SysUnitList.Clear();
				if (!PrefsSingleton.GetUnitListFromDB(ref m_SysUnitList))
				{
					return false;
				}

				this.comboBoxSysUnit.Items.Clear();

				for (int i = 0; i < m_SysUnitList.Count; i++)
				{
					StruUnitInfo sysUnitInfo = (StruUnitInfo)m_SysUnitList[i];
					this.comboBoxSysUnit.Items.Add(sysUnitInfo.UnitDescription);
					// Example: units numbered 3, 5 and 8 with EqnUnitNumber 5 give iIndex 1, the
					// second combo entry.
					if (radioButtonNew.Checked == false && sysUnitInfo.Unit == m_EquInfo.EqnUnitNumber)
					{
						iIndex = i;
					}
				}
				
				if (this.comboBoxSysUnit.Items.Count > 0)
				{
					this.comboBoxSysUnit.SelectedIndex = iIndex;
				}

				return true;
			}
			catch(Exception ex) 
			{
				throw ex;
			}

		}
		#endregion

		#region Form event
		/// <summary>
		/// Opens help using helpProvider's namespace and this form's keyword; any exception is
		/// reported through PromptErrorMsg, not thrown.
		/// </summary>
		private void cmdHelp_Click(object sender, EventArgs e)
		{
			try
			{
				Help.ShowHelp(this, helpProvider.HelpNamespace, helpProvider.GetHelpKeyword(this));
			}
			catch(Exception ex)
			{
				PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.All, true, false);
			}
		}

		private void radioButtonNew_CheckedChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Back follows the same routes as Next in reverse: from Equation it goes to Unit for a new
		/// equation or to Input for an edit, and Unit and Input both go back to Category. On any
		/// other page m_CurPage stays the same, but ShowPage still runs.
		/// </summary>
		private void cmdBack_Click(object sender, System.EventArgs e)
		{
			switch (m_CurPage)
			{
				case enumPageIndex.PageEquation:				
					// Entering the Equation page can disable Next when the description is empty,
					// so it is re-enabled before leaving.
					this.cmdNext.Enabled = true;
					if (this.radioButtonNew.Checked == true)
					{
						m_CurPage = enumPageIndex.PageUnit;
					}
					else
					{
						m_CurPage = enumPageIndex.PageInput;
					}
					break;
				case enumPageIndex.PageUnit:
					m_CurPage = enumPageIndex.PageCategory;
					break;
				case enumPageIndex.PageVerification:
					m_CurPage = enumPageIndex.PageEquation;
					break;
				case enumPageIndex.PageInput:
					m_CurPage = enumPageIndex.PageCategory;
					break;
			}
			this.ShowPage(m_CurPage);
		}

		/// <summary>
		/// Copies the editor text into m_EquInfo.EqnSource and runs EquationTemplate.TestEquation
		/// without changing page, then reports pass or fail in a message box. The overwritten
		/// EqnSource is also what AddEquationToDB later saves.
		/// </summary>
		private void buttonTest_Click(object sender, EventArgs e)
		{
			try
			{
				// Scan editbox text
				m_EquInfo.EqnSource = GetSourceCodeFromScriptControl();

				// equation testing...
				if (EquationTemplate.TestEquation(m_EquInfo, true))
				{
					MessageBox.Show(this, EquationUtility.RM.GetString("EquValidationPass", EquationUtility.CI), 
						this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
				{
					MessageBox.Show(this, EquationUtility.RM.GetString("EquValidationFailure", EquationUtility.CI), 
						this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			catch(Exception ex)	
			{
				if (PrefsSingleton != null)
				{
					PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.All, true, false);
				}
			}
		}

		/// <summary>
		/// Keeps the unit controls in line with the radio buttons. The system combo is usable only
		/// when a system unit is chosen. For a new equation, Next stays disabled until a system
		/// subunit is picked. In edit mode the subunit combo is locked and Next is enabled.
		/// </summary>
		private void radioSysUnit_CheckedChanged(object sender, EventArgs e)
		{
			this.comboBoxSysUnit.Enabled = this.radioSysUnit.Checked;

			// Control comboBoxSysSubunit
			if (this.radioButtonNew.Checked) // Create a new equation
			{
				this.comboBoxSysSubunit.Enabled = this.radioSysUnit.Checked;

				if (this.comboBoxSysSubunit.SelectedIndex < 0 && this.radioSysUnit.Checked == true)
				{
					this.cmdNext.Enabled = false;
				}
				else
				{
					this.cmdNext.Enabled = true;
				}
			}
			else
			{
				this.comboBoxSysSubunit.Enabled = false;
				this.cmdNext.Enabled = true;
			}

			// Control user unit
			this.textUserUnit.Enabled           = !this.radioSysUnit.Checked;
			this.textUserSubunit.Enabled        = !this.radioSysUnit.Checked;
			this.textUserSubunitSymbol.Enabled  = !this.radioSysUnit.Checked;
		}

		/// <summary>
		/// Loads the subunits of the chosen system unit into m_SysSubunitList and
		/// comboBoxSysSubunit in the same order. It then clears the subunit selection and disables
		/// Next, so a subunit must be picked again. A cleared selection (-1) returns at once.
		/// </summary>
		private void comboBoxSysUnit_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.comboBoxSysUnit.SelectedIndex < 0)
			{
				return;
			}

			// Get unit
			StruUnitInfo sysUnitInfo = new StruUnitInfo();
			sysUnitInfo = (StruUnitInfo)m_SysUnitList[this.comboBoxSysUnit.SelectedIndex];

			// Load sub units of the selected unit
			PrefsSingleton.GetSubUnitListFromDB(sysUnitInfo.Unit, ref m_SysSubunitList);

			// Create sub unit list
			this.comboBoxSysSubunit.Items.Clear();
			for (int i = 0; i < m_SysSubunitList.Count; i++)
			{
				StruSubUnitInfo subUnitInfo = new StruSubUnitInfo();
				subUnitInfo = (StruSubUnitInfo)m_SysSubunitList[i];
				this.comboBoxSysSubunit.Items.Add(subUnitInfo.SubUnitDescription);
			}

			// Reset status
			this.comboBoxSysSubunit.SelectedIndex = -1;
			this.cmdNext.Enabled = false;
		}

		/// <summary>
		/// Copies the chosen subunit's symbol, offset and scale into the system text boxes, which
		/// the Unit page's Next step turns into conversion code, and then enables Next.
		/// </summary>
		private void comboBoxSysSubunit_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.comboBoxSysSubunit.SelectedIndex < 0)
			{
				return;
			}
            
			// Set the default properties of the subunit
			if(m_SysSubunitList.Count > 0)
			{
				StruSubUnitInfo subUnitInfo = new StruSubUnitInfo();
				subUnitInfo = (StruSubUnitInfo)m_SysSubunitList[this.comboBoxSysSubunit.SelectedIndex];
				this.textSysSubunitSymbol.Text = subUnitInfo.SubUnitSymbol;
				// ToString uses the current culture, so the decimal separator may not be ".";
				// cmdNext_Click swaps the culture's currency decimal separator for "." when it
				// builds the conversion line.
				this.textSysSubunitOffset.Text = subUnitInfo.SubUnitOffset.ToString();
				this.textSysSubunitScale.Text = subUnitInfo.SubUnitScale.ToString();
				this.cmdNext.Enabled = true;
			}
		}

		/// <summary>
		/// Cancel closes the form on every page except Finish, where ShowPage has also disabled it.
		/// </summary>
		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			if (m_CurPage != enumPageIndex.PageFinish)
			{
				this.Close();
			}
		}

		/// <summary>
		/// Main page router: it checks the current page, fills the shared state, moves m_CurPage
		/// forward and shows the new page. An early return keeps the user on the current page,
		/// because ShowPage is skipped. Exceptions, including those rethrown by the helper methods,
		/// are shown through PromptErrorMsg.
		/// </summary>
		private void cmdNext_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (m_CurPage == enumPageIndex.PageFinish)
				{
					this.Close();
				}
				else
				{
					if (m_CurPage == enumPageIndex.PageCategory)
					{
						// The subunit combo is only usable when creating a new equation.
						this.comboBoxSysSubunit.Enabled = this.radioButtonNew.Checked;
						if (this.radioButtonNew.Checked) // Create a new equation
						{
							// Update unit controls
							if(!UpdateUnitControls())
							{	return;	}

							// Go next page
							m_CurPage = enumPageIndex.PageUnit;
							// With a system unit chosen but no subunit yet, Next starts disabled;
							// picking a subunit enables it again.
							if (this.radioSysUnit.Checked && this.comboBoxSysSubunit.SelectedIndex < 0)
							{
								this.cmdNext.Enabled = false;
							}
							else
							{
								this.cmdNext.Enabled = true;
							}
						}
						else // Edit an existing equation
						{
							// Load equations from DB for the list box
							if (!LoadEquationsFromDB())
							{
								MessageBox.Show(this, EquationUtility.RM.GetString("NoEquation", EquationUtility.CI),  
									this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
								return;
							}

							// Editor control
							m_CurPage = enumPageIndex.PageInput;
						}
					}
					else if (m_CurPage == enumPageIndex.PageInput)
					{
						// Retrieve the full equation record using the stored GUID
						StruShortEquationInfo info = (StruShortEquationInfo)m_EquList[this.listBoxEqulist.SelectedIndex];
						// The list box index maps into m_EquList as built by LoadEquationsFromDB.
						// The call replaces m_EquInfo with the full record for that GUID; if it
						// fails, the user stays on the Input page.
						if (!PrefsSingleton.GetEquationSource(info.EqnGUID, ref m_EquInfo))
						{
							return;
						}

						// Unit controls are refreshed after the record is loaded, so the unit
						// combo can preselect the equation's stored unit number.
						this.textBoxDescription.Text = m_EquInfo.EqnDescription;

						// Update unit controls
						if(!UpdateUnitControls())
						{	return;	}

						this.textSource1.Text = m_EquInfo.EqnSource;

						// Go next page
						m_CurPage = enumPageIndex.PageEquation;
						// Next needs a non-blank description, the same check the Equation page
						// makes before it moves on.
						if (this.textBoxDescription.Text.Trim().Length == 0)
						{
							this.cmdNext.Enabled = false;
						}
						else
						{
							this.cmdNext.Enabled = true;
						}
					}
					else if (m_CurPage == enumPageIndex.PageEquation)
					{
						// Validate equation definition
						if (this.textBoxDescription.Text.Trim().Length == 0)
						{
							return;
						}

						// The source is captured just before testing, so the saved source is the
						// text that passed validation.
						m_EquInfo.EqnSource = GetSourceCodeFromScriptControl();

						// equation testing...
						if (EquationTemplate.TestEquation(m_EquInfo, true) == false)
						{
							return;
						}

						// The trimmed description is carried to the Verification page's output
						// box, which AddEquationToDB saves as EqnDescription.
						this.textBoxDescOut.Text = this.textBoxDescription.Text.Trim();
						if (this.textBoxDescOut.Text.Length == 0)
						{
							this.cmdNext.Enabled = false;
						}

						m_CurPage = enumPageIndex.PageVerification;
					}
					else if (m_CurPage == enumPageIndex.PageUnit)
					{
						// Check unit input
						if (this.radioSysUnit.Checked) // system unit and sub unit must be at least selected
						{
							// Obtain the source code to convert user selected sub unit to default sub unit
							String strConversionCode;
							// Only the index is checked here, not the actual offset and scale
							// values, so the first subunit entry produces only a line break.
							if(this.comboBoxSysSubunit.SelectedIndex == 0)  // case offset = 0  and scale = 1
							{
								strConversionCode = "\r\n";
							}
							else
							{
								String strOffset, strScale;
								System.Globalization.NumberFormatInfo currentInfo = 
									System.Globalization.NumberFormatInfo.CurrentInfo;
								// Example: offset text "32" and scale text "1,8", under a culture
								// whose currency decimal separator is ",", become "32" and "1.8".
								// The generated line is ANSWER0=(ANSWER0-32)/1.8: the offset is
								// subtracted first, then the result is divided by the scale.
								strOffset = string.Format("{0}", this.textSysSubunitOffset.Text);
								strOffset = strOffset.Replace(currentInfo.CurrencyDecimalSeparator, ".");
								strScale = string.Format("{0}", this.textSysSubunitScale.Text);
								strScale = strScale.Replace(currentInfo.CurrencyDecimalSeparator, ".");
								strConversionCode = string.Format(
									"\r\n'Convert user selected subunit to default subunit" +
									"\r\nANSWER0=(ANSWER0-{0})/{1}",
									strOffset, strScale);
							}
							// This replaces the whole primary editor buffer, so source typed
							// earlier is lost when the user comes back through this page.
							textSource1.Text = strConversionCode;
						}
						else // user input
						{
							String strConversionCode = "\r\n";
							// Unit name, subunit name and symbol must not be blank. Scale and
							// offset are not checked here; they are parsed only later, in
							// AddEquationToDB.
							if(this.textUserUnit.Text.Trim() == "" ||
								this.textUserSubunit.Text.Trim() == "" ||
								this.textUserSubunitSymbol.Text.Trim() == "" )
							{
								MessageBox.Show(this, EquationUtility.RM.GetString("ImportEqu_BlankUnitText", EquationUtility.CI), 
									this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);

								return;
							}
							textSource1.Text = strConversionCode;
						}

						// Go next page
						m_CurPage = enumPageIndex.PageEquation;
						if (this.textBoxDescription.Text.Trim().Length == 0)
						{
							this.cmdNext.Enabled = false;
						}
						else
						{
							this.cmdNext.Enabled = true;
						}
					}
					else if (m_CurPage == enumPageIndex.PageVerification)
					{
						//'Create a new equation in database or update an existing equation
						if (!this.AddEquationToDB())
						{
							return;
						}

						// Go next page
						m_CurPage = enumPageIndex.PageFinish;
					}
		
					// Every branch that did not return ends here and shows the page that m_CurPage
					// now names.
					this.ShowPage(m_CurPage);
				}
			}
			catch(Exception ex)
			{
				if (PrefsSingleton != null)
				{
					PrefsSingleton.PromptErrorMsg(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, OutputKey.All, true, false);
				}
			}
		}

		/// <summary>
		/// Sets up both syntax editors, then localizes the form and shows the starting page. The
		/// second editor shows m_strDef with ParaParser, is read-only, and is squeezed to 1 pixel
		/// with its splitter disabled. The main editor uses Parser, which knows the registered
		/// namespaces, the CDocument type and m_Logger.
		/// </summary>
		private void NewCompoundLineWizard_Load(object sender, System.EventArgs e)
		{
			// Hide 2nd editor
            this.Editor2WidthRatio = 0.3f;
			// A width of 1 keeps the second editor visually hidden, and disabling the splitter
			// stops the user from widening it.
			this.panelEditCenterRight.Width = 1;
            this.syntaxEditor2.Readonly = true;
			this.splitterEditCenterRight.Enabled = false;
			this.textSource2.Lexer = ParaParser;
			this.syntaxEditor2.Lexer = ParaParser;
			this.syntaxEditor2.Source = textSource2;

			// Add default string in the right editor
			this.textSource2.Text = m_strDef;
			m_SecondEditExtended = false;

			// Add availalbe external library. Used by syntax editor
			Parser.RegisterNamespace("System");
			Parser.RegisterNamespace("System.Windows.Forms");
			Parser.RegisterNamespace("ACR.PRIVONO.EquationUtility");
			Parser.RegisterNamespace("Microsoft.VisualBasic");
			this.Parser.RegisterType("CDocument", typeof(CDocument), true);
			// The editor's parser sees m_Logger under the name "Logger".
			this.Parser.RegisterObject("Logger", m_Logger);
			this.textSource1.Lexer = Parser;
			this.syntaxEditor.Lexer = Parser;
			this.syntaxEditor.Source = textSource1;
			// The |= adds line numbers to the gutter and keeps its other options.
			this.syntaxEditor.Gutter.Options |= QWhale.Editor.GutterOptions.PaintLineNumbers;

			// Load resources from RESX file
			this.LoadResources();

			// Intermediate initializations
			this.ShowPage(m_CurPage);
		}
		#endregion
	}
}
