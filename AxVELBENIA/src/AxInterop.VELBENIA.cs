/*
 * Implements the VELBENIA._DBasicIdeCtlEvents interface and forwards each of its callbacks to the
 * AxBasicIdeCtl given at construction. Each callback packs its arguments into an event-argument
 * object, or a plain EventArgs when it has none, and passes it to the parent's matching RaiseOn
 * method with the parent as sender. For ref parameters, the callback copies the argument object's
 * fields back after the parent returns, so code run from that call can change or cancel the
 * caller's values. The only state is the parent reference. The five small classes at the top each
 * carry one public string field for callbacks with a single string argument.
 */
using System;
using System.Windows.Forms;

namespace AxVELBENIA
{
	/// <summary>
	/// Holds the trace text for DebugTrace. The field is public and writable, and DebugTrace copies
	/// its final value back to the caller's ref argument.
	/// </summary>
	public class _DBasicIdeCtlEvents_DebugTraceEvent
	{
		public string text;
		public _DBasicIdeCtlEvents_DebugTraceEvent(string text)
		{
			this.text = text;
		}
	}
		
	/// <summary>
	/// Holds the file name for MacroEnd. Whatever the field holds after the parent's
	/// RaiseOnMacroEnd returns becomes the caller's fileName.
	/// </summary>
	public class _DBasicIdeCtlEvents_MacroEndEvent
	{
		public string fileName;
		public _DBasicIdeCtlEvents_MacroEndEvent(string fileName)
		{
			this.fileName = fileName;
		}
	}
		
	/// <summary>
	/// Holds the file name for MacroBegin; it is copied back the same way as for MacroEnd.
	/// </summary>
	public class _DBasicIdeCtlEvents_MacroBeginEvent
	{
		public string fileName;
		public _DBasicIdeCtlEvents_MacroBeginEvent(string fileName)
		{
			this.fileName = fileName;
		}
	}
		
	/// <summary>
	/// Holds the help text for Help, which reads the field back after raising.
	/// </summary>
	public class _DBasicIdeCtlEvents_HelpEvent
	{
		public string text;
		public _DBasicIdeCtlEvents_HelpEvent(string text)
		{
			this.text = text;
		}
	}
		
	/// <summary>
	/// Holds the printed text for DebugPrint, which reads the field back into its ref argument.
	/// </summary>
	public class _DBasicIdeCtlEvents_DebugPrintEvent
	{
		public string text;
		public _DBasicIdeCtlEvents_DebugPrintEvent(string text)
		{
			this.text = text;
		}
	}
		
	/// <summary>
	/// Each method builds a fresh argument object per call, so nothing leaks between callbacks.
	/// </summary>
	public class AxBasicIdeCtlEventMulticaster : VELBENIA._DBasicIdeCtlEvents
	{
		/// <summary>
		/// Assigned once in the constructor and never checked. If it is null, every callback throws
		/// NullReferenceException when it reaches parent.RaiseOn.
		/// </summary>
		AxBasicIdeCtl parent;
		public AxBasicIdeCtlEventMulticaster(AxBasicIdeCtl parent)
		{
			this.parent = parent;
		}
		public virtual void MouseUp(short button, short shift,int x,int y)
		{
			// The mouse values are passed by value, so changes made to the argument object are not
			// seen by the caller.
			_DBasicIdeCtlEvents_MouseUpEvent e = new _DBasicIdeCtlEvents_MouseUpEvent(button,shift,x,y);
			parent.RaiseOnMouseUpEvent(parent, e);
		}
			
		public virtual void MouseMove(short button, short shift,int x,int y)
		{
			_DBasicIdeCtlEvents_MouseMoveEvent e = new _DBasicIdeCtlEvents_MouseMoveEvent(button,shift,x,y);
			parent.RaiseOnMouseMoveEvent(parent, e);
		}
			
