/*
 * Declares the managed COM interop types through which .NET code and a COM library call each
 * other: one callback interface, one enumeration of kind constants, and two coclasses with
 * identical Show, Hide and Move members. Each declaration is bound to its type library entry by
 * its GUID, and each member by its DispID, so renaming a member is harmless but changing a GUID,
 * DispID, parameter order or marshaling attribute breaks the binding at run time. No state is
 * shared between the types, and the shown code imposes no call order. Missing XML documentation
 * warnings are disabled here and restored after the namespace.
 */
#pragma warning disable CS1591

namespace VELBENIA {
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// CallBack Interface
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.GuidAttribute("B20ABC7C-385B-11D3-8F7F-0000861EF01D")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4304)))]
    public interface ICallBack {
        
        /// <summary>
        /// CodeUnit is marshaled as an IDispatch pointer, so the passed object must expose
        /// IDispatch. Text is marshaled as a BSTR in both directions, so an implementer may
        /// overwrite it and the caller receives the new string. No member sets PreserveSig, so a
        /// failing HRESULT from the COM side surfaces as an exception rather than a return value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void DebugPrint([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object CodeUnit, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string Text);
        
        /// <summary>
        /// Same shape as DebugPrint, with an extra 16-bit Type that is passed by value and only
        /// flows inward.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        void DebugTrace([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object CodeUnit, [System.Runtime.InteropServices.InAttribute()] short Type, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string Text);
        
        /// <summary>
        /// Takes only the IDispatch code unit, returns nothing and has no out values.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        void DoEvents([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object CodeUnit);
        
        /// <summary>
        /// Macro and BaseName are both in/out BSTRs, so either may be rewritten by the implementer.
        /// The mapped name also comes back as a separate BSTR return value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string MapMacroName([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object CodeUnit, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string Macro, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string BaseName);
        
        /// <summary>
        /// Returns an object marshaled as an IDispatch pointer. Macro is in/out, so the implementer
        /// may also change the name the caller holds.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object NewMacroInstance([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object CodeUnit, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string Macro);
        
        /// <summary>
        /// Type is a 16-bit value passed in only, and nothing is returned to the caller.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        void Notify([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object CodeUnit, [System.Runtime.InteropServices.InAttribute()] short Type);
        
        /// <summary>
        /// The bool result uses default COM interface marshaling, which is VARIANT_BOOL. Macro and
        /// Properties are both in/out BSTRs.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        bool ParseMacroProperties([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object CodeUnit, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string Macro, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string Properties);
        
        /// <summary>
        /// Returns a BSTR, and Macro is in/out, so the caller should read Macro again after the
        /// call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string ReadMacro([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object CodeUnit, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string Macro);
        
        /// <summary>
        /// Window is the only member here without a CodeUnit argument; it takes nothing and returns
        /// a 32-bit int.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        int Window();
        
        /// <summary>
        /// hWndOwner is an in/out 32-bit int, so the implementer can replace the owner value the
        /// caller passes in and the caller sees the replacement.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        void OverrideModalWindowOwner([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object CodeUnit, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref int hWndOwner);
    }
    
    /// <summary>
    /// KindEnums Constants
    /// </summary>
    [GuidAttribute("B20ABCF6-385B-11D3-8F7F-0000861EF01D")]
    [TypeLibTypeAttribute(((short)(16)))]
    public enum KindEnum {
        
        /// <summary>
        /// Values are explicit and cross COM as plain integers, so each name must keep its number.
        /// Inserting or reordering members without explicit values would shift every later
        /// constant.
        /// </summary>
        wwkMethod = 0,
        
        wwkProperty = 1,
        
        wwkDefaultProperty = 2,
        
        wwkEvent = 3,
        
        wwkConstant = 4,
        
        wwkEnum = 5,
        
        wwkBuiltinType = 6,
        
        wwkClass = 7,
        
        wwkModule = 8,
        
        wwkRecord = 9,
        
        wwkPredeclaredId = 10,
        
        /// <summary>
        /// wwkLibrary is the highest value at 11, and any new member needs its own explicit, unused
        /// number.
        /// </summary>
        wwkLibrary = 11,
    }
    
    /// <summary>
    /// AutoFill Class
    /// </summary>
    [ComImport()]
    [GuidAttribute("B20ABCF2-385B-11D3-8F7F-0000861EF01D")]
    [TypeLibTypeAttribute(((short)(18)))]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [ComSourceInterfacesAttribute("VELBENIA._IAutoFillEvents\0\0")]
    public class _AutoFillClass : _IAutoFill, _AutoFill, _IAutoFillEvents_Event {
        
        /// <summary>
        /// The runtime supplies the body of each extern member and forwards the call to the COM
        /// object; ClassInterfaceType.None means no class interface is generated, so callers reach
        /// these members through the implemented interfaces. All integer arguments are marshaled as
        /// 32-bit I4, and Data is an in/out BSTR the COM side may rewrite. The event source named
        /// in ComSourceInterfaces uses the null-separated, double-null-terminated list format.
        /// </summary>
        [DispIdAttribute(3)]
        public virtual extern int Show([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] [System.Runtime.InteropServices.InAttribute()] int hWndOwner, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] [System.Runtime.InteropServices.InAttribute()] int hFont, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] [System.Runtime.InteropServices.InAttribute()] int X, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] [System.Runtime.InteropServices.InAttribute()] int Y, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] [System.Runtime.InteropServices.InAttribute()] int LineHeight, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref string Data);
        
        /// <summary>
        /// Takes no arguments and returns nothing.
        /// </summary>
        [DispIdAttribute(4)]
        public virtual extern void Hide();
        
        /// <summary>
        /// X and Y are marshaled as 32-bit integers passed in only.
        /// </summary>
        [DispIdAttribute(5)]
        public virtual extern void Move([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] [System.Runtime.InteropServices.InAttribute()] int X, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] [System.Runtime.InteropServices.InAttribute()] int Y);
    }
    
    /// <summary>
    /// AutoParm Class
    /// </summary>
    [ComImport()]
    [GuidAttribute("B20ABCF5-385B-11D3-8F7F-0000861EF01D")]
    [TypeLibTypeAttribute(((short)(18)))]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [ComSourceInterfacesAttribute("VELBENIA._IAutoParmEvents\0\0")]
    public class _AutoParmClass : _IAutoParm, _AutoParm, _IAutoParmEvents_Event {
        
        /// <summary>
        /// Mirrors _AutoFillClass member for member with the same DispIDs 3 to 5. DispIDs only need
        /// to be unique within one type, so the repetition does not clash.
        /// </summary>
        [DispIdAttribute(3)]
        public virtual extern int Show([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] [System.Runtime.InteropServices.InAttribute()] int hWndOwner, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] [System.Runtime.InteropServices.InAttribute()] int hFont, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] [System.Runtime.InteropServices.InAttribute()] int X, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] [System.Runtime.InteropServices.InAttribute()] int Y, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] [System.Runtime.InteropServices.InAttribute()] int LineHeight, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref string Data);
        
        /// <summary>
        /// Takes no arguments and returns nothing, as in _AutoFillClass.
        /// </summary>
        [DispIdAttribute(4)]
        public virtual extern void Hide();
        
        /// <summary>
        /// X and Y are 32-bit inputs, as in _AutoFillClass.Move.
        /// </summary>
        [DispIdAttribute(5)]
        public virtual extern void Move([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] [System.Runtime.InteropServices.InAttribute()] int X, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] [System.Runtime.InteropServices.InAttribute()] int Y);
    }
}
#pragma warning restore CS1591
