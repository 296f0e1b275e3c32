/*
 * Event handlers for a smart-reader setup control: they style the focused grid cell by row and
 * column, turn the selected row into an item index, size the grid columns, filter keystrokes, send
 * the dialog buttons' clicks to the logger, and lay out the button group. The grid is read as
 * fixed rows: a header block of rows 0 to 5, then eight blocks of four rows, one block per reader
 * item. SmartReaderGrid_AfterSelChange writes ClickItem and SRSetupGUI_MouseDown reads it, so a
 * mouse-down reports whichever block was selected last. Each handler catches its exceptions and
 * reports them through Preferences.PrefsSingleton with the logger name attached.
 */
using System ;
using System.Windows.Forms ;
using System.Drawing ;
using System.IO ;
using System.Reflection ;
using C1.Win.C1FlexGrid;
using ACR.PRIVONO.TRPublic ;
using ACR.PRIVONO.TRDrivers;
using ACR.PRIVONO.TRFileFrames;

namespace ACR.SRLogger {
	public partial class SRSetupGUI : System.Windows.Forms.UserControl {
		#region Private Routines
		/// <summary>
		/// Runs when a cell gets focus and picks the focus style from fixed row and column numbers.
		/// A light focus rectangle with a white background marks a cell that looks editable. No
		/// rectangle, or a light gray background, marks a label, title or blank cell.
		/// </summary>
		private void SmartReaderGrid_EnterCell(object sender, System.EventArgs e) {
			try {
				int row = 0;
				int col = 0;
				int colCnt = 0;

				row = this.SmartReaderGrid.RowSel;
				col = this.SmartReaderGrid.ColSel;
				// Rows 1, 6, 10 and so on up to 34 are the first row of each block. Rows 7, 11 and
				// so on to 35, and rows 9, 13 and so on to 37, are the data rows of each item
				// block.
				switch(row) {
					case 0:
						this.SmartReaderGrid.FocusRect = FocusRectEnum.None;
						break;
					case 1:
					case 6:
					case 10:
					case 14:
					case 18:
					case 22:
					case 26:
					case 30:
					case 34:
						this.SmartReaderGrid.Styles.Focus.BackColor = Color.LightGray;
						this.SmartReaderGrid.FocusRect = FocusRectEnum.None;
						break;
					case 3: // dc blank
						switch(col) {
							case 1: // dc
							case 2: // filename
							case 3: // file rollover size
							case 4: // logger rollover
							case 5: // and
								this.SmartReaderGrid.FocusRect = FocusRectEnum.Light;
								this.SmartReaderGrid.Styles.Focus.BackColor = Color.White;
								break;
							case 0: // dc blank
								this.SmartReaderGrid.Styles.Focus.BackColor = Color.White;
								this.SmartReaderGrid.FocusRect = FocusRectEnum.None;
								break;
						}
						break;
					case 5: // serial params
						switch(col) {
							case 1: // setting type
							case 2: // setting type
								this.SmartReaderGrid.FocusRect = FocusRectEnum.Light;
								this.SmartReaderGrid.Styles.Focus.BackColor = Color.White;
								break;
							case 0:
							case 3:
							case 4:
							case 5:
								this.SmartReaderGrid.Styles.Focus.BackColor = Color.White;
								this.SmartReaderGrid.FocusRect = FocusRectEnum.None;
								break;
						}
						break;
					case 9:  // 1
					case 13: // 2
					case 17: // 3
					case 21: // 4
					case 25: // 5
					case 29: // 6
					case 33: // 7
					case 37: // 8
						switch(col) {
							case 1: // text
							case 2: // text
							case 3: // num
								this.SmartReaderGrid.FocusRect = FocusRectEnum.Light;
								this.SmartReaderGrid.Styles.Focus.BackColor = Color.White;
								break;
							case 0: // blank
							case 5: // checkbox
								this.SmartReaderGrid.Styles.Focus.BackColor = Color.White;
								this.SmartReaderGrid.FocusRect = FocusRectEnum.None;
								break;
							case 4: // spanning
								// Turns on editing for the whole row before the focus rectangle is
								// chosen for the spanning column.
								this.SmartReaderGrid.Rows[row].AllowEditing = true;
								this.SmartReaderGrid.Styles.Focus.BackColor = Color.White;
								// Each pass overwrites FocusRect, so the value left is the one
								// chosen for index 7, the last of the eight items.
								for(colCnt = 0;colCnt<8;colCnt++) {
									if(m_objSmartReader[colCnt].IsSpanning) {
										this.SmartReaderGrid.FocusRect = FocusRectEnum.Light;
									} else {
										this.SmartReaderGrid.FocusRect = FocusRectEnum.None;
									}
								}
								break;
						}
						break;
					case 7: // 1
					case 11: // 2
					case 15: // 3
					case 19: // 4
					case 23: // 5
					case 27: // 6
					case 31: // 7
					case 35: // 8
						switch(col) {
							case 3: // num
								this.SmartReaderGrid.FocusRect = FocusRectEnum.Light;
								this.SmartReaderGrid.Styles.Focus.BackColor = Color.White;
								break;
							case 0: // blank
							case 1: // text
							case 2: // text
							case 4: // spanning
							case 5: // time
								this.SmartReaderGrid.Styles.Focus.BackColor = Color.White;
								this.SmartReaderGrid.FocusRect = FocusRectEnum.None;
								break;
						}
						break;
					case 2: // fd blank
					case 4: // idle params
					case 8: // 1
					case 12: // 2
					case 16: // 3
					case 20: // 4
					case 24: // 5
					case 28: // 6
					case 32: // 7
					case 36: // 8
						// In these rows only column 0 gets a white background. Columns 1 to 5 are
						// shaded light gray, and no cell shows a focus rectangle.
						switch(col) {
							case 0: // blank
								this.SmartReaderGrid.Styles.Focus.BackColor = Color.White;
								this.SmartReaderGrid.FocusRect = FocusRectEnum.None;
								break;
							case 1: // text
							case 2: // text
							case 3: // title
							case 4: // title
							case 5: // title
								this.SmartReaderGrid.Styles.Focus.BackColor = Color.LightGray;
								this.SmartReaderGrid.FocusRect = FocusRectEnum.None;
								break;
						}
						break;
				} //switch(row)
			} //try
			catch(System.Exception ex) {
				Preferences.PrefsSingleton.PromptMsg(m_objSmartReader.LoggerName+" SmartReaderGrid_EnterCell",ex.Message);
			} //catch
		}

