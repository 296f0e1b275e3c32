// Completes the VELBENIA interop declarations: the coclass, event and helper types that the declarations name
// but that no file declared. Nothing else in the program calls VELBENIA. The event interfaces (_*_Event) stay empty:
// their providers subscribe through add_/remove_ methods, and each sink helper hands an event to its delegate.
using System.Runtime.InteropServices;

#pragma warning disable CS0465 // the providers call their own Finalize from Dispose

namespace VELBENIA
{
	public interface Handler { }
	public interface Handlers { }

	public interface _IBasicIdeCtl { }
	public interface _DBasicIdeCtlEvents_Event { }
	public interface BasicIdeCtl : _IBasicIdeCtl, _DBasicIdeCtlEvents_Event { }

	public interface _DBasicNoUICtlEvents_Event { }
	public interface BasicNoUICtl : _IBasicNoUICtl, _DBasicNoUICtlEvents_Event { }

	public interface _DBasicNoUIObjEvents_Event { }
	public interface BasicNoUIObj : _IBasicNoUIObj, _DBasicNoUIObjEvents_Event { }

	public interface _IAutoFill { }
	public interface _IAutoFillEvents_Event { }
	public interface _AutoFill : _IAutoFill, _IAutoFillEvents_Event { }
	public delegate void _IAutoFillEvents_ClosedEventHandler();

	public interface _IAutoParm { }
	public interface _IAutoParmEvents_Event { }
	public interface _AutoParm : _IAutoParm, _IAutoParmEvents_Event { }
	public delegate void _IAutoParmEvents_ClosedEventHandler();

