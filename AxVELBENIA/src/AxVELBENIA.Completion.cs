// Completes the AxVELBENIA interop declarations: the ActiveX wrapper of the IDE control and the event-argument
// classes that its event multicaster names but that no file declared. Nothing else in the program calls AxVELBENIA.
using System;
using System.Windows.Forms;

namespace AxVELBENIA
{
	/// <summary>
	/// Each argument class here exposes public fields rather than properties, so a handler can
	/// assign to them on the instance it receives. Each constructor only copies its arguments in.
	/// </summary>
	public class _DBasicIdeCtlEvents_CloseSheetEvent
	{
		public short sheet;
		/// <summary>
		/// cancel is a short here, as in GetMacroName, ReadMacro and WriteMacro, while
		/// EnterDesignMode, LeaveDesignMode, OverrideMenuCommand and ParseProperties use a bool. A
		/// handler must assign the matching type.
		/// </summary>
		public short cancel;

		public _DBasicIdeCtlEvents_CloseSheetEvent(short sheet, short cancel)
		{
			this.sheet = sheet;
			this.cancel = cancel;
		}
	}

	public class _DBasicIdeCtlEvents_EnterDesignModeEvent
	{
		public bool cancel;

		public _DBasicIdeCtlEvents_EnterDesignModeEvent(bool cancel)
		{
			this.cancel = cancel;
		}
	}

	public class _DBasicIdeCtlEvents_ErrorLogEvent
	{
		/// <summary>
		/// Carries only a short index and no message text.
		/// </summary>
		public short index;

		public _DBasicIdeCtlEvents_ErrorLogEvent(short index)
		{
			this.index = index;
		}
	}

	public class _DBasicIdeCtlEvents_GetMacroCaptionEvent
	{
		/// <summary>
		/// caption starts as the constructor's string, and a handler may replace it.
		/// </summary>
		public string caption;

		public _DBasicIdeCtlEvents_GetMacroCaptionEvent(string caption)
		{
			this.caption = caption;
		}
	}

	public class _DBasicIdeCtlEvents_GetMacroNameEvent
	{
		/// <summary>
		/// A file name and an openDialog flag travel with a short cancel, so one handler can both
		/// supply the name and set cancel.
		/// </summary>
		public string fileName;
		public bool openDialog;
		public short cancel;

		public _DBasicIdeCtlEvents_GetMacroNameEvent(string fileName, bool openDialog, short cancel)
		{
			this.fileName = fileName;
			this.openDialog = openDialog;
			this.cancel = cancel;
		}
	}

	public class _DBasicIdeCtlEvents_KeyDownEvent
	{
		/// <summary>
		/// keyCode and shift are shorts. KeyUp below has the same two fields but is its own type,
		/// so each event's handler delegate names its own class.
		/// </summary>
		public short keyCode;
		public short shift;

		public _DBasicIdeCtlEvents_KeyDownEvent(short keyCode, short shift)
		{
			this.keyCode = keyCode;
			this.shift = shift;
		}
	}

	public class _DBasicIdeCtlEvents_KeyPressEvent
	{
		/// <summary>
		/// keyAscii is a single short character code, with no shift field, unlike KeyDown and
		/// KeyUp.
		/// </summary>
		public short keyAscii;

		public _DBasicIdeCtlEvents_KeyPressEvent(short keyAscii)
		{
			this.keyAscii = keyAscii;
		}
	}

	public class _DBasicIdeCtlEvents_KeyUpEvent
	{
		public short keyCode;
		public short shift;

		public _DBasicIdeCtlEvents_KeyUpEvent(short keyCode, short shift)
		{
			this.keyCode = keyCode;
			this.shift = shift;
		}
	}

	public class _DBasicIdeCtlEvents_LeaveDesignModeEvent
	{
		public bool cancel;

		public _DBasicIdeCtlEvents_LeaveDesignModeEvent(bool cancel)
		{
			this.cancel = cancel;
		}
	}