		public virtual void MouseDown(short button, short shift,int x,int y)
		{
			_DBasicIdeCtlEvents_MouseDownEvent e = new _DBasicIdeCtlEvents_MouseDownEvent(button,shift,x,y);
			parent.RaiseOnMouseDownEvent(parent, e);
		}
			
		public virtual void KeyUp(ref short keyCode, short shift)
		{
			// Only keyCode goes back to the caller; shift is by value. For example, if e.keyCode
			// is 0 after raising, the caller's keyCode becomes 0.
			_DBasicIdeCtlEvents_KeyUpEvent e = new _DBasicIdeCtlEvents_KeyUpEvent(keyCode,shift);
			parent.RaiseOnKeyUpEvent(parent, e);
			keyCode = e.keyCode;
		}
			
		public virtual void KeyPress(ref short keyAscii)
		{
			// keyAscii is read back from e after the parent returns. Setting it there replaces the
			// character the caller sees.
			_DBasicIdeCtlEvents_KeyPressEvent e = new _DBasicIdeCtlEvents_KeyPressEvent(keyAscii);
			parent.RaiseOnKeyPressEvent(parent, e);
			keyAscii = e.keyAscii;
		}
			
		public virtual void KeyDown(ref short keyCode, short shift)
		{
			_DBasicIdeCtlEvents_KeyDownEvent e = new _DBasicIdeCtlEvents_KeyDownEvent(keyCode,shift);
			parent.RaiseOnKeyDownEvent(parent, e);
			keyCode = e.keyCode;
		}
			
		public virtual void ErrorLog(short index)
		{
			_DBasicIdeCtlEvents_ErrorLogEvent e = new _DBasicIdeCtlEvents_ErrorLogEvent(index);
			parent.RaiseOnErrorLog(parent, e);
		}
			
		public virtual void SelChange()
		{
			// Callbacks without arguments pass a new EventArgs rather than EventArgs.Empty.
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnSelChange(parent, e);
		}
			
		public virtual void MapMacroName(ref string baseName, ref string fileName)
		{
			// Both names travel in and out. baseName and fileName are each overwritten from e
			// after raising.
			_DBasicIdeCtlEvents_MapMacroNameEvent e = new _DBasicIdeCtlEvents_MapMacroNameEvent(baseName,fileName);
			parent.RaiseOnMapMacroName(parent, e);
			baseName = e.baseName;
			fileName = e.fileName;
		}
			
		public virtual void DebugClear()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnDebugClear(parent, e);
		}
			
		public virtual void ModalIdeDialog(bool displayed)
		{
			// displayed is by value, so nothing is returned from this notification.
			_DBasicIdeCtlEvents_ModalIdeDialogEvent e = new _DBasicIdeCtlEvents_ModalIdeDialogEvent(displayed);
			parent.RaiseOnModalIdeDialog(parent, e);
		}
			
