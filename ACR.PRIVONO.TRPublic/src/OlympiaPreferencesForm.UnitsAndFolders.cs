using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Reflection;
using System.Security.Principal;
using System.Windows.Forms;

namespace ACR.PRIVONO.TRPublic
{
	/// <summary>
	/// Summary description for Units form.
	/// </summary>
	public partial class OlympiaPreferencesForm : System.Windows.Forms.Form
	{
		#region Event Handlers
		/// <summary>
		/// User wants to add a new subunit.
		/// </summary>
		private void btnAddSub_Click(object sender, System.EventArgs e)
		{
			// The grid's row 0 is its header, so grid row N is the Nth subunit not marked DELETED.
			// Every handler below counts that way, because deleted subunits stay in SubUnitsList
			// until saved.
			try
			{
				//  Go add new unit and default subunit.
				if (comboUnits.SelectedIndex == -1) return;

				InputSubUnit myNewSubUnitForm = new InputSubUnit();
				// If user did something...
				if (myNewSubUnitForm.ShowDialog() == DialogResult.OK)
				{
					// Trim extra blanks, wisecracks. Check if it already exists.
					// '|' separates kind (unit) from description (subunit)
					string desc = myNewSubUnitForm.txtDesc.Text.Replace("|"," ").Trim();
					string unit = myNewSubUnitForm.cmbSymbols.Text.Trim();

					// -1 is passed because a new subunit has no grid row of its own. Edit passes
					// its own row so that keeping the same name is not seen as a duplicate.
					if (CheckSubUnitExists(desc, -1))
					{
						myNewSubUnitForm.Dispose();
						return;
					}

					// The user wants to add a subunit to this unit.
					CUnit SelectedUnit = (CUnit) UnitsSubUnitsList[myCurrentUnitIndex];
					// A unit already ADDED or DELETED keeps that flag. Only an unchanged unit
					// becomes MODIFIED.
					if (SelectedUnit.Unit.Dirty == DirtyFlags.NONE) SelectedUnit.Unit.Dirty = DirtyFlags.MODIFIED;

					// SubUnit -1 marks a subunit that has no stored number yet. ADDED tells the
					// later save to insert it rather than update it.
					CUnit.CSubUnit NewSubUnit = new CUnit.CSubUnit(new StruSubUnitInfo()
						{
							SubUnitDescription = desc,
							SubUnitSymbol = unit,
							SubUnitScale = double.Parse(myNewSubUnitForm.txtScale.Text),
							SubUnitOffset = double.Parse(myNewSubUnitForm.txtOffset.Text),
							SubFactory = false,
							SubUnit = -1,
							Dirty = DirtyFlags.ADDED
						});
					SelectedUnit.SubUnitsList.Add(NewSubUnit);

					SetDirtyUnitsPage();
					// Rebuilds the subunit grid from SubUnitsList so the new row shows up.
					comboUnits_SelectedIndexChanged(null, null);
				}
				myNewSubUnitForm.Dispose();
			}
			catch(Exception ex)
			{
				// double.Parse throws on text that is not a number. That exception lands here and
				// the subunit is not added.
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
			}
		}

		/// <summary>
		/// Selection changed in the subunit grid: enable editing and deleting.
		/// </summary>
		private void c1FlexSubUnits_SelChange(object sender, System.EventArgs e)
		{
			// RowSel 0 is the header, so nothing is enabled for it.
			if (c1FlexSubUnits.RowSel > 0)
			{
				C1.Win.C1FlexGrid.Row myRow = c1FlexSubUnits.Rows[c1FlexSubUnits.RowSel];
				// colorize selected row
				if (myRow[4] != null)
				{
					c1FlexSubUnits.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Always;
					// Column 4 holds the factory flag. Factory subunits can be viewed but not
					// edited or deleted.
					btnEditSub.Enabled = (bool)myRow[4] == true ? false : true;
					// Row 1 is the base subunit. Deleting it goes through btnDelSub_Click as a
					// delete of the whole unit.
					if (c1FlexSubUnits.RowSel == 1)
					{
						// user MUST have at least one subunit
						btnDelSub.Enabled = false;
					}
					else
					{
						btnDelSub.Enabled = (bool)myRow[4] == true ? false : true;
					}
				}
			}
		}