	/// <summary>
	/// ClassInterfaceType.None stops COM from getting a generated class interface, so COM sees this
	/// sink only through _DBasicIdeCtlEvents. Calls from the control therefore arrive by the
	/// DispIds declared on that interface, not by these method names or their order.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	internal sealed class _DBasicIdeCtlEvents_SinkHelper : _DBasicIdeCtlEvents
	{
		/// <summary>
		/// Holds the cookie that identifies this sink's connection. Finalize passes it back to
		/// Unadvise, so every helper needs its own cookie; disconnecting one sink then leaves the
		/// other sinks on the same connection point attached.
		/// </summary>
		public int m_dwCookie;
		/// <summary>
		/// There is one delegate field per event method below. Each field stays null until a
		/// handler is stored in it, and a null field makes its event a no-op.
		/// </summary>
		public _DBasicIdeCtlEvents_ActiveSheetChangeEventHandler m_ActiveSheetChangeDelegate;
		public _DBasicIdeCtlEvents_BeginEventHandler m_BeginDelegate;
		public _DBasicIdeCtlEvents_ChangeEventHandler m_ChangeDelegate;
		public _DBasicIdeCtlEvents_CloseSheetEventHandler m_CloseSheetDelegate;
		public _DBasicIdeCtlEvents_DebugClearEventHandler m_DebugClearDelegate;
		public _DBasicIdeCtlEvents_DebugPrintEventHandler m_DebugPrintDelegate;
		public _DBasicIdeCtlEvents_DebugTraceEventHandler m_DebugTraceDelegate;
		public _DBasicIdeCtlEvents_DoEventsEventHandler m_DoEventsDelegate;
		public _DBasicIdeCtlEvents_EndEventHandler m_EndDelegate;
		public _DBasicIdeCtlEvents_EnterDesignModeEventHandler m_EnterDesignModeDelegate;
		public _DBasicIdeCtlEvents_ErrorAlertEventHandler m_ErrorAlertDelegate;
		public _DBasicIdeCtlEvents_ErrorLogEventHandler m_ErrorLogDelegate;
		public _DBasicIdeCtlEvents_FileExitEventHandler m_FileExitDelegate;
		public _DBasicIdeCtlEvents_FileMRUChangeEventHandler m_FileMRUChangeDelegate;
		public _DBasicIdeCtlEvents_GetMacroCaptionEventHandler m_GetMacroCaptionDelegate;
		public _DBasicIdeCtlEvents_GetMacroNameEventHandler m_GetMacroNameDelegate;
		public _DBasicIdeCtlEvents_HandleErrorEventHandler m_HandleErrorDelegate;
		public _DBasicIdeCtlEvents_HelpEventHandler m_HelpDelegate;
		public _DBasicIdeCtlEvents_KeyDownEventHandler m_KeyDownDelegate;
		public _DBasicIdeCtlEvents_KeyPressEventHandler m_KeyPressDelegate;
		public _DBasicIdeCtlEvents_KeyUpEventHandler m_KeyUpDelegate;
		public _DBasicIdeCtlEvents_LeaveDesignModeEventHandler m_LeaveDesignModeDelegate;
		public _DBasicIdeCtlEvents_MacroBeginEventHandler m_MacroBeginDelegate;
		public _DBasicIdeCtlEvents_MacroEndEventHandler m_MacroEndDelegate;
		public _DBasicIdeCtlEvents_MapMacroNameEventHandler m_MapMacroNameDelegate;
		public _DBasicIdeCtlEvents_ModalDialogEventHandler m_ModalDialogDelegate;
		public _DBasicIdeCtlEvents_ModalIdeDialogEventHandler m_ModalIdeDialogDelegate;
		public _DBasicIdeCtlEvents_MouseDownEventHandler m_MouseDownDelegate;
		public _DBasicIdeCtlEvents_MouseMoveEventHandler m_MouseMoveDelegate;
		public _DBasicIdeCtlEvents_MouseUpEventHandler m_MouseUpDelegate;
		public _DBasicIdeCtlEvents_NewInstanceEventHandler m_NewInstanceDelegate;
		public _DBasicIdeCtlEvents_OpenSheetEventHandler m_OpenSheetDelegate;
		public _DBasicIdeCtlEvents_OverrideMenuCommandEventHandler m_OverrideMenuCommandDelegate;
		public _DBasicIdeCtlEvents_OverrideModalWindowOwnerEventHandler m_OverrideModalWindowOwnerDelegate;
		public _DBasicIdeCtlEvents_ParsePropertiesEventHandler m_ParsePropertiesDelegate;
		public _DBasicIdeCtlEvents_PauseEventHandler m_PauseDelegate;
		public _DBasicIdeCtlEvents_PendingEventHandler m_PendingDelegate;
		public _DBasicIdeCtlEvents_ReadMacroEventHandler m_ReadMacroDelegate;
		public _DBasicIdeCtlEvents_ResumeEventHandler m_ResumeDelegate;
		public _DBasicIdeCtlEvents_SelChangeEventHandler m_SelChangeDelegate;
		public _DBasicIdeCtlEvents_ShowFormEventHandler m_ShowFormDelegate;
		public _DBasicIdeCtlEvents_StatusBarEventHandler m_StatusBarDelegate;
		public _DBasicIdeCtlEvents_UpdatePropertiesEventHandler m_UpdatePropertiesDelegate;
		public _DBasicIdeCtlEvents_WriteMacroEventHandler m_WriteMacroDelegate;
		/// <summary>
		/// The ?. operator skips the call when no handler is stored, so an unhandled event returns
		/// quietly instead of throwing NullReferenceException.
		/// </summary>
		public void ActiveSheetChange() { m_ActiveSheetChangeDelegate?.Invoke(); }
		public void Begin() { m_BeginDelegate?.Invoke(); }
		public void Change() { m_ChangeDelegate?.Invoke(); }
		/// <summary>
		/// Cancel is passed by reference to the handler, so its write reaches the caller. For
		/// example, a handler that sets Cancel to 1 leaves 1 in Cancel when CloseSheet returns.
		/// With no handler, Cancel keeps the value the control sent.
		/// </summary>
		public void CloseSheet(short Sheet, ref short Cancel) { m_CloseSheetDelegate?.Invoke(Sheet, ref Cancel); }
		public void DebugClear() { m_DebugClearDelegate?.Invoke(); }
		/// <summary>
		/// The Text string is passed on by reference, so a handler that assigns a new string to it
		/// replaces the caller's Text.
		/// </summary>
		public void DebugPrint(ref string Text) { m_DebugPrintDelegate?.Invoke(ref Text); }
		public void DebugTrace(ref string Text) { m_DebugTraceDelegate?.Invoke(ref Text); }
		public void DoEvents() { m_DoEventsDelegate?.Invoke(); }
		public void End() { m_EndDelegate?.Invoke(); }
		public void EnterDesignMode(ref bool Cancel) { m_EnterDesignModeDelegate?.Invoke(ref Cancel); }
		public void ErrorAlert() { m_ErrorAlertDelegate?.Invoke(); }
		public void ErrorLog(short Index) { m_ErrorLogDelegate?.Invoke(Index); }
		public void FileExit() { m_FileExitDelegate?.Invoke(); }
		public void FileMRUChange() { m_FileMRUChangeDelegate?.Invoke(); }
		public void GetMacroCaption(ref string Caption) { m_GetMacroCaptionDelegate?.Invoke(ref Caption); }
		/// <summary>
		/// FileName and Cancel travel by reference and OpenDialog by value. A handler can therefore
		/// supply a file name or cancel, but a change it makes to OpenDialog is lost on return.
		/// </summary>
		public void GetMacroName(ref string FileName, bool OpenDialog, ref short Cancel) { m_GetMacroNameDelegate?.Invoke(ref FileName, OpenDialog, ref Cancel); }
		public void HandleError() { m_HandleErrorDelegate?.Invoke(); }
		public void Help(ref string Text) { m_HelpDelegate?.Invoke(ref Text); }
		/// <summary>
		/// KeyCode is by reference and Shift by value. A handler can replace the key code, for
		/// example change 65 to 0, while the modifier state it is given stays read-only for the
		/// caller.
		/// </summary>
		public void KeyDown(ref short KeyCode, short Shift) { m_KeyDownDelegate?.Invoke(ref KeyCode, Shift); }
		/// <summary>
		/// KeyAscii is by reference, so the character code the handler leaves in it is what the
		/// caller sees after the call.
		/// </summary>
		public void KeyPress(ref short KeyAscii) { m_KeyPressDelegate?.Invoke(ref KeyAscii); }
		public void KeyUp(ref short KeyCode, short Shift) { m_KeyUpDelegate?.Invoke(ref KeyCode, Shift); }
		public void LeaveDesignMode(ref bool Cancel) { m_LeaveDesignModeDelegate?.Invoke(ref Cancel); }
		public void MacroBegin(ref string FileName) { m_MacroBeginDelegate?.Invoke(ref FileName); }
		public void MacroEnd(ref string FileName) { m_MacroEndDelegate?.Invoke(ref FileName); }
		public void MapMacroName(ref string BaseName, ref string FileName) { m_MapMacroNameDelegate?.Invoke(ref BaseName, ref FileName); }
		public void ModalDialog(bool Displayed) { m_ModalDialogDelegate?.Invoke(Displayed); }
		public void ModalIdeDialog(bool Displayed) { m_ModalIdeDialogDelegate?.Invoke(Displayed); }
		public void MouseDown(short Button, short Shift, int X, int Y) { m_MouseDownDelegate?.Invoke(Button, Shift, X, Y); }
		public void MouseMove(short Button, short Shift, int X, int Y) { m_MouseMoveDelegate?.Invoke(Button, Shift, X, Y); }
		public void MouseUp(short Button, short Shift, int X, int Y) { m_MouseUpDelegate?.Invoke(Button, Shift, X, Y); }
		/// <summary>
		/// Instance is by reference, so an object the handler assigns to it replaces whatever the
		/// caller passed in.
		/// </summary>
		public void NewInstance(ref string FileName, ref object Instance) { m_NewInstanceDelegate?.Invoke(ref FileName, ref Instance); }
		public void OpenSheet(short Sheet) { m_OpenSheetDelegate?.Invoke(Sheet); }
		public void OverrideMenuCommand(short CmdId, ref bool Cancel) { m_OverrideMenuCommandDelegate?.Invoke(CmdId, ref Cancel); }
		/// <summary>
		/// A handler writes the owner window handle into hWndOwner. This field is a 32-bit int, so
		/// the value it can carry is limited to that width.
		/// </summary>
		public void OverrideModalWindowOwner(ref int hWndOwner) { m_OverrideModalWindowOwnerDelegate?.Invoke(ref hWndOwner); }
		/// <summary>
		/// All three arguments are by reference, so the handler may rewrite the file name or
		/// properties text and set Cancel in one call.
		/// </summary>
		public void ParseProperties(ref string FileName, ref string Properties, ref bool Cancel) { m_ParsePropertiesDelegate?.Invoke(ref FileName, ref Properties, ref Cancel); }
		public void Pause() { m_PauseDelegate?.Invoke(); }
		public void Pending() { m_PendingDelegate?.Invoke(); }
		/// <summary>
		/// ReadMacro and WriteMacro share one shape: the handler can fill or change Code and
		/// FileName. Their Cancel is a short, unlike the bool Cancel of ParseProperties just above.
		/// </summary>
		public void ReadMacro(ref string FileName, ref string Code, ref short Cancel) { m_ReadMacroDelegate?.Invoke(ref FileName, ref Code, ref Cancel); }
		public void Resume() { m_ResumeDelegate?.Invoke(); }
		public void SelChange() { m_SelChangeDelegate?.Invoke(); }
		public void ShowForm() { m_ShowFormDelegate?.Invoke(); }
		/// <summary>
		/// Text is by reference and Alert is by value, so only a changed Text reaches the caller.
		/// </summary>
		public void StatusBar(ref string Text, bool Alert) { m_StatusBarDelegate?.Invoke(ref Text, Alert); }
		public void UpdateProperties(ref string FileName, ref string Properties) { m_UpdatePropertiesDelegate?.Invoke(ref FileName, ref Properties); }
		public void WriteMacro(ref string FileName, ref string Code, ref short Cancel) { m_WriteMacroDelegate?.Invoke(ref FileName, ref Code, ref Cancel); }
	}

