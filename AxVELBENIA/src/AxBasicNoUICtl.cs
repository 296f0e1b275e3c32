/*
 * Wraps a COM scripting engine in a Windows Forms AxHost so .NET code can use it as a control. The
 * constructor names the COM class to create. Once the object exists, AxHost calls
 * AttachInterfaces, which stores it as _IBasicNoUICtl in ocx. Every public method and property
 * checks ocx and then forwards to it, throwing InvalidActiveXStateException while ocx is null, so
 * nothing works until the COM object is attached. Events come back the other way: CreateSink
 * advises an AxBasicNoUICtlEventMulticaster on the object's _DBasicNoUICtlEvents connection point,
 * the internal RaiseOn methods invoke the delegate fields that the public event accessors fill,
 * and DetachSink ends the connection through the stored cookie.
 */
namespace AxVELBENIA
{
    using VELBENIA;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    /// ClsidAttribute carries the same class id string that the constructor passes to AxHost, and
    /// the two must agree. DefaultProperty names _Caption, which is also the member marked
    /// DispId(0) further down.
    /// </summary>
    [DesignTimeVisible(true), DefaultProperty("_Caption"), AxHost.ClsidAttribute("{b20abc7f-385b-11d3-8f7f-0000861ef01d}")]
    public class AxBasicNoUICtl : AxHost
    {
        /// <summary>
        /// Live interface to the COM object. It is null until AttachInterfaces succeeds and stays
        /// null if the cast there throws, in which case each forwarding member below throws
        /// InvalidActiveXStateException.
        /// </summary>
        private _IBasicNoUICtl ocx;
        /// <summary>
        /// Sink object handed to the connection point in CreateSink. It is built with a reference
        /// to this control, and because the RaiseOn methods are internal, it can reach them from
        /// within the assembly.
        /// </summary>
        private AxBasicNoUICtlEventMulticaster eventMulticaster;
        /// <summary>
        /// Holds the connection made in CreateSink so that DetachSink can end it. It stays null if
        /// CreateSink threw before the assignment.
        /// </summary>
        private ConnectionPointCookie cookie;
        /// <summary>
        /// Backing delegates for the public events below, one field per event. The add and remove
        /// accessors combine into and remove from these fields, and each RaiseOn method invokes its
        /// field only when it is not null.
        /// </summary>
        private _DBasicNoUICtlEvents_ErrorLogEventHandler _DBasicNoUICtlEvents_ErrorLogEvent;
        private _DBasicNoUICtlEvents_MapMacroNameEventHandler _DBasicNoUICtlEvents_MapMacroNameEvent;
        /// <summary>
        /// Fields typed plain EventHandler belong to events that carry no data of their own and are
        /// raised with ordinary EventArgs.
        /// </summary>
        private EventHandler _DBasicNoUICtlEvents_DebugClearEvent;
        private _DBasicNoUICtlEvents_OverrideModalWindowOwnerEventHandler _DBasicNoUICtlEvents_OverrideModalWindowOwnerEvent;
        private EventHandler _DBasicNoUICtlEvents_HandleErrorEvent;
        private _DBasicNoUICtlEvents_DebugTraceEventHandler _DBasicNoUICtlEvents_DebugTraceEvent;
        private _DBasicNoUICtlEvents_ModalDialogEventHandler _DBasicNoUICtlEvents_ModalDialogEvent;
        private _DBasicNoUICtlEvents_WindowHandleEventHandler _DBasicNoUICtlEvents_WindowHandleEvent;
        private _DBasicNoUICtlEvents_ParsePropertiesEventHandler _DBasicNoUICtlEvents_ParsePropertiesEvent;
        private _DBasicNoUICtlEvents_NewInstanceEventHandler _DBasicNoUICtlEvents_NewInstanceEvent;
        private _DBasicNoUICtlEvents_MacroEndEventHandler _DBasicNoUICtlEvents_MacroEndEvent;
        private _DBasicNoUICtlEvents_MacroBeginEventHandler _DBasicNoUICtlEvents_MacroBeginEvent;
        private _DBasicNoUICtlEvents_ReadMacroEventHandler _DBasicNoUICtlEvents_ReadMacroEvent;
        private EventHandler _DBasicNoUICtlEvents_PendingEvent;
        private EventHandler _DBasicNoUICtlEvents_ResumeEvent;
        /// <summary>
        /// Backs the PauseEvent event; like every field here, its name is the event name followed
        /// by Event.
        /// </summary>
        private EventHandler _DBasicNoUICtlEvents_PauseEventEvent;
        private EventHandler _DBasicNoUICtlEvents_EndEvent;
        private EventHandler _DBasicNoUICtlEvents_BeginEvent;
        private EventHandler _DBasicNoUICtlEvents_ErrorAlertEvent;
        private EventHandler _DBasicNoUICtlEvents_DoEventsEvent;
        private _DBasicNoUICtlEvents_DebugPrintEventHandler _DBasicNoUICtlEvents_DebugPrintEvent;

        /// <summary>
        /// AxHost receives the class id as a string and uses it to create the COM object later; at
        /// this point ocx is still null.
        /// </summary>
        public AxBasicNoUICtl() : base("b20abc7f-385b-11d3-8f7f-0000861ef01d")
        {
            // Registers AboutBox as the method AxHost calls for its About box command. Because
            // AboutBox itself needs ocx, that command throws InvalidActiveXStateException until
            // the COM object is attached.
            base.SetAboutBoxDelegate(new AboutBoxDelegate(this.AboutBox));
        }