		/// <summary>
		/// Maps the selected row to ClickItem: header rows 0 to 5 give -1, and from row 6 every
		/// four rows form one item, so ClickItem is (row - 6) / 4. For example, row 23 gives (23 -
		/// 6) / 4 = 4, the fifth item.
		/// </summary>
		private void SmartReaderGrid_AfterSelChange(object sender, RangeEventArgs e) {
			try {
				int intCurrRow;
				intCurrRow = this.SmartReaderGrid.RowSel;
				switch(intCurrRow) {
					case 0:		// DC File Path
					case 1:
					case 2:
					case 3:
					case 4:
					case 5:
						ClickItem = -1;
						break;
					case 6:		// FD1
					case 7:
					case 8:
					case 9:
						ClickItem = 0;
						break;
					case 10:	// FD2
					case 11:
					case 12:
					case 13:
						ClickItem = 1;
						break;
					case 14:	// FD3
					case 15:
					case 16:
					case 17:
						ClickItem = 2;
						break;
					case 18:	// FD4
					case 19:
					case 20:
					case 21:
						ClickItem = 3;
						break;
					case 22:	// FD5
					case 23:
					case 24:
					case 25:
						ClickItem = 4;
						break;
					case 26:	// FD6
					case 27:
					case 28:
					case 29:
						ClickItem = 5;
						break;
					case 30:	// FD7
					case 31:
					case 32:
					case 33:
						ClickItem = 6;
						break;
					case 34:	// FD8
					case 35:
					case 36:
					case 37:
						ClickItem = 7;
						break;
					// Rows past 37 leave ClickItem at its previous value.
					default:
						break;
				} //switch(intCurrRow)
			} //try 
			catch(System.Exception ex) {
				Preferences.PrefsSingleton.PromptMsg(m_objSmartReader.LoggerName+" SmartReaderGrid_AfterSelChange",ex.Message);
			} //catch
		}