	/// <summary>
	/// This sink uses the same forwarding pattern for _DBasicNoUICtlEvents. It has no sheet, key,
	/// mouse or design-mode events. It adds WindowHandle, which the IDE sink does not have.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	internal sealed class _DBasicNoUICtlEvents_SinkHelper : _DBasicNoUICtlEvents
	{
		/// <summary>
		/// This field plays the same role as the cookie in the IDE sink: Finalize on the matching
		/// provider unadvises this helper with it.
		/// </summary>
		public int m_dwCookie;
		public _DBasicNoUICtlEvents_BeginEventHandler m_BeginDelegate;
		public _DBasicNoUICtlEvents_DebugClearEventHandler m_DebugClearDelegate;
		public _DBasicNoUICtlEvents_DebugPrintEventHandler m_DebugPrintDelegate;
		public _DBasicNoUICtlEvents_DebugTraceEventHandler m_DebugTraceDelegate;
		public _DBasicNoUICtlEvents_DoEventsEventHandler m_DoEventsDelegate;
		public _DBasicNoUICtlEvents_EndEventHandler m_EndDelegate;
		public _DBasicNoUICtlEvents_ErrorAlertEventHandler m_ErrorAlertDelegate;
		public _DBasicNoUICtlEvents_ErrorLogEventHandler m_ErrorLogDelegate;
		public _DBasicNoUICtlEvents_HandleErrorEventHandler m_HandleErrorDelegate;
		public _DBasicNoUICtlEvents_MacroBeginEventHandler m_MacroBeginDelegate;
		public _DBasicNoUICtlEvents_MacroEndEventHandler m_MacroEndDelegate;
		public _DBasicNoUICtlEvents_MapMacroNameEventHandler m_MapMacroNameDelegate;
		public _DBasicNoUICtlEvents_ModalDialogEventHandler m_ModalDialogDelegate;
		public _DBasicNoUICtlEvents_NewInstanceEventHandler m_NewInstanceDelegate;
		public _DBasicNoUICtlEvents_OverrideModalWindowOwnerEventHandler m_OverrideModalWindowOwnerDelegate;
		public _DBasicNoUICtlEvents_ParsePropertiesEventHandler m_ParsePropertiesDelegate;
		public _DBasicNoUICtlEvents_PauseEventHandler m_PauseDelegate;
		public _DBasicNoUICtlEvents_PendingEventHandler m_PendingDelegate;
		public _DBasicNoUICtlEvents_ReadMacroEventHandler m_ReadMacroDelegate;
		public _DBasicNoUICtlEvents_ResumeEventHandler m_ResumeDelegate;
		/// <summary>
		/// The delegate for WindowHandle, which only the two no-UI sinks carry.
		/// </summary>
		public _DBasicNoUICtlEvents_WindowHandleEventHandler m_WindowHandleDelegate;
		public void Begin() { m_BeginDelegate?.Invoke(); }
		public void DebugClear() { m_DebugClearDelegate?.Invoke(); }
		public void DebugPrint(ref string Text) { m_DebugPrintDelegate?.Invoke(ref Text); }
		public void DebugTrace(ref string Text) { m_DebugTraceDelegate?.Invoke(ref Text); }
		public void DoEvents() { m_DoEventsDelegate?.Invoke(); }
		public void End() { m_EndDelegate?.Invoke(); }
		public void ErrorAlert() { m_ErrorAlertDelegate?.Invoke(); }
		public void ErrorLog(short Index) { m_ErrorLogDelegate?.Invoke(Index); }
		public void HandleError() { m_HandleErrorDelegate?.Invoke(); }
		public void MacroBegin(ref string FileName) { m_MacroBeginDelegate?.Invoke(ref FileName); }
		public void MacroEnd(ref string FileName) { m_MacroEndDelegate?.Invoke(ref FileName); }
		public void MapMacroName(ref string BaseName, ref string FileName) { m_MapMacroNameDelegate?.Invoke(ref BaseName, ref FileName); }
		public void ModalDialog(bool Displayed) { m_ModalDialogDelegate?.Invoke(Displayed); }
		public void NewInstance(ref string FileName, ref object Instance) { m_NewInstanceDelegate?.Invoke(ref FileName, ref Instance); }
		/// <summary>
		/// The window handle is passed by reference as a 32-bit int, as in the IDE sink.
		/// </summary>
		public void OverrideModalWindowOwner(ref int hWndOwner) { m_OverrideModalWindowOwnerDelegate?.Invoke(ref hWndOwner); }
		public void ParseProperties(ref string FileName, ref string Properties, ref bool Cancel) { m_ParsePropertiesDelegate?.Invoke(ref FileName, ref Properties, ref Cancel); }
		public void Pause() { m_PauseDelegate?.Invoke(); }
		public void Pending() { m_PendingDelegate?.Invoke(); }
		public void ReadMacro(ref string FileName, ref string Code, ref short Cancel) { m_ReadMacroDelegate?.Invoke(ref FileName, ref Code, ref Cancel); }
		public void Resume() { m_ResumeDelegate?.Invoke(); }
		/// <summary>
		/// hWnd is by reference, so a handler that writes a window handle into it hands that value
		/// back to the caller.
		/// </summary>
		public void WindowHandle(ref int hWnd) { m_WindowHandleDelegate?.Invoke(ref hWnd); }
	}