        /// <summary>
        /// Passes prefix and ext unchanged to the COM object and returns its bool. The null check
        /// comes first, so a missing object produces InvalidActiveXStateException marked
        /// MethodInvoke rather than a NullReferenceException.
        /// </summary>
        public virtual bool AddExtension(string prefix, object ext)
        {
            if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("AddExtension", AxHost.ActiveXInvokeKind.MethodInvoke);
            return this.ocx.AddExtension(prefix, ext);
        }
        /// <summary>
        /// Same guard-then-forward pattern as AddExtension. The exception carries the method name,
        /// so the message shows which call was made before the object was attached.
        /// </summary>
        public virtual bool AddExtensionWithEvents(string name, object ext)
        {
            if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("AddExtensionWithEvents", AxHost.ActiveXInvokeKind.MethodInvoke);
            return this.ocx.AddExtensionWithEvents(name, ext);
        }
        /// <summary>
        /// Also the target of the delegate set in the constructor; all of its behaviour comes from
        /// the COM object's AboutBox.
        /// </summary>
        public virtual void AboutBox()
        {
            if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("AboutBox", AxHost.ActiveXInvokeKind.MethodInvoke);
            this.ocx.AboutBox();
        }

        /// <summary>
        /// Returns the Handler object the COM side produces for prototype. The wrapper keeps no
        /// cache, so each call goes to the COM object again.
        /// </summary>
        public virtual Handler CreateHandler(string prototype)
        {
            if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("CreateHandler", AxHost.ActiveXInvokeKind.MethodInvoke);
            return this.ocx.CreateHandler(prototype);
        }
        /// <summary>
        /// prefix and eventObj are passed through as given, and the Handlers result comes back
        /// without any checking here.
        /// </summary>
        public virtual Handlers CreateHandlers(string prefix, object eventObj)
        {
            if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("CreateHandlers", AxHost.ActiveXInvokeKind.MethodInvoke);
            return this.ocx.CreateHandlers(prefix, eventObj);
        }

        /// <summary>
        /// Calls the COM object's own Disconnect. This is separate from DetachSink: it does not
        /// touch cookie or eventMulticaster, so event delivery set up by CreateSink is not ended
        /// here.
        /// </summary>
        public virtual bool Disconnect()
        {
            if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("Disconnect", AxHost.ActiveXInvokeKind.MethodInvoke);
            return this.ocx.Disconnect();
        }

        /// <summary>
        /// The string goes to the COM object and its result comes back as is; no decoding happens
        /// in this class.
        /// </summary>
        public virtual string Decode64(string data)
        {
            if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("Decode64", AxHost.ActiveXInvokeKind.MethodInvoke);
            return this.ocx.Decode64(data);
        }
        /// <summary>
        /// password and data are forwarded in that order. Nothing here checks, stores or clears
        /// either value.
        /// </summary>
        public virtual string Decrypt64(string password, string data)
        {
            if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("Decrypt64", AxHost.ActiveXInvokeKind.MethodInvoke);
            return this.ocx.Decrypt64(password, data);
        }

        /// <summary>
        /// Counterpart of Decode64, forwarded the same way with no processing on the .NET side.
        /// </summary>
        public virtual string Encode64(string data)
        {
            if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("Encode64", AxHost.ActiveXInvokeKind.MethodInvoke);
            return this.ocx.Encode64(data);
        }
        /// <summary>
        /// Takes the same parameter order as Decrypt64, password first, and does all of its work in
        /// the COM object.
        /// </summary>
        public virtual string Encrypt64(string password, string data)
        {
            if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("Encrypt64", AxHost.ActiveXInvokeKind.MethodInvoke);
            return this.ocx.Encrypt64(password, data);
        }

        /// <summary>
        /// The bool result comes straight from the COM object. This class keeps no record of the
        /// frozen state, so callers that need it must track it themselves.
        /// </summary>
        public virtual bool FreezeEvents(bool freeze)
        {
            if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("FreezeEvents", AxHost.ActiveXInvokeKind.MethodInvoke);
            return this.ocx.FreezeEvents(freeze);
        }

        /// <summary>
        /// Answers from the COM object's state for fileName; no module list is kept here.
        /// </summary>
        public virtual bool IsModuleLoaded(string fileName)
        {
            if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("IsModuleLoaded", AxHost.ActiveXInvokeKind.MethodInvoke);
            return this.ocx.IsModuleLoaded(fileName);
        }

        /// <summary>
        /// Loading happens entirely in the COM object. A false result is returned rather than
        /// thrown, so callers have to check it.
        /// </summary>
        public virtual bool LoadModule(string fileName)
        {
            if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("LoadModule", AxHost.ActiveXInvokeKind.MethodInvoke);
            return this.ocx.LoadModule(fileName);
        }

        public virtual object ModuleInstance(string fileName, bool @new)
        {
            if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("ModuleInstance", AxHost.ActiveXInvokeKind.MethodInvoke);
            return this.ocx.ModuleInstance(fileName, @new);
        }

        /// <summary>
        /// Forwards fileName and returns the COM object's bool unchanged.
        /// </summary>
        public virtual bool RemoveExtensions(string fileName)
        {
            if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("RemoveExtensions", AxHost.ActiveXInvokeKind.MethodInvoke);
            return this.ocx.RemoveExtensions(fileName);
        }

        /// <summary>
        /// err is passed through as an untyped object; any interpretation of it is left to the COM
        /// object.
        /// </summary>
        public virtual bool ReportError(object err)
        {
            if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("ReportError", AxHost.ActiveXInvokeKind.MethodInvoke);
            return this.ocx.ReportError(err);
        }

        /// <summary>
        /// Returns nothing, so any outcome of running the file has to be read back through other
        /// members or events of this control.
        /// </summary>
        public virtual void RunFile(string fileName)
        {
            if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("RunFile", AxHost.ActiveXInvokeKind.MethodInvoke);
            this.ocx.RunFile(fileName);
        }
        /// <summary>
        /// Hands code to the COM object as a string. Like RunFile it has no return value, so
        /// results must be read back through other members or events.
        /// </summary>
        public virtual void RunThis(string code)
        {
            if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("RunThis", AxHost.ActiveXInvokeKind.MethodInvoke);
            this.ocx.RunThis(code);
        }