	public class _DBasicIdeCtlEvents_MapMacroNameEvent
	{
		/// <summary>
		/// Carries a base name and a file name, both strings a handler can overwrite.
		/// </summary>
		public string baseName;
		public string fileName;

		public _DBasicIdeCtlEvents_MapMacroNameEvent(string baseName, string fileName)
		{
			this.baseName = baseName;
			this.fileName = fileName;
		}
	}

	public class _DBasicIdeCtlEvents_ModalDialogEvent
	{
		public bool displayed;

		public _DBasicIdeCtlEvents_ModalDialogEvent(bool displayed)
		{
			this.displayed = displayed;
		}
	}

	/// <summary>
	/// Has the same single bool field as ModalDialog above but stays a separate type.
	/// </summary>
	public class _DBasicIdeCtlEvents_ModalIdeDialogEvent
	{
		public bool displayed;

		public _DBasicIdeCtlEvents_ModalIdeDialogEvent(bool displayed)
		{
			this.displayed = displayed;
		}
	}

	/// <summary>
	/// MouseDown, MouseMove and MouseUp share this four-field layout. button and shift are shorts,
	/// while x and y are ints, so a coordinate above 32767 still fits.
	/// </summary>
	public class _DBasicIdeCtlEvents_MouseDownEvent
	{
		public short button;
		public short shift;
		public int x;
		public int y;

		public _DBasicIdeCtlEvents_MouseDownEvent(short button, short shift, int x, int y)
		{
			this.button = button;
			this.shift = shift;
			this.x = x;
			this.y = y;
		}
	}

	public class _DBasicIdeCtlEvents_MouseMoveEvent
	{
		public short button;
		public short shift;
		public int x;
		public int y;

		public _DBasicIdeCtlEvents_MouseMoveEvent(short button, short shift, int x, int y)
		{
			this.button = button;
			this.shift = shift;
			this.x = x;
			this.y = y;
		}
	}

	public class _DBasicIdeCtlEvents_MouseUpEvent
	{
		public short button;
		public short shift;
		public int x;
		public int y;

		public _DBasicIdeCtlEvents_MouseUpEvent(short button, short shift, int x, int y)
		{
			this.button = button;
			this.shift = shift;
			this.x = x;
			this.y = y;
		}
	}

	public class _DBasicIdeCtlEvents_NewInstanceEvent
	{
		public string fileName;
		/// <summary>
		/// instance is typed object, so a handler must cast it before using any of its members.
		/// </summary>
		public object instance;

		public _DBasicIdeCtlEvents_NewInstanceEvent(string fileName, object instance)
		{
			this.fileName = fileName;
			this.instance = instance;
		}
	}

	public class _DBasicIdeCtlEvents_OpenSheetEvent
	{
		public short sheet;

		public _DBasicIdeCtlEvents_OpenSheetEvent(short sheet)
		{
			this.sheet = sheet;
		}
	}

	public class _DBasicIdeCtlEvents_OverrideMenuCommandEvent
	{
		/// <summary>
		/// Pairs a short command id with a bool cancel.
		/// </summary>
		public short cmdId;
		public bool cancel;

		public _DBasicIdeCtlEvents_OverrideMenuCommandEvent(short cmdId, bool cancel)
		{
			this.cmdId = cmdId;
			this.cancel = cancel;
		}
	}

	public class _DBasicIdeCtlEvents_OverrideModalWindowOwnerEvent
	{
		/// <summary>
		/// The owner window handle is held as an int, and a handler may assign a different one.
		/// </summary>
		public int hWndOwner;

		public _DBasicIdeCtlEvents_OverrideModalWindowOwnerEvent(int hWndOwner)
		{
			this.hWndOwner = hWndOwner;
		}
	}

	public class _DBasicIdeCtlEvents_ParsePropertiesEvent
	{
		public string fileName;
		public string properties;
		public bool cancel;