	/// <summary>
	/// This sink has the same members as the no-UI control sink but implements
	/// _DBasicNoUIObjEvents. Its delegate types are distinct C# types, so a handler created for the
	/// control sink must be wrapped in a new delegate before it can be stored here.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	internal sealed class _DBasicNoUIObjEvents_SinkHelper : _DBasicNoUIObjEvents
	{
		/// <summary>
		/// Holds the cookie for this helper's connection. The _DBasicNoUIObjEvents provider's
		/// Finalize passes it to Unadvise.
		/// </summary>
		public int m_dwCookie;
		public _DBasicNoUIObjEvents_BeginEventHandler m_BeginDelegate;
		public _DBasicNoUIObjEvents_DebugClearEventHandler m_DebugClearDelegate;
		public _DBasicNoUIObjEvents_DebugPrintEventHandler m_DebugPrintDelegate;
		public _DBasicNoUIObjEvents_DebugTraceEventHandler m_DebugTraceDelegate;
		public _DBasicNoUIObjEvents_DoEventsEventHandler m_DoEventsDelegate;
		public _DBasicNoUIObjEvents_EndEventHandler m_EndDelegate;
		public _DBasicNoUIObjEvents_ErrorAlertEventHandler m_ErrorAlertDelegate;
		public _DBasicNoUIObjEvents_ErrorLogEventHandler m_ErrorLogDelegate;
		public _DBasicNoUIObjEvents_HandleErrorEventHandler m_HandleErrorDelegate;
		public _DBasicNoUIObjEvents_MacroBeginEventHandler m_MacroBeginDelegate;
		public _DBasicNoUIObjEvents_MacroEndEventHandler m_MacroEndDelegate;
		public _DBasicNoUIObjEvents_MapMacroNameEventHandler m_MapMacroNameDelegate;
		public _DBasicNoUIObjEvents_ModalDialogEventHandler m_ModalDialogDelegate;
		public _DBasicNoUIObjEvents_NewInstanceEventHandler m_NewInstanceDelegate;
		public _DBasicNoUIObjEvents_OverrideModalWindowOwnerEventHandler m_OverrideModalWindowOwnerDelegate;
		public _DBasicNoUIObjEvents_ParsePropertiesEventHandler m_ParsePropertiesDelegate;
		public _DBasicNoUIObjEvents_PauseEventHandler m_PauseDelegate;
		public _DBasicNoUIObjEvents_PendingEventHandler m_PendingDelegate;
		public _DBasicNoUIObjEvents_ReadMacroEventHandler m_ReadMacroDelegate;
		public _DBasicNoUIObjEvents_ResumeEventHandler m_ResumeDelegate;
		public _DBasicNoUIObjEvents_WindowHandleEventHandler m_WindowHandleDelegate;
		public void Begin() { m_BeginDelegate?.Invoke(); }
		public void DebugClear() { m_DebugClearDelegate?.Invoke(); }
		public void DebugPrint(ref string Text) { m_DebugPrintDelegate?.Invoke(ref Text); }
		public void DebugTrace(ref string Text) { m_DebugTraceDelegate?.Invoke(ref Text); }
		public void DoEvents() { m_DoEventsDelegate?.Invoke(); }
		public void End() { m_EndDelegate?.Invoke(); }
		public void ErrorAlert() { m_ErrorAlertDelegate?.Invoke(); }
		public void ErrorLog(short Index) { m_ErrorLogDelegate?.Invoke(Index); }
		public void HandleError() { m_HandleErrorDelegate?.Invoke(); }
		public void MacroBegin(ref string FileName) { m_MacroBeginDelegate?.Invoke(ref FileName); }
		public void MacroEnd(ref string FileName) { m_MacroEndDelegate?.Invoke(ref FileName); }
		public void MapMacroName(ref string BaseName, ref string FileName) { m_MapMacroNameDelegate?.Invoke(ref BaseName, ref FileName); }
		public void ModalDialog(bool Displayed) { m_ModalDialogDelegate?.Invoke(Displayed); }
		public void NewInstance(ref string FileName, ref object Instance) { m_NewInstanceDelegate?.Invoke(ref FileName, ref Instance); }
		public void OverrideModalWindowOwner(ref int hWndOwner) { m_OverrideModalWindowOwnerDelegate?.Invoke(ref hWndOwner); }
		public void ParseProperties(ref string FileName, ref string Properties, ref bool Cancel) { m_ParsePropertiesDelegate?.Invoke(ref FileName, ref Properties, ref Cancel); }
		public void Pause() { m_PauseDelegate?.Invoke(); }
		public void Pending() { m_PendingDelegate?.Invoke(); }
		public void ReadMacro(ref string FileName, ref string Code, ref short Cancel) { m_ReadMacroDelegate?.Invoke(ref FileName, ref Code, ref Cancel); }
		public void Resume() { m_ResumeDelegate?.Invoke(); }
		/// <summary>
		/// As in the control sink, the handler's write to hWnd is seen by the caller once this
		/// returns.
		/// </summary>
		public void WindowHandle(ref int hWnd) { m_WindowHandleDelegate?.Invoke(ref hWnd); }
	}