		/// <summary>
		/// Builds the click arguments with MouseButtons.Right whichever button was pressed, and
		/// passes the logger name, the last ClickItem and the mouse coordinates to the reader's
		/// StatusGUIMouseClicked.
		/// </summary>
		private void SRSetupGUI_MouseDown(object sender, MouseEventArgs e) {
			LoggerMouseClickArgs preferencesMouseClickEventArgs;

			try {
				preferencesMouseClickEventArgs = new LoggerMouseClickArgs(MouseButtons.Right,m_objSmartReader.LoggerName,ClickItem,e.X,e.Y);
				m_objSmartReader.StatusGUIMouseClicked(preferencesMouseClickEventArgs);
			} //try
			catch(System.Exception ex) {
				Preferences.PrefsSingleton.PromptMsg(m_objSmartReader.LoggerName+" SRSetupGUI-MouseDown",ex.Message);
			} //catch
		}
		/// <summary>
		/// Gives column 0 the control width divided by (column count - 1), then splits what is left
		/// evenly over the other columns. For example, width 600 with 6 columns gives column 0 a
		/// width of 120 and each other column (600 - 120) / 5 = 96. Integer division can leave a
		/// few pixels unused.
		/// </summary>
		private void SmartReaderGrid_Resize(object sender, System.EventArgs e) {	
			// Only runs with three or more columns; with fewer the grid keeps its current widths.
			if(this.SmartReaderGrid.Cols.Count > 2) {
				for(int i = 0; i < this.SmartReaderGrid.Cols.Count; i++) { 
					if(i == 0) {
						this.SmartReaderGrid.Cols[i].Width = this.Width/(this.SmartReaderGrid.Cols.Count - 1);
					} else {
						// Relies on column 0 having been sized in the first pass of this loop.
						this.SmartReaderGrid.Cols[i].Width = (this.Width-this.SmartReaderGrid.Cols[0].Width)/(this.SmartReaderGrid.Cols.Count-1);
					}
				}
			}
		}

		/// <summary>
		/// Marks Tab as handled so the grid does not act on it while cells are not being edited.
		/// </summary>
		private void SmartReaderGrid_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
			try {
				// Ignore Tab keystroke
				if(e.KeyCode == Keys.Tab) e.Handled = true;
			} //try
			catch (System.Security.SecurityException ex) {
				// Only a SecurityException is caught here; any other exception leaves the handler.
				Preferences.PrefsSingleton.PromptMsg(m_objSmartReader.LoggerName, ex.Message);
			} //catch
		}
		
		/// <summary>
		/// Same Tab suppression as the KeyDown handler, for a cell that is in edit mode.
		/// </summary>
		private void SmartReaderGrid_KeyDownEdit(object sender, C1.Win.C1FlexGrid.KeyEditEventArgs e) {
			try {
				// Ignore Tab keystroke
				if(e.KeyCode == Keys.Tab) e.Handled = true;
			} //try
			catch (System.Security.SecurityException ex) {
				Preferences.PrefsSingleton.PromptMsg(m_objSmartReader.LoggerName, ex.Message);
			} //catch
		}

