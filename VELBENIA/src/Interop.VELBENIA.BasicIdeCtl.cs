/*
 * Declares the managed view of a licensed COM control class whose members read and write per-sheet
 * code, breakpoints, file names and flags, run and evaluate code, load and unload modules, and
 * execute menu commands. BasicIdeCtlClass has no managed bodies: each member is an extern call
 * that the runtime forwards to the COM object by its dispatch identifier. On the way, strings
 * become BSTRs, object parameters become VARIANT or IDispatch pointers, and failing COM results
 * become exceptions. Callers pick a command from BasicCmdConstants and pass it, cast to short, to
 * ExecuteMenuCommand or the IsMenuCommand queries. Sheet-indexed members take a short sheet
 * number, and module kind and instancing travel as the two smaller enums at the end.
 */
namespace VELBENIA {

    /// <summary>
    /// Command identifiers for the control's menu actions. They are declared as int, but
    /// ExecuteMenuCommand, IsMenuCommandEnabled and IsMenuCommandChecked take a short, so callers
    /// cast: (short)BasicCmdConstants.sbcMacroRun passes 6. Every value here, up to 32767, fits in
    /// a short without wrapping.
    /// </summary>
    public enum BasicCmdConstants : int {
        /// <summary>
        /// The ordinary commands occupy 0 through 89 with no gaps, so the first unused number after
        /// them is 90.
        /// </summary>
        sbcFileNew = 0,
        sbcFileOpen = 1,
        sbcFileSave = 2,
        sbcFileSaveAs = 3,
        sbcFilePrint = 4,
        sbcFilePrintSetup = 5,
        sbcMacroRun = 6,
        sbcMacroPause = 7,
        sbcMacroEnd = 8,
        sbcDebugStepInto = 9,
        sbcDebugStepOver = 10,
        sbcDebugStepTo = 11,
        sbcDebugToggleBreak = 12,
        sbcDebugQuickWatch = 13,
        sbcDebugAddWatch = 14,
        sbcDebugBrowse = 15,
        sbcDebugSetNext = 16,
        sbcDebugShowNext = 17,
        sbcHelpApp = 18,
        sbcHelpLanguage = 19,
        sbcHelpTopic = 20,
        sbcHelpAbout = 21,
        sbcEditUndo = 22,
        sbcEditCut = 23,
        sbcEditCopy = 24,
        sbcEditPaste = 25,
        sbcEditFind = 26,
        sbcEditReplace = 27,
        sbcEditAgain = 28,
        sbcViewFont = 29,
        sbcEditDelete = 30,
        sbcEditSelectAll = 31,
        sbcEditUserDialog = 32,
        sbcFileClose = 33,
        sbcFileSaveAll = 34,
        sbcDebugStepOut = 35,
        sbcSheetOpenUses = 36,
        sbcSheetCloseAll = 37,
        /// <summary>
        /// The nine sheet commands are consecutive, so sheet n maps to 37 + n: sbcSheet1 is 38 and
        /// sbcSheet9 is 46.
        /// </summary>
        sbcSheet1 = 38,
        sbcSheet2 = 39,
        sbcSheet3 = 40,
        sbcSheet4 = 41,
        sbcSheet5 = 42,
        sbcSheet6 = 43,
        sbcSheet7 = 44,
        sbcSheet8 = 45,
        sbcSheet9 = 46,
        sbcFileNewCodeModule = 47,
        sbcFileNewObjectModule = 48,
        sbcFileNewClassModule = 49,
        sbcEditProperties = 50,
        sbcEditIndent = 51,
        sbcEditOutdent = 52,
        sbcDebugClearAllBreaks = 53,
        sbcViewMacro = 54,
        sbcViewImmediate = 55,
        sbcViewWatch = 56,
        sbcViewStack = 57,
        sbcViewLoaded = 58,
        sbcViewToolbar = 59,
        sbcViewStatusBar = 60,
        sbcViewEditButtons = 61,
        sbcViewAlwaysSplit = 62,
        sbcEditRedo = 63,
        sbcEditReferences = 64,
        sbcEditTabAsSpaces = 65,
        /// <summary>
        /// Tab widths 1 to 8 map to 65 + width, so a width of 4 is sbcViewTabWidth4 = 69.
        /// </summary>
        sbcViewTabWidth1 = 66,
        sbcViewTabWidth2 = 67,
        sbcViewTabWidth3 = 68,
        sbcViewTabWidth4 = 69,
        sbcViewTabWidth5 = 70,
        sbcViewTabWidth6 = 71,
        sbcViewTabWidth7 = 72,
        sbcViewTabWidth8 = 73,
        sbcMacroDesignMode = 74,
        sbcEditCompleteWord = 75,
        sbcEditParameterInfo = 76,
        /// <summary>
        /// Recent-file slots 1 to 9 map to 76 + slot, so slot 3 gives 79. These command numbers are
        /// separate from the short Index that get_FileMRU and set_FileMRU take.
        /// </summary>
        sbcFileMRU1 = 77,
        sbcFileMRU2 = 78,
        sbcFileMRU3 = 79,
        sbcFileMRU4 = 80,
        sbcFileMRU5 = 81,
        sbcFileMRU6 = 82,
        sbcFileMRU7 = 83,
        sbcFileMRU8 = 84,
        sbcFileMRU9 = 85,
        sbcHelpBrowser = 86,
        sbcHelpReferences = 87,
        sbcHelpUserDialog = 88,
        sbcFileExit = 89,
        /// <summary>
        /// A second block sits at 32761 to 32767, at the top of the short range and far from the 0
        /// to 89 commands.
        /// </summary>
        sbcShowHoverValue = 32761,
        sbcShowSplashScreen = 32762,
        sbcShowForm = 32763,
        sbcPopupNoMouse = 32764,
        sbcShowError = 32765,
        sbcNewModulePopup = 32766,
        /// <summary>
        /// sbcPopup equals short.MaxValue, 32767, so no larger command number could pass through
        /// the short CmdId parameters.
        /// </summary>
        sbcPopup = 32767,
        /// <summary>
        /// sbcEditFont has the same value, 29, as sbcViewFont. The two compare equal, a switch
        /// cannot use both as case labels, and Enum.ToString on 29 may print either name.
        /// </summary>
        sbcEditFont = 29,
    }

