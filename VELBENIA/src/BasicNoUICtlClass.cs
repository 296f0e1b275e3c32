/*
 * Declares a COM-imported control class whose members are all extern, so the runtime forwards
 * every call to an unmanaged COM object and no managed code runs in them. Creating an instance
 * with new makes the runtime create the COM object from the class's GUID. The type library flags
 * mark the class as a creatable, licensed control. Each member has a dispatch ID for IDispatch
 * calls, strings cross as BSTRs, and arguments marked IDispatch must be objects that can be
 * exposed through IDispatch. The events interface named in ComSourceInterfaces is how the COM
 * object's outgoing events reach managed handlers.
 */
namespace VELBENIA
{
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    [ComSourceInterfaces("VELBENIA._DBasicNoUICtlEvents\0\0")]
    [Guid("B20ABC7F-385B-11D3-8F7F-0000861EF01D")]
    [TypeLibType(TypeLibTypeFlags.FControl | TypeLibTypeFlags.FLicensed | TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    public partial class BasicNoUICtlClass : _IBasicNoUICtl, BasicNoUICtl, _DBasicNoUICtlEvents_Event
    {
        /// <summary>
        /// Parameterized property getter (a SpecialName get_ accessor) at dispatch ID 0x58: the
        /// expression string goes in as a BSTR, and the result comes back as an IDispatch pointer
        /// wrapped as object, so callers must cast it or use late binding.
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
        /// Passes a prefix string and an IDispatch object to the COM side and returns its bool
        /// reply; the object must be one that can be exposed through IDispatch.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x18)]
        public virtual extern bool AddExtension([In, MarshalAs(UnmanagedType.BStr)] string Prefix, [In, MarshalAs(UnmanagedType.IDispatch)] object Ext);
        /// <summary>
        /// Same argument shape as AddExtension (a BSTR name and an IDispatch object) but a separate
        /// dispatch ID, 0x41, so the two reach different COM entries.
        /// </summary>
        [DispId(0x41)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool AddExtensionWithEvents([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.IDispatch)] object Ext);
        /// <summary>
        /// Create Handler method.
        /// </summary>
        [DispId(0x26)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Handler CreateHandler([In, MarshalAs(UnmanagedType.BStr)] string Prototype);
        /// <summary>
        /// Takes a prefix and an IDispatch event object and returns a Handlers interface pointer
        /// inside a runtime callable wrapper, which holds a COM reference until it is released or
        /// collected.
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
        /// Queries by file name and returns a bool; the file name string is the only key the COM
        /// side receives.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x2f)]
        public virtual extern bool IsModuleLoaded([In, MarshalAs(UnmanagedType.BStr)] string FileName);
        /// <summary>
        /// Load a module
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(40)]
        public virtual extern bool LoadModule([In, MarshalAs(UnmanagedType.BStr)] string FileName);
        /// <summary>
        /// Passes a file name and the New flag by value; the reply arrives as an IDispatch pointer,
        /// and a null pointer becomes a null reference.
        /// </summary>
        [DispId(0x37)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object ModuleInstance([In, MarshalAs(UnmanagedType.BStr)] string FileName, [In] bool New);
        /// <summary>
        /// RemoveExtensions Method
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x30)]
        public virtual extern bool RemoveExtensions([In, MarshalAs(UnmanagedType.BStr)] string FileName);
        /// <summary>
        /// ReportError Method
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x29)]
        public virtual extern bool ReportError([In, MarshalAs(UnmanagedType.IDispatch)] object Err);
        /// <summary>
        /// Void call that takes only a file name BSTR; the runtime turns a failure HRESULT into a
        /// .NET exception, which is the only failure signal callers get.
        /// </summary>
        [DispId(0x19)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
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
        /// The only member of this class that returns a 16-bit short; the value is passed through
        /// exactly as the COM side reports it.
        /// </summary>
        [DispId(0x2b)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern short Shutdown();
        /// <summary>
        /// Enable/disable tracing
        /// </summary>
        [DispId(0x44)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Trace([In] short Category);
        /// <summary>
        /// Takes the same file name key as LoadModule, IsModuleLoaded and RemoveExtensions and
        /// returns a bool reply.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x2c)]
        public virtual extern bool UnloadModule([In, MarshalAs(UnmanagedType.BStr)] string FileName);
        /// <summary>
        /// Passes a callback object as IDispatch at dispatch ID 0x66; the call is void, so failure
        /// shows up only as an exception.
        /// </summary>
        [DispId(0x66)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetCallback([In, MarshalAs(UnmanagedType.IDispatch)] object CallbackObject);
        /// <summary>
        /// Property put accessor (a SpecialName let_, which assigns by value) for LargeIcon that
        /// takes a stdole.IPictureDisp interface; the class declares no matching getter, so the
        /// icon can be set but not read back here.
        /// </summary>
        [DispId(0x6b)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void let_LargeIcon([In, ComAliasName("stdole.IPictureDisp"), MarshalAs(UnmanagedType.Interface)] stdole.IPictureDisp ppPicture);
        /// <summary>
        /// Same put-only pattern as let_LargeIcon, with the picture sent at dispatch ID 0x6c.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        [DispId(0x6c)]
        public virtual extern void let_SmallIcon([In, MarshalAs(UnmanagedType.Interface), ComAliasName("stdole.IPictureDisp")] stdole.IPictureDisp ppPicture);
        /// <summary>
        /// TaskbarIcon property
        /// </summary>
        [DispId(0x6d)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void let_TaskbarIcon([In, ComAliasName("stdole.IPictureDisp"), MarshalAs(UnmanagedType.Interface)] stdole.IPictureDisp ppPicture);
        /// <summary>
        /// Freeze all events
        /// </summary>
        [DispId(0x71)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool FreezeEvents([In] bool Freeze);
        /// <summary>
        /// Decode64, Encode64, Decrypt64 and Encrypt64 all take and return BSTR strings, so any
        /// binary content has to travel inside .NET strings in both directions.
        /// </summary>
        [DispId(0x73)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string Decode64([In, MarshalAs(UnmanagedType.BStr)] string Data);
        /// <summary>
        /// Single-string transform at dispatch ID 0x74: one BSTR in, one BSTR out.
        /// </summary>
        [DispId(0x74)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string Encode64([In, MarshalAs(UnmanagedType.BStr)] string Data);
        /// <summary>
        /// Password comes first, then data, and both are BSTRs; because the two parameters have the
        /// same type, swapped arguments still compile.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x75)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string Decrypt64([In, MarshalAs(UnmanagedType.BStr)] string Password, [In, MarshalAs(UnmanagedType.BStr)] string Data);
        /// <summary>
        /// Same argument order as Decrypt64: password first, then data.
        /// </summary>
        [DispId(0x76)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string Encrypt64([In, MarshalAs(UnmanagedType.BStr)] string Password, [In, MarshalAs(UnmanagedType.BStr)] string Data);
    }
}