	/// <summary>
	/// The AutoFill sink forwards its single event, Closed, which has no arguments, to
	/// m_ClosedDelegate when one is stored.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	internal sealed class _IAutoFillEvents_SinkHelper
	{
		/// <summary>
		/// Holds the cookie that _IAutoFillEvents_EventProvider.Finalize hands to Unadvise for this
		/// helper.
		/// </summary>
		public int m_dwCookie;
		public _IAutoFillEvents_ClosedEventHandler m_ClosedDelegate;
		public void Closed() { m_ClosedDelegate?.Invoke(); }
	}

	/// <summary>
	/// The AutoParm sink mirrors the AutoFill sink: one Closed event forwarded to its delegate if
	/// one is set.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	internal sealed class _IAutoParmEvents_SinkHelper
	{
		/// <summary>
		/// Holds the cookie that _IAutoParmEvents_EventProvider.Finalize passes to Unadvise.
		/// </summary>
		public int m_dwCookie;
		public _IAutoParmEvents_ClosedEventHandler m_ClosedDelegate;
		public void Closed() { m_ClosedDelegate?.Invoke(); }
	}

	internal sealed partial class _DBasicIdeCtlEvents_EventProvider
	{
		/// <summary>Unadvises every sink still connected and releases the connection point, as the last remove does.</summary>
		private void Finalize()
		{
			// Locking on the provider keeps any other code that locks the same instance from
			// changing the connection point or sink list while they are torn down.
			lock (this)
			{
				// After a first call sets m_ConnectionPoint to null, any later call returns here
				// at once. Running Finalize twice, for example from Dispose and again afterwards,
				// therefore does no further work.
				if (m_ConnectionPoint == null)
					return;
				// Each sink is unadvised with its own cookie while the connection point is still
				// held. The order matters: once the release below runs, m_ConnectionPoint can no
				// longer be used to Unadvise.
				foreach (_DBasicIdeCtlEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
					m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
				// Marshal.ReleaseComObject decrements the runtime callable wrapper's reference
				// count on the connection point, so the reference is dropped at this point instead
				// of waiting for garbage collection.
				Marshal.ReleaseComObject(m_ConnectionPoint);
				// Clearing the field is what makes the null check above treat the provider as
				// already disconnected.
				m_ConnectionPoint = null;
				// Dropping the list leaves no reference to the helpers or the delegates they hold.
				m_aEventSinkHelpers = null;
			}
		}
	}