        /// <summary>
        /// callbackObject is passed as an untyped object, and this class keeps no reference to it.
        /// </summary>
        public virtual void SetCallback(object callbackObject)
        {
            if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("SetCallback", AxHost.ActiveXInvokeKind.MethodInvoke);
            this.ocx.SetCallback(callbackObject);
        }
        /// <summary>
        /// Forwards idleObject in the same way as SetCallback, without storing it.
        /// </summary>
        public virtual void SetDialogIdle(object idleObject)
        {
            if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("SetDialogIdle", AxHost.ActiveXInvokeKind.MethodInvoke);
            this.ocx.SetDialogIdle(idleObject);
        }

        /// <summary>
        /// Returns the COM object's short result unchanged. ocx is not cleared afterwards, so later
        /// calls still reach the same object.
        /// </summary>
        public virtual short Shutdown()
        {
            if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("Shutdown", AxHost.ActiveXInvokeKind.MethodInvoke);
            return this.ocx.Shutdown();
        }

        /// <summary>
        /// category is forwarded as a short with no range check here.
        /// </summary>
        public virtual void Trace(short category)
        {
            if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("Trace", AxHost.ActiveXInvokeKind.MethodInvoke);
            this.ocx.Trace(category);
        }

        /// <summary>
        /// Opposite of LoadModule; a false result is returned, not thrown.
        /// </summary>
        public virtual bool UnloadModule(string fileName)
        {
            if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("UnloadModule", AxHost.ActiveXInvokeKind.MethodInvoke);
            return this.ocx.UnloadModule(fileName);
        }

        /// <summary>
        /// Custom accessors keep subscribers in a private field rather than a field-like event.
        /// MethodImplOptions.Synchronized locks on this instance for each add and remove, so
        /// concurrent subscriptions on one control are serialized.
        /// </summary>
        public event _DBasicNoUICtlEvents_ErrorLogEventHandler ErrorLog
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Delegate.Combine appends value to the invocation list. Adding the same handler
                // twice makes it run twice per raise, and a null value leaves the list as it was.
                _DBasicNoUICtlEvents_ErrorLogEvent = (_DBasicNoUICtlEvents_ErrorLogEventHandler)System.Delegate.Combine(_DBasicNoUICtlEvents_ErrorLogEvent, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                // Delegate.Remove takes out the last matching occurrence. Removing a handler that
                // was never added changes nothing, and removing the only one sets the field back
                // to null, which the RaiseOn null check relies on.
                _DBasicNoUICtlEvents_ErrorLogEvent = (_DBasicNoUICtlEvents_ErrorLogEventHandler)System.Delegate.Remove(_DBasicNoUICtlEvents_ErrorLogEvent, value); }
        }

