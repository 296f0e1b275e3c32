/*
 * Receives each callback declared by _DBasicNoUICtlEvents and forwards it to the AxBasicNoUICtl
 * given to the constructor, which is also passed as the sender. A callback with parameters copies
 * them into a matching event-argument object and then calls the parent's RaiseOn method. For ref
 * parameters, the fields of that object are read back after the call returns, so a handler answers
 * the caller by editing the argument. Callbacks without parameters pass a new, empty EventArgs.
 */
using System;
using System.Windows.Forms;
using VELBENIA;
namespace AxVELBENIA
{
	public class AxBasicNoUICtlEventMulticaster : _DBasicNoUICtlEvents
	{
		/// <summary>
		/// The control whose RaiseOn methods receive each forwarded callback; it is set once in the
		/// constructor.
		/// </summary>
		AxBasicNoUICtl parent;

		public AxBasicNoUICtlEventMulticaster(AxBasicNoUICtl parent)
		{
			this.parent = parent;
		}

		#region _DBasicNoUICtlEvents Members

		public virtual void ErrorLog(short index)
		{
			_DBasicNoUICtlEvents_ErrorLogEvent e = new _DBasicNoUICtlEvents_ErrorLogEvent(index);
			// index is passed by value, so nothing is copied back after the handlers run.
			parent.RaiseOnErrorLog(parent, e);
		}

		public virtual void MapMacroName(ref string baseName, ref string fileName)
		{
			_DBasicNoUICtlEvents_MapMacroNameEvent e = new _DBasicNoUICtlEvents_MapMacroNameEvent(baseName, fileName);
			parent.RaiseOnMapMacroName(parent, e);
			// This copy runs only after the raise call returns, so a baseName or fileName that a
			// handler assigns on e becomes the caller's value.
			baseName = e.baseName;
			fileName = e.fileName;
		}

		public virtual void DebugClear()
		{
			EventArgs e = new EventArgs();
			parent.RaiseOnDebugClear(parent, e);
		}

		public virtual void OverrideModalWindowOwner(ref int hWndOwner)
		{
			_DBasicNoUICtlEvents_OverrideModalWindowOwnerEvent e = new _DBasicNoUICtlEvents_OverrideModalWindowOwnerEvent(hWndOwner);
			parent.RaiseOnOverrideModalWindowOwner(parent, e);
			// A handler can put a different window handle in e.hWndOwner, and the caller's
			// hWndOwner then takes that value.
			hWndOwner = e.hWndOwner;
		}

		public virtual void HandleError()
		{
			EventArgs e = new EventArgs();
			parent.RaiseOnHandleError(parent, e);
		}

		public virtual void DebugTrace(ref string text)
		{
			_DBasicNoUICtlEvents_DebugTraceEvent e = new _DBasicNoUICtlEvents_DebugTraceEvent(text);
			parent.RaiseOnDebugTrace(parent, e);
			text = e.text;
		}

		public virtual void ModalDialog(bool displayed)
		{
			_DBasicNoUICtlEvents_ModalDialogEvent e = new _DBasicNoUICtlEvents_ModalDialogEvent(displayed);
			// displayed is passed by value, so a handler cannot send a value back through it.
			parent.RaiseOnModalDialog(parent, e);
		}

		public virtual void WindowHandle(ref int hWnd)
		{
			_DBasicNoUICtlEvents_WindowHandleEvent e = new _DBasicNoUICtlEvents_WindowHandleEvent(hWnd);
			parent.RaiseOnWindowHandle(parent, e);
			hWnd = e.hWnd;
		}

		public virtual void ParseProperties(ref string fileName, ref string properties, ref bool cancel)
		{
			_DBasicNoUICtlEvents_ParsePropertiesEvent e = new _DBasicNoUICtlEvents_ParsePropertiesEvent(fileName, properties, cancel);
			parent.RaiseOnParseProperties(parent, e);
			fileName = e.fileName;
			properties = e.properties;
			// All three fields are copied back; for example, a handler that sets e.cancel to true
			// makes the caller's cancel true.
			cancel = e.cancel;
		}

		public virtual void NewInstance(ref string fileName, ref object instance)
		{
			_DBasicNoUICtlEvents_NewInstanceEvent e = new _DBasicNoUICtlEvents_NewInstanceEvent(fileName, instance);
			parent.RaiseOnNewInstance(parent, e);
			fileName = e.fileName;
			// instance is written back through ref, so an object that a handler assigns to
			// e.instance reaches the caller.
			instance = e.instance;
		}

		public virtual void MacroEnd(ref string fileName)
		{
			_DBasicNoUICtlEvents_MacroEndEvent e = new _DBasicNoUICtlEvents_MacroEndEvent(fileName);
			parent.RaiseOnMacroEnd(parent, e);
			fileName = e.fileName;
		}

		public virtual void MacroBegin(ref string fileName)
		{
			_DBasicNoUICtlEvents_MacroBeginEvent e = new _DBasicNoUICtlEvents_MacroBeginEvent(fileName);
			parent.RaiseOnMacroBegin(parent, e);
			fileName = e.fileName;
		}

		public virtual void ReadMacro(ref string fileName, ref string code, ref Int16 cancel)
		{
			_DBasicNoUICtlEvents_ReadMacroEvent e = new _DBasicNoUICtlEvents_ReadMacroEvent(fileName, code, cancel);
			parent.RaiseOnReadMacro(parent, e);
			fileName = e.fileName;
			code = e.code;
			// Here cancel is an Int16 rather than the bool used by ParseProperties, and the
			// handler's value is copied back unchanged.
			cancel = e.cancel;
		}

		public virtual void Pending()
		{
			EventArgs e = new EventArgs();
			parent.RaiseOnPending(parent, e);
		}

		public virtual void Resume()
		{
			EventArgs e = new EventArgs();
			parent.RaiseOnResume(parent, e);
		}

		public virtual void Pause()
		{
			EventArgs e = new EventArgs();
			// Unlike the other callbacks, this one forwards to RaiseOnPauseEvent.
			parent.RaiseOnPauseEvent(parent, e);
		}

		public virtual void End()
		{
			EventArgs e = new EventArgs();
			parent.RaiseOnEnd(parent, e);
		}

		public virtual void Begin()
		{
			EventArgs e = new EventArgs();
			parent.RaiseOnBegin(parent, e);
		}

		public virtual void ErrorAlert()
		{
			EventArgs e = new EventArgs();
			parent.RaiseOnErrorAlert(parent, e);
		}

		public virtual void DoEvents()
		{
			EventArgs e = new EventArgs();
			parent.RaiseOnDoEvents(parent, e);
		}

		public virtual void DebugPrint(ref string text)
		{
			_DBasicNoUICtlEvents_DebugPrintEvent e = new _DBasicNoUICtlEvents_DebugPrintEvent(text);
			parent.RaiseOnDebugPrint(parent, e);
			// The text written back is whatever the handlers left in e.text.
			text = e.text;
		}

		#endregion
	}
}