	internal sealed partial class _DBasicNoUICtlEvents_EventProvider
	{
		/// <summary>Unadvises every sink still connected and releases the connection point, as the last remove does.</summary>
		private void Finalize()
		{
			// This teardown is the same as the IDE provider's, serialized by a lock on this
			// provider.
			lock (this)
			{
				// A provider whose connection point is already cleared has nothing left to
				// unadvise, so a repeated call ends here.
				if (m_ConnectionPoint == null)
					return;
				// Every _DBasicNoUICtlEvents_SinkHelper in the list is disconnected with its own
				// cookie, before the connection point is released.
				foreach (_DBasicNoUICtlEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
					m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
				Marshal.ReleaseComObject(m_ConnectionPoint);
				m_ConnectionPoint = null;
				m_aEventSinkHelpers = null;
			}
		}
	}

	internal sealed partial class _DBasicNoUIObjEvents_EventProvider
	{
		/// <summary>Unadvises every sink still connected and releases the connection point, as the last remove does.</summary>
		private void Finalize()
		{
			// The same lock-then-teardown sequence runs for the no-UI object provider.
			lock (this)
			{
				if (m_ConnectionPoint == null)
					return;
				// Every _DBasicNoUIObjEvents_SinkHelper is unadvised by cookie while
				// m_ConnectionPoint is still live.
				foreach (_DBasicNoUIObjEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
					m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
				Marshal.ReleaseComObject(m_ConnectionPoint);
				m_ConnectionPoint = null;
				m_aEventSinkHelpers = null;
			}
		}
	}