        /// <summary>
        /// Same synchronized add and remove scheme as ErrorLog, but with its own delegate type and
        /// field.
        /// </summary>
        public event _DBasicNoUICtlEvents_MapMacroNameEventHandler MapMacroName
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _DBasicNoUICtlEvents_MapMacroNameEvent = (_DBasicNoUICtlEvents_MapMacroNameEventHandler)System.Delegate.Combine(_DBasicNoUICtlEvents_MapMacroNameEvent, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _DBasicNoUICtlEvents_MapMacroNameEvent = (_DBasicNoUICtlEvents_MapMacroNameEventHandler)System.Delegate.Remove(_DBasicNoUICtlEvents_MapMacroNameEvent, value); }
        }

        /// <summary>
        /// Plain EventHandler event; subscribers get exactly the sender and EventArgs that the
        /// caller of RaiseOnDebugClear supplies.
        /// </summary>
        public event EventHandler DebugClear
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _DBasicNoUICtlEvents_DebugClearEvent = (EventHandler)System.Delegate.Combine(_DBasicNoUICtlEvents_DebugClearEvent, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _DBasicNoUICtlEvents_DebugClearEvent = (EventHandler)System.Delegate.Remove(_DBasicNoUICtlEvents_DebugClearEvent, value); }
        }

        /// <summary>
        /// Uses its own delegate type, so its handlers receive a
        /// _DBasicNoUICtlEvents_OverrideModalWindowOwnerEvent object rather than EventArgs.
        /// </summary>
        public event _DBasicNoUICtlEvents_OverrideModalWindowOwnerEventHandler OverrideModalWindowOwner
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _DBasicNoUICtlEvents_OverrideModalWindowOwnerEvent = (_DBasicNoUICtlEvents_OverrideModalWindowOwnerEventHandler)System.Delegate.Combine(_DBasicNoUICtlEvents_OverrideModalWindowOwnerEvent, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _DBasicNoUICtlEvents_OverrideModalWindowOwnerEvent = (_DBasicNoUICtlEvents_OverrideModalWindowOwnerEventHandler)System.Delegate.Remove(_DBasicNoUICtlEvents_OverrideModalWindowOwnerEvent, value); }
        }

        /// <summary>
        /// Plain EventHandler event stored in _DBasicNoUICtlEvents_HandleErrorEvent; it has no data
        /// beyond sender and EventArgs.
        /// </summary>
        public event EventHandler HandleError
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _DBasicNoUICtlEvents_HandleErrorEvent = (EventHandler)System.Delegate.Combine(_DBasicNoUICtlEvents_HandleErrorEvent, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _DBasicNoUICtlEvents_HandleErrorEvent = (EventHandler)System.Delegate.Remove(_DBasicNoUICtlEvents_HandleErrorEvent, value); }
        }

        /// <summary>
        /// Handlers receive a _DBasicNoUICtlEvents_DebugTraceEvent argument object passed through
        /// RaiseOnDebugTrace.
        /// </summary>
        public event _DBasicNoUICtlEvents_DebugTraceEventHandler DebugTrace
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _DBasicNoUICtlEvents_DebugTraceEvent = (_DBasicNoUICtlEvents_DebugTraceEventHandler)System.Delegate.Combine(_DBasicNoUICtlEvents_DebugTraceEvent, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _DBasicNoUICtlEvents_DebugTraceEvent = (_DBasicNoUICtlEvents_DebugTraceEventHandler)System.Delegate.Remove(_DBasicNoUICtlEvents_DebugTraceEvent, value); }
        }

        /// <summary>
        /// Event with a typed argument; subscription follows the same locked Combine and Remove
        /// pattern.
        /// </summary>
        public event _DBasicNoUICtlEvents_ModalDialogEventHandler ModalDialog
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _DBasicNoUICtlEvents_ModalDialogEvent = (_DBasicNoUICtlEvents_ModalDialogEventHandler)System.Delegate.Combine(_DBasicNoUICtlEvents_ModalDialogEvent, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _DBasicNoUICtlEvents_ModalDialogEvent = (_DBasicNoUICtlEvents_ModalDialogEventHandler)System.Delegate.Remove(_DBasicNoUICtlEvents_ModalDialogEvent, value); }
        }

        /// <summary>
        /// Typed event whose argument object reaches handlers unchanged through
        /// RaiseOnWindowHandle.
        /// </summary>
        public event _DBasicNoUICtlEvents_WindowHandleEventHandler WindowHandle
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _DBasicNoUICtlEvents_WindowHandleEvent = (_DBasicNoUICtlEvents_WindowHandleEventHandler)System.Delegate.Combine(_DBasicNoUICtlEvents_WindowHandleEvent, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _DBasicNoUICtlEvents_WindowHandleEvent = (_DBasicNoUICtlEvents_WindowHandleEventHandler)System.Delegate.Remove(_DBasicNoUICtlEvents_WindowHandleEvent, value); }
        }

        /// <summary>
        /// Subscribers are kept in _DBasicNoUICtlEvents_ParsePropertiesEvent and run in the order
        /// they were added.
        /// </summary>
        public event _DBasicNoUICtlEvents_ParsePropertiesEventHandler ParseProperties
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _DBasicNoUICtlEvents_ParsePropertiesEvent = (_DBasicNoUICtlEvents_ParsePropertiesEventHandler)System.Delegate.Combine(_DBasicNoUICtlEvents_ParsePropertiesEvent, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _DBasicNoUICtlEvents_ParsePropertiesEvent = (_DBasicNoUICtlEvents_ParsePropertiesEventHandler)System.Delegate.Remove(_DBasicNoUICtlEvents_ParsePropertiesEvent, value); }
        }

        /// <summary>
        /// Typed event raised through RaiseOnNewInstance.
        /// </summary>
        public event _DBasicNoUICtlEvents_NewInstanceEventHandler NewInstance
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _DBasicNoUICtlEvents_NewInstanceEvent = (_DBasicNoUICtlEvents_NewInstanceEventHandler)System.Delegate.Combine(_DBasicNoUICtlEvents_NewInstanceEvent, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _DBasicNoUICtlEvents_NewInstanceEvent = (_DBasicNoUICtlEvents_NewInstanceEventHandler)System.Delegate.Remove(_DBasicNoUICtlEvents_NewInstanceEvent, value); }
        }

        /// <summary>
        /// MacroEnd and MacroBegin each have their own field, so subscribing to one does not
        /// subscribe to the other.
        /// </summary>
        public event _DBasicNoUICtlEvents_MacroEndEventHandler MacroEnd
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _DBasicNoUICtlEvents_MacroEndEvent = (_DBasicNoUICtlEvents_MacroEndEventHandler)System.Delegate.Combine(_DBasicNoUICtlEvents_MacroEndEvent, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _DBasicNoUICtlEvents_MacroEndEvent = (_DBasicNoUICtlEvents_MacroEndEventHandler)System.Delegate.Remove(_DBasicNoUICtlEvents_MacroEndEvent, value); }
        }

        public event _DBasicNoUICtlEvents_MacroBeginEventHandler MacroBegin
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _DBasicNoUICtlEvents_MacroBeginEvent = (_DBasicNoUICtlEvents_MacroBeginEventHandler)System.Delegate.Combine(_DBasicNoUICtlEvents_MacroBeginEvent, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _DBasicNoUICtlEvents_MacroBeginEvent = (_DBasicNoUICtlEvents_MacroBeginEventHandler)System.Delegate.Remove(_DBasicNoUICtlEvents_MacroBeginEvent, value); }
        }

        /// <summary>
        /// Typed event; handlers get the _DBasicNoUICtlEvents_ReadMacroEvent object that
        /// RaiseOnReadMacro receives.
        /// </summary>
        public event _DBasicNoUICtlEvents_ReadMacroEventHandler ReadMacro
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _DBasicNoUICtlEvents_ReadMacroEvent = (_DBasicNoUICtlEvents_ReadMacroEventHandler)System.Delegate.Combine(_DBasicNoUICtlEvents_ReadMacroEvent, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _DBasicNoUICtlEvents_ReadMacroEvent = (_DBasicNoUICtlEvents_ReadMacroEventHandler)System.Delegate.Remove(_DBasicNoUICtlEvents_ReadMacroEvent, value); }
        }

        /// <summary>
        /// Plain EventHandler event; like the other parameterless events, it is raised with the
        /// EventArgs given to its RaiseOn method.
        /// </summary>
        public event EventHandler Pending
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _DBasicNoUICtlEvents_PendingEvent = (EventHandler)System.Delegate.Combine(_DBasicNoUICtlEvents_PendingEvent, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _DBasicNoUICtlEvents_PendingEvent = (EventHandler)System.Delegate.Remove(_DBasicNoUICtlEvents_PendingEvent, value); }
        }

        /// <summary>
        /// Plain EventHandler event stored in _DBasicNoUICtlEvents_ResumeEvent.
        /// </summary>
        public event EventHandler Resume
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _DBasicNoUICtlEvents_ResumeEvent = (EventHandler)System.Delegate.Combine(_DBasicNoUICtlEvents_ResumeEvent, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _DBasicNoUICtlEvents_ResumeEvent = (EventHandler)System.Delegate.Remove(_DBasicNoUICtlEvents_ResumeEvent, value); }
        }

        /// <summary>
        /// Named PauseEvent, which keeps it distinct from the Pause property below; its backing
        /// field ends in EventEvent.
        /// </summary>
        public event EventHandler PauseEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _DBasicNoUICtlEvents_PauseEventEvent = (EventHandler)System.Delegate.Combine(_DBasicNoUICtlEvents_PauseEventEvent, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _DBasicNoUICtlEvents_PauseEventEvent = (EventHandler)System.Delegate.Remove(_DBasicNoUICtlEvents_PauseEventEvent, value); }
        }

        /// <summary>
        /// End and Begin are separate plain events with separate fields.
        /// </summary>
        public event EventHandler End
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _DBasicNoUICtlEvents_EndEvent = (EventHandler)System.Delegate.Combine(_DBasicNoUICtlEvents_EndEvent, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _DBasicNoUICtlEvents_EndEvent = (EventHandler)System.Delegate.Remove(_DBasicNoUICtlEvents_EndEvent, value); }
        }

        public event EventHandler Begin
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _DBasicNoUICtlEvents_BeginEvent = (EventHandler)System.Delegate.Combine(_DBasicNoUICtlEvents_BeginEvent, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _DBasicNoUICtlEvents_BeginEvent = (EventHandler)System.Delegate.Remove(_DBasicNoUICtlEvents_BeginEvent, value); }
        }

        /// <summary>
        /// Plain EventHandler event backed by _DBasicNoUICtlEvents_ErrorAlertEvent.
        /// </summary>
        public event EventHandler ErrorAlert
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _DBasicNoUICtlEvents_ErrorAlertEvent = (EventHandler)System.Delegate.Combine(_DBasicNoUICtlEvents_ErrorAlertEvent, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _DBasicNoUICtlEvents_ErrorAlertEvent = (EventHandler)System.Delegate.Remove(_DBasicNoUICtlEvents_ErrorAlertEvent, value); }
        }

        /// <summary>
        /// This event, DoEvents, is a member of this control and is raised only through
        /// RaiseOnDoEvents; it does not itself process the message queue.
        /// </summary>
        public event EventHandler DoEvents
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _DBasicNoUICtlEvents_DoEventsEvent = (EventHandler)System.Delegate.Combine(_DBasicNoUICtlEvents_DoEventsEvent, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _DBasicNoUICtlEvents_DoEventsEvent = (EventHandler)System.Delegate.Remove(_DBasicNoUICtlEvents_DoEventsEvent, value); }
        }

        /// <summary>
        /// Typed event; its handlers receive a _DBasicNoUICtlEvents_DebugPrintEvent argument.
        /// </summary>
        public event _DBasicNoUICtlEvents_DebugPrintEventHandler DebugPrint
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _DBasicNoUICtlEvents_DebugPrintEvent = (_DBasicNoUICtlEvents_DebugPrintEventHandler)System.Delegate.Combine(_DBasicNoUICtlEvents_DebugPrintEvent, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _DBasicNoUICtlEvents_DebugPrintEvent = (_DBasicNoUICtlEvents_DebugPrintEventHandler)System.Delegate.Remove(_DBasicNoUICtlEvents_DebugPrintEvent, value); }
        }

        /// <summary>
        /// AxHost calls this once the COM object exists. The cast queries the object for
        /// _IBasicNoUICtl. If that throws, the empty catch leaves ocx null, so later calls report
        /// InvalidActiveXStateException rather than the cast failure.
        /// </summary>
        protected override void AttachInterfaces()
        {
            try
            {
                this.ocx = (_IBasicNoUICtl)this.GetOcx();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds the multicaster first and then advises it, so the sink exists before any event
        /// can arrive. Because ocx is passed as the event source, this depends on AttachInterfaces
        /// having stored it. Any exception is swallowed, which leaves the events with no COM
        /// source.
        /// </summary>
        protected override void CreateSink()
        {
            try
            {
                this.eventMulticaster = new AxBasicNoUICtlEventMulticaster(this);
                // The type argument selects the outgoing interface to connect to. The resulting
                // cookie is kept so the connection can be ended in DetachSink.
                this.cookie = new ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(_DBasicNoUICtlEvents));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Ends the connection made in CreateSink. If CreateSink failed and cookie is null, the
        /// resulting exception is caught here, so teardown carries on.
        /// </summary>
        protected override void DetachSink()
        {
            try
            {
                this.cookie.Disconnect();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Internal, so any type in this assembly can fire the event. sender and e are passed on
        /// unchanged, and handlers run in the order they were added.
        /// </summary>
        internal void RaiseOnErrorLog(object sender, _DBasicNoUICtlEvents_ErrorLogEvent e)
        {
            if (_DBasicNoUICtlEvents_ErrorLogEvent != null) _DBasicNoUICtlEvents_ErrorLogEvent(sender, e);
        }

        /// <summary>
        /// When no handler is subscribed the field is null and the call is skipped. Otherwise an
        /// exception thrown by one handler stops the later ones and reaches the caller.
        /// </summary>
        internal void RaiseOnMapMacroName(object sender, _DBasicNoUICtlEvents_MapMacroNameEvent e)
        {
            if (_DBasicNoUICtlEvents_MapMacroNameEvent != null) _DBasicNoUICtlEvents_MapMacroNameEvent(sender, e);
        }

        /// <summary>
        /// Passes sender and the EventArgs straight to DebugClear subscribers.
        /// </summary>
        internal void RaiseOnDebugClear(object sender, EventArgs e)
        {
            if (_DBasicNoUICtlEvents_DebugClearEvent != null) _DBasicNoUICtlEvents_DebugClearEvent(sender, e);
        }

        /// <summary>
        /// Forwards the typed argument object itself, so any changes a handler makes to it are
        /// visible to the caller afterwards.
        /// </summary>
        internal void RaiseOnOverrideModalWindowOwner(object sender, _DBasicNoUICtlEvents_OverrideModalWindowOwnerEvent e)
        {
            if (_DBasicNoUICtlEvents_OverrideModalWindowOwnerEvent != null) _DBasicNoUICtlEvents_OverrideModalWindowOwnerEvent(sender, e);
        }

        /// <summary>
        /// Plain raise for HandleError with the same null check as the others.
        /// </summary>
        internal void RaiseOnHandleError(object sender, EventArgs e)
        {
            if (_DBasicNoUICtlEvents_HandleErrorEvent != null) _DBasicNoUICtlEvents_HandleErrorEvent(sender, e);
        }

        /// <summary>
        /// Hands the DebugTrace argument object to each handler in turn.
        /// </summary>
        internal void RaiseOnDebugTrace(object sender, _DBasicNoUICtlEvents_DebugTraceEvent e)
        {
            if (_DBasicNoUICtlEvents_DebugTraceEvent != null) _DBasicNoUICtlEvents_DebugTraceEvent(sender, e);
        }

        /// <summary>
        /// Same object is passed to every ModalDialog handler, so a later handler sees changes made
        /// by an earlier one.
        /// </summary>
        internal void RaiseOnModalDialog(object sender, _DBasicNoUICtlEvents_ModalDialogEvent e)
        {
            if (_DBasicNoUICtlEvents_ModalDialogEvent != null) _DBasicNoUICtlEvents_ModalDialogEvent(sender, e);
        }

        /// <summary>
        /// Raises WindowHandle only when at least one handler is subscribed.
        /// </summary>
        internal void RaiseOnWindowHandle(object sender, _DBasicNoUICtlEvents_WindowHandleEvent e)
        {
            if (_DBasicNoUICtlEvents_WindowHandleEvent != null) _DBasicNoUICtlEvents_WindowHandleEvent(sender, e);
        }

        /// <summary>
        /// Passes the ParseProperties argument object through unchanged.
        /// </summary>
        internal void RaiseOnParseProperties(object sender, _DBasicNoUICtlEvents_ParsePropertiesEvent e)
        {
            if (_DBasicNoUICtlEvents_ParsePropertiesEvent != null) _DBasicNoUICtlEvents_ParsePropertiesEvent(sender, e);
        }

        /// <summary>
        /// Raises NewInstance; with no subscribers the call does nothing.
        /// </summary>
        internal void RaiseOnNewInstance(object sender, _DBasicNoUICtlEvents_NewInstanceEvent e)
        {
            if (_DBasicNoUICtlEvents_NewInstanceEvent != null) _DBasicNoUICtlEvents_NewInstanceEvent(sender, e);
        }

        /// <summary>
        /// Raises MacroEnd with the typed argument object it receives.
        /// </summary>
        internal void RaiseOnMacroEnd(object sender, _DBasicNoUICtlEvents_MacroEndEvent e)
        {
            if (_DBasicNoUICtlEvents_MacroEndEvent != null) _DBasicNoUICtlEvents_MacroEndEvent(sender, e);
        }

        /// <summary>
        /// Raises MacroBegin in the same way as MacroEnd, through its own field.
        /// </summary>
        internal void RaiseOnMacroBegin(object sender, _DBasicNoUICtlEvents_MacroBeginEvent e)
        {
            if (_DBasicNoUICtlEvents_MacroBeginEvent != null) _DBasicNoUICtlEvents_MacroBeginEvent(sender, e);
        }

        /// <summary>
        /// Hands the ReadMacro argument object to each subscriber in order.
        /// </summary>
        internal void RaiseOnReadMacro(object sender, _DBasicNoUICtlEvents_ReadMacroEvent e)
        {
            if (_DBasicNoUICtlEvents_ReadMacroEvent != null) _DBasicNoUICtlEvents_ReadMacroEvent(sender, e);
        }

        /// <summary>
        /// Plain raise for Pending.
        /// </summary>
        internal void RaiseOnPending(object sender, EventArgs e)
        {
            if (_DBasicNoUICtlEvents_PendingEvent != null) _DBasicNoUICtlEvents_PendingEvent(sender, e);
        }

        /// <summary>
        /// Plain raise for Resume.
        /// </summary>
        internal void RaiseOnResume(object sender, EventArgs e)
        {
            if (_DBasicNoUICtlEvents_ResumeEvent != null) _DBasicNoUICtlEvents_ResumeEvent(sender, e);
        }

        /// <summary>
        /// Raises the PauseEvent event, not the Pause property.
        /// </summary>
        internal void RaiseOnPauseEvent(object sender, EventArgs e)
        {
            if (_DBasicNoUICtlEvents_PauseEventEvent != null) _DBasicNoUICtlEvents_PauseEventEvent(sender, e);
        }

        /// <summary>
        /// Raises End with the supplied EventArgs.
        /// </summary>
        internal void RaiseOnEnd(object sender, EventArgs e)
        {
            if (_DBasicNoUICtlEvents_EndEvent != null) _DBasicNoUICtlEvents_EndEvent(sender, e);
        }

        /// <summary>
        /// Raises Begin with the supplied EventArgs.
        /// </summary>
        internal void RaiseOnBegin(object sender, EventArgs e)
        {
            if (_DBasicNoUICtlEvents_BeginEvent != null) _DBasicNoUICtlEvents_BeginEvent(sender, e);
        }

        /// <summary>
        /// Raises ErrorAlert when there are subscribers.
        /// </summary>
        internal void RaiseOnErrorAlert(object sender, EventArgs e)
        {
            if (_DBasicNoUICtlEvents_ErrorAlertEvent != null) _DBasicNoUICtlEvents_ErrorAlertEvent(sender, e);
        }

        /// <summary>
        /// Raises the DoEvents event; it does not call Application.DoEvents.
        /// </summary>
        internal void RaiseOnDoEvents(object sender, EventArgs e)
        {
            if (_DBasicNoUICtlEvents_DoEventsEvent != null) _DBasicNoUICtlEvents_DoEventsEvent(sender, e);
        }

        /// <summary>
        /// Last typed raise; passes the DebugPrint argument object through.
        /// </summary>
        internal void RaiseOnDebugPrint(object sender, _DBasicNoUICtlEvents_DebugPrintEvent e)
        {
            if (_DBasicNoUICtlEvents_DebugPrintEvent != null) _DBasicNoUICtlEvents_DebugPrintEvent(sender, e);
        }

        /// <summary>
        /// DispId binds the property to the COM member with that dispatch id. Hidden keeps the
        /// designer from writing the value into InitializeComponent, so it must be set in code
        /// after the COM object is attached.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(57)]
        public virtual string BlockedKeywords
        {
            get
            {
                // The getter marks its exception PropertyGet and the setter PropertySet, so the
                // message tells a read apart from a write.
                if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("BlockedKeywords", AxHost.ActiveXInvokeKind.PropertyGet);
                return this.ocx.BlockedKeywords;
            }

            set
            {
                if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("BlockedKeywords", AxHost.ActiveXInvokeKind.PropertySet);
                this.ocx.BlockedKeywords = value;
            }
        }
        /// <summary>
        /// Bindable(true) lets Windows Forms data binding target this property. Like the others, it
        /// is Hidden from designer serialization.
        /// </summary>
        [Bindable(true), DispId(-518), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string Caption
        {
            get
            {
                if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("Caption", AxHost.ActiveXInvokeKind.PropertyGet);
                return this.ocx.Caption;
            }

            set
            {
                if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("Caption", AxHost.ActiveXInvokeKind.PropertySet);
                this.ocx.Caption = value;
            }
        }
        /// <summary>
        /// DispId(0) makes this the COM default member, and the class-level DefaultProperty points
        /// at it. Browsable(false) hides it from the property grid, while Caption stays visible.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        BrowsableAttribute(false),
        System.Runtime.InteropServices.DispId(0)
        ]
        public virtual string _Caption
        {
            get
            {
                if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("_Caption", AxHost.ActiveXInvokeKind.PropertyGet);
                return this.ocx._Caption;
            }

            set
            {
                if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("_Caption", AxHost.ActiveXInvokeKind.PropertySet);
                this.ocx._Caption = value;
            }
        }
        /// <summary>
        /// The script text, forwarded both ways. Because of Hidden it is not saved by the designer.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(8)]
        public virtual string Code
        {
            get
            {
                if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("Code", AxHost.ActiveXInvokeKind.PropertyGet);
                return this.ocx.Code;
            }

            set
            {
                if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("Code", AxHost.ActiveXInvokeKind.PropertySet);
                this.ocx.Code = value;
            }
        }
        /// <summary>
        /// Getter only, so assigning to it is a compile error. The value comes from the COM object
        /// each time it is read.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(10)]
        public virtual string ErrorFile
        {
            get
            {
                if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("ErrorFile", AxHost.ActiveXInvokeKind.PropertyGet);
                return this.ocx.ErrorFile;
            }
        }
        /// <summary>
        /// Read-only int forwarded from the COM object.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(69)]
        public virtual int ErrorHelpContext
        {
            get
            {
                if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("ErrorHelpContext", AxHost.ActiveXInvokeKind.PropertyGet);
                return this.ocx.ErrorHelpContext;
            }
        }
        /// <summary>
        /// Read-only string with the same guard as the other error properties.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(70)]
        public virtual string ErrorHelpFile
        {
            get
            {
                if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("ErrorHelpFile", AxHost.ActiveXInvokeKind.PropertyGet);
                return this.ocx.ErrorHelpFile;
            }
        }
        /// <summary>
        /// ErrorLine is an int, while ErrorOffset below is a short; values are returned in the COM
        /// object's own types.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(11)]
        public virtual int ErrorLine
        {
            get
            {
                if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("ErrorLine", AxHost.ActiveXInvokeKind.PropertyGet);
                return this.ocx.ErrorLine;
            }
        }
        /// <summary>
        /// Read-only int forwarded without change.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(71)]
        public virtual int ErrorNumber
        {
            get
            {
                if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("ErrorNumber", AxHost.ActiveXInvokeKind.PropertyGet);
                return this.ocx.ErrorNumber;
            }
        }
        /// <summary>
        /// Returned as a short exactly as the COM property gives it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(12)]
        public virtual short ErrorOffset
        {
            get
            {
                if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("ErrorOffset", AxHost.ActiveXInvokeKind.PropertyGet);
                return this.ocx.ErrorOffset;
            }
        }
        /// <summary>
        /// Read-only string from the COM object.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(72)]
        public virtual string ErrorSource
        {
            get
            {
                if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("ErrorSource", AxHost.ActiveXInvokeKind.PropertyGet);
                return this.ocx.ErrorSource;
            }
        }
        /// <summary>
        /// Read-only; each read goes to the COM object, so the value can change between reads.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(13)]
        public virtual string ErrorText
        {
            get
            {
                if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("ErrorText", AxHost.ActiveXInvokeKind.PropertyGet);
                return this.ocx.ErrorText;
            }
        }
        /// <summary>
        /// bool forwarded in both directions; this class keeps no copy of it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(32)]
        public virtual bool EventMode
        {
            get
            {
                if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("EventMode", AxHost.ActiveXInvokeKind.PropertyGet);
                return this.ocx.EventMode;
            }

            set
            {
                if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("EventMode", AxHost.ActiveXInvokeKind.PropertySet);
                this.ocx.EventMode = value;
            }
        }
        /// <summary>
        /// Same read and write forwarding as Code, on a separate COM member.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(18)]
        public virtual string HiddenCode
        {
            get
            {
                if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("HiddenCode", AxHost.ActiveXInvokeKind.PropertyGet);
                return this.ocx.HiddenCode;
            }

            set
            {
                if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("HiddenCode", AxHost.ActiveXInvokeKind.PropertySet);
                this.ocx.HiddenCode = value;
            }
        }

        /// <summary>
        /// Reading or writing passes the bool straight through; whatever effect a write has is up
        /// to the COM object.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(19)]
        public virtual bool Pause
        {
            get
            {
                if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("Pause", AxHost.ActiveXInvokeKind.PropertyGet);
                return this.ocx.Pause;
            }

            set
            {
                if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("Pause", AxHost.ActiveXInvokeKind.PropertySet);
                this.ocx.Pause = value;
            }
        }

        /// <summary>
        /// Same pattern as Pause. Setting the value only hands it to the COM object, and any
        /// running it triggers happens there.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(20)]
        public virtual bool Run
        {
            get
            {
                if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("Run", AxHost.ActiveXInvokeKind.PropertyGet);
                return this.ocx.Run;
            }

            set
            {
                if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("Run", AxHost.ActiveXInvokeKind.PropertySet);
                this.ocx.Run = value;
            }
        }
        /// <summary>
        /// Getter only, with no setter to trigger a check from this side.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(23)]
        public virtual bool SyntaxCheck
        {
            get
            {
                if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("SyntaxCheck", AxHost.ActiveXInvokeKind.PropertyGet);
                return this.ocx.SyntaxCheck;
            }
        }

        /// <summary>
        /// Uses the interop enum type, so values pass through without conversion.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(89)]
        public virtual BasicTaskbarIconModeConstants TaskbarIconMode
        {
            get
            {
                if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("TaskbarIconMode", AxHost.ActiveXInvokeKind.PropertyGet);
                return this.ocx.TaskbarIconMode;
            }

            set
            {
                if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("TaskbarIconMode", AxHost.ActiveXInvokeKind.PropertySet);
                this.ocx.TaskbarIconMode = value;
            }
        }
        /// <summary>
        /// ComAliasName records that the COM type is stdole.IPictureDisp, while .NET callers see a
        /// System.Drawing.Image.
        /// </summary>
        [DispId(107), ComAliasName("stdole.IPictureDisp"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Image LargeIcon
        {
            get
            {
                if (this.ocx == null)
                    throw new AxHost.InvalidActiveXStateException("LargeIcon", AxHost.ActiveXInvokeKind.PropertyGet);
                // AxHost.GetPictureFromIPicture turns the COM picture into a .NET image; its
                // object result is cast to Image.
                return (Image)GetPictureFromIPicture((object)this.ocx.LargeIcon);
            }

            set
            {
                if (this.ocx == null)
                    throw new AxHost.InvalidActiveXStateException("LargeIcon", AxHost.ActiveXInvokeKind.PropertySet);
                // GetIPictureFromPicture converts the other way, and the result is cast to the
                // stdole.IPictureDisp type the COM property expects.
                this.ocx.LargeIcon = (stdole.IPictureDisp)GetIPictureFromPicture(value);
            }
        }
        /// <summary>
        /// Same Image to IPictureDisp conversion as LargeIcon, using dispatch id 108.
        /// </summary>
        [ComAliasName("stdole.IPictureDisp"), DispId(108), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Image SmallIcon
        {
            get
            {
                if (this.ocx == null)
                    throw new AxHost.InvalidActiveXStateException("SmallIcon", AxHost.ActiveXInvokeKind.PropertyGet);
                return (Image)GetPictureFromIPicture((object)this.ocx.SmallIcon);
            }

            set
            {
                if (this.ocx == null)
                    throw new AxHost.InvalidActiveXStateException("SmallIcon", AxHost.ActiveXInvokeKind.PropertySet);
                this.ocx.SmallIcon = (stdole.IPictureDisp)GetIPictureFromPicture(value);
            }
        }
        /// <summary>
        /// Same conversion again for the taskbar picture, separate from TaskbarIconMode.
        /// </summary>
        [ComAliasName("stdole.IPictureDisp"), DispId(109), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Image TaskbarIcon
        {
            get
            {
                if (this.ocx == null)
                    throw new AxHost.InvalidActiveXStateException("TaskbarIcon", AxHost.ActiveXInvokeKind.PropertyGet);
                return (Image)GetPictureFromIPicture((object)this.ocx.TaskbarIcon);
            }

            set
            {
                if (this.ocx == null)
                    throw new AxHost.InvalidActiveXStateException("TaskbarIcon", AxHost.ActiveXInvokeKind.PropertySet);
                this.ocx.TaskbarIcon = (stdole.IPictureDisp)GetIPictureFromPicture(value);
            }
        }
        /// <summary>
        /// A short passed through in both directions with no range check here.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(111)]
        public virtual short ErrorLimit
        {
            get
            {
                if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("ErrorLimit", AxHost.ActiveXInvokeKind.PropertyGet);
                return this.ocx.ErrorLimit;
            }

            set
            {
                if (this.ocx == null) throw new AxHost.InvalidActiveXStateException("ErrorLimit", AxHost.ActiveXInvokeKind.PropertySet);
                this.ocx.ErrorLimit = value;
            }
        }
        /// <summary>
        /// Evaluate is an indexed COM property keyed by expression. C# cannot declare a named
        /// indexed property, so its get and set appear as these get_ and set_ methods.
        /// </summary>
        public virtual string get_Evaluate(string expression)
        {
            if (this.ocx == null)
                throw new AxHost.InvalidActiveXStateException("get_Evaluate", AxHost.ActiveXInvokeKind.MethodInvoke);
            return this.ocx.get_Evaluate(expression);
        }
        /// <summary>
        /// The index comes first and the value second: set_Evaluate("x", "1") forwards expression
        /// "x" with pstrResult "1".
        /// </summary>
        public virtual void set_Evaluate(string expression, string pstrResult)
        {
            if (this.ocx == null)
                throw new AxHost.InvalidActiveXStateException("set_Evaluate", AxHost.ActiveXInvokeKind.MethodInvoke);
            this.ocx.set_Evaluate(expression, pstrResult);
        }
        /// <summary>
        /// Object-valued form of get_Evaluate. No matching set_EvaluateObject is exposed here, so
        /// this wrapper only reads it.
        /// </summary>
        public virtual object get_EvaluateObject(string expression)
        {
            if (this.ocx == null)
                throw new AxHost.InvalidActiveXStateException("get_EvaluateObject", AxHost.ActiveXInvokeKind.MethodInvoke);
            return this.ocx.get_EvaluateObject(expression);
        }
    }
}
