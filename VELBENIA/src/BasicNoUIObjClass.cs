/*
 * Declares a COM-imported object class with the same members as the control class, plus
 * Initialize, IsInitialized and a hidden _SwapCU. Every member is extern, so the runtime forwards
 * each call to the unmanaged COM object created from the class's GUID when new is used. Dispatch
 * IDs match the control class for the shared members, strings cross as BSTRs, and IDispatch-marked
 * arguments and results cross as automation objects. The events interface named in
 * ComSourceInterfaces carries the COM object's outgoing events to managed handlers.
 */
namespace VELBENIA
{
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// The GUID is the CLSID used when new creates the COM object; only FCanCreate is set, so the
    /// type library marks this class as a plain creatable object, neither a control nor licensed.
    /// </summary>
    [Guid("B20ABC7B-385B-11D3-8F7F-0000861EF01D")]
    [ComSourceInterfaces("VELBENIA._DBasicNoUIObjEvents\0\0")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    public class BasicNoUIObjClass : _IBasicNoUIObj, BasicNoUIObj, _DBasicNoUIObjEvents_Event
    {
        /// <summary>
        /// Parameterized get_ accessor matching the control class's one at dispatch ID 0x58: the
        /// expression goes in as a BSTR, and the result comes out as an IDispatch-wrapped object.
        /// </summary>
        [DispId(0x58)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object get_EvaluateObject([In, MarshalAs(UnmanagedType.BStr)] string Expression);
        /// <summary>
        /// About Box Method
        /// </summary>
        [DispId(-552)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void AboutBox();
        /// <summary>
        /// Takes a prefix string and an IDispatch object and returns a bool reply, at the same
        /// dispatch ID 0x18 as in the control class.
        /// </summary>
        [DispId(0x18)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool AddExtension([In, MarshalAs(UnmanagedType.BStr)] string Prefix, [In, MarshalAs(UnmanagedType.IDispatch)] object Ext);
        /// <summary>
        /// Name-and-object registration at its own dispatch ID 0x41, separate from AddExtension
        /// even though the argument types are the same.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x41)]
        public virtual extern bool AddExtensionWithEvents([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.IDispatch)] object Ext);
        /// <summary>
        /// Create Handler method.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x26)]
        public virtual extern Handler CreateHandler([In, MarshalAs(UnmanagedType.BStr)] string Prototype);
        /// <summary>
        /// Returns a Handlers interface pointer; the runtime wraps it and holds a COM reference
        /// until the wrapper is released or collected.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x34)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern Handlers CreateHandlers([In, MarshalAs(UnmanagedType.BStr)] string Prefix, [In, MarshalAs(UnmanagedType.IDispatch)] object EventObj);
        /// <summary>
        /// Disconnect Method
        /// </summary>
        [DispId(0x27)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Disconnect();
        /// <summary>
        /// Initialize Method
        /// </summary>
        [DispId(0x63)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Initialize([In, MarshalAs(UnmanagedType.BStr)] string SerialNumber);
        /// <summary>
        /// The file name is the only key passed; returns the COM side's bool reply.
        /// </summary>
        [DispId(0x2f)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool IsModuleLoaded([In, MarshalAs(UnmanagedType.BStr)] string FileName);
        /// <summary>
        /// Load a module
        /// </summary>
        [DispId(40)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool LoadModule([In, MarshalAs(UnmanagedType.BStr)] string FileName);
        /// <summary>
        /// New is passed by value as a bool; the reply arrives as an IDispatch pointer, and a null
        /// pointer becomes a null reference.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0x37)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object ModuleInstance([In, MarshalAs(UnmanagedType.BStr)] string FileName, [In] bool New);
        /// <summary>
        /// RemoveExtensions Method
        /// </summary>
        [DispId(0x30)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool RemoveExtensions([In, MarshalAs(UnmanagedType.BStr)] string FileName);
        /// <summary>
        /// ReportError Method
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x29)]
        public virtual extern bool ReportError([In, MarshalAs(UnmanagedType.IDispatch)] object Err);
        /// <summary>
        /// Void call: a failure HRESULT becomes a .NET exception, which is the only failure signal
        /// callers get.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x19)]
        public virtual extern void RunFile([In, MarshalAs(UnmanagedType.BStr)] string FileName);
        /// <summary>
        /// Run code
        /// </summary>
        [DispId(0x1a)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void RunThis([In, MarshalAs(UnmanagedType.BStr)] string Code);
        /// <summary>
        /// Set the callback idle function
        /// </summary>
        [DispId(0x49)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetDialogIdle([In, MarshalAs(UnmanagedType.IDispatch)] object IdleObject);
        /// <summary>
        /// The only member here that returns a 16-bit short; the value is passed through as the COM
        /// side reports it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x2b)]
        public virtual extern short Shutdown();
        /// <summary>
        /// Enable/disable tracing
        /// </summary>
        [DispId(0x44)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Trace([In] short Category);
        /// <summary>
        /// Returns a bool reply for the given file name, the same key that LoadModule and
        /// IsModuleLoaded take.
        /// </summary>
        [DispId(0x2c)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool UnloadModule([In, MarshalAs(UnmanagedType.BStr)] string FileName);
        /// <summary>
        /// Parameterless bool query; like Initialize, it has no counterpart in the control class.
        /// </summary>
        [DispId(0x65)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool IsInitialized();
        /// <summary>
        /// The callback object crosses as IDispatch; the call is void, so failure shows only as an
        /// exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x66)]
        public virtual extern void SetCallback([In, MarshalAs(UnmanagedType.IDispatch)] object CallbackObject);
        /// <summary>
        /// Put-only let_ accessor for LargeIcon that takes a stdole.IPictureDisp; the class
        /// declares no getter for it.
        /// </summary>
        [DispId(0x6b)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void let_LargeIcon([In, ComAliasName("stdole.IPictureDisp"), MarshalAs(UnmanagedType.Interface)] stdole.IPictureDisp ppPicture);
        /// <summary>
        /// Same put-only pattern as let_LargeIcon, at dispatch ID 0x6c.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x6c)]
        [SpecialName]
        public virtual extern void let_SmallIcon([In, MarshalAs(UnmanagedType.Interface), ComAliasName("stdole.IPictureDisp")] stdole.IPictureDisp ppPicture);
        /// <summary>
        /// Same put-only pattern again, at dispatch ID 0x6d.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x6d)]
        [SpecialName]
        public virtual extern void let_TaskbarIcon([In, ComAliasName("stdole.IPictureDisp"), MarshalAs(UnmanagedType.Interface)] stdole.IPictureDisp ppPicture);
        /// <summary>
        /// Passes the Freeze flag by value and returns a bool reply.
        /// </summary>
        [DispId(0x71)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool FreezeEvents([In] bool Freeze);
        /// <summary>
        /// One BSTR in and one BSTR out at dispatch ID 0x73; any binary payload must travel inside
        /// a .NET string.
        /// </summary>
        [DispId(0x73)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string Decode64([In, MarshalAs(UnmanagedType.BStr)] string Data);
        /// <summary>
        /// Same single-string shape as Decode64, at dispatch ID 0x74.
        /// </summary>
        [DispId(0x74)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string Encode64([In, MarshalAs(UnmanagedType.BStr)] string Data);
        /// <summary>
        /// Password first, then data; both are strings, so the compiler cannot catch swapped
        /// arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x75)]
        public virtual extern string Decrypt64([In, MarshalAs(UnmanagedType.BStr)] string Password, [In, MarshalAs(UnmanagedType.BStr)] string Data);
        /// <summary>
        /// Same argument order as Decrypt64: password, then data.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x76)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string Encrypt64([In, MarshalAs(UnmanagedType.BStr)] string Password, [In, MarshalAs(UnmanagedType.BStr)] string Data);
        /// <summary>
        /// Hidden from type library browsers by FHidden and placed at dispatch ID 999, apart from
        /// the other members; it takes no arguments and returns an IDispatch-wrapped object.
        /// </summary>
        [DispId(999)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object _SwapCU();
    }
}