	internal sealed partial class _IAutoFillEvents_EventProvider
	{
		/// <summary>Unadvises every sink still connected and releases the connection point, as the last remove does.</summary>
		private void Finalize()
		{
			// The AutoFill provider repeats the pattern. Its list holds
			// _IAutoFillEvents_SinkHelper instances.
			lock (this)
			{
				if (m_ConnectionPoint == null)
					return;
				// Each AutoFill helper's cookie is handed back to the connection point before the
				// release.
				foreach (_IAutoFillEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
					m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
				Marshal.ReleaseComObject(m_ConnectionPoint);
				m_ConnectionPoint = null;
				m_aEventSinkHelpers = null;
			}
		}
	}

	internal sealed partial class _IAutoParmEvents_EventProvider
	{
		/// <summary>Unadvises every sink still connected and releases the connection point, as the last remove does.</summary>
		private void Finalize()
		{
			// The AutoParm provider follows the same sequence: check, unadvise all, release,
			// clear.
			lock (this)
			{
				if (m_ConnectionPoint == null)
					return;
				// Each AutoParm helper is unadvised by its cookie before Marshal.ReleaseComObject
				// runs.
				foreach (_IAutoParmEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
					m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
				Marshal.ReleaseComObject(m_ConnectionPoint);
				m_ConnectionPoint = null;
				m_aEventSinkHelpers = null;
			}
		}
	}