		public virtual void FileMRUChange()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnFileMRUChange(parent, e);
		}
			
		public virtual void OpenSheet(short sheet)
		{
			_DBasicIdeCtlEvents_OpenSheetEvent e = new _DBasicIdeCtlEvents_OpenSheetEvent(sheet);
			parent.RaiseOnOpenSheet(parent, e);
		}
			
		public virtual void ActiveSheetChange()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnActiveSheetChange(parent, e);
		}
			
		public virtual void LeaveDesignMode(ref bool cancel)
		{
			// The cancel flag is copied back after raising. If e.cancel is true when the parent
			// returns, the caller receives true.
			_DBasicIdeCtlEvents_LeaveDesignModeEvent e = new _DBasicIdeCtlEvents_LeaveDesignModeEvent(cancel);
			parent.RaiseOnLeaveDesignMode(parent, e);
			cancel = e.cancel;
		}
			
		public virtual void EnterDesignMode(ref bool cancel)
		{
			_DBasicIdeCtlEvents_EnterDesignModeEvent e = new _DBasicIdeCtlEvents_EnterDesignModeEvent(cancel);
			parent.RaiseOnEnterDesignMode(parent, e);
			cancel = e.cancel;
		}
			
		public virtual void OverrideModalWindowOwner(ref int hWndOwner)
		{
			// hWndOwner is an int handle, and its value is copied back from e. A changed owner
			// handle reaches the caller.
			_DBasicIdeCtlEvents_OverrideModalWindowOwnerEvent e = new _DBasicIdeCtlEvents_OverrideModalWindowOwnerEvent(hWndOwner);
			parent.RaiseOnOverrideModalWindowOwner(parent, e);
			hWndOwner = e.hWndOwner;
		}
			
		public virtual void HandleError()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnHandleError(parent, e);
		}
			
		public virtual void DebugTrace(ref string text)
		{
			_DBasicIdeCtlEvents_DebugTraceEvent e = new _DBasicIdeCtlEvents_DebugTraceEvent(text);
			parent.RaiseOnDebugTrace(parent, e);
			text = e.text;
		}
			
		public virtual void ModalDialog(bool displayed)
		{
			_DBasicIdeCtlEvents_ModalDialogEvent e = new _DBasicIdeCtlEvents_ModalDialogEvent(displayed);
			parent.RaiseOnModalDialog(parent, e);
		}
			
		public virtual void ShowForm()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnShowForm(parent, e);
		}
			
		public virtual void UpdateProperties(ref string fileName, ref string properties)
		{
			_DBasicIdeCtlEvents_UpdatePropertiesEvent e = new _DBasicIdeCtlEvents_UpdatePropertiesEvent(fileName,properties);
			parent.RaiseOnUpdateProperties(parent, e);
			fileName = e.fileName;
			properties = e.properties;
		}
			
		public virtual void ParseProperties(ref string fileName, ref string properties, ref bool cancel)
		{
			// All three values are copied back, so the caller sees any changed fileName,
			// properties or cancel together.
			_DBasicIdeCtlEvents_ParsePropertiesEvent e = new _DBasicIdeCtlEvents_ParsePropertiesEvent(fileName,properties,cancel);
			parent.RaiseOnParseProperties(parent, e);
			fileName = e.fileName;
			properties = e.properties;
			cancel = e.cancel;
		}
			
		public virtual void NewInstance(ref string fileName, ref object instance)
		{
			// instance is a ref object. The caller gets whatever reference e.instance holds after
			// raising, including null.
			_DBasicIdeCtlEvents_NewInstanceEvent e = new _DBasicIdeCtlEvents_NewInstanceEvent(fileName,instance);
			parent.RaiseOnNewInstance(parent, e);
			fileName = e.fileName;
			instance = e.instance;
		}
			
		public virtual void OverrideMenuCommand(short cmdId, ref bool cancel)
		{
			// cmdId is by value; only cancel is returned.
			_DBasicIdeCtlEvents_OverrideMenuCommandEvent e = new _DBasicIdeCtlEvents_OverrideMenuCommandEvent(cmdId,cancel);
			parent.RaiseOnOverrideMenuCommand(parent, e);
			cancel = e.cancel;
		}
			
		public virtual void MacroEnd(ref string fileName)
		{
			_DBasicIdeCtlEvents_MacroEndEvent e = new _DBasicIdeCtlEvents_MacroEndEvent(fileName);
			parent.RaiseOnMacroEnd(parent, e);
			fileName = e.fileName;
		}
			
		public virtual void MacroBegin(ref string fileName)
		{
			_DBasicIdeCtlEvents_MacroBeginEvent e = new _DBasicIdeCtlEvents_MacroBeginEvent(fileName);
			parent.RaiseOnMacroBegin(parent, e);
			fileName = e.fileName;
		}
			
		public virtual void GetMacroCaption(ref string caption)
		{
			_DBasicIdeCtlEvents_GetMacroCaptionEvent e = new _DBasicIdeCtlEvents_GetMacroCaptionEvent(caption);
			parent.RaiseOnGetMacroCaption(parent, e);
			caption = e.caption;
		}
			
		public virtual void WriteMacro(ref string fileName, ref string code, ref short cancel)
		{
			// Here cancel is a short, not a bool, and it is copied back along with fileName and
			// code.
			_DBasicIdeCtlEvents_WriteMacroEvent e = new _DBasicIdeCtlEvents_WriteMacroEvent(fileName,code,cancel);
			parent.RaiseOnWriteMacro(parent, e);
			fileName = e.fileName;
			code = e.code;
			cancel = e.cancel;
		}
			
		public virtual void ReadMacro(ref string fileName, ref string code, ref short cancel)
		{
			// Like WriteMacro, this returns fileName, code and the short cancel from e.
			_DBasicIdeCtlEvents_ReadMacroEvent e = new _DBasicIdeCtlEvents_ReadMacroEvent(fileName,code,cancel);
			parent.RaiseOnReadMacro(parent, e);
			fileName = e.fileName;
			code = e.code;
			cancel = e.cancel;
		}
			
		public virtual void GetMacroName(ref string fileName, bool openDialog, ref short cancel)
		{
			// openDialog goes in by value and is not copied back; fileName and the short cancel
			// are.
			_DBasicIdeCtlEvents_GetMacroNameEvent e = new _DBasicIdeCtlEvents_GetMacroNameEvent(fileName,openDialog,cancel);
			parent.RaiseOnGetMacroName(parent, e);
			fileName = e.fileName;
			cancel = e.cancel;
		}
			
		public virtual void CloseSheet(short sheet, ref short cancel)
		{
			// This forwards to RaiseOnCloseSheetEvent, whose name differs from the RaiseOn pattern
			// used by most other callbacks. Only cancel is returned.
			_DBasicIdeCtlEvents_CloseSheetEvent e = new _DBasicIdeCtlEvents_CloseSheetEvent(sheet,cancel);
			parent.RaiseOnCloseSheetEvent(parent, e);
			cancel = e.cancel;
		}
			
		public virtual void FileExit()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnFileExit(parent, e);
		}
			
		public virtual void StatusBar(ref string text, bool alert)
		{
			// alert is by value; only the status text returns to the caller.
			_DBasicIdeCtlEvents_StatusBarEvent e = new _DBasicIdeCtlEvents_StatusBarEvent(text,alert);
			parent.RaiseOnStatusBar(parent, e);
			text = e.text;
		}
			
		public virtual void Pending()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnPending(parent, e);
		}
			
		public virtual void Resume()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnResume(parent, e);
		}
			
		public virtual void Pause()
		{
			System.EventArgs e = new System.EventArgs();
			// This forwards to RaiseOnPauseEvent, which also breaks the RaiseOn naming pattern.
			parent.RaiseOnPauseEvent(parent, e);
		}
			
		public virtual void End()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnEnd(parent, e);
		}
			
		public virtual void Begin()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnBegin(parent, e);
		}
			
		public virtual void ErrorAlert()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnErrorAlert(parent, e);
		}
			
		public virtual void Help(ref string text)
		{
			// The help text round-trips through e.text.
			_DBasicIdeCtlEvents_HelpEvent e = new _DBasicIdeCtlEvents_HelpEvent(text);
			parent.RaiseOnHelp(parent, e);
			text = e.text;
		}
			
		public virtual void DoEvents()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnDoEvents(parent, e);
		}
			
		public virtual void DebugPrint(ref string text)
		{
			// The printed text round-trips through e.text, as in DebugTrace.
			_DBasicIdeCtlEvents_DebugPrintEvent e = new _DBasicIdeCtlEvents_DebugPrintEvent(text);
			parent.RaiseOnDebugPrint(parent, e);
			text = e.text;
		}
			
		public virtual void Change()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnChange(parent, e);
		}
			
	}
}