    /// <summary>
    /// Creatable, licensed control class imported by its CLSID. Constructing it with new makes the
    /// runtime create the COM object, and each extern member below dispatches to that object.
    /// ClassInterfaceType.None means no class interface is generated, so the object is reached
    /// through _IBasicIdeCtl and BasicIdeCtl. ComSourceInterfaces names _DBasicIdeCtlEvents as the
    /// interface its events come from. The get_, set_ and let_ methods carry SpecialName because
    /// they are property accessors. A getter and setter sharing a DispId are two halves of one COM
    /// property.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate | System.Runtime.InteropServices.TypeLibTypeFlags.FLicensed | System.Runtime.InteropServices.TypeLibTypeFlags.FControl)]
    [System.Runtime.InteropServices.Guid("B20ABC73-385B-11D3-8F7F-0000861EF01D")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfaces(typeof(_DBasicIdeCtlEvents))]
    public class BasicIdeCtlClass : _IBasicIdeCtl, BasicIdeCtl, _DBasicIdeCtlEvents_Event {
        
        /// <summary>
        /// Writes a sheet's breakpoints. Whatever object is passed is converted to a VARIANT, so
        /// arrays and scalars alike cross the boundary, and the control decides which shapes it
        /// accepts. Sheet is optional and becomes 0 when omitted. This setter shares DispId 61 with
        /// get_BreakPoints.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(61)]
        public virtual extern void set_BreakPoints([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Optional(), System.Runtime.InteropServices.DefaultParameterValue(((short)(0)))] short Sheet, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object pvarBreaks);
        
        /// <summary>
        /// Reads a sheet's breakpoints as a VARIANT converted back to a managed object. The
        /// declared type is object, so callers cast the result themselves.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        [System.Runtime.InteropServices.DispId(61)]
        public virtual extern object get_BreakPoints([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Optional(), System.Runtime.InteropServices.DefaultParameterValue(((short)(0)))] short Sheet);
        