	/// <summary>The properties and the Evaluate pair that AxBasicNoUICtl reads from the control, with the DispIds it gives them.</summary>
	public partial interface _IBasicNoUICtl
	{
		/// <summary>
		/// Every member here is bound through its DispId, and the matching member on
		/// BasicNoUICtlClass repeats the same id. A DispId changed in one place and not the other
		/// makes the two disagree on which dispatch member they name.
		/// </summary>
		[DispId(57)] string BlockedKeywords { get; set; }
		/// <summary>
		/// -518 is the standard OLE stock id for Caption (DISPID_CAPTION).
		/// </summary>
		[DispId(-518)] string Caption { get; set; }
		/// <summary>
		/// DispId 0 is DISPID_VALUE, the default member. A late-bound read or write of the object
		/// itself, with no member name, goes to _Caption.
		/// </summary>
		[DispId(0)] string _Caption { get; set; }
		[DispId(8)] string Code { get; set; }
		/// <summary>
		/// ErrorFile through ErrorText have getters only, so the error details can be read but not
		/// set through this interface.
		/// </summary>
		[DispId(10)] string ErrorFile { get; }
		[DispId(69)] int ErrorHelpContext { get; }
		[DispId(70)] string ErrorHelpFile { get; }
		[DispId(11)] int ErrorLine { get; }
		[DispId(71)] int ErrorNumber { get; }
		[DispId(12)] short ErrorOffset { get; }
		[DispId(72)] string ErrorSource { get; }
		[DispId(13)] string ErrorText { get; }
		/// <summary>
		/// EventMode, Pause and Run are bool properties that can be both read and written.
		/// </summary>
		[DispId(32)] bool EventMode { get; set; }
		[DispId(18)] string HiddenCode { get; set; }
		[DispId(19)] bool Pause { get; set; }
		[DispId(20)] bool Run { get; set; }
		/// <summary>
		/// SyntaxCheck has only a getter; it is read and cannot be assigned.
		/// </summary>
		[DispId(23)] bool SyntaxCheck { get; }
		/// <summary>
		/// The property type is the BasicTaskbarIconModeConstants enumeration, so values are
		/// exchanged as that enum rather than as a plain int.
		/// </summary>
		[DispId(89)] BasicTaskbarIconModeConstants TaskbarIconMode { get; set; }
		/// <summary>
		/// LargeIcon, SmallIcon and TaskbarIcon are stdole.IPictureDisp references, so any value
		/// assigned to them must be an object exposing that interface.
		/// </summary>
		[DispId(107)] stdole.IPictureDisp LargeIcon { get; set; }
		[DispId(108)] stdole.IPictureDisp SmallIcon { get; set; }
		[DispId(109)] stdole.IPictureDisp TaskbarIcon { get; set; }
		/// <summary>
		/// ErrorLimit is a 16-bit value, so it is limited to the short range of -32768 to 32767.
		/// </summary>
		[DispId(111)] short ErrorLimit { get; set; }
		/// <summary>
		/// get_Evaluate and set_Evaluate share DispId 29, so both name one dispatch member. It is
		/// read with the Expression argument and written with Expression plus the new value in
		/// pstrResult.
		/// </summary>
		[DispId(29)] string get_Evaluate(string Expression);
		[DispId(29)] void set_Evaluate(string Expression, string pstrResult);
	}

	public partial class BasicNoUICtlClass
	{
		/// <summary>
		/// Each member is declared extern with no C# body, and repeats the DispId and type of the
		/// _IBasicNoUICtl member of the same name. A change to one declaration has to be made in
		/// the other.
		/// </summary>
		[DispId(57)] public virtual extern string BlockedKeywords { get; set; }
		[DispId(-518)] public virtual extern string Caption { get; set; }
		/// <summary>
		/// This property also uses DispId 0, matching the default member declared on the interface.
		/// </summary>
		[DispId(0)] public virtual extern string _Caption { get; set; }
		[DispId(8)] public virtual extern string Code { get; set; }
		[DispId(10)] public virtual extern string ErrorFile { get; }
		[DispId(69)] public virtual extern int ErrorHelpContext { get; }
		[DispId(70)] public virtual extern string ErrorHelpFile { get; }
		[DispId(11)] public virtual extern int ErrorLine { get; }
		[DispId(71)] public virtual extern int ErrorNumber { get; }
		[DispId(12)] public virtual extern short ErrorOffset { get; }
		[DispId(72)] public virtual extern string ErrorSource { get; }
		[DispId(13)] public virtual extern string ErrorText { get; }
		[DispId(32)] public virtual extern bool EventMode { get; set; }
		[DispId(18)] public virtual extern string HiddenCode { get; set; }
		[DispId(19)] public virtual extern bool Pause { get; set; }
		[DispId(20)] public virtual extern bool Run { get; set; }
		/// <summary>
		/// The class, like the interface, gives SyntaxCheck a getter only.
		/// </summary>
		[DispId(23)] public virtual extern bool SyntaxCheck { get; }
		[DispId(89)] public virtual extern BasicTaskbarIconModeConstants TaskbarIconMode { get; set; }
		[DispId(107)] public virtual extern stdole.IPictureDisp LargeIcon { get; set; }
		[DispId(108)] public virtual extern stdole.IPictureDisp SmallIcon { get; set; }
		[DispId(109)] public virtual extern stdole.IPictureDisp TaskbarIcon { get; set; }
		[DispId(111)] public virtual extern short ErrorLimit { get; set; }
		/// <summary>
		/// The class repeats the interface's Evaluate pair: both methods carry DispId 29, the
		/// getter takes Expression and the setter takes Expression and pstrResult.
		/// </summary>
		[DispId(29)] public virtual extern string get_Evaluate(string Expression);
		[DispId(29)] public virtual extern void set_Evaluate(string Expression, string pstrResult);
	}
}