		public _DBasicIdeCtlEvents_ParsePropertiesEvent(string fileName, string properties, bool cancel)
		{
			this.fileName = fileName;
			this.properties = properties;
			this.cancel = cancel;
		}
	}

	/// <summary>
	/// ReadMacro and WriteMacro have the same fileName, code and short cancel fields but remain
	/// separate types.
	/// </summary>
	public class _DBasicIdeCtlEvents_ReadMacroEvent
	{
		public string fileName;
		public string code;
		public short cancel;

		public _DBasicIdeCtlEvents_ReadMacroEvent(string fileName, string code, short cancel)
		{
			this.fileName = fileName;
			this.code = code;
			this.cancel = cancel;
		}
	}

	public class _DBasicIdeCtlEvents_StatusBarEvent
	{
		public string text;
		/// <summary>
		/// The text arrives with a bool alert flag.
		/// </summary>
		public bool alert;

		public _DBasicIdeCtlEvents_StatusBarEvent(string text, bool alert)
		{
			this.text = text;
			this.alert = alert;
		}
	}

	/// <summary>
	/// Carries the same fileName and properties strings as ParseProperties but has no cancel field.
	/// </summary>
	public class _DBasicIdeCtlEvents_UpdatePropertiesEvent
	{
		public string fileName;
		public string properties;

		public _DBasicIdeCtlEvents_UpdatePropertiesEvent(string fileName, string properties)
		{
			this.fileName = fileName;
			this.properties = properties;
		}
	}

	public class _DBasicIdeCtlEvents_WriteMacroEvent
	{
		public string fileName;
		public string code;
		public short cancel;

		public _DBasicIdeCtlEvents_WriteMacroEvent(string fileName, string code, short cancel)
		{
			this.fileName = fileName;
			this.code = code;
			this.cancel = cancel;
		}
	}

	/// <summary>
	/// The class id in this attribute matches the string passed to the base constructor, and AxHost
	/// creates the ActiveX control from that id. Changing one without the other puts them out of
	/// step.
	/// </summary>
	[AxHost.Clsid("{b20abc73-385b-11d3-8f7f-0000861ef01d}")]
	public class AxBasicIdeCtl : AxHost
	{
		/// <summary>
		/// The typed interface of the hosted control, set only by AttachInterfaces. CreateSink
		/// hands it to the connection point.
		/// </summary>
		private VELBENIA._IBasicIdeCtl ocx;
		/// <summary>
		/// The sink object for the control's COM events. It is built with this wrapper as its
		/// argument, and the internal RaiseOn methods are the shown way to fire this wrapper's
		/// events.
		/// </summary>
		private AxBasicIdeCtlEventMulticaster eventMulticaster;
		/// <summary>
		/// Kept so DetachSink can disconnect the sink. It stays null when CreateSink fails before
		/// or during the connection.
		/// </summary>
		private AxHost.ConnectionPointCookie cookie;

		public AxBasicIdeCtl() : base("b20abc73-385b-11d3-8f7f-0000861ef01d")
		{
		}

		/// <summary>As in AxBasicNoUICtl: a failed cast leaves ocx null, and a failed connection raises no events.</summary>
		protected override void AttachInterfaces()
		{
			try { this.ocx = (VELBENIA._IBasicIdeCtl)this.GetOcx(); } catch (Exception) { }
		}

		protected override void CreateSink()
		{
			try
			{
				this.eventMulticaster = new AxBasicIdeCtlEventMulticaster(this);
				// ConnectionPointCookie advises the multicaster as the sink for the
				// _DBasicIdeCtlEvents interface of ocx. If ocx is null or offers no such
				// connection point, the constructor throws; the catch then leaves cookie null
				// while the multicaster stays allocated.
				this.cookie = new AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(VELBENIA._DBasicIdeCtlEvents));
			}
			catch (Exception) { }
		}

