/*
 * Declares the managed shape of two outgoing COM event interfaces with separate GUIDs, plus one
 * delegate type for every event of each. Both interfaces list the same 21 events with matching
 * DispIds and parameter marshaling, and each delegate set repeats those signatures so .NET
 * handlers can be attached to the events. Calls arrive through IDispatch, and the marshaling
 * attributes turn BSTRs, shorts, bools and dispatch pointers into managed values. No state is held
 * and no call order is enforced here; the ref parameters are how a handler passes values back to
 * the caller.
 */
namespace VELBENIA
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The engine calls this dispinterface by DispId, not by method name or order. Each DispId must
    /// stay equal to the one the engine fires. Methods can be renamed or reordered freely, but
    /// changing a number silently disconnects that event. The GUID picks which outgoing interface
    /// this sink answers to, so it must not be edited either.
    /// </summary>
    [ComImport, Guid("B20ABC7A-385B-11D3-8F7F-0000861EF01D"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DBasicNoUIObjEvents
    {
        /// <summary>
        /// PreserveSig with InternalCall means the runtime supplies the call path and there is no
        /// managed body. Every member here stays bodiless and returns void.
        /// </summary>
        [DispId(2), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void DebugPrint([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Text);
        /// <summary>
        /// DoEvents carries no arguments and returns void, so a handler can only react to it and
        /// passes nothing back.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(3)]
        void DoEvents();
        /// <summary>
        /// DispId 4 is not declared, so the numbering jumps from DoEvents at 3 to ErrorAlert at 5.
        /// </summary>
        [DispId(5), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void ErrorAlert();
        /// <summary>
        /// Begin, End, Pause and Resume sit at consecutive DispIds 6 to 9, with Pending at 10; keep
        /// each number tied to its name when moving lines.
        /// </summary>
        [DispId(6), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Begin();
        [DispId(7), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void End();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(8)]
        void Pause();
        [DispId(9), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Resume();
        [DispId(10), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Pending();
        /// <summary>
        /// DispId 0x12 is 18, so ReadMacro follows Pending at 10 in numeric order. All three
        /// arguments are in/out, so a handler may replace FileName or Code or set Cancel, and the
        /// new values go back to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x12)]
        void ReadMacro([In, Out, MarshalAs(UnmanagedType.BStr)] ref string FileName, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string Code, [In, Out] ref short Cancel);
        /// <summary>
        /// MacroBegin is 0x15 (21) and MacroEnd is 0x16 (22); FileName is in/out on both, so
        /// assigning to it changes the string the caller sees.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x15)]
        void MacroBegin([In, Out, MarshalAs(UnmanagedType.BStr)] ref string FileName);
        [DispId(0x16), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void MacroEnd([In, Out, MarshalAs(UnmanagedType.BStr)] ref string FileName);
        /// <summary>
        /// NewInstance at 0x18 (24) passes Instance as an IDispatch pointer in both directions, so
        /// a handler may read it or assign a different dispatch-capable object to hand back.
        /// </summary>
        [DispId(0x18), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void NewInstance([In, Out, MarshalAs(UnmanagedType.BStr)] ref string FileName, [In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object Instance);
        /// <summary>
        /// ParseProperties is 0x19 (25); its Cancel is bool while ReadMacro's is short, so a
        /// handler written for one signature cannot be attached to the other.
        /// </summary>
        [DispId(0x19), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void ParseProperties([In, Out, MarshalAs(UnmanagedType.BStr)] ref string FileName, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string Properties, [In, Out] ref bool Cancel);
        /// <summary>
        /// Declared before ModalDialog though its DispId 0x22 (34) is larger than 0x1f (31). hWnd
        /// has no In/Out attributes, but as a ref int it is still marshaled both ways, so a handler
        /// can set the value the caller receives.
        /// </summary>
        [DispId(0x22), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void WindowHandle(ref int hWnd);
        /// <summary>
        /// ModalDialog (0x1f, 31) takes Displayed by value and [In] only, so the handler learns the
        /// flag but cannot change it for the caller.
        /// </summary>
        [DispId(0x1f), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void ModalDialog([In] bool Displayed);
        /// <summary>
        /// DebugTrace at 0x1c (28) has the same single in/out BSTR shape as DebugPrint at 2; only
        /// the DispId tells them apart, so the two numbers must not be swapped.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x1c)]
        void DebugTrace([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Text);
        /// <summary>
        /// HandleError is 0x1d (29); with OverrideModalWindowOwner at decimal 30 and ModalDialog at
        /// 0x1f, DispIds 28 through 31 are contiguous though written in two notations.
        /// </summary>
        [DispId(0x1d), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void HandleError();
        /// <summary>
        /// hWndOwner is a 32-bit ref int, so a value a handler writes to it is returned to the
        /// caller.
        /// </summary>
        [DispId(30), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OverrideModalWindowOwner(ref int hWndOwner);
        /// <summary>
        /// DebugClear is written in decimal (40) while its neighbors use hex; 40 equals 0x28,
        /// between HandleError's 0x1d and MapMacroName's 0x29.
        /// </summary>
        [DispId(40), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void DebugClear();
        /// <summary>
        /// MapMacroName is 0x29 (41); both BaseName and FileName are in/out BSTRs, so a handler can
        /// return new strings in either.
        /// </summary>
        [DispId(0x29), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void MapMacroName([In, Out, MarshalAs(UnmanagedType.BStr)] ref string BaseName, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string FileName);
        /// <summary>
        /// ErrorLog is 0x2b (43), the largest DispId here; Index is an [In] 16-bit value, so
        /// changes a handler makes to it are not returned.
        /// </summary>
        [DispId(0x2b), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void ErrorLog([In] short Index);
    }

    /// <summary>
    /// Each delegate below mirrors one interface method, with the same parameters and marshaling.
    /// If a method signature above changes, the matching delegate has to change with it, or wiring
    /// handlers to the event will no longer line up. ComVisible(false) keeps these delegates out of
    /// any exported type library.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DBasicNoUIObjEvents_BeginEventHandler();

    /// <summary>
    /// The delegates are declared in alphabetical order, not in interface or DispId order; find a
    /// delegate's interface method by name, not by position.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DBasicNoUIObjEvents_DebugClearEventHandler();

    /// <summary>
    /// Like DebugPrint on the interface, Text is in/out, so a handler attached through this
    /// delegate can rewrite it.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DBasicNoUIObjEvents_DebugPrintEventHandler([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Text);

    /// <summary>
    /// DebugTrace has the same signature as DebugPrint; only the delegate type distinguishes them
    /// when handlers are attached.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DBasicNoUIObjEvents_DebugTraceEventHandler([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Text);

    /// <summary>
    /// DoEvents, End and ErrorAlert handlers take no parameters and return nothing, so they can
    /// only observe that the event fired.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DBasicNoUIObjEvents_DoEventsEventHandler();

    [ComVisible(false)]
    public delegate void _DBasicNoUIObjEvents_EndEventHandler();

    [ComVisible(false)]
    public delegate void _DBasicNoUIObjEvents_ErrorAlertEventHandler();

    /// <summary>
    /// Index stays a short here; widening it to int would no longer match ErrorLog's parameter.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DBasicNoUIObjEvents_ErrorLogEventHandler([In] short Index);

    [ComVisible(false)]
    public delegate void _DBasicNoUIObjEvents_HandleErrorEventHandler();

    /// <summary>
    /// MacroBegin and MacroEnd delegates share one signature but remain separate types, one per
    /// event.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DBasicNoUIObjEvents_MacroBeginEventHandler([In, Out, MarshalAs(UnmanagedType.BStr)] ref string FileName);

    [ComVisible(false)]
    public delegate void _DBasicNoUIObjEvents_MacroEndEventHandler([In, Out, MarshalAs(UnmanagedType.BStr)] ref string FileName);

    /// <summary>
    /// Both strings are passed by reference, in the order BaseName then FileName, so a handler's
    /// assignment to either is seen by the caller.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DBasicNoUIObjEvents_MapMacroNameEventHandler([In, Out, MarshalAs(UnmanagedType.BStr)] ref string BaseName, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string FileName);

    /// <summary>
    /// Displayed is input only, matching ModalDialog, so this delegate has no ref parameter.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DBasicNoUIObjEvents_ModalDialogEventHandler([In] bool Displayed);

    /// <summary>
    /// The IDispatch MarshalAs on Instance must stay identical to the one on NewInstance for the
    /// two signatures to match.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DBasicNoUIObjEvents_NewInstanceEventHandler([In, Out, MarshalAs(UnmanagedType.BStr)] ref string FileName, [In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object Instance);

    /// <summary>
    /// hWndOwner is a plain ref int here too, without [In, Out], which for a ref parameter still
    /// carries the value both ways.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DBasicNoUIObjEvents_OverrideModalWindowOwnerEventHandler(ref int hWndOwner);

    /// <summary>
    /// Cancel is a bool by reference; whatever a handler assigns is marshaled back with FileName
    /// and Properties.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DBasicNoUIObjEvents_ParsePropertiesEventHandler([In, Out, MarshalAs(UnmanagedType.BStr)] ref string FileName, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string Properties, [In, Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void _DBasicNoUIObjEvents_PauseEventHandler();

    [ComVisible(false)]
    public delegate void _DBasicNoUIObjEvents_PendingEventHandler();

    /// <summary>
    /// FileName, Code and Cancel appear in the same order as ReadMacro's parameters; reordering
    /// them here would break the pairing with the interface method.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DBasicNoUIObjEvents_ReadMacroEventHandler([In, Out, MarshalAs(UnmanagedType.BStr)] ref string FileName, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string Code, [In, Out] ref short Cancel);

    [ComVisible(false)]
    public delegate void _DBasicNoUIObjEvents_ResumeEventHandler();

    /// <summary>
    /// WindowHandle handlers receive hWnd as a 32-bit int by reference.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DBasicNoUIObjEvents_WindowHandleEventHandler(ref int hWnd);

    /// <summary>
    /// This has the same members and DispIds as _DBasicNoUIObjEvents but a different GUID, because
    /// it serves the control rather than the non-visual object. Any change made to one interface's
    /// DispIds or signatures has to be repeated here, and the reverse.
    /// </summary>
    [Guid("B20ABC7E-385B-11D3-8F7F-0000861EF01D"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComImport]
    public interface _DBasicNoUICtlEvents
    {
        /// <summary>
        /// Attribute order differs from the object interface on some members, DispId last here but
        /// first there; attribute order has no effect, only the DispId value does.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(2)]
        void DebugPrint([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Text);
        [DispId(3), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void DoEvents();
        /// <summary>
        /// ErrorAlert at 5 after DoEvents at 3 leaves DispId 4 unused here as well.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(5)]
        void ErrorAlert();
        [DispId(6), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Begin();
        [DispId(7), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void End();
        [DispId(8), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Pause();
        [DispId(9), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Resume();
        /// <summary>
        /// Pending at 10 is the last low DispId before the jump to ReadMacro at 0x12 (18).
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(10)]
        void Pending();
        /// <summary>
        /// As on the object interface, Cancel is a 16-bit short and FileName and Code are returned
        /// to the engine after the handler runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x12)]
        void ReadMacro([In, Out, MarshalAs(UnmanagedType.BStr)] ref string FileName, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string Code, [In, Out] ref short Cancel);
        /// <summary>
        /// MacroBegin (0x15, 21) and MacroEnd (0x16, 22) each pass FileName by reference, so a
        /// handler can rewrite it.
        /// </summary>
        [DispId(0x15), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void MacroBegin([In, Out, MarshalAs(UnmanagedType.BStr)] ref string FileName);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x16)]
        void MacroEnd([In, Out, MarshalAs(UnmanagedType.BStr)] ref string FileName);
        /// <summary>
        /// NewInstance at 0x18 (24) hands over Instance as an IDispatch pointer that a handler may
        /// replace.
        /// </summary>
        [DispId(0x18), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void NewInstance([In, Out, MarshalAs(UnmanagedType.BStr)] ref string FileName, [In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object Instance);
        /// <summary>
        /// Cancel is bool here, matching the object interface's ParseProperties.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x19)]
        void ParseProperties([In, Out, MarshalAs(UnmanagedType.BStr)] ref string FileName, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string Properties, [In, Out] ref bool Cancel);
        /// <summary>
        /// The window handle is a 32-bit int passed by reference, the same as on the object
        /// interface.
        /// </summary>
        [DispId(0x22), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void WindowHandle(ref int hWnd);
        /// <summary>
        /// ModalDialog at 0x1f (31) takes Displayed as input only.
        /// </summary>
        [DispId(0x1f), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void ModalDialog([In] bool Displayed);
        /// <summary>
        /// DebugTrace at 0x1c (28) and HandleError at 0x1d (29) precede OverrideModalWindowOwner at
        /// decimal 30, giving the same contiguous 28-31 block as the object interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x1c)]
        void DebugTrace([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Text);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x1d)]
        void HandleError();
        [DispId(30), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OverrideModalWindowOwner(ref int hWndOwner);
        /// <summary>
        /// DebugClear at 40 (0x28) and MapMacroName at 0x29 (41) are adjacent numbers.
        /// </summary>
        [DispId(40), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void DebugClear();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x29)]
        void MapMacroName([In, Out, MarshalAs(UnmanagedType.BStr)] ref string BaseName, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string FileName);
        /// <summary>
        /// ErrorLog at 0x2b (43) is again the highest DispId; Index is not returned to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x2b)]
        void ErrorLog([In] short Index);
    }

    /// <summary>
    /// These delegates pair one-to-one with _DBasicNoUICtlEvents. They must match its signatures
    /// exactly, just as the _DBasicNoUIObjEvents delegates match theirs.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DBasicNoUICtlEvents_BeginEventHandler();

    /// <summary>
    /// Alphabetical order applies here too; each delegate name is the interface name plus the event
    /// name plus EventHandler.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DBasicNoUICtlEvents_DebugClearEventHandler();

    /// <summary>
    /// DebugPrint and DebugTrace handlers both get Text by reference and can rewrite it.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DBasicNoUICtlEvents_DebugPrintEventHandler([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Text);

    [ComVisible(false)]
    public delegate void _DBasicNoUICtlEvents_DebugTraceEventHandler([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Text);

    [ComVisible(false)]
    public delegate void _DBasicNoUICtlEvents_DoEventsEventHandler();

    [ComVisible(false)]
    public delegate void _DBasicNoUICtlEvents_EndEventHandler();

    [ComVisible(false)]
    public delegate void _DBasicNoUICtlEvents_ErrorAlertEventHandler();

    /// <summary>
    /// ErrorLog's Index is a short passed in only.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DBasicNoUICtlEvents_ErrorLogEventHandler([In] short Index);

    [ComVisible(false)]
    public delegate void _DBasicNoUICtlEvents_HandleErrorEventHandler();

    [ComVisible(false)]
    public delegate void _DBasicNoUICtlEvents_MacroBeginEventHandler([In, Out, MarshalAs(UnmanagedType.BStr)] ref string FileName);

    [ComVisible(false)]
    public delegate void _DBasicNoUICtlEvents_MacroEndEventHandler([In, Out, MarshalAs(UnmanagedType.BStr)] ref string FileName);

    /// <summary>
    /// MapMacroName passes both strings by reference, BaseName first and FileName second.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DBasicNoUICtlEvents_MapMacroNameEventHandler([In, Out, MarshalAs(UnmanagedType.BStr)] ref string BaseName, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string FileName);

    [ComVisible(false)]
    public delegate void _DBasicNoUICtlEvents_ModalDialogEventHandler([In] bool Displayed);

    /// <summary>
    /// Instance keeps the IDispatch marshaling of NewInstance on the control interface.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DBasicNoUICtlEvents_NewInstanceEventHandler([In, Out, MarshalAs(UnmanagedType.BStr)] ref string FileName, [In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object Instance);

    /// <summary>
    /// hWndOwner is a ref int, marshaled in both directions.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DBasicNoUICtlEvents_OverrideModalWindowOwnerEventHandler(ref int hWndOwner);

    /// <summary>
    /// ParseProperties keeps bool Cancel while the ReadMacro delegate uses short; the two cancel
    /// flags are not interchangeable.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DBasicNoUICtlEvents_ParsePropertiesEventHandler([In, Out, MarshalAs(UnmanagedType.BStr)] ref string FileName, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string Properties, [In, Out] ref bool Cancel);

    [ComVisible(false)]
    public delegate void _DBasicNoUICtlEvents_PauseEventHandler();

    [ComVisible(false)]
    public delegate void _DBasicNoUICtlEvents_PendingEventHandler();

    /// <summary>
    /// Cancel remains a short, in step with ReadMacro on the control interface.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DBasicNoUICtlEvents_ReadMacroEventHandler([In, Out, MarshalAs(UnmanagedType.BStr)] ref string FileName, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string Code, [In, Out] ref short Cancel);

    [ComVisible(false)]
    public delegate void _DBasicNoUICtlEvents_ResumeEventHandler();

    /// <summary>
    /// hWnd is a 32-bit ref int, as on the interface's WindowHandle.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DBasicNoUICtlEvents_WindowHandleEventHandler(ref int hWnd);
}
