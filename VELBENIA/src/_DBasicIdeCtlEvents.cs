/*
 * Declares the COM dispatch event interface of an IDE control plus one matching delegate per
 * event, so managed code can receive the control's notifications with their arguments. The control
 * calls each interface member by its dispatch ID, and the delegates repeat those parameter lists
 * for managed handlers. Many events pass values by reference, so a handler can change text, names,
 * key codes or a cancel flag, and that change is marshalled back to the caller. The delegate and
 * interface signatures need to stay in step.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace VELBENIA
{
	/// <summary>
	/// The delegates are hidden from COM with ComVisible(false) because they exist only for managed
	/// code. Each one copies the parameter list, direction attributes and marshalling of the
	/// interface member with the same name.
	/// </summary>
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_ActiveSheetChangeEventHandler();
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_BeginEventHandler();
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_ChangeEventHandler();
	/// <summary>
	/// The handler can overwrite Cancel, and the new value goes back to the caller. Here Cancel is
	/// a short, while the design-mode, menu and property events use bool, so the two kinds of
	/// cancel flag are not interchangeable.
	/// </summary>
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_CloseSheetEventHandler(short Sheet, [In] [Out] ref short Cancel);
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_DebugClearEventHandler();
	/// <summary>
	/// Text is marshalled as a BSTR in both directions, so a handler may replace the string it
	/// receives.
	/// </summary>
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_DebugPrintEventHandler([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string Text);
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_DebugTraceEventHandler([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string Text);
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_DoEventsEventHandler();
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_EndEventHandler();
	/// <summary>
	/// Cancel is a bool here rather than the short used by the sheet and macro events.
	/// </summary>
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_EnterDesignModeEventHandler([In] [Out] ref bool Cancel);
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_ErrorAlertEventHandler();
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_ErrorLogEventHandler(short Index);
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_FileExitEventHandler();
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_FileMRUChangeEventHandler();
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_GetMacroCaptionEventHandler([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string Caption);
	/// <summary>
	/// FileName goes both ways, so a handler can supply or change a name. OpenDialog is input only,
	/// and Cancel is a short the handler may set.
	/// </summary>
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_GetMacroNameEventHandler([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string FileName, [In] bool OpenDialog, [In] [Out] ref short Cancel);
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_HandleErrorEventHandler();
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_HelpEventHandler([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string Text);
	/// <summary>
	/// KeyCode is by reference, so a handler can replace the key it is given. Shift is input only.
	/// </summary>
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_KeyDownEventHandler([In] [Out] ref short KeyCode, [In] short Shift);
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_KeyPressEventHandler([In] [Out] ref short KeyAscii);
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_KeyUpEventHandler([In] [Out] ref short KeyCode, [In] short Shift);
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_LeaveDesignModeEventHandler([In] [Out] ref bool Cancel);
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_MacroBeginEventHandler([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string FileName);
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_MacroEndEventHandler([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string FileName);
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_MapMacroNameEventHandler([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string BaseName, [In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string FileName);
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_ModalDialogEventHandler([In] bool Displayed);
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_ModalIdeDialogEventHandler([In] bool Displayed);
	/// <summary>
	/// The three mouse delegates share one signature. X and Y carry the stdole pixel-coordinate
	/// aliases and are passed in only, so nothing a handler does to them returns to the caller.
	/// </summary>
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_MouseDownEventHandler([In] short Button, [In] short Shift, [In] [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [In] [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_MouseMoveEventHandler([In] short Button, [In] short Shift, [In] [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [In] [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_MouseUpEventHandler([In] short Button, [In] short Shift, [In] [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [In] [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
	/// <summary>
	/// Instance is marshalled as an IDispatch by reference, so a handler may hand back an object.
	/// Whatever it assigns has to be exposable through IDispatch.
	/// </summary>
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_NewInstanceEventHandler([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string FileName, [In] [Out] [MarshalAs(UnmanagedType.IDispatch)] ref object Instance);
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_OpenSheetEventHandler(short Sheet);
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_OverrideMenuCommandEventHandler([In] short CmdId, [In] [Out] ref bool Cancel);
	/// <summary>
	/// The owner window handle is passed as a 32-bit int by reference, so a handler can substitute
	/// another owner.
	/// </summary>
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_OverrideModalWindowOwnerEventHandler([In] [Out] ref int hWndOwner);
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_ParsePropertiesEventHandler([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string FileName, [In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string Properties, [In] [Out] ref bool Cancel);
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_PauseEventHandler();
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_PendingEventHandler();
	/// <summary>
	/// FileName, Code and Cancel are all by reference, so a handler can return code text for a
	/// given file or set the short cancel flag.
	/// </summary>
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_ReadMacroEventHandler([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string FileName, [In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string Code, [In] [Out] ref short Cancel);
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_ResumeEventHandler();
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_SelChangeEventHandler();
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_ShowFormEventHandler();
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_StatusBarEventHandler([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string Text, [In] bool Alert);
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_UpdatePropertiesEventHandler([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string FileName, [In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string Properties);
	[ComVisible(false)]
	public delegate void _DBasicIdeCtlEvents_WriteMacroEventHandler([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string FileName, [In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string Code, [In] [Out] ref short Cancel);

	/// <summary>
	/// TypeLibType 4112 combines the FDispatchable and FHidden flags, and InterfaceType 2 is
	/// InterfaceIsIDispatch. Members are reached through IDispatch::Invoke by DispId, so the Guid
	/// and every DispId must match the control's type library for events to arrive.
	/// </summary>
	[TypeLibType((short)4112)]
	[Guid("B20ABC72-385B-11D3-8F7F-0000861EF01D")]
	[ComImport]
	[InterfaceType((short)2)]
	public interface _DBasicIdeCtlEvents
	{
		/// <summary>
		/// On a dispatch interface the DispId, not the order of declaration, selects the member.
		/// Reordering members is harmless, but changing an ID routes the event to the wrong handler
		/// or to none.
		/// </summary>
		[DispId(1)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void Change();

		/// <summary>
		/// PreserveSig with InternalCall keeps the declared signature as it stands and leaves the
		/// runtime to supply the call.
		/// </summary>
		[DispId(2)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void DebugPrint([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string Text);

		[DispId(3)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void DoEvents();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(4)]
		void Help([MarshalAs(UnmanagedType.BStr)] [Out] [In] ref string Text);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(5)]
		void ErrorAlert();

		[DispId(6)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void Begin();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(7)]
		void End();

		[DispId(8)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void Pause();

		[DispId(9)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void Resume();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(10)]
		void Pending();

		/// <summary>
		/// Text may be rewritten by the handler. Alert is passed in only.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(11)]
		void StatusBar(
			[Out]
			[In]
			[MarshalAs(UnmanagedType.BStr)] 
			ref string Text,
			bool Alert);

		/// <summary>
		/// The IDs jump from 11 to 15, so 12 to 14 have no member here. A dispatch call with one of
		/// those IDs finds nothing to bind to.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(15)]
		void FileExit();

		/// <summary>
		/// Sheet is input only. Cancel is a by-reference short the handler can change.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(16)]
		void CloseSheet(short Sheet, [Out] [In] ref short Cancel);

		/// <summary>
		/// The member matches its delegate parameter for parameter: FileName and Cancel go both
		/// ways, and OpenDialog goes in only.
		/// </summary>
		[DispId(17)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void GetMacroName(
			[Out]
			[In]
			[MarshalAs(UnmanagedType.BStr)] 
			ref string FileName,
			bool OpenDialog,
			[Out]
			[In]
			ref short Cancel);

		/// <summary>
		/// ReadMacro and WriteMacro share one signature. FileName, Code and the short Cancel are
		/// all in/out, so each can be replaced by the handler.
		/// </summary>
		[DispId(18)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void ReadMacro(
			[MarshalAs(UnmanagedType.BStr)] [In] [Out] ref string FileName,
			[MarshalAs(UnmanagedType.BStr)] [Out] [In] ref string Code,
			[Out] [In] ref short Cancel);

		/// <summary>
		/// Code is passed by reference here too, so a handler can change the text before it returns
		/// to the caller.
		/// </summary>
		[DispId(19)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void WriteMacro(
			[MarshalAs(UnmanagedType.BStr)] [Out] [In] ref string FileName,
			[MarshalAs(UnmanagedType.BStr)] [Out] [In] ref string Code,
			[Out] [In] ref short Cancel);

		[DispId(20)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void GetMacroCaption(
			[Out]
			[In]
			[MarshalAs(UnmanagedType.BStr)] 
			ref string Caption);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(21)]
		void MacroBegin(
			[Out]
			[In]
			[MarshalAs(UnmanagedType.BStr)] 
			ref string FileName);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(22)]
		void MacroEnd(
			[Out]
			[In]
			[MarshalAs(UnmanagedType.BStr)] 
			ref string FileName);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(23)]
		void OverrideMenuCommand(
			short CmdId,
			[Out] [In] ref bool Cancel);

		/// <summary>
		/// FileName is a BSTR and Instance an IDispatch, both in/out. Null or an IDispatch-capable
		/// object are the only values that marshal back.
		/// </summary>
		[DispId(24)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void NewInstance(
			[MarshalAs(UnmanagedType.BStr)] [In] [Out] ref string FileName,
			[MarshalAs(UnmanagedType.IDispatch)] [Out] [In] ref object Instance);

		/// <summary>
		/// The Cancel flag here is a bool, unlike the short used by ReadMacro and WriteMacro.
		/// </summary>
		[DispId(25)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void ParseProperties(
			[MarshalAs(UnmanagedType.BStr)] [Out] [In] ref string FileName,
			[MarshalAs(UnmanagedType.BStr)] [Out] [In] ref string Properties,
			[In] [Out] ref bool Cancel);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(26)]
		void UpdateProperties(
			[Out]
			[In]
			[MarshalAs(UnmanagedType.BStr)] 
			ref string FileName,
			[Out]
			[In]
			[MarshalAs(UnmanagedType.BStr)] 
			ref string Properties);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(27)]
		void ShowForm();

		/// <summary>
		/// DispId 31 is declared between 27 and 28. That placement has no effect, because dispatch
		/// binds by ID and not by position.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(31)]
		void ModalDialog(bool Displayed);

		[DispId(28)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void DebugTrace(
			[MarshalAs(UnmanagedType.BStr)] [Out] [In] ref string Text);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(29)]
		void HandleError();

		/// <summary>
		/// hWndOwner is an int by reference, so a replacement handle returns through the same
		/// argument.
		/// </summary>
		[DispId(30)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void OverrideModalWindowOwner([Out] [In] ref int hWndOwner);

		/// <summary>
		/// EnterDesignMode and LeaveDesignMode each take one by-reference bool that the handler may
		/// set.
		/// </summary>
		[DispId(32)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void EnterDesignMode(
			[Out] [In] ref bool Cancel);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(33)]
		void LeaveDesignMode([Out] [In] ref bool Cancel);

		/// <summary>
		/// The IDs jump from 33 to 36, so 34 and 35 are not declared here.
		/// </summary>
		[DispId(36)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void ActiveSheetChange();

		[DispId(37)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void OpenSheet(short Sheet);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(38)]
		void FileMRUChange();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(39)]
		void ModalIdeDialog(bool Displayed);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(40)]
		void DebugClear();

		/// <summary>
		/// BaseName and FileName are both in/out BSTRs, so a handler can return a name in either.
		/// </summary>
		[DispId(41)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void MapMacroName(
			[MarshalAs(UnmanagedType.BStr)] [Out] [In] ref string BaseName,
			[MarshalAs(UnmanagedType.BStr)] [Out] [In] ref string FileName);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(42)]
		void SelChange();

		[DispId(43)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void ErrorLog(short Index);

		/// <summary>
		/// DispIds -602 to -604 are the standard OLE IDs for KeyDown, KeyPress and KeyUp.
		/// Renumbering them would break binding to the standard key events.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(-602)]
		void KeyDown([In] [Out] ref short KeyCode, [In] short Shift);

		[DispId(-603)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void KeyPress([In] [Out] ref short KeyAscii);

		[DispId(-604)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void KeyUp([In] [Out] ref short KeyCode, [In] short Shift);

		/// <summary>
		/// DispIds -605 to -607 are the standard OLE IDs for MouseDown, MouseMove and MouseUp.
		/// Button and Shift are shorts, and X and Y are pixel positions.
		/// </summary>
		[DispId(-605)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void MouseDown(short Button, short Shift, [In] [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [In] [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);

		[DispId(-606)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void MouseMove(short Button, short Shift, [In] [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [In] [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);

		/// <summary>
		/// MouseUp has the same parameter list as MouseDown and MouseMove. All four arguments are
		/// passed in only.
		/// </summary>
		[DispId(-607)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void MouseUp(short Button, short Shift, [In] [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [In] [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
	}
}