		protected override void DetachSink()
		{
			// If CreateSink failed, cookie is null, and the resulting NullReferenceException is
			// swallowed. cookie is not cleared after a disconnect.
			try { this.cookie.Disconnect(); } catch (Exception) { }
		}

		/// <summary>
		/// The mouse and key events carry an Event suffix that keeps them apart from the MouseUp,
		/// MouseMove, MouseDown, KeyUp, KeyPress and KeyDown events that Control already declares.
		/// Their arguments are the classes above, not the WinForms event argument types.
		/// </summary>
		public event _DBasicIdeCtlEvents_MouseUpEventHandler MouseUpEvent;
		public event _DBasicIdeCtlEvents_MouseMoveEventHandler MouseMoveEvent;
		public event _DBasicIdeCtlEvents_MouseDownEventHandler MouseDownEvent;
		public event _DBasicIdeCtlEvents_KeyUpEventHandler KeyUpEvent;
		public event _DBasicIdeCtlEvents_KeyPressEventHandler KeyPressEvent;
		public event _DBasicIdeCtlEvents_KeyDownEventHandler KeyDownEvent;
		public event _DBasicIdeCtlEvents_ErrorLogEventHandler ErrorLog;
		/// <summary>
		/// Events with no data use plain EventHandler, so handlers receive whatever EventArgs the
		/// caller passes.
		/// </summary>
		public event EventHandler SelChange;
		public event _DBasicIdeCtlEvents_MapMacroNameEventHandler MapMacroName;
		public event EventHandler DebugClear;
		public event _DBasicIdeCtlEvents_ModalIdeDialogEventHandler ModalIdeDialog;
		public event EventHandler FileMRUChange;
		public event _DBasicIdeCtlEvents_OpenSheetEventHandler OpenSheet;
		public event EventHandler ActiveSheetChange;
		public event _DBasicIdeCtlEvents_LeaveDesignModeEventHandler LeaveDesignMode;
		public event _DBasicIdeCtlEvents_EnterDesignModeEventHandler EnterDesignMode;
		public event _DBasicIdeCtlEvents_OverrideModalWindowOwnerEventHandler OverrideModalWindowOwner;
		public event EventHandler HandleError;
		public event _DBasicIdeCtlEvents_DebugTraceEventHandler DebugTrace;
		public event _DBasicIdeCtlEvents_ModalDialogEventHandler ModalDialog;
		public event EventHandler ShowForm;
		public event _DBasicIdeCtlEvents_UpdatePropertiesEventHandler UpdateProperties;
		public event _DBasicIdeCtlEvents_ParsePropertiesEventHandler ParseProperties;
		public event _DBasicIdeCtlEvents_NewInstanceEventHandler NewInstance;
		public event _DBasicIdeCtlEvents_OverrideMenuCommandEventHandler OverrideMenuCommand;
		public event _DBasicIdeCtlEvents_MacroEndEventHandler MacroEnd;
		public event _DBasicIdeCtlEvents_MacroBeginEventHandler MacroBegin;
		public event _DBasicIdeCtlEvents_GetMacroCaptionEventHandler GetMacroCaption;
		public event _DBasicIdeCtlEvents_WriteMacroEventHandler WriteMacro;
		public event _DBasicIdeCtlEvents_ReadMacroEventHandler ReadMacro;
		public event _DBasicIdeCtlEvents_GetMacroNameEventHandler GetMacroName;
		public event _DBasicIdeCtlEvents_CloseSheetEventHandler CloseSheetEvent;
		public event EventHandler FileExit;
		public event _DBasicIdeCtlEvents_StatusBarEventHandler StatusBar;
		public event EventHandler Pending;
		public event EventHandler Resume;
		public event EventHandler PauseEvent;
		public event EventHandler End;
		public event EventHandler Begin;
		public event EventHandler ErrorAlert;
		public event _DBasicIdeCtlEvents_HelpEventHandler Help;
		public event EventHandler DoEvents;
		public event _DBasicIdeCtlEvents_DebugPrintEventHandler DebugPrint;
		public event EventHandler Change;