        /// <summary>
        /// Sets a sheet's changed flag. A bool crosses to COM as a VARIANT_BOOL, so true arrives as
        /// -1 and false as 0. This setter shares DispId 7 with get_Changed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(7)]
        public virtual extern void set_Changed([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Optional(), System.Runtime.InteropServices.DefaultParameterValue(((short)(0)))] short Sheet, [System.Runtime.InteropServices.In()] bool pbChanged);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(7)]
        public virtual extern bool get_Changed([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Optional(), System.Runtime.InteropServices.DefaultParameterValue(((short)(0)))] short Sheet);
        
        /// <summary>
        /// Replaces a sheet's code with pstrCode, marshalled as a BSTR. Together with get_Code
        /// under DispId 8, it forms one read-write property.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(8)]
        public virtual extern void set_Code([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Optional(), System.Runtime.InteropServices.DefaultParameterValue(((short)(0)))] short Sheet, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string pstrCode);
        
        /// <summary>
        /// Returns the sheet's code as a managed string converted from the BSTR the control
        /// returns. With no argument, sheet 0 is read.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispId(8)]
        public virtual extern string get_Code([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Optional(), System.Runtime.InteropServices.DefaultParameterValue(((short)(0)))] short Sheet);
        
        /// <summary>
        /// Unlike the sheet properties, Evaluate is indexed by an expression string rather than a
        /// sheet number. The setter passes Expression and pstrResult, both as BSTRs, under the same
        /// DispId 29 as the getter.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(29)]
        public virtual extern void set_Evaluate([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Expression, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string pstrResult);
        
        /// <summary>
        /// Returns the result for Expression as a string. When the result is needed as an object,
        /// get_EvaluateObject under DispId 88 returns an IDispatch pointer instead.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispId(29)]
        public virtual extern string get_Evaluate([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Expression);
        
        /// <summary>
        /// Read-only, since no setter shares DispId 88. The result is marshalled as an IDispatch
        /// pointer, so a null interface pointer from the control arrives as null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.InteropServices.DispId(88)]
        public virtual extern object get_EvaluateObject([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Expression);
        
        /// <summary>
        /// FileMRU is indexed by Index rather than by Sheet. Index defaults to 0 when omitted, and
        /// the file name travels as a BSTR.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(86)]
        public virtual extern void set_FileMRU([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Optional(), System.Runtime.InteropServices.DefaultParameterValue(((short)(0)))] short Index, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string pstrFileName);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispId(86)]
        public virtual extern string get_FileMRU([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Optional(), System.Runtime.InteropServices.DefaultParameterValue(((short)(0)))] short Index);
        
        /// <summary>
        /// The FileName setter and getter share DispId 16, take the same optional Sheet index and
        /// exchange the name as a BSTR.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(16)]
        public virtual extern void set_FileName([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Optional(), System.Runtime.InteropServices.DefaultParameterValue(((short)(0)))] short Sheet, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string pstrFileName);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispId(16)]
        public virtual extern string get_FileName([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Optional(), System.Runtime.InteropServices.DefaultParameterValue(((short)(0)))] short Sheet);
        
        /// <summary>
        /// A let_ method is a by-value property put, here under the standard font DispId -512.
        /// FBindable marks it as bindable in the type library.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FBindable)]
        [System.Runtime.InteropServices.DispId(-512)]
        public virtual extern void let_Font([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.ComAliasName("stdole.IFontDisp")] stdole.IFontDisp ppFont);
        
        /// <summary>
        /// Returns a per-sheet count as a short, so the value can never exceed 32767.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(75)]
        public virtual extern short get_HeaderLineCount([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Optional(), System.Runtime.InteropServices.DefaultParameterValue(((short)(0)))] short Sheet);
        
        /// <summary>
        /// Returns the sheet's kind as a BasicModuleKindConstants value carried as its int
        /// underlying value. A number outside the listed members still arrives as an enum value
        /// without error.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(76)]
        public virtual extern BasicModuleKindConstants get_ModuleKind([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Optional(), System.Runtime.InteropServices.DefaultParameterValue(((short)(0)))] short Sheet);
        
        /// <summary>
        /// Passes IdleObject as an IDispatch pointer. The call returns nothing, so whether the
        /// control accepted it cannot be checked from the result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(73)]
        public virtual extern void SetDialogIdle([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object IdleObject);
        
        /// <summary>
        /// Uses the standard about-box DispId -552.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(-552)]
        public virtual extern void AboutBox();
        
        /// <summary>
        /// AddExtension and AddExtensionWithEvents both take a string and an object passed as
        /// IDispatch and return a bool. They differ in DispId, 24 against 65, and in naming the
        /// string Prefix against Name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(24)]
        public virtual extern bool AddExtension([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Prefix, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Ext);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(65)]
        public virtual extern bool AddExtensionWithEvents([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Ext);
        
        /// <summary>
        /// Returns a bool. Sheet defaults to 0, so a call with no argument targets sheet 0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(53)]
        public virtual extern bool CloseSheet([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Optional(), System.Runtime.InteropServices.DefaultParameterValue(((short)(0)))] short Sheet);
        
        /// <summary>
        /// Takes a Prototype string and returns the result as an interface pointer typed as
        /// Handler.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispId(38)]
        public virtual extern Handler CreateHandler([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Prototype);
        
        /// <summary>
        /// Takes a Prefix string and EventObj as an IDispatch pointer and returns a Handlers
        /// interface.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispId(52)]
        public virtual extern Handlers CreateHandlers([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Prefix, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object EventObj);
        
        /// <summary>
        /// Takes no arguments and returns a bool.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(39)]
        public virtual extern bool Disconnect();
        
        /// <summary>
        /// CmdId is a short, so cast a BasicCmdConstants value:
        /// (short)BasicCmdConstants.sbcEditCopy passes 24. The bool result comes back as a
        /// VARIANT_BOOL converted to true or false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(28)]
        public virtual extern bool ExecuteMenuCommand([System.Runtime.InteropServices.In()] short CmdId);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(54)]
        public virtual extern void FindOrCreateProc([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ProcName);
        
        /// <summary>
        /// Maps a file name to a sheet number returned as a short, the same type every Sheet
        /// parameter takes. Its result can be passed straight to SelectSheet, get_Code or
        /// CloseSheet.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(46)]
        public virtual extern short FindSheet([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName);
        
        /// <summary>
        /// IndexFromLine and LineFromIndex convert int values in opposite directions. Unlike the
        /// sheet members, neither takes a Sheet argument.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(77)]
        public virtual extern int IndexFromLine([System.Runtime.InteropServices.In()] int Line);
        
        /// <summary>
        /// Uses the same short CmdId convention as ExecuteMenuCommand and returns the checked state
        /// as a bool.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(62)]
        public virtual extern bool IsMenuCommandChecked([System.Runtime.InteropServices.In()] short CmdId);
        
        /// <summary>
        /// Lets callers test a command with the same short CmdId before passing it to
        /// ExecuteMenuCommand.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(27)]
        public virtual extern bool IsMenuCommandEnabled([System.Runtime.InteropServices.In()] short CmdId);
        
        /// <summary>
        /// IsModuleLoaded, LoadModule, UnloadModule, RemoveExtensions and MacroCaption each
        /// identify a module by a FileName string rather than by sheet number.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(47)]
        public virtual extern bool IsModuleLoaded([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(78)]
        public virtual extern int LineFromIndex([System.Runtime.InteropServices.In()] int Index);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(40)]
        public virtual extern bool LoadModule([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispId(63)]
        public virtual extern string MacroCaption([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName);
        
        /// <summary>
        /// New is passed as a bool alongside FileName, and the instance comes back as an IDispatch
        /// object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.InteropServices.DispId(55)]
        public virtual extern object ModuleInstance([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName, [System.Runtime.InteropServices.In()] bool New);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(48)]
        public virtual extern bool RemoveExtensions([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName);
        
        /// <summary>
        /// Err is marshalled as an IDispatch pointer, and the call returns a bool.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(41)]
        public virtual extern bool ReportError([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Err);
        
        /// <summary>
        /// RunFile takes a file name, while RunThis takes code text directly. Neither returns a
        /// value, so a failing COM result surfaces as an exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(25)]
        public virtual extern void RunFile([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(26)]
        public virtual extern void RunThis([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Code);
        
        /// <summary>
        /// Unlike the other Sheet parameters, this one is required and has no default value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(42)]
        public virtual extern bool SelectSheet([System.Runtime.InteropServices.In()] short Sheet);
        
        /// <summary>
        /// Takes no arguments and returns a short result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(43)]
        public virtual extern short Shutdown();
        
        /// <summary>
        /// Takes a short Categories value and returns nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(68)]
        public virtual extern void Trace([System.Runtime.InteropServices.In()] short Categories);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(44)]
        public virtual extern bool UnloadModule([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName);
        
        /// <summary>
        /// Passes CallbackObject as an IDispatch pointer under DispId 102 and returns nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(102)]
        public virtual extern void SetCallback([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object CallbackObject);
        
        /// <summary>
        /// Sets a sheet's instancing to a BasicInstancingConstants value, sent as its int.
        /// get_AttributeInstancing, under the same DispId 105, reads it back.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(105)]
        public virtual extern void set_AttributeInstancing([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Optional(), System.Runtime.InteropServices.DefaultParameterValue(((short)(0)))] short Sheet, [System.Runtime.InteropServices.In()] BasicInstancingConstants pKind);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(105)]
        public virtual extern BasicInstancingConstants get_AttributeInstancing([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Optional(), System.Runtime.InteropServices.DefaultParameterValue(((short)(0)))] short Sheet);
        
        /// <summary>
        /// LargeIcon, SmallIcon and TaskbarIcon are write-only by-value puts of an IPictureDisp,
        /// under DispIds 107, 108 and 109.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(107)]
        public virtual extern void let_LargeIcon([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.ComAliasName("stdole.IPictureDisp")] stdole.IPictureDisp ppPicture);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(108)]
        public virtual extern void let_SmallIcon([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.ComAliasName("stdole.IPictureDisp")] stdole.IPictureDisp ppPicture);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(109)]
        public virtual extern void let_TaskbarIcon([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.ComAliasName("stdole.IPictureDisp")] stdole.IPictureDisp ppPicture);
        
        /// <summary>
        /// Takes the freeze flag as a bool and returns a bool.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(113)]
        public virtual extern bool FreezeEvents([System.Runtime.InteropServices.In()] bool Freeze);
        
        /// <summary>
        /// Decode64 and Encode64 each take one string and return one string, both marshalled as
        /// BSTRs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispId(115)]
        public virtual extern string Decode64([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Data);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispId(116)]
        public virtual extern string Encode64([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Data);
        
        /// <summary>
        /// Decrypt64 and Encrypt64 take Password and Data, both as BSTRs, and return a BSTR.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispId(117)]
        public virtual extern string Decrypt64([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Password, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Data);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispId(118)]
        public virtual extern string Encrypt64([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Password, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Data);

    }

    /// <summary>
    /// Instancing values used by set_AttributeInstancing and get_AttributeInstancing, numbered 0
    /// through 5 with no gaps.
    /// </summary>
    public enum BasicInstancingConstants : int {
        sbiPrivate = 0,
        sbiPublicNonCreatable = 1,
        sbiSingleUse = 2,
        sbiGlobalSingleUse = 3,
        sbiMultiUse = 4,
        sbiGlobalMultiUse = 5,
    }

    /// <summary>
    /// Module kinds returned by get_ModuleKind, numbered 0 through 3.
    /// </summary>
    public enum BasicModuleKindConstants : int {
        sbkMacro = 0,
        sbkCode = 1,
        sbkObject = 2,
        sbkClass = 3,
    }
}