		private void SmartReaderGrid_KeyPressEdit(object sender, C1.Win.C1FlexGrid.KeyPressEditEventArgs e) {
			try {
				// Ignore Tab keystroke
				if(e.KeyChar == '\t') e.Handled = true;
				// Filters typed characters only in columns 1 to 3 of rows 9, 13 and so on to 37;
				// other cells accept any key except Tab.
				switch(e.Row) {
					case 9:  // 1
					case 13: // 2
					case 17: // 3
					case 21: // 4
					case 25: // 5
					case 29: // 6
					case 33: // 7
					case 37: // 8
						switch(e.Col) {
							case 1: // text
							case 2: // text
							case 3: // num
								// The digits '0' to '9' (codes 48 to 57) pass; every other
								// character is first marked handled, which drops it from the
								// editor.
								if(e.KeyChar > 47 && e.KeyChar < 58);
								else e.Handled = true;
								// Lets '-' and '.' back in, the only two characters between ','
								// and '/'.
								if(e.KeyChar > ',' && e.KeyChar < '/') {
									e.Handled = false;
								}
								// Lets backspace (code 8) through so typed characters can still be
								// deleted.
								if(e.KeyChar == 8) {
									e.Handled = false;
								}
								if(e.KeyChar == ' ') {
									e.Handled = true;
								}
								break;
						}
						break;
				}
			} //try
			catch (System.Security.SecurityException ex) {
				Preferences.PrefsSingleton.PromptMsg(m_objSmartReader.LoggerName, ex.Message);
			} //catch
			catch (System.Exception ex) {
				Preferences.PrefsSingleton.PromptMsg(m_objSmartReader.LoggerName+" SmartReaderGrid_KeyPressEdit",ex.Message);
			} //catch
		}
		#endregion
		#region Button Press Familiar
		/// <summary>
		/// OK, Apply, Cancel and Help each forward one BaseLoggerEventKey to the logger's
		/// OnLoggerEvent. The logger acts on the click; this control does not.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e) {
			string strMsg="";
			try {
				// The suffix is built before the call so an error report names the logger; if
				// reading LoggerName throws, the report carries the method name only.
				strMsg = " : "+m_objSmartReader.LoggerName;
				m_objSmartReader.LoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.ButtonOK);
			} //try
			catch (Exception excpt) {
				Preferences.PrefsSingleton.PromptErrorMsg(excpt,MethodBase.GetCurrentMethod().Name+strMsg,MethodBase.GetCurrentMethod().DeclaringType.Name,OutputKey.Console);
			} //catch
		}
		private void buttonApply_Click(object sender, System.EventArgs e) {
			string strMsg="";
			try {
				strMsg = " : "+m_objSmartReader.LoggerName;
				m_objSmartReader.LoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.ButtonApply);
			} //try
			catch (Exception excpt) {
				Preferences.PrefsSingleton.PromptErrorMsg(excpt,MethodBase.GetCurrentMethod().Name+strMsg,MethodBase.GetCurrentMethod().DeclaringType.Name,OutputKey.Console);
			} //catch
		}
		private void buttonCancel_Click(object sender, System.EventArgs e) {
			string strMsg="";
			try {
				strMsg = " : "+m_objSmartReader.LoggerName;
				m_objSmartReader.LoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.ButtonCancel);
			} //try
			catch (Exception excpt) {
				Preferences.PrefsSingleton.PromptErrorMsg(excpt,MethodBase.GetCurrentMethod().Name+strMsg,MethodBase.GetCurrentMethod().DeclaringType.Name,OutputKey.Console);
			} //catch
			}
		private void buttonHelp_Click(object sender, System.EventArgs e) {
			string strMsg="";
			try {
				strMsg = " : "+m_objSmartReader.LoggerName;
				m_objSmartReader.LoggerDisplay.BLogger.OnLoggerEvent(BaseLoggerEventKey.ButtonHelp);
			} //try
			catch (Exception excpt) {
				Preferences.PrefsSingleton.PromptErrorMsg(excpt,MethodBase.GetCurrentMethod().Name+strMsg,MethodBase.GetCurrentMethod().DeclaringType.Name,OutputKey.Console);
			} //catch
		}
		/// <summary>
		/// Places the buttons from right to left with a 13-pixel gap: Cancel, then Apply, then OK,
		/// with Help fixed near the left edge. For example, a 400-pixel group with 75-pixel buttons
		/// puts Cancel at 312, Apply at 224, OK at 136 and Help at 16.
		/// </summary>
		private void groupButtons_Resize(object sender, System.EventArgs e) {	
			string strMsg="";
			try {
				int xFirst=0;
				int xSecond=0;
				int xThird=0;
				int xFourth=0;

				strMsg = " : "+m_objSmartReader.LoggerName;
				//Find Cancel Button x index
				xFirst = (int)this.groupButtons.Width - (int)(this.buttonCancel.Width+13);
				// If Cancel alone does not fit, all four buttons go to x = 0.
				if(xFirst < 0) {
					xFirst = 0;
					xSecond = 0;
					xThird = 0;
					xFourth = 0;
				}
				else {
					//Find Apply Buttom x index
					xSecond = xFirst - (int)(this.buttonApply.Width+13);
					// When Apply does not fit to the left of Cancel, it is moved 13 pixels left of
					// Cancel's edge instead, so the two overlap rather than going off the left
					// side. OK is handled the same way below.
					if(xSecond < 0) {
						if(xFirst > 0) {
							xSecond = xFirst- 13;
						}
						else {
							xSecond = 0;
						}
					}
					//Find OK Button x index
					xThird = xSecond - (int)(this.buttonOK.Width+13);
					if(xThird < 0) {
						if(xSecond > 0) {
							xThird = xSecond- 13;
						}
						else {
							xThird = 0;
						}
					}
					//Find Help Button x index
					xFourth = 16;
					if(xThird < xFourth) {
						if(xThird > 0) {
							xFourth = xThird- 13;
						}
						else {
							xFourth = 0;
						}
					}
				}
				//Change buttons' x indexes
				this.buttonCancel.Left = xFirst;
				this.buttonApply.Left = xSecond;
				this.buttonOK.Left = xThird;
				this.buttonHelp.Left = xFourth;
			} //try
			catch (Exception excpt) {
				Preferences.PrefsSingleton.PromptErrorMsg(excpt,MethodBase.GetCurrentMethod().Name+strMsg,MethodBase.GetCurrentMethod().DeclaringType.Name,OutputKey.Console);
			} //catch
		}
		#endregion
		#region Delegates
		/// <summary>
		/// Parameterless delegate types with no return value; any method that takes no arguments
		/// and returns void matches them.
		/// </summary>
		private delegate void UpdateControlDelegate();
		private delegate void UpdateRealtimeDelegate();
		#endregion
	} //SRSetupGUI
} //ACR.SRLogger