		private void btnDeleteUnit_Click(object sender, System.EventArgs e)
		{
			if (comboUnits.SelectedIndex < 0) return;

			// Only derived units are deleteable.

			// Be sure user wants to delete all subunits as well.

			// Mark current unit as deleted only. Cannot delete factory units.

			int i;
			bool OK2Delete=false;

			// Factory units can never be deleted. The button is disabled so the user cannot try
			// again.
			OK2Delete = !((CUnit) UnitsSubUnitsList[myCurrentUnitIndex]).Unit.Factory;

			if (!OK2Delete)
			{
				btnDeleteUnit.Enabled = false;
				return;
			}

			// Build list of aliased files that use this unit.
			ArrayList aliases = new ArrayList();
			// A unit that aliased files still use must stay. IsUnitAlive fills aliases with their
			// names for the message.
			if (Preferences.PrefsSingleton.IsUnitAlive(
				((CUnit) UnitsSubUnitsList[myCurrentUnitIndex]).Unit.Unit, ref aliases))
			{
				// let user know not to delete
				string whichAliases = "";
				for(i=0; i<aliases.Count; i++)
				{
					whichAliases = whichAliases + "\n\r" + (string) aliases[i];
				}
				MessageBox.Show(
					string.Format(
						Preferences.RM.GetString("CannotDeleteUnit", Preferences.CI),
						whichAliases),
					Preferences.AppName,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				aliases.Clear();
				return;
			}

			// free up memory
			aliases.TrimToSize();

			// Ask user for confirmation
			DialogResult result = MessageBox.Show(
			    string.Format(Preferences.RM.GetString("DeleteUnit", Preferences.CI),
					((CUnit) UnitsSubUnitsList[myCurrentUnitIndex]).Unit.UnitDescription),
					Preferences.AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			// The CUnit stays in UnitsSubUnitsList marked DELETED, together with all its subunits,
			// so the save can remove it. It is only dropped from myUnitsList and the combo.
			if(result == DialogResult.Yes)
			{
				// Yes. Kill the current one
				((CUnit) UnitsSubUnitsList[myCurrentUnitIndex]).SetUnitDirty(DirtyFlags.DELETED);
				((CUnit) UnitsSubUnitsList[myCurrentUnitIndex]).SetAllSubUnitsDirty(DirtyFlags.DELETED);

				// This relies on myUnitsList and comboUnits.Items staying in the same order.
				i = comboUnits.SelectedIndex;
				myUnitsList.RemoveAt(i);
				comboUnits.Items.RemoveAt(i);

				SetDirtyUnitsPage();

				// Falls back to the first unit so a unit is still selected afterwards.
				comboUnits.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Edit the selected subunit.
		/// </summary>
		private void btnEditSub_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (comboUnits.SelectedIndex < 0) return;

				// We must have a valid selection.
				int EditRow = c1FlexSubUnits.RowSel;
				// Row 0 is the header, and a value below 0 means no selection.
				if(EditRow <= 0) return;
				// factory subunits are view only
				if ((bool) c1FlexSubUnits[EditRow,4] == true) return;

				// Pop up a new subunit form filled with the subunit data.
				InputSubUnit myEditSubUnitForm = new InputSubUnit();

				// fill in fields
				myEditSubUnitForm.txtDesc.Text = c1FlexSubUnits.GetData(EditRow,0).ToString();
				myEditSubUnitForm.cmbSymbols.Text = c1FlexSubUnits.GetData(EditRow,1).ToString();
				myEditSubUnitForm.txtScale.Text = c1FlexSubUnits.GetData(EditRow,2).ToString();
				myEditSubUnitForm.txtOffset.Text = c1FlexSubUnits.GetData(EditRow,3).ToString();
				// 1st subunit keeps its scale and offset
				myEditSubUnitForm.txtScale.Enabled = (EditRow == 1)? false : true;
				// The first subunit is the reference for the others, so its scale and offset stay
				// fixed. With the fields disabled, the dialog returns them unchanged.
				myEditSubUnitForm.txtOffset.Enabled = (EditRow == 1)? false : true;

				if(myEditSubUnitForm.ShowDialog() == DialogResult.OK)
				{
					// Trim extra blanks, wisecracks. Check if it already exists.
					// '|' separates kind (unit) from description (subunit)
					string desc = myEditSubUnitForm.txtDesc.Text.Replace("|"," ").Trim();

					// Passes EditRow so the subunit being edited does not count as a duplicate of
					// itself.
					if (CheckSubUnitExists(desc, EditRow))
					{
						myEditSubUnitForm.Dispose();
						return;
					}

					int counter = -1;
					CUnit SelectedUnit = (CUnit) UnitsSubUnitsList[myCurrentUnitIndex];
					if(SelectedUnit.Unit.Dirty == DirtyFlags.NONE)
						SelectedUnit.SetUnitDirty(DirtyFlags.MODIFIED);

					counter = -1;
					for(int i=0; i<SelectedUnit.SubUnitsList.Count; i++)
					{
						CUnit.CSubUnit myCurSub = (CUnit.CSubUnit) SelectedUnit.SubUnitsList[i];
						// Deleted subunits are skipped so the counter lines up with the grid rows.
						if (myCurSub.SubUnit.Dirty != DirtyFlags.DELETED) // we don't show deleted stuff
						{
							counter++;
							if (counter == EditRow - 1)
							{
								myCurSub.SubUnit.SubUnitDescription = myEditSubUnitForm.txtDesc.Text.Replace("|"," ").Trim();
								myCurSub.SubUnit.SubUnitSymbol = myEditSubUnitForm.cmbSymbols.Text.Trim();
								myCurSub.SubUnit.SubUnitScale = double.Parse(myEditSubUnitForm.txtScale.Text);
								myCurSub.SubUnit.SubUnitOffset = double.Parse(myEditSubUnitForm.txtOffset.Text);
								myCurSub.SubUnit.SubFactory = false;

								// A subunit that is not saved yet stays ADDED. Switching it to
								// MODIFIED would make the save update a row that does not exist.
								if (myCurSub.SubUnit.Dirty != DirtyFlags.ADDED)
									myCurSub.SubUnit.Dirty = DirtyFlags.MODIFIED;

								break;	// found it
							}
						}
					}

					// Rebuilds the grid from the edited list.
					comboUnits_SelectedIndexChanged(null, null);
					SetDirtyUnitsPage();
				}
				myEditSubUnitForm.Dispose();
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
			}
		}

		/// <summary>
		/// The user wants to delete a subunit.
		/// </summary>
		private void btnDelSub_Click(object sender, System.EventArgs e)
		{
			if (comboUnits.SelectedIndex < 0) return;

			// If he deletes the subunit that makes the others relevant, like Time,
			// then he must be prompted to remove everything, entire unit.

			// The user wants to delete the selected row. We must have a valid selection.
			int DeleteRow = c1FlexSubUnits.RowSel;
			// RowSel is read here without a range check. The Delete button is only enabled for
			// data rows beyond row 1.
			string DeleteWhat = c1FlexSubUnits.GetData(DeleteRow,0).ToString();

			// Ask for the first row.
			if (DeleteRow == 1)
			{
				if (MessageBox.Show(Preferences.RM.GetString("DeleteAll", Preferences.CI), Preferences.AppName,
						MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
					return;

				// If so delete all.
				System.Windows.Forms.Application.DoEvents();
				
				// Deleting the base subunit removes the entire unit, with the same alias check and
				// confirmation.
				this.btnDeleteUnit_Click(null, null);
				return;
			}
			else
			{
				if(MessageBox.Show(String.Format(Preferences.RM.GetString("DeleteSubunit", Preferences.CI), DeleteWhat),
				    Preferences.AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					System.Windows.Forms.Application.DoEvents();

					// Checking whether spreadsheet has more than just one row
					// has to check the number of rows before we remove a unit
					if (c1FlexSubUnits.Rows.Count > 2)
					{
						int counter = -1;
						CUnit SelectedUnit = (CUnit) UnitsSubUnitsList[myCurrentUnitIndex];
						if(SelectedUnit.Unit.Dirty == DirtyFlags.NONE)
							SelectedUnit.SetUnitDirty(DirtyFlags.MODIFIED);

						counter = -1;
						for(int i=0; i<SelectedUnit.SubUnitsList.Count; i++)
						{
							CUnit.CSubUnit myCurSub = (CUnit.CSubUnit) SelectedUnit.SubUnitsList[i];
							if (myCurSub.SubUnit.Dirty != DirtyFlags.DELETED) // we don't show deleted stuff
							{
								counter++;
								if (counter == DeleteRow - 1)
								{
									// The subunit is only flagged, so it disappears from the grid
									// but is removed at save time.
									myCurSub.SetSubUnitDirty(DirtyFlags.DELETED);
									break;	// found it
								}
							}
						}

						SetDirtyUnitsPage();
						comboUnits_SelectedIndexChanged(null, null);
					}
				}
			}
		}
		#endregion

		#region Properties
		public PrefLimbKey PrefTreeKey
		{
			get {return m_PrefTreeKey;}
			set {m_PrefTreeKey = value;}
		}

		public bool IsChangeUnits
		{
			get	{ return m_IsChangeUnits; }
			set { m_IsChangeUnits = value; }
		}
		#endregion

		#region Helper functions
		private void ConfigureHelp()
		{
			try
			{
				helpProvider.HelpNamespace =
					Preferences.PathToHelpFiles()
					+ Preferences.RM.GetString("HelpFile", Preferences.CI);
			}
			catch(Exception)
			{
			}
		}
		#endregion

		#region Internal classes

		// Master list of units.
		internal class CUnit
		{
			public StruUnitInfo Unit;
			public ArrayList SubUnitsList;

			public CUnit(StruUnitInfo UnitInfo, bool UnitFactory, ArrayList SubUnits)
			{
				Unit = UnitInfo;
				// The Factory flag passed in overrides whatever UnitInfo carried.
				Unit.Factory = UnitFactory;
				SubUnitsList = new ArrayList();
				// Each entry of SubUnits must be a StruSubUnitInfo, or the cast throws.
				for (int i = 0; i < SubUnits.Count; i++)
				{
					CSubUnit SubUnit = new CSubUnit((StruSubUnitInfo) SubUnits[i]);
					SubUnitsList.Add(SubUnit);
				}
				SubUnitsList.TrimToSize();
			}

			public void SetUnitDirty(DirtyFlags Dirty)
			{
				Unit.Dirty = Dirty;
			}

			/// <summary>
			/// Used when a whole unit is deleted, so that all its subunits are saved as deleted
			/// too.
			/// </summary>
			public void SetAllSubUnitsDirty(DirtyFlags Dirty)
			{
				for (int i = 0; i < SubUnitsList.Count; i++)
				{
					CSubUnit theSubUnit = (CSubUnit) SubUnitsList[i];
					theSubUnit.SetSubUnitDirty(Dirty);
				}
			}

			// SubUnits are the data for each inserted unit (Entity, Velocity, etc).
			internal class CSubUnit
			{
				public StruSubUnitInfo SubUnit;

				public CSubUnit(StruSubUnitInfo mySub)
				{
					SubUnit = mySub;
				}

				public void SetSubUnitDirty(DirtyFlags Dirty)
				{
					SubUnit.Dirty = Dirty;
				}
			}
		}

		#endregion

		private void btnAddNewUnit_Click(object sender, System.EventArgs e)
		{
			// Present our new unit dialog control.
			AddNewUnit myAddNewUnit = new AddNewUnit();
			// Did the user cancel or add a new unit?
			if (myAddNewUnit.ShowDialog(this) == DialogResult.OK)
			{
				// Update the form. This wants to have the control re-draw.
				this.Update();

				// Create and add the unit and default subunit.
				StruUnitInfo myNewUnit;
				StruSubUnitInfo myNewSubUnit;
				myNewUnit = new StruUnitInfo();
				myNewSubUnit = new StruSubUnitInfo();

				// We must have a new unit.
				int greatestUnitIndex = Preferences.MAXFACTORYUNITS;
				// Only user units are considered, so user unit numbers start above 999. For
				// example, no user units gives 1000, and user units 1000 and 1003 give 1004.
				// Factory unit numbers are ignored.
				for (int i = 0; i < UnitsSubUnitsList.Count; i++)
				{
					CUnit theUnit = (CUnit)UnitsSubUnitsList[i];
					if (!theUnit.Unit.Factory)
					{

						if (greatestUnitIndex < theUnit.Unit.Unit)
							greatestUnitIndex = theUnit.Unit.Unit;
					}
				}
				greatestUnitIndex++;

				// Add unit and default subunit.
				myNewUnit.Unit = greatestUnitIndex;
				myNewUnit.UnitDescription = myAddNewUnit.GetUnitCategory();
				myNewUnit.Factory = false;
				myNewUnit.Dirty = DirtyFlags.ADDED;

				// The default subunit is number 0 with scale 1 and offset 0. It is the base that
				// the unit's other subunits are expressed against.
				myNewSubUnit.Unit = myNewUnit.Unit;
				myNewSubUnit.UnitDescription = myNewUnit.UnitDescription;
				myNewSubUnit.SubUnit = 0;
				myNewSubUnit.SubUnitDescription = myAddNewUnit.GetSubunitDescription();
				myNewSubUnit.SubUnitOffset = 0;
				myNewSubUnit.SubUnitScale = 1;
				myNewSubUnit.SubUnitSymbol = myAddNewUnit.GetSymbol();
				myNewSubUnit.SubFactory = false;
				myNewSubUnit.Dirty = DirtyFlags.ADDED;

				// Add the new unit and default subunit to our member lists.
				myUnitsList.Add(myNewUnit);

				// The CUnit starts with an empty list, and the default subunit is added right
				// after.
				UnitsSubUnitsList.Add(new CUnit(myNewUnit, false, new ArrayList()));
				this.comboUnits.Items.Add(myNewUnit.UnitDescription);
				CUnit.CSubUnit new_sub_unit = new CUnit.CSubUnit(myNewSubUnit);
				// Takes the last entry of UnitsSubUnitsList, which is the CUnit just added.
				// Deleted units stay in that list, so the combo count cannot be used here.
				CUnit unit = (CUnit)UnitsSubUnitsList[UnitsSubUnitsList.Count - 1];
				unit.SubUnitsList.Clear();
				unit.SubUnitsList.Add(new_sub_unit);

				// Select the last one we added.
				comboUnits.SelectedIndex = comboUnits.Items.Count - 1;
				SetDirtyUnitsPage();

				// Set Delete Unit button. Don't allow deletion of factory units.
				int i1 = UnitsSubUnitsList.Count - 1;
				// A newly added unit is never a factory unit, so this enables Delete.
				btnDeleteUnit.Enabled = !((CUnit) UnitsSubUnitsList[i1]).Unit.Factory;
				c1FlexSubUnits.Redraw = true;

				this.Cursor = Cursors.Default;
			}
		}

		private void buttonDataFolderFind_Click(object sender, System.EventArgs e)
		{
			// Opens the data folder in Explorer. Unlike the config folder version, this call has
			// no try/catch.
			System.Diagnostics.Process.Start("explorer.exe", textDataFolder.Text.Trim());
		}

		private void buttonDataFolderRestore_Click(object sender, System.EventArgs e)
		{
			textDataFolder.Text = Preferences.DefaultDataFolder();
		}

		private void buttonDataFolderChange_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog FolderDialog = new FolderBrowserDialog();
			try
			{
				FolderDialog.Description = Preferences.RM.GetString("folderSelect", Preferences.CI);
				FolderDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
				FolderDialog.SelectedPath = textDataFolder.Text;
				if (FolderDialog.ShowDialog() == DialogResult.OK)
				{
					textDataFolder.Text = FolderDialog.SelectedPath;
				}

			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
			}
			finally
			{
				FolderDialog.Dispose();
			}
		}

		/// <summary>
		/// Changing the config folder needs administrator rights.
		/// </summary>
		private void checkConfigFolder_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (checkConfigFolder.Checked)
				{
					WindowsPrincipal wp = new WindowsPrincipal(WindowsIdentity.GetCurrent());
					if (wp.IsInRole(WindowsBuiltInRole.Administrator))
						groupConfigFolderTarget.Enabled = true;
					else
					{
						// Setting Checked to false raises this handler again, which takes the else
						// branch and disables the group again.
						groupConfigFolderTarget.Enabled = checkConfigFolder.Checked = false;
						MessageBox.Show(this, Preferences.MsgRunAs, Preferences.AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
				else
					groupConfigFolderTarget.Enabled = false;

				System.Windows.Forms.Application.DoEvents();
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
			}
		}

		private void buttonConfigFolderRestore_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Only fills in the text box. The path is not applied here.
				textConfigFolder.Text = Preferences.PrefsSingleton.DefaultConfigFolderPath;
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
			}
		}

		private void buttonConfigFolderFind_Click(object sender, System.EventArgs e)
		{
			try
			{
				Process.Start("explorer.exe", textConfigFolder.Text.Trim());
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
			}
		}

		private void buttonConfigFolderChange_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog FolderDialog = new FolderBrowserDialog();
			try
			{
				FolderDialog.Description = Preferences.RM.GetString("folderSelect", Preferences.CI);
				FolderDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
				// The dialog starts at the current path. On Cancel the text box stays as it was.
				FolderDialog.SelectedPath = textConfigFolder.Text;
				if (FolderDialog.ShowDialog() == DialogResult.OK)
				{
					textConfigFolder.Text = FolderDialog.SelectedPath;
				}
			}
			catch(Exception ex)
			{
				Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.ErrorOutput, true, false);
			}
			finally
			{
				FolderDialog.Dispose();
			}
		}
	}
}