		/// <summary>
		/// Each RaiseOn method forwards sender and e unchanged to one event. ?.Invoke reads the
		/// delegate once, so with no subscriber nothing runs, and an unsubscription between check
		/// and call cannot cause a null call. Being internal, these methods can be called only from
		/// this assembly.
		/// </summary>
		internal void RaiseOnMouseUpEvent(object sender, _DBasicIdeCtlEvents_MouseUpEvent e) { MouseUpEvent?.Invoke(sender, e); }
		internal void RaiseOnMouseMoveEvent(object sender, _DBasicIdeCtlEvents_MouseMoveEvent e) { MouseMoveEvent?.Invoke(sender, e); }
		internal void RaiseOnMouseDownEvent(object sender, _DBasicIdeCtlEvents_MouseDownEvent e) { MouseDownEvent?.Invoke(sender, e); }
		internal void RaiseOnKeyUpEvent(object sender, _DBasicIdeCtlEvents_KeyUpEvent e) { KeyUpEvent?.Invoke(sender, e); }
		internal void RaiseOnKeyPressEvent(object sender, _DBasicIdeCtlEvents_KeyPressEvent e) { KeyPressEvent?.Invoke(sender, e); }
		internal void RaiseOnKeyDownEvent(object sender, _DBasicIdeCtlEvents_KeyDownEvent e) { KeyDownEvent?.Invoke(sender, e); }
		internal void RaiseOnErrorLog(object sender, _DBasicIdeCtlEvents_ErrorLogEvent e) { ErrorLog?.Invoke(sender, e); }
		internal void RaiseOnSelChange(object sender, EventArgs e) { SelChange?.Invoke(sender, e); }
		internal void RaiseOnMapMacroName(object sender, _DBasicIdeCtlEvents_MapMacroNameEvent e) { MapMacroName?.Invoke(sender, e); }
		internal void RaiseOnDebugClear(object sender, EventArgs e) { DebugClear?.Invoke(sender, e); }
		internal void RaiseOnModalIdeDialog(object sender, _DBasicIdeCtlEvents_ModalIdeDialogEvent e) { ModalIdeDialog?.Invoke(sender, e); }
		internal void RaiseOnFileMRUChange(object sender, EventArgs e) { FileMRUChange?.Invoke(sender, e); }
		internal void RaiseOnOpenSheet(object sender, _DBasicIdeCtlEvents_OpenSheetEvent e) { OpenSheet?.Invoke(sender, e); }
		internal void RaiseOnActiveSheetChange(object sender, EventArgs e) { ActiveSheetChange?.Invoke(sender, e); }
		internal void RaiseOnLeaveDesignMode(object sender, _DBasicIdeCtlEvents_LeaveDesignModeEvent e) { LeaveDesignMode?.Invoke(sender, e); }
		internal void RaiseOnEnterDesignMode(object sender, _DBasicIdeCtlEvents_EnterDesignModeEvent e) { EnterDesignMode?.Invoke(sender, e); }
		internal void RaiseOnOverrideModalWindowOwner(object sender, _DBasicIdeCtlEvents_OverrideModalWindowOwnerEvent e) { OverrideModalWindowOwner?.Invoke(sender, e); }
		internal void RaiseOnHandleError(object sender, EventArgs e) { HandleError?.Invoke(sender, e); }
		internal void RaiseOnDebugTrace(object sender, _DBasicIdeCtlEvents_DebugTraceEvent e) { DebugTrace?.Invoke(sender, e); }
		internal void RaiseOnModalDialog(object sender, _DBasicIdeCtlEvents_ModalDialogEvent e) { ModalDialog?.Invoke(sender, e); }
		internal void RaiseOnShowForm(object sender, EventArgs e) { ShowForm?.Invoke(sender, e); }
		internal void RaiseOnUpdateProperties(object sender, _DBasicIdeCtlEvents_UpdatePropertiesEvent e) { UpdateProperties?.Invoke(sender, e); }
		internal void RaiseOnParseProperties(object sender, _DBasicIdeCtlEvents_ParsePropertiesEvent e) { ParseProperties?.Invoke(sender, e); }
		internal void RaiseOnNewInstance(object sender, _DBasicIdeCtlEvents_NewInstanceEvent e) { NewInstance?.Invoke(sender, e); }
		internal void RaiseOnOverrideMenuCommand(object sender, _DBasicIdeCtlEvents_OverrideMenuCommandEvent e) { OverrideMenuCommand?.Invoke(sender, e); }
		internal void RaiseOnMacroEnd(object sender, _DBasicIdeCtlEvents_MacroEndEvent e) { MacroEnd?.Invoke(sender, e); }
		internal void RaiseOnMacroBegin(object sender, _DBasicIdeCtlEvents_MacroBeginEvent e) { MacroBegin?.Invoke(sender, e); }
		internal void RaiseOnGetMacroCaption(object sender, _DBasicIdeCtlEvents_GetMacroCaptionEvent e) { GetMacroCaption?.Invoke(sender, e); }
		internal void RaiseOnWriteMacro(object sender, _DBasicIdeCtlEvents_WriteMacroEvent e) { WriteMacro?.Invoke(sender, e); }
		internal void RaiseOnReadMacro(object sender, _DBasicIdeCtlEvents_ReadMacroEvent e) { ReadMacro?.Invoke(sender, e); }
		internal void RaiseOnGetMacroName(object sender, _DBasicIdeCtlEvents_GetMacroNameEvent e) { GetMacroName?.Invoke(sender, e); }
		/// <summary>
		/// Handlers receive the same argument object the caller passed, so a change a handler makes
		/// to sheet or cancel is visible to the caller once Invoke returns.
		/// </summary>
		internal void RaiseOnCloseSheetEvent(object sender, _DBasicIdeCtlEvents_CloseSheetEvent e) { CloseSheetEvent?.Invoke(sender, e); }
		internal void RaiseOnFileExit(object sender, EventArgs e) { FileExit?.Invoke(sender, e); }
		internal void RaiseOnStatusBar(object sender, _DBasicIdeCtlEvents_StatusBarEvent e) { StatusBar?.Invoke(sender, e); }
		internal void RaiseOnPending(object sender, EventArgs e) { Pending?.Invoke(sender, e); }
		internal void RaiseOnResume(object sender, EventArgs e) { Resume?.Invoke(sender, e); }
		internal void RaiseOnPauseEvent(object sender, EventArgs e) { PauseEvent?.Invoke(sender, e); }
		internal void RaiseOnEnd(object sender, EventArgs e) { End?.Invoke(sender, e); }
		internal void RaiseOnBegin(object sender, EventArgs e) { Begin?.Invoke(sender, e); }
		internal void RaiseOnErrorAlert(object sender, EventArgs e) { ErrorAlert?.Invoke(sender, e); }
		internal void RaiseOnHelp(object sender, _DBasicIdeCtlEvents_HelpEvent e) { Help?.Invoke(sender, e); }
		internal void RaiseOnDoEvents(object sender, EventArgs e) { DoEvents?.Invoke(sender, e); }
		internal void RaiseOnDebugPrint(object sender, _DBasicIdeCtlEvents_DebugPrintEvent e) { DebugPrint?.Invoke(sender, e); }
		/// <summary>
		/// Like every raiser above, it passes the caller's sender rather than this, so handlers see
		/// whichever sender the caller chose.
		/// </summary>
		internal void RaiseOnChange(object sender, EventArgs e) { Change?.Invoke(sender, e); }
	}
}
