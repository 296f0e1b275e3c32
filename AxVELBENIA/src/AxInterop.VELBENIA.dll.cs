namespace AxVELBENIA {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public class _DBasicNoUICtlEvents_ErrorLogEvent {
        
        public short index;
        
        public _DBasicNoUICtlEvents_ErrorLogEvent(short index) {
            this.index = index;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public class _DBasicNoUICtlEvents_MapMacroNameEvent {
        
        public string baseName;
        
        public string fileName;
        
        public _DBasicNoUICtlEvents_MapMacroNameEvent(string baseName, string fileName) {
            this.baseName = baseName;
            this.fileName = fileName;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public class _DBasicNoUICtlEvents_OverrideModalWindowOwnerEvent {
        
        public int hWndOwner;
        
        public _DBasicNoUICtlEvents_OverrideModalWindowOwnerEvent(int hWndOwner) {
            this.hWndOwner = hWndOwner;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public class _DBasicNoUICtlEvents_ModalDialogEvent {
        
        public bool displayed;
        
        public _DBasicNoUICtlEvents_ModalDialogEvent(bool displayed) {
            this.displayed = displayed;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public class _DBasicNoUICtlEvents_WindowHandleEvent {
        
        public int hWnd;
        
        public _DBasicNoUICtlEvents_WindowHandleEvent(int hWnd) {
            this.hWnd = hWnd;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public class _DBasicNoUICtlEvents_ParsePropertiesEvent {
        
        public string fileName;
        
        public string properties;
        
        public bool cancel;

        public _DBasicNoUICtlEvents_ParsePropertiesEvent(string fileName, string properties, bool cancel) {
            this.fileName = fileName;
            this.properties = properties;
            this.cancel = cancel;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public class _DBasicNoUICtlEvents_NewInstanceEvent {

        public string fileName;

        public object instance;
        
        public _DBasicNoUICtlEvents_NewInstanceEvent(string fileName, object instance) {
            this.fileName = fileName;
            this.instance = instance;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public class _DBasicNoUICtlEvents_ReadMacroEvent {
        
        public string fileName;
        
        public string code;
        
        public short cancel;
        
        public _DBasicNoUICtlEvents_ReadMacroEvent(string fileName, string code, short cancel) {
            this.fileName = fileName;
            this.code = code;
            this.cancel = cancel;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicIdeCtlEvents_CloseSheetEventHandler(object sender, _DBasicIdeCtlEvents_CloseSheetEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicIdeCtlEvents_DebugPrintEventHandler(object sender, _DBasicIdeCtlEvents_DebugPrintEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicIdeCtlEvents_DebugTraceEventHandler(object sender, _DBasicIdeCtlEvents_DebugTraceEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicIdeCtlEvents_EnterDesignModeEventHandler(object sender, _DBasicIdeCtlEvents_EnterDesignModeEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicIdeCtlEvents_ErrorLogEventHandler(object sender, _DBasicIdeCtlEvents_ErrorLogEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicIdeCtlEvents_GetMacroCaptionEventHandler(object sender, _DBasicIdeCtlEvents_GetMacroCaptionEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicIdeCtlEvents_GetMacroNameEventHandler(object sender, _DBasicIdeCtlEvents_GetMacroNameEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicIdeCtlEvents_HelpEventHandler(object sender, _DBasicIdeCtlEvents_HelpEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicIdeCtlEvents_KeyDownEventHandler(object sender, _DBasicIdeCtlEvents_KeyDownEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicIdeCtlEvents_KeyPressEventHandler(object sender, _DBasicIdeCtlEvents_KeyPressEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicIdeCtlEvents_KeyUpEventHandler(object sender, _DBasicIdeCtlEvents_KeyUpEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicIdeCtlEvents_LeaveDesignModeEventHandler(object sender, _DBasicIdeCtlEvents_LeaveDesignModeEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicIdeCtlEvents_MacroBeginEventHandler(object sender, _DBasicIdeCtlEvents_MacroBeginEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicIdeCtlEvents_MacroEndEventHandler(object sender, _DBasicIdeCtlEvents_MacroEndEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicIdeCtlEvents_MapMacroNameEventHandler(object sender, _DBasicIdeCtlEvents_MapMacroNameEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicIdeCtlEvents_ModalDialogEventHandler(object sender, _DBasicIdeCtlEvents_ModalDialogEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicIdeCtlEvents_ModalIdeDialogEventHandler(object sender, _DBasicIdeCtlEvents_ModalIdeDialogEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicIdeCtlEvents_MouseDownEventHandler(object sender, _DBasicIdeCtlEvents_MouseDownEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicIdeCtlEvents_MouseMoveEventHandler(object sender, _DBasicIdeCtlEvents_MouseMoveEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicIdeCtlEvents_MouseUpEventHandler(object sender, _DBasicIdeCtlEvents_MouseUpEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicIdeCtlEvents_NewInstanceEventHandler(object sender, _DBasicIdeCtlEvents_NewInstanceEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicIdeCtlEvents_OpenSheetEventHandler(object sender, _DBasicIdeCtlEvents_OpenSheetEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicIdeCtlEvents_OverrideMenuCommandEventHandler(object sender, _DBasicIdeCtlEvents_OverrideMenuCommandEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicIdeCtlEvents_OverrideModalWindowOwnerEventHandler(object sender, _DBasicIdeCtlEvents_OverrideModalWindowOwnerEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicIdeCtlEvents_ParsePropertiesEventHandler(object sender, _DBasicIdeCtlEvents_ParsePropertiesEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicIdeCtlEvents_ReadMacroEventHandler(object sender, _DBasicIdeCtlEvents_ReadMacroEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicIdeCtlEvents_StatusBarEventHandler(object sender, _DBasicIdeCtlEvents_StatusBarEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicIdeCtlEvents_UpdatePropertiesEventHandler(object sender, _DBasicIdeCtlEvents_UpdatePropertiesEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicIdeCtlEvents_WriteMacroEventHandler(object sender, _DBasicIdeCtlEvents_WriteMacroEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicNoUICtlEvents_DebugPrintEventHandler(object sender, _DBasicNoUICtlEvents_DebugPrintEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicNoUICtlEvents_DebugTraceEventHandler(object sender, _DBasicNoUICtlEvents_DebugTraceEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicNoUICtlEvents_ErrorLogEventHandler(object sender, _DBasicNoUICtlEvents_ErrorLogEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicNoUICtlEvents_MacroBeginEventHandler(object sender, _DBasicNoUICtlEvents_MacroBeginEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicNoUICtlEvents_MacroEndEventHandler(object sender, _DBasicNoUICtlEvents_MacroEndEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicNoUICtlEvents_MapMacroNameEventHandler(object sender, _DBasicNoUICtlEvents_MapMacroNameEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicNoUICtlEvents_ModalDialogEventHandler(object sender, _DBasicNoUICtlEvents_ModalDialogEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicNoUICtlEvents_NewInstanceEventHandler(object sender, _DBasicNoUICtlEvents_NewInstanceEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicNoUICtlEvents_OverrideModalWindowOwnerEventHandler(object sender, _DBasicNoUICtlEvents_OverrideModalWindowOwnerEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicNoUICtlEvents_ParsePropertiesEventHandler(object sender, _DBasicNoUICtlEvents_ParsePropertiesEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicNoUICtlEvents_ReadMacroEventHandler(object sender, _DBasicNoUICtlEvents_ReadMacroEvent e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("AxImporter", "2.0.50727.42")]
    public delegate void _DBasicNoUICtlEvents_WindowHandleEventHandler(object sender, _DBasicNoUICtlEvents_WindowHandleEvent e);
}
