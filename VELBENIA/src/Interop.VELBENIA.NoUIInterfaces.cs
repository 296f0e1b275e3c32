/*
 * Declares two COM-imported interfaces through which managed code calls a COM object. No member
 * has a managed body: each is marked InternalCall, and the runtime forwards the call to the COM
 * object behind the interface. Every member of _IBasicNoUICtl reappears in _IBasicNoUIObj with the
 * same signature and dispatch ID, and _IBasicNoUIObj adds Initialize, IsInitialized and _SwapCU.
 * Strings cross as BSTRs, object arguments as IDispatch pointers, and Handler and Handlers results
 * as interface pointers. No InterfaceType attribute is given, so both interfaces take the default
 * dual layout, in which declaration order fixes each method's vtable slot.
 */
namespace VELBENIA
{
    using System.Runtime.InteropServices;
    
    
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4304)))]
    [System.Runtime.InteropServices.GuidAttribute("B20ABC7D-385B-11D3-8F7F-0000861EF01D")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public partial interface _IBasicNoUICtl
    {
        #region Methods
		
        /// <summary>
        /// The first member of _IBasicNoUICtl takes the first slot after the inherited IUnknown and
        /// IDispatch entries, and each later member takes the next slot in turn. Inserting,
        /// removing or reordering members shifts every slot below, so early-bound calls would land
        /// on the wrong native method. Because the interface is partial, members declared in any
        /// other part also join the same slot sequence. SpecialName with the get_ prefix marks this
        /// as an accessor: a property read that takes an Expression BSTR as its index and returns
        /// the result as an IDispatch object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        [System.Runtime.InteropServices.DispIdAttribute(88)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object get_EvaluateObject([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Expression);
		
        /// <summary>
        /// Takes no arguments and returns nothing managed. There is no PreserveSig attribute, so a
        /// failing HRESULT from the COM side surfaces as a managed exception here, as it does for
        /// every member of both interfaces.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(-552)]
        void AboutBox();
		
        /// <summary>
        /// Prefix is marshaled as a BSTR and Ext as an IDispatch pointer, both inbound only. The
        /// bool result arrives as a VARIANT_BOOL, which is the COM interop default for bool
        /// returns. The same dispatch ID, 24, is used for this method in _IBasicNoUIObj.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(24)]
        bool AddExtension([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Prefix, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Ext);
		
        /// <summary>
        /// Has the same shape as AddExtension, a BSTR and an IDispatch in and a VARIANT_BOOL out.
        /// The first parameter is called Name rather than Prefix, and the dispatch ID differs, so
        /// late-bound callers reach a distinct native entry.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(65)]
        bool AddExtensionWithEvents([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Ext);
		
        /// <summary>
        /// The Prototype string goes in as a BSTR. The result is marshaled as a plain interface
        /// pointer rather than IDispatch, so the runtime wraps it as the VELBENIA.Handler interface
        /// type and calls on it stay early-bound.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(38)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        VELBENIA.Handler CreateHandler([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Prototype);
		
        /// <summary>
        /// Differs from CreateHandler in its inputs, a Prefix BSTR plus an IDispatch EventObj, and
        /// in its result, which is wrapped as the VELBENIA.Handlers interface. Both return types
        /// come back through interface marshaling, not IDispatch.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(52)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        VELBENIA.Handlers CreateHandlers([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Prefix, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object EventObj);
		
        /// <summary>
        /// Takes no arguments and reports its outcome only through the VARIANT_BOOL result. In
        /// _IBasicNoUIObj the next slot after this method is Initialize, which is why the two
        /// interfaces' vtables diverge from this point on.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(39)]
        bool Disconnect();
		
        /// <summary>
        /// The FileName BSTR is the only input and a VARIANT_BOOL is the answer. This method,
        /// LoadModule, UnloadModule, RemoveExtensions and ModuleInstance all take a FileName
        /// string. Any rule linking their results is enforced by the COM object, not by this
        /// declaration.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(47)]
        bool IsModuleLoaded([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName);
		
        /// <summary>
        /// Marshaled like IsModuleLoaded, with a BSTR in and a VARIANT_BOOL out. Only the dispatch
        /// ID and slot position distinguish the two at the binary level.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(40)]
        bool LoadModule([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName);
		
        /// <summary>
        /// The FileName BSTR and the New flag are both inbound. With no MarshalAs on New, the flag
        /// crosses as a VARIANT_BOOL, so true becomes -1 and false becomes 0 on the native side.
        /// The result is an IDispatch object, which the runtime wraps in a late-bound runtime
        /// callable wrapper.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(55)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object ModuleInstance([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName, [System.Runtime.InteropServices.In()] bool New);
		
        /// <summary>
        /// A FileName BSTR goes in and a VARIANT_BOOL comes out, so its signature matches
        /// IsModuleLoaded, LoadModule and UnloadModule exactly.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(48)]
        bool RemoveExtensions([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName);
		
        /// <summary>
        /// Err is passed as an IDispatch pointer, so whatever object is supplied must expose
        /// IDispatch for the runtime to marshal it. The VARIANT_BOOL result is returned to the
        /// caller unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(41)]
        bool ReportError([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Err);
		
        /// <summary>
        /// The FileName BSTR is the only input. The method returns void, so a failure is visible
        /// only as an exception raised from a failing HRESULT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(25)]
        void RunFile([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName);
		
        /// <summary>
        /// Same shape as RunFile, but the BSTR parameter is named Code and the dispatch ID is 26,
        /// the one right after RunFile's 25.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(26)]
        void RunThis([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Code);
		
        /// <summary>
        /// IdleObject crosses as IDispatch, so the COM side receives a dispatch pointer it may call
        /// back through later. The method returns nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(73)]
        void SetDialogIdle([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object IdleObject);
		
        /// <summary>
        /// Returns a 16-bit short, marshaled as a COM SHORT, rather than the VARIANT_BOOL that most
        /// of the neighbouring members return.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(43)]
        short Shutdown();
		
        /// <summary>
        /// Category is a 16-bit short passed by value and inbound only. The valid range of Category
        /// values is set by the COM object, not by this declaration.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(68)]
        void Trace([System.Runtime.InteropServices.In()] short Category);
		
        /// <summary>
        /// Takes a FileName BSTR and returns a VARIANT_BOOL. In _IBasicNoUIObj this method is
        /// followed by IsInitialized, which does not exist in this interface.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(44)]
        bool UnloadModule([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName);
		
        /// <summary>
        /// CallbackObject is marshaled as IDispatch, inbound only. It carries dispatch ID 102 in
        /// both interfaces, and in _IBasicNoUIObj it directly follows IsInitialized, whose ID is
        /// 101.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(102)]
        void SetCallback([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object CallbackObject);
		
        /// <summary>
        /// SpecialName with the let_ prefix marks this as a property-write accessor. The value is
        /// passed as an interface pointer of type stdole.IPictureDisp, and ComAliasName records
        /// that type-library alias for tools that read it back.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        [System.Runtime.InteropServices.DispIdAttribute(107)]
        void let_LargeIcon([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.IPictureDisp")] stdole.IPictureDisp ppPicture);
		
        /// <summary>
        /// Marshaled the same way as let_LargeIcon, with an IPictureDisp interface pointer in and
        /// nothing returned. Only the dispatch ID, 108, and the slot differ.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        [System.Runtime.InteropServices.DispIdAttribute(108)]
        void let_SmallIcon([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.IPictureDisp")] stdole.IPictureDisp ppPicture);
		
        /// <summary>
        /// The third icon writer in sequence, with dispatch IDs 107, 108 and 109 running
        /// consecutively across the three. It takes the same IPictureDisp argument and has the same
        /// marshaling as the other two.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        [System.Runtime.InteropServices.DispIdAttribute(109)]
        void let_TaskbarIcon([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.IPictureDisp")] stdole.IPictureDisp ppPicture);
		
        /// <summary>
        /// The Freeze flag goes in as a VARIANT_BOOL and another VARIANT_BOOL comes back. The
        /// declaration alone does not show whether the returned value reports the earlier state or
        /// whether the call succeeded.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(113)]
        bool FreezeEvents([System.Runtime.InteropServices.In()] bool Freeze);
		
        /// <summary>
        /// Both the Data argument and the result are BSTRs, so the value crosses the boundary as a
        /// UTF-16 string in each direction. This method, Encode64, Decrypt64 and Encrypt64 hold the
        /// consecutive dispatch IDs 115 to 118.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(115)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string Decode64([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Data);
		
        /// <summary>
        /// Has the same BSTR-in, BSTR-out shape as Decode64, with no further parameters.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(116)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string Encode64([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Data);
		
        /// <summary>
        /// Takes two inbound BSTRs, Password then Data, and returns a BSTR. Arguments bind by
        /// position in the vtable call, so swapping the order in this declaration would silently
        /// swap what the native side receives.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(117)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string Decrypt64([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Password, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Data);
		
        /// <summary>
        /// Mirrors Decrypt64: Password first, Data second, and a BSTR result. The argument order
        /// must stay aligned with the native signature for the reason given on Decrypt64.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(118)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string Encrypt64([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Password, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Data);

        #endregion
    }

    /// <summary>
    /// Duplicates every member of _IBasicNoUICtl with the same dispatch IDs, but inserts Initialize
    /// after Disconnect and IsInitialized after UnloadModule, and appends _SwapCU at the end.
    /// Late-bound calls by dispatch ID therefore behave alike on both interfaces, while vtable
    /// slots from Initialize onward differ between them. Code that reads a slot position from one
    /// interface cannot reuse it for the other. Unlike _IBasicNoUICtl this interface is not
    /// partial, so this declaration is its complete slot list.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4304)))]
    [System.Runtime.InteropServices.GuidAttribute("B20ABC79-385B-11D3-8F7F-0000861EF01D")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface _IBasicNoUIObj
    {
        #region Methods
		
        /// <summary>
        /// Occupies the same first slot position and dispatch ID, 88, as in _IBasicNoUICtl. This is
        /// an indexed property read that takes an Expression BSTR and returns an IDispatch.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        [System.Runtime.InteropServices.DispIdAttribute(88)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object get_EvaluateObject([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Expression);
		
        /// <summary>
        /// Matches the member of the same name in _IBasicNoUICtl, with no arguments and no managed
        /// return value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(-552)]
        void AboutBox();
		
        /// <summary>
        /// Same BSTR Prefix and IDispatch Ext inputs and VARIANT_BOOL result as in _IBasicNoUICtl.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(24)]
        bool AddExtension([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Prefix, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Ext);
		
        /// <summary>
        /// Same marshaling as AddExtension, with dispatch ID 65 as in _IBasicNoUICtl.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(65)]
        bool AddExtensionWithEvents([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Ext);
		
        /// <summary>
        /// Returns a VELBENIA.Handler interface pointer from a Prototype BSTR, as in
        /// _IBasicNoUICtl.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(38)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        VELBENIA.Handler CreateHandler([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Prototype);
		
        /// <summary>
        /// Returns a VELBENIA.Handlers interface pointer from a Prefix BSTR and an IDispatch
        /// EventObj.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(52)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        VELBENIA.Handlers CreateHandlers([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Prefix, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object EventObj);
		
        /// <summary>
        /// Slots up to and including this one line up with _IBasicNoUICtl, because the order of the
        /// two interfaces is identical until this point.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(39)]
        bool Disconnect();
		
        /// <summary>
        /// Absent from _IBasicNoUICtl. Its insertion here moves every later member of this
        /// interface one slot down relative to its counterpart. SerialNumber is sent as an inbound
        /// BSTR and nothing is returned, so a rejected value can only surface as an exception from
        /// a failing HRESULT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(99)]
        void Initialize([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string SerialNumber);
		
        /// <summary>
        /// Carries dispatch ID 47 as in _IBasicNoUICtl, but sits one vtable slot later because
        /// Initialize comes before it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(47)]
        bool IsModuleLoaded([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName);
		
        /// <summary>
        /// Takes a FileName BSTR and returns a VARIANT_BOOL, with dispatch ID 40.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(40)]
        bool LoadModule([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName);
		
        /// <summary>
        /// The New flag again crosses as a VARIANT_BOOL alongside the FileName BSTR, and the result
        /// is an IDispatch object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(55)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object ModuleInstance([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName, [System.Runtime.InteropServices.In()] bool New);
		
        /// <summary>
        /// Takes a FileName BSTR and returns a VARIANT_BOOL, with dispatch ID 48.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(48)]
        bool RemoveExtensions([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName);
		
        /// <summary>
        /// Err must be an object the runtime can marshal as IDispatch. The result is a
        /// VARIANT_BOOL.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(41)]
        bool ReportError([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Err);
		
        /// <summary>
        /// Takes a BSTR file name and returns void, so errors arrive only as exceptions.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(25)]
        void RunFile([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName);
		
        /// <summary>
        /// Takes a BSTR named Code and returns void, with dispatch ID 26.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(26)]
        void RunThis([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Code);
		
        /// <summary>
        /// IdleObject is passed inbound as an IDispatch pointer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(73)]
        void SetDialogIdle([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object IdleObject);
		
        /// <summary>
        /// Returns a 16-bit short, as in _IBasicNoUICtl.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(43)]
        short Shutdown();
		
        /// <summary>
        /// Category is a 16-bit short passed by value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(68)]
        void Trace([System.Runtime.InteropServices.In()] short Category);
		
        /// <summary>
        /// Takes a FileName BSTR and returns a VARIANT_BOOL. The next member exists only in this
        /// interface.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(44)]
        bool UnloadModule([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName);
		
        /// <summary>
        /// Absent from _IBasicNoUICtl. Inserted here, it shifts the slots of every later member by
        /// a second position, so from SetCallback onward the two interfaces differ by two slots. It
        /// takes no arguments and reports its answer as a VARIANT_BOOL.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        bool IsInitialized();
		
        /// <summary>
        /// Dispatch ID 102 is the same as in _IBasicNoUICtl, but the vtable slot sits two positions
        /// later.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(102)]
        void SetCallback([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object CallbackObject);
		
        /// <summary>
        /// Writes an IPictureDisp through the let_ accessor with dispatch ID 107.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        [System.Runtime.InteropServices.DispIdAttribute(107)]
        void let_LargeIcon([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.IPictureDisp")] stdole.IPictureDisp ppPicture);
		
        /// <summary>
        /// Writes an IPictureDisp through the let_ accessor with dispatch ID 108.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        [System.Runtime.InteropServices.DispIdAttribute(108)]
        void let_SmallIcon([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.IPictureDisp")] stdole.IPictureDisp ppPicture);
		
        /// <summary>
        /// Writes an IPictureDisp through the let_ accessor with dispatch ID 109.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        [System.Runtime.InteropServices.DispIdAttribute(109)]
        void let_TaskbarIcon([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.IPictureDisp")] stdole.IPictureDisp ppPicture);
		
        /// <summary>
        /// The Freeze flag goes in as a VARIANT_BOOL and a VARIANT_BOOL comes back.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(113)]
        bool FreezeEvents([System.Runtime.InteropServices.In()] bool Freeze);
		
        /// <summary>
        /// Takes a BSTR and returns a BSTR, with dispatch ID 115.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(115)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string Decode64([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Data);
		
        /// <summary>
        /// Takes a BSTR and returns a BSTR, with dispatch ID 116.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(116)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string Encode64([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Data);
		
        /// <summary>
        /// Takes Password then Data, both BSTRs, and returns a BSTR. The argument order must match
        /// the native signature.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(117)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string Decrypt64([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Password, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Data);
		
        /// <summary>
        /// Takes Password then Data, both BSTRs, and returns a BSTR, with dispatch ID 118.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(118)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string Encrypt64([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Password, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Data);
		
        /// <summary>
        /// Present only in this interface and declared last, so it occupies the final slot. Adding
        /// members after it would not move any existing slot, but adding them anywhere above it
        /// would. TypeLibFunc carries function flags from the type library, and the result comes
        /// back as an IDispatch object from a call that takes no arguments.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [System.Runtime.InteropServices.DispIdAttribute(999)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object _SwapCU();
		#endregion
    }
}
