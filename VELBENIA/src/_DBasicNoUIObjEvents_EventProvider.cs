namespace VELBENIA
{
    using System;
    using System.Runtime.InteropServices;
    using System.Collections;

    /// <summary>
    ///Helper class that provides Connection Point functionality for the _DBasicNoUIObjEvents_Event interface
    /// </summary>
    internal sealed partial class _DBasicNoUIObjEvents_EventProvider : VELBENIA._DBasicNoUIObjEvents_Event, System.IDisposable
    {
        /// <summary>
        /// This is the connection point for the event interface, obtained lazily by Init. It is
        /// non-null exactly while at least one sink is advised. The last removal releases it and
        /// sets it back to null, and the next add looks it up again.
        /// </summary>
        private System.Runtime.InteropServices.UCOMIConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// The list holds one sink helper per add call, each with its own cookie and exactly one
        /// delegate field set. Handlers for different events share this list, so five entries could
        /// be two ErrorLog sinks and three MacroEnd sinks. It is null before the first add and
        /// again after the last removal.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// This is set once by the constructor and kept for the life of the provider. Init goes
        /// back to it each time the connection point has been released.
        /// </summary>
        private System.Runtime.InteropServices.UCOMIConnectionPointContainer m_ConnectionPointContainer;

        #region Init
        //Helper function to initialize connection point.
        //How it works: Go to the connection point container, get the connection point for the event interface, and
        //store it in ConnectionPoint member variable.
        private void Init()
        {
            // This stays null if FindConnectionPoint throws. m_ConnectionPoint is then left unset,
            // and the next add calls Init again.
            System.Runtime.InteropServices.UCOMIConnectionPoint aUCPoint = null;
            // This is the interface identifier of the event interface. The Guid(byte[])
            // constructor takes exactly 16 bytes and reads its first three fields little-endian,
            // so the byte order here differs from the textual form.
            System.Guid aGUI = new System.Guid(new byte[] { (byte)(0x7a), (byte)(0xbc), (byte)(0x0a), (byte)(0xb2), (byte)(0x5b), (byte)(0x38), (byte)(0xd3), (byte)(0x11), (byte)(0x8f), (byte)(0x7f), (byte)(0x00), (byte)(0x00), (byte)(0x86), (byte)(0x1e), (byte)(0xf0), (byte)(0x1d) });
            //Query the source object for the connection point of the event interface.
            m_ConnectionPointContainer.FindConnectionPoint(ref aGUI, out aUCPoint);
            // This is assigned only after the lookup returns, so a failing lookup leaves the
            // provider uninitialised. Recreating the list below is valid only because Init runs
            // only while no sink is advised.
            m_ConnectionPoint = aUCPoint;

            //Init arrayList
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        #endregion

        #region Event Glue Code For Interface _DBasicNoUIObjEvents_Event

        /// <summary>
        /// Each call advises a new sink, even for a delegate already added. Adding the same handler
        /// twice gives two sinks and two cookies, and takes two removals to undo.
        /// </summary>
        public void add_ErrorLog(_DBasicNoUIObjEvents_ErrorLogEventHandler newDelegate)
        {
            // All add and remove methods lock this same instance, so the list and the connection
            // point change one call at a time. Enter comes before the try, so the finally only
            // exits a lock that was actually taken.
            System.Threading.Monitor.Enter(this);
            try
            {
                //if ConnectionPoint is null then init
                if (m_ConnectionPoint == null)
                {
                    // This runs on the first add, or on the first add after the last handler of
                    // any event was removed.
                    Init();
                }
                //Create SinkHelper, advise on it, and add it to EventSinkHelpersArrayList
                _DBasicNoUIObjEvents_SinkHelper behav = new _DBasicNoUIObjEvents_SinkHelper();
                // Advise fills this in. Unadvise needs the same token back, so it is kept on the
                // sink.
                int dwCookie = 0;
                //Advise passing the Sink object
                m_ConnectionPoint.Advise(behav, out dwCookie);
                // The cookie and delegate are stored only after Advise returns. If Advise throws,
                // the sink never reaches the list and there is nothing to unadvise later.
                behav.m_dwCookie = dwCookie;
                // Only this one field is set, and the remove methods find a sink by which field is
                // non-null.
                behav.m_ErrorLogDelegate = newDelegate;  //wire up delegate
                // The sink is added last, so the list only ever holds sinks whose Advise
                // succeeded.
                m_aEventSinkHelpers.Add(behav);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of add_ErrorLog

        /// <summary>
        /// This removes one registration of oldDelegate: the first sink, in list order, whose
        /// ErrorLog delegate equals it. When no sink matches, the list and the connection point are
        /// unchanged.
        /// </summary>
        public void remove_ErrorLog(_DBasicNoUIObjEvents_ErrorLogEventHandler oldDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //Go thru ArrayList that maintains the EventSinkHelpers that are open. If the delegate
                //matches unadvise on the corresponding connection point.
                int nEventSinkHelperIndex = 0;
                // This is read once before the loop and not updated after RemoveAt. The loop
                // breaks right after the removal, so the stale count is never used to index the
                // list.
                int nEventSinkHelperCount = (m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count;
                if (0 < nEventSinkHelperCount)
                {
                    for (; nEventSinkHelperIndex < nEventSinkHelperCount; nEventSinkHelperIndex++)
                    {
                        _DBasicNoUIObjEvents_SinkHelper behav = (_DBasicNoUIObjEvents_SinkHelper)m_aEventSinkHelpers[nEventSinkHelperIndex];
                        // The null test skips sinks registered for other events, since each sink
                        // has only one delegate field set. Delegate equality compares target and
                        // method, so a new delegate built from the same method on the same object
                        // matches the one that was added.
                        if (null != behav.m_ErrorLogDelegate && behav.m_ErrorLogDelegate.Equals(oldDelegate))
                        {
                            // The sink leaves the list before Unadvise, which uses the cookie
                            // saved on the sink itself.
                            m_aEventSinkHelpers.RemoveAt(nEventSinkHelperIndex);
                            //Unadvise here
                            m_ConnectionPoint.Unadvise(behav.m_dwCookie);
                            //release the ArrayList if nothing left
                            if (1 >= nEventSinkHelperCount)
                            { //this is the last event
                                // The count was read before RemoveAt, so 1 here means the list is
                                // now empty. With two sinks, the first removal sees 2 and keeps
                                // the connection point, and the second sees 1 and releases it.
                                // ReleaseComObject drops this wrapper's reference, so the field
                                // must not be used again and is cleared on the next line.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                // Null here makes the next add call Init and look the connection
                                // point up again.
                                m_ConnectionPoint = null;
                                // The list is dropped along with the connection point, and Init
                                // builds a fresh one.
                                m_aEventSinkHelpers = null;
                            }
                            // Only one registration is removed per call. Stopping here keeps the
                            // index and the pre-removal count out of use.
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of remove_ErrorLog

        /// <summary>
        /// Same steps as add_ErrorLog, with the delegate kept in m_MapMacroNameDelegate. Each call
        /// adds another sink, duplicates included.
        /// </summary>
        public void add_MapMacroName(_DBasicNoUIObjEvents_MapMacroNameEventHandler newDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //if ConnectionPoint is null then init
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                //Create SinkHelper, advise on it, and add it to EventSinkHelpersArrayList
                _DBasicNoUIObjEvents_SinkHelper behav = new _DBasicNoUIObjEvents_SinkHelper();
                int dwCookie = 0;
                //Advise passing the Sink object
                m_ConnectionPoint.Advise(behav, out dwCookie);
                behav.m_dwCookie = dwCookie;
                behav.m_MapMacroNameDelegate = newDelegate;  //wire up delegate
                m_aEventSinkHelpers.Add(behav);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of add_MapMacroName

        /// <summary>
        /// Same scan as remove_ErrorLog, matching on m_MapMacroNameDelegate. Only the first equal
        /// sink is removed.
        /// </summary>
        public void remove_MapMacroName(_DBasicNoUIObjEvents_MapMacroNameEventHandler oldDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //Go thru ArrayList that maintains the EventSinkHelpers that are open. If the delegate
                //matches unadvise on the corresponding connection point.
                int nEventSinkHelperIndex = 0;
                int nEventSinkHelperCount = (m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count;
                if (0 < nEventSinkHelperCount)
                {
                    for (; nEventSinkHelperIndex < nEventSinkHelperCount; nEventSinkHelperIndex++)
                    {
                        _DBasicNoUIObjEvents_SinkHelper behav = (_DBasicNoUIObjEvents_SinkHelper)m_aEventSinkHelpers[nEventSinkHelperIndex];
                        if (null != behav.m_MapMacroNameDelegate && behav.m_MapMacroNameDelegate.Equals(oldDelegate))
                        {
                            m_aEventSinkHelpers.RemoveAt(nEventSinkHelperIndex);
                            //Unadvise here
                            m_ConnectionPoint.Unadvise(behav.m_dwCookie);
                            //release the ArrayList if nothing left
                            if (1 >= nEventSinkHelperCount)
                            { //this is the last event
                                // The list is shared by all events, so removing the last
                                // MapMacroName handler releases the connection point only when no
                                // sink for any other event remains.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of remove_MapMacroName

        /// <summary>
        /// Same steps as add_ErrorLog, with the delegate kept in m_DebugClearDelegate.
        /// </summary>
        public void add_DebugClear(_DBasicNoUIObjEvents_DebugClearEventHandler newDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //if ConnectionPoint is null then init
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                //Create SinkHelper, advise on it, and add it to EventSinkHelpersArrayList
                _DBasicNoUIObjEvents_SinkHelper behav = new _DBasicNoUIObjEvents_SinkHelper();
                int dwCookie = 0;
                //Advise passing the Sink object
                m_ConnectionPoint.Advise(behav, out dwCookie);
                behav.m_dwCookie = dwCookie;
                behav.m_DebugClearDelegate = newDelegate;  //wire up delegate
                m_aEventSinkHelpers.Add(behav);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of add_DebugClear

        /// <summary>
        /// Same scan as remove_ErrorLog, matching on m_DebugClearDelegate. Sinks for other events
        /// are skipped because that field is null on them.
        /// </summary>
        public void remove_DebugClear(_DBasicNoUIObjEvents_DebugClearEventHandler oldDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //Go thru ArrayList that maintains the EventSinkHelpers that are open. If the delegate
                //matches unadvise on the corresponding connection point.
                int nEventSinkHelperIndex = 0;
                int nEventSinkHelperCount = (m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count;
                if (0 < nEventSinkHelperCount)
                {
                    for (; nEventSinkHelperIndex < nEventSinkHelperCount; nEventSinkHelperIndex++)
                    {
                        _DBasicNoUIObjEvents_SinkHelper behav = (_DBasicNoUIObjEvents_SinkHelper)m_aEventSinkHelpers[nEventSinkHelperIndex];
                        if (null != behav.m_DebugClearDelegate && behav.m_DebugClearDelegate.Equals(oldDelegate))
                        {
                            m_aEventSinkHelpers.RemoveAt(nEventSinkHelperIndex);
                            //Unadvise here
                            m_ConnectionPoint.Unadvise(behav.m_dwCookie);
                            //release the ArrayList if nothing left
                            if (1 >= nEventSinkHelperCount)
                            { //this is the last event
                                // This runs only when the removed sink was the last one in the
                                // shared list.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of remove_DebugClear

        /// <summary>
        /// Same steps as add_ErrorLog, with the delegate kept in
        /// m_OverrideModalWindowOwnerDelegate.
        /// </summary>
        public void add_OverrideModalWindowOwner(_DBasicNoUIObjEvents_OverrideModalWindowOwnerEventHandler newDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //if ConnectionPoint is null then init
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                //Create SinkHelper, advise on it, and add it to EventSinkHelpersArrayList
                _DBasicNoUIObjEvents_SinkHelper behav = new _DBasicNoUIObjEvents_SinkHelper();
                int dwCookie = 0;
                //Advise passing the Sink object
                m_ConnectionPoint.Advise(behav, out dwCookie);
                behav.m_dwCookie = dwCookie;
                behav.m_OverrideModalWindowOwnerDelegate = newDelegate;  //wire up delegate
                m_aEventSinkHelpers.Add(behav);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of add_OverrideModalWindowOwner

        /// <summary>
        /// Same scan as remove_ErrorLog, matching on m_OverrideModalWindowOwnerDelegate. A second
        /// registration of the same handler stays advised.
        /// </summary>
        public void remove_OverrideModalWindowOwner(_DBasicNoUIObjEvents_OverrideModalWindowOwnerEventHandler oldDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //Go thru ArrayList that maintains the EventSinkHelpers that are open. If the delegate
                //matches unadvise on the corresponding connection point.
                int nEventSinkHelperIndex = 0;
                int nEventSinkHelperCount = (m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count;
                if (0 < nEventSinkHelperCount)
                {
                    for (; nEventSinkHelperIndex < nEventSinkHelperCount; nEventSinkHelperIndex++)
                    {
                        _DBasicNoUIObjEvents_SinkHelper behav = (_DBasicNoUIObjEvents_SinkHelper)m_aEventSinkHelpers[nEventSinkHelperIndex];
                        if (null != behav.m_OverrideModalWindowOwnerDelegate && behav.m_OverrideModalWindowOwnerDelegate.Equals(oldDelegate))
                        {
                            m_aEventSinkHelpers.RemoveAt(nEventSinkHelperIndex);
                            //Unadvise here
                            m_ConnectionPoint.Unadvise(behav.m_dwCookie);
                            //release the ArrayList if nothing left
                            if (1 >= nEventSinkHelperCount)
                            { //this is the last event
                                // The count is from before RemoveAt, so this runs only when the
                                // list is now empty.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of remove_OverrideModalWindowOwner

        /// <summary>
        /// Same steps as add_ErrorLog, with the delegate kept in m_HandleErrorDelegate.
        /// </summary>
        public void add_HandleError(_DBasicNoUIObjEvents_HandleErrorEventHandler newDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //if ConnectionPoint is null then init
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                //Create SinkHelper, advise on it, and add it to EventSinkHelpersArrayList
                _DBasicNoUIObjEvents_SinkHelper behav = new _DBasicNoUIObjEvents_SinkHelper();
                int dwCookie = 0;
                //Advise passing the Sink object
                m_ConnectionPoint.Advise(behav, out dwCookie);
                behav.m_dwCookie = dwCookie;
                behav.m_HandleErrorDelegate = newDelegate;  //wire up delegate
                m_aEventSinkHelpers.Add(behav);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of add_HandleError

        /// <summary>
        /// Same scan as remove_ErrorLog, matching on m_HandleErrorDelegate. The first equal sink in
        /// list order is the one removed.
        /// </summary>
        public void remove_HandleError(_DBasicNoUIObjEvents_HandleErrorEventHandler oldDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //Go thru ArrayList that maintains the EventSinkHelpers that are open. If the delegate
                //matches unadvise on the corresponding connection point.
                int nEventSinkHelperIndex = 0;
                int nEventSinkHelperCount = (m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count;
                if (0 < nEventSinkHelperCount)
                {
                    for (; nEventSinkHelperIndex < nEventSinkHelperCount; nEventSinkHelperIndex++)
                    {
                        _DBasicNoUIObjEvents_SinkHelper behav = (_DBasicNoUIObjEvents_SinkHelper)m_aEventSinkHelpers[nEventSinkHelperIndex];
                        if (null != behav.m_HandleErrorDelegate && behav.m_HandleErrorDelegate.Equals(oldDelegate))
                        {
                            m_aEventSinkHelpers.RemoveAt(nEventSinkHelperIndex);
                            //Unadvise here
                            m_ConnectionPoint.Unadvise(behav.m_dwCookie);
                            //release the ArrayList if nothing left
                            if (1 >= nEventSinkHelperCount)
                            { //this is the last event
                                // This is released only when the removed sink was the only one
                                // left for any event.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of remove_HandleError

        /// <summary>
        /// Same steps as add_ErrorLog, with the delegate kept in m_DebugTraceDelegate.
        /// </summary>
        public void add_DebugTrace(_DBasicNoUIObjEvents_DebugTraceEventHandler newDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //if ConnectionPoint is null then init
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                //Create SinkHelper, advise on it, and add it to EventSinkHelpersArrayList
                _DBasicNoUIObjEvents_SinkHelper behav = new _DBasicNoUIObjEvents_SinkHelper();
                int dwCookie = 0;
                //Advise passing the Sink object
                m_ConnectionPoint.Advise(behav, out dwCookie);
                behav.m_dwCookie = dwCookie;
                behav.m_DebugTraceDelegate = newDelegate;  //wire up delegate
                m_aEventSinkHelpers.Add(behav);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of add_DebugTrace

        /// <summary>
        /// Same scan as remove_ErrorLog, matching on m_DebugTraceDelegate.
        /// </summary>
        public void remove_DebugTrace(_DBasicNoUIObjEvents_DebugTraceEventHandler oldDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //Go thru ArrayList that maintains the EventSinkHelpers that are open. If the delegate
                //matches unadvise on the corresponding connection point.
                int nEventSinkHelperIndex = 0;
                int nEventSinkHelperCount = (m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count;
                if (0 < nEventSinkHelperCount)
                {
                    for (; nEventSinkHelperIndex < nEventSinkHelperCount; nEventSinkHelperIndex++)
                    {
                        _DBasicNoUIObjEvents_SinkHelper behav = (_DBasicNoUIObjEvents_SinkHelper)m_aEventSinkHelpers[nEventSinkHelperIndex];
                        if (null != behav.m_DebugTraceDelegate && behav.m_DebugTraceDelegate.Equals(oldDelegate))
                        {
                            m_aEventSinkHelpers.RemoveAt(nEventSinkHelperIndex);
                            //Unadvise here
                            m_ConnectionPoint.Unadvise(behav.m_dwCookie);
                            //release the ArrayList if nothing left
                            if (1 >= nEventSinkHelperCount)
                            { //this is the last event
                                // The last-sink test counts sinks of every event, not only
                                // DebugTrace ones.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of remove_DebugTrace

        /// <summary>
        /// Same steps as add_ErrorLog, with the delegate kept in m_ModalDialogDelegate.
        /// </summary>
        public void add_ModalDialog(_DBasicNoUIObjEvents_ModalDialogEventHandler newDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //if ConnectionPoint is null then init
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                //Create SinkHelper, advise on it, and add it to EventSinkHelpersArrayList
                _DBasicNoUIObjEvents_SinkHelper behav = new _DBasicNoUIObjEvents_SinkHelper();
                int dwCookie = 0;
                //Advise passing the Sink object
                m_ConnectionPoint.Advise(behav, out dwCookie);
                behav.m_dwCookie = dwCookie;
                behav.m_ModalDialogDelegate = newDelegate;  //wire up delegate
                m_aEventSinkHelpers.Add(behav);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of add_ModalDialog

        /// <summary>
        /// Same scan as remove_ErrorLog, matching on m_ModalDialogDelegate. Only one registration
        /// is undone per call.
        /// </summary>
        public void remove_ModalDialog(_DBasicNoUIObjEvents_ModalDialogEventHandler oldDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //Go thru ArrayList that maintains the EventSinkHelpers that are open. If the delegate
                //matches unadvise on the corresponding connection point.
                int nEventSinkHelperIndex = 0;
                int nEventSinkHelperCount = (m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count;
                if (0 < nEventSinkHelperCount)
                {
                    for (; nEventSinkHelperIndex < nEventSinkHelperCount; nEventSinkHelperIndex++)
                    {
                        _DBasicNoUIObjEvents_SinkHelper behav = (_DBasicNoUIObjEvents_SinkHelper)m_aEventSinkHelpers[nEventSinkHelperIndex];
                        if (null != behav.m_ModalDialogDelegate && behav.m_ModalDialogDelegate.Equals(oldDelegate))
                        {
                            m_aEventSinkHelpers.RemoveAt(nEventSinkHelperIndex);
                            //Unadvise here
                            m_ConnectionPoint.Unadvise(behav.m_dwCookie);
                            //release the ArrayList if nothing left
                            if (1 >= nEventSinkHelperCount)
                            { //this is the last event
                                // This runs only when the shared list held this single sink before
                                // RemoveAt.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of remove_ModalDialog

        /// <summary>
        /// Same steps as add_ErrorLog, with the delegate kept in m_WindowHandleDelegate.
        /// </summary>
        public void add_WindowHandle(_DBasicNoUIObjEvents_WindowHandleEventHandler newDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //if ConnectionPoint is null then init
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                //Create SinkHelper, advise on it, and add it to EventSinkHelpersArrayList
                _DBasicNoUIObjEvents_SinkHelper behav = new _DBasicNoUIObjEvents_SinkHelper();
                int dwCookie = 0;
                //Advise passing the Sink object
                m_ConnectionPoint.Advise(behav, out dwCookie);
                behav.m_dwCookie = dwCookie;
                behav.m_WindowHandleDelegate = newDelegate;  //wire up delegate
                m_aEventSinkHelpers.Add(behav);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of add_WindowHandle

        /// <summary>
        /// Same scan as remove_ErrorLog, matching on m_WindowHandleDelegate.
        /// </summary>
        public void remove_WindowHandle(_DBasicNoUIObjEvents_WindowHandleEventHandler oldDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //Go thru ArrayList that maintains the EventSinkHelpers that are open. If the delegate
                //matches unadvise on the corresponding connection point.
                int nEventSinkHelperIndex = 0;
                int nEventSinkHelperCount = (m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count;
                if (0 < nEventSinkHelperCount)
                {
                    for (; nEventSinkHelperIndex < nEventSinkHelperCount; nEventSinkHelperIndex++)
                    {
                        _DBasicNoUIObjEvents_SinkHelper behav = (_DBasicNoUIObjEvents_SinkHelper)m_aEventSinkHelpers[nEventSinkHelperIndex];
                        if (null != behav.m_WindowHandleDelegate && behav.m_WindowHandleDelegate.Equals(oldDelegate))
                        {
                            m_aEventSinkHelpers.RemoveAt(nEventSinkHelperIndex);
                            //Unadvise here
                            m_ConnectionPoint.Unadvise(behav.m_dwCookie);
                            //release the ArrayList if nothing left
                            if (1 >= nEventSinkHelperCount)
                            { //this is the last event
                                // This is released only when no sink of any event remains.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of remove_WindowHandle

        /// <summary>
        /// Same steps as add_ErrorLog, with the delegate kept in m_ParsePropertiesDelegate.
        /// </summary>
        public void add_ParseProperties(_DBasicNoUIObjEvents_ParsePropertiesEventHandler newDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //if ConnectionPoint is null then init
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                //Create SinkHelper, advise on it, and add it to EventSinkHelpersArrayList
                _DBasicNoUIObjEvents_SinkHelper behav = new _DBasicNoUIObjEvents_SinkHelper();
                int dwCookie = 0;
                //Advise passing the Sink object
                m_ConnectionPoint.Advise(behav, out dwCookie);
                behav.m_dwCookie = dwCookie;
                behav.m_ParsePropertiesDelegate = newDelegate;  //wire up delegate
                m_aEventSinkHelpers.Add(behav);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of add_ParseProperties

        /// <summary>
        /// Same scan as remove_ErrorLog, matching on m_ParsePropertiesDelegate. Sinks for other
        /// events are skipped by the null test.
        /// </summary>
        public void remove_ParseProperties(_DBasicNoUIObjEvents_ParsePropertiesEventHandler oldDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //Go thru ArrayList that maintains the EventSinkHelpers that are open. If the delegate
                //matches unadvise on the corresponding connection point.
                int nEventSinkHelperIndex = 0;
                int nEventSinkHelperCount = (m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count;
                if (0 < nEventSinkHelperCount)
                {
                    for (; nEventSinkHelperIndex < nEventSinkHelperCount; nEventSinkHelperIndex++)
                    {
                        _DBasicNoUIObjEvents_SinkHelper behav = (_DBasicNoUIObjEvents_SinkHelper)m_aEventSinkHelpers[nEventSinkHelperIndex];
                        if (null != behav.m_ParsePropertiesDelegate && behav.m_ParsePropertiesDelegate.Equals(oldDelegate))
                        {
                            m_aEventSinkHelpers.RemoveAt(nEventSinkHelperIndex);
                            //Unadvise here
                            m_ConnectionPoint.Unadvise(behav.m_dwCookie);
                            //release the ArrayList if nothing left
                            if (1 >= nEventSinkHelperCount)
                            { //this is the last event
                                // The count is from before RemoveAt, so 1 means the list is now
                                // empty.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of remove_ParseProperties

        /// <summary>
        /// Same steps as add_ErrorLog, with the delegate kept in m_NewInstanceDelegate.
        /// </summary>
        public void add_NewInstance(_DBasicNoUIObjEvents_NewInstanceEventHandler newDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //if ConnectionPoint is null then init
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                //Create SinkHelper, advise on it, and add it to EventSinkHelpersArrayList
                _DBasicNoUIObjEvents_SinkHelper behav = new _DBasicNoUIObjEvents_SinkHelper();
                int dwCookie = 0;
                //Advise passing the Sink object
                m_ConnectionPoint.Advise(behav, out dwCookie);
                behav.m_dwCookie = dwCookie;
                behav.m_NewInstanceDelegate = newDelegate;  //wire up delegate
                m_aEventSinkHelpers.Add(behav);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of add_NewInstance

        /// <summary>
        /// Same scan as remove_ErrorLog, matching on m_NewInstanceDelegate.
        /// </summary>
        public void remove_NewInstance(_DBasicNoUIObjEvents_NewInstanceEventHandler oldDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //Go thru ArrayList that maintains the EventSinkHelpers that are open. If the delegate
                //matches unadvise on the corresponding connection point.
                int nEventSinkHelperIndex = 0;
                int nEventSinkHelperCount = (m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count;
                if (0 < nEventSinkHelperCount)
                {
                    for (; nEventSinkHelperIndex < nEventSinkHelperCount; nEventSinkHelperIndex++)
                    {
                        _DBasicNoUIObjEvents_SinkHelper behav = (_DBasicNoUIObjEvents_SinkHelper)m_aEventSinkHelpers[nEventSinkHelperIndex];
                        if (null != behav.m_NewInstanceDelegate && behav.m_NewInstanceDelegate.Equals(oldDelegate))
                        {
                            m_aEventSinkHelpers.RemoveAt(nEventSinkHelperIndex);
                            //Unadvise here
                            m_ConnectionPoint.Unadvise(behav.m_dwCookie);
                            //release the ArrayList if nothing left
                            if (1 >= nEventSinkHelperCount)
                            { //this is the last event
                                // This runs only when the removed sink was the last one of any
                                // event.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of remove_NewInstance

        /// <summary>
        /// Same steps as add_ErrorLog, with the delegate kept in m_MacroEndDelegate.
        /// </summary>
        public void add_MacroEnd(_DBasicNoUIObjEvents_MacroEndEventHandler newDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //if ConnectionPoint is null then init
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                //Create SinkHelper, advise on it, and add it to EventSinkHelpersArrayList
                _DBasicNoUIObjEvents_SinkHelper behav = new _DBasicNoUIObjEvents_SinkHelper();
                int dwCookie = 0;
                //Advise passing the Sink object
                m_ConnectionPoint.Advise(behav, out dwCookie);
                behav.m_dwCookie = dwCookie;
                behav.m_MacroEndDelegate = newDelegate;  //wire up delegate
                m_aEventSinkHelpers.Add(behav);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of add_MacroEnd

        /// <summary>
        /// Same scan as remove_ErrorLog, matching on m_MacroEndDelegate. A handler added twice
        /// needs two calls.
        /// </summary>
        public void remove_MacroEnd(_DBasicNoUIObjEvents_MacroEndEventHandler oldDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //Go thru ArrayList that maintains the EventSinkHelpers that are open. If the delegate
                //matches unadvise on the corresponding connection point.
                int nEventSinkHelperIndex = 0;
                int nEventSinkHelperCount = (m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count;
                if (0 < nEventSinkHelperCount)
                {
                    for (; nEventSinkHelperIndex < nEventSinkHelperCount; nEventSinkHelperIndex++)
                    {
                        _DBasicNoUIObjEvents_SinkHelper behav = (_DBasicNoUIObjEvents_SinkHelper)m_aEventSinkHelpers[nEventSinkHelperIndex];
                        if (null != behav.m_MacroEndDelegate && behav.m_MacroEndDelegate.Equals(oldDelegate))
                        {
                            m_aEventSinkHelpers.RemoveAt(nEventSinkHelperIndex);
                            //Unadvise here
                            m_ConnectionPoint.Unadvise(behav.m_dwCookie);
                            //release the ArrayList if nothing left
                            if (1 >= nEventSinkHelperCount)
                            { //this is the last event
                                // The connection point is released only once the shared list is
                                // empty.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of remove_MacroEnd

        /// <summary>
        /// Same steps as add_ErrorLog, with the delegate kept in m_MacroBeginDelegate.
        /// </summary>
        public void add_MacroBegin(_DBasicNoUIObjEvents_MacroBeginEventHandler newDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //if ConnectionPoint is null then init
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                //Create SinkHelper, advise on it, and add it to EventSinkHelpersArrayList
                _DBasicNoUIObjEvents_SinkHelper behav = new _DBasicNoUIObjEvents_SinkHelper();
                int dwCookie = 0;
                //Advise passing the Sink object
                m_ConnectionPoint.Advise(behav, out dwCookie);
                behav.m_dwCookie = dwCookie;
                behav.m_MacroBeginDelegate = newDelegate;  //wire up delegate
                m_aEventSinkHelpers.Add(behav);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of add_MacroBegin

        /// <summary>
        /// Same scan as remove_ErrorLog, matching on m_MacroBeginDelegate.
        /// </summary>
        public void remove_MacroBegin(_DBasicNoUIObjEvents_MacroBeginEventHandler oldDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //Go thru ArrayList that maintains the EventSinkHelpers that are open. If the delegate
                //matches unadvise on the corresponding connection point.
                int nEventSinkHelperIndex = 0;
                int nEventSinkHelperCount = (m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count;
                if (0 < nEventSinkHelperCount)
                {
                    for (; nEventSinkHelperIndex < nEventSinkHelperCount; nEventSinkHelperIndex++)
                    {
                        _DBasicNoUIObjEvents_SinkHelper behav = (_DBasicNoUIObjEvents_SinkHelper)m_aEventSinkHelpers[nEventSinkHelperIndex];
                        if (null != behav.m_MacroBeginDelegate && behav.m_MacroBeginDelegate.Equals(oldDelegate))
                        {
                            m_aEventSinkHelpers.RemoveAt(nEventSinkHelperIndex);
                            //Unadvise here
                            m_ConnectionPoint.Unadvise(behav.m_dwCookie);
                            //release the ArrayList if nothing left
                            if (1 >= nEventSinkHelperCount)
                            { //this is the last event
                                // This runs only when the removed sink was the only one in the
                                // list.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of remove_MacroBegin

        /// <summary>
        /// Same steps as add_ErrorLog, with the delegate kept in m_ReadMacroDelegate.
        /// </summary>
        public void add_ReadMacro(_DBasicNoUIObjEvents_ReadMacroEventHandler newDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //if ConnectionPoint is null then init
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                //Create SinkHelper, advise on it, and add it to EventSinkHelpersArrayList
                _DBasicNoUIObjEvents_SinkHelper behav = new _DBasicNoUIObjEvents_SinkHelper();
                int dwCookie = 0;
                //Advise passing the Sink object
                m_ConnectionPoint.Advise(behav, out dwCookie);
                behav.m_dwCookie = dwCookie;
                behav.m_ReadMacroDelegate = newDelegate;  //wire up delegate
                m_aEventSinkHelpers.Add(behav);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of add_ReadMacro

        /// <summary>
        /// Same scan as remove_ErrorLog, matching on m_ReadMacroDelegate.
        /// </summary>
        public void remove_ReadMacro(_DBasicNoUIObjEvents_ReadMacroEventHandler oldDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //Go thru ArrayList that maintains the EventSinkHelpers that are open. If the delegate
                //matches unadvise on the corresponding connection point.
                int nEventSinkHelperIndex = 0;
                int nEventSinkHelperCount = (m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count;
                if (0 < nEventSinkHelperCount)
                {
                    for (; nEventSinkHelperIndex < nEventSinkHelperCount; nEventSinkHelperIndex++)
                    {
                        _DBasicNoUIObjEvents_SinkHelper behav = (_DBasicNoUIObjEvents_SinkHelper)m_aEventSinkHelpers[nEventSinkHelperIndex];
                        if (null != behav.m_ReadMacroDelegate && behav.m_ReadMacroDelegate.Equals(oldDelegate))
                        {
                            m_aEventSinkHelpers.RemoveAt(nEventSinkHelperIndex);
                            //Unadvise here
                            m_ConnectionPoint.Unadvise(behav.m_dwCookie);
                            //release the ArrayList if nothing left
                            if (1 >= nEventSinkHelperCount)
                            { //this is the last event
                                // The last-sink test counts sinks of every event.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of remove_ReadMacro

        /// <summary>
        /// Same steps as add_ErrorLog, with the delegate kept in m_PendingDelegate.
        /// </summary>
        public void add_Pending(_DBasicNoUIObjEvents_PendingEventHandler newDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //if ConnectionPoint is null then init
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                //Create SinkHelper, advise on it, and add it to EventSinkHelpersArrayList
                _DBasicNoUIObjEvents_SinkHelper behav = new _DBasicNoUIObjEvents_SinkHelper();
                int dwCookie = 0;
                //Advise passing the Sink object
                m_ConnectionPoint.Advise(behav, out dwCookie);
                behav.m_dwCookie = dwCookie;
                behav.m_PendingDelegate = newDelegate;  //wire up delegate
                m_aEventSinkHelpers.Add(behav);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of add_Pending

        /// <summary>
        /// Same scan as remove_ErrorLog, matching on m_PendingDelegate.
        /// </summary>
        public void remove_Pending(_DBasicNoUIObjEvents_PendingEventHandler oldDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //Go thru ArrayList that maintains the EventSinkHelpers that are open. If the delegate
                //matches unadvise on the corresponding connection point.
                int nEventSinkHelperIndex = 0;
                int nEventSinkHelperCount = (m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count;
                if (0 < nEventSinkHelperCount)
                {
                    for (; nEventSinkHelperIndex < nEventSinkHelperCount; nEventSinkHelperIndex++)
                    {
                        _DBasicNoUIObjEvents_SinkHelper behav = (_DBasicNoUIObjEvents_SinkHelper)m_aEventSinkHelpers[nEventSinkHelperIndex];
                        if (null != behav.m_PendingDelegate && behav.m_PendingDelegate.Equals(oldDelegate))
                        {
                            m_aEventSinkHelpers.RemoveAt(nEventSinkHelperIndex);
                            //Unadvise here
                            m_ConnectionPoint.Unadvise(behav.m_dwCookie);
                            //release the ArrayList if nothing left
                            if (1 >= nEventSinkHelperCount)
                            { //this is the last event
                                // This runs only when the list held this single sink before
                                // RemoveAt.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of remove_Pending

        /// <summary>
        /// Same steps as add_ErrorLog, with the delegate kept in m_ResumeDelegate.
        /// </summary>
        public void add_Resume(_DBasicNoUIObjEvents_ResumeEventHandler newDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //if ConnectionPoint is null then init
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                //Create SinkHelper, advise on it, and add it to EventSinkHelpersArrayList
                _DBasicNoUIObjEvents_SinkHelper behav = new _DBasicNoUIObjEvents_SinkHelper();
                int dwCookie = 0;
                //Advise passing the Sink object
                m_ConnectionPoint.Advise(behav, out dwCookie);
                behav.m_dwCookie = dwCookie;
                behav.m_ResumeDelegate = newDelegate;  //wire up delegate
                m_aEventSinkHelpers.Add(behav);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of add_Resume

        /// <summary>
        /// Same scan as remove_ErrorLog, matching on m_ResumeDelegate.
        /// </summary>
        public void remove_Resume(_DBasicNoUIObjEvents_ResumeEventHandler oldDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //Go thru ArrayList that maintains the EventSinkHelpers that are open. If the delegate
                //matches unadvise on the corresponding connection point.
                int nEventSinkHelperIndex = 0;
                int nEventSinkHelperCount = (m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count;
                if (0 < nEventSinkHelperCount)
                {
                    for (; nEventSinkHelperIndex < nEventSinkHelperCount; nEventSinkHelperIndex++)
                    {
                        _DBasicNoUIObjEvents_SinkHelper behav = (_DBasicNoUIObjEvents_SinkHelper)m_aEventSinkHelpers[nEventSinkHelperIndex];
                        if (null != behav.m_ResumeDelegate && behav.m_ResumeDelegate.Equals(oldDelegate))
                        {
                            m_aEventSinkHelpers.RemoveAt(nEventSinkHelperIndex);
                            //Unadvise here
                            m_ConnectionPoint.Unadvise(behav.m_dwCookie);
                            //release the ArrayList if nothing left
                            if (1 >= nEventSinkHelperCount)
                            { //this is the last event
                                // This is released only when no sink of any event remains.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of remove_Resume

        /// <summary>
        /// Same steps as add_ErrorLog, with the delegate kept in m_PauseDelegate.
        /// </summary>
        public void add_Pause(_DBasicNoUIObjEvents_PauseEventHandler newDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //if ConnectionPoint is null then init
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                //Create SinkHelper, advise on it, and add it to EventSinkHelpersArrayList
                _DBasicNoUIObjEvents_SinkHelper behav = new _DBasicNoUIObjEvents_SinkHelper();
                int dwCookie = 0;
                //Advise passing the Sink object
                m_ConnectionPoint.Advise(behav, out dwCookie);
                behav.m_dwCookie = dwCookie;
                behav.m_PauseDelegate = newDelegate;  //wire up delegate
                m_aEventSinkHelpers.Add(behav);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of add_Pause

        /// <summary>
        /// Same scan as remove_ErrorLog, matching on m_PauseDelegate.
        /// </summary>
        public void remove_Pause(_DBasicNoUIObjEvents_PauseEventHandler oldDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //Go thru ArrayList that maintains the EventSinkHelpers that are open. If the delegate
                //matches unadvise on the corresponding connection point.
                int nEventSinkHelperIndex = 0;
                int nEventSinkHelperCount = (m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count;
                if (0 < nEventSinkHelperCount)
                {
                    for (; nEventSinkHelperIndex < nEventSinkHelperCount; nEventSinkHelperIndex++)
                    {
                        _DBasicNoUIObjEvents_SinkHelper behav = (_DBasicNoUIObjEvents_SinkHelper)m_aEventSinkHelpers[nEventSinkHelperIndex];
                        if (null != behav.m_PauseDelegate && behav.m_PauseDelegate.Equals(oldDelegate))
                        {
                            m_aEventSinkHelpers.RemoveAt(nEventSinkHelperIndex);
                            //Unadvise here
                            m_ConnectionPoint.Unadvise(behav.m_dwCookie);
                            //release the ArrayList if nothing left
                            if (1 >= nEventSinkHelperCount)
                            { //this is the last event
                                // The count is from before RemoveAt, so this runs only when the
                                // list is now empty.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of remove_Pause

        /// <summary>
        /// Same steps as add_ErrorLog, with the delegate kept in m_EndDelegate.
        /// </summary>
        public void add_End(_DBasicNoUIObjEvents_EndEventHandler newDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //if ConnectionPoint is null then init
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                //Create SinkHelper, advise on it, and add it to EventSinkHelpersArrayList
                _DBasicNoUIObjEvents_SinkHelper behav = new _DBasicNoUIObjEvents_SinkHelper();
                int dwCookie = 0;
                //Advise passing the Sink object
                m_ConnectionPoint.Advise(behav, out dwCookie);
                behav.m_dwCookie = dwCookie;
                behav.m_EndDelegate = newDelegate;  //wire up delegate
                m_aEventSinkHelpers.Add(behav);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of add_End

        /// <summary>
        /// Same scan as remove_ErrorLog, matching on m_EndDelegate.
        /// </summary>
        public void remove_End(_DBasicNoUIObjEvents_EndEventHandler oldDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //Go thru ArrayList that maintains the EventSinkHelpers that are open. If the delegate
                //matches unadvise on the corresponding connection point.
                int nEventSinkHelperIndex = 0;
                int nEventSinkHelperCount = (m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count;
                if (0 < nEventSinkHelperCount)
                {
                    for (; nEventSinkHelperIndex < nEventSinkHelperCount; nEventSinkHelperIndex++)
                    {
                        _DBasicNoUIObjEvents_SinkHelper behav = (_DBasicNoUIObjEvents_SinkHelper)m_aEventSinkHelpers[nEventSinkHelperIndex];
                        if (null != behav.m_EndDelegate && behav.m_EndDelegate.Equals(oldDelegate))
                        {
                            m_aEventSinkHelpers.RemoveAt(nEventSinkHelperIndex);
                            //Unadvise here
                            m_ConnectionPoint.Unadvise(behav.m_dwCookie);
                            //release the ArrayList if nothing left
                            if (1 >= nEventSinkHelperCount)
                            { //this is the last event
                                // This runs only when the removed sink was the last one of any
                                // event.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of remove_End

        /// <summary>
        /// Same steps as add_ErrorLog, with the delegate kept in m_BeginDelegate.
        /// </summary>
        public void add_Begin(_DBasicNoUIObjEvents_BeginEventHandler newDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //if ConnectionPoint is null then init
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                //Create SinkHelper, advise on it, and add it to EventSinkHelpersArrayList
                _DBasicNoUIObjEvents_SinkHelper behav = new _DBasicNoUIObjEvents_SinkHelper();
                int dwCookie = 0;
                //Advise passing the Sink object
                m_ConnectionPoint.Advise(behav, out dwCookie);
                behav.m_dwCookie = dwCookie;
                behav.m_BeginDelegate = newDelegate;  //wire up delegate
                m_aEventSinkHelpers.Add(behav);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of add_Begin

        /// <summary>
        /// Same scan as remove_ErrorLog, matching on m_BeginDelegate.
        /// </summary>
        public void remove_Begin(_DBasicNoUIObjEvents_BeginEventHandler oldDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //Go thru ArrayList that maintains the EventSinkHelpers that are open. If the delegate
                //matches unadvise on the corresponding connection point.
                int nEventSinkHelperIndex = 0;
                int nEventSinkHelperCount = (m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count;
                if (0 < nEventSinkHelperCount)
                {
                    for (; nEventSinkHelperIndex < nEventSinkHelperCount; nEventSinkHelperIndex++)
                    {
                        _DBasicNoUIObjEvents_SinkHelper behav = (_DBasicNoUIObjEvents_SinkHelper)m_aEventSinkHelpers[nEventSinkHelperIndex];
                        if (null != behav.m_BeginDelegate && behav.m_BeginDelegate.Equals(oldDelegate))
                        {
                            m_aEventSinkHelpers.RemoveAt(nEventSinkHelperIndex);
                            //Unadvise here
                            m_ConnectionPoint.Unadvise(behav.m_dwCookie);
                            //release the ArrayList if nothing left
                            if (1 >= nEventSinkHelperCount)
                            { //this is the last event
                                // The connection point is released only once the shared list is
                                // empty.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of remove_Begin

        /// <summary>
        /// Same steps as add_ErrorLog, with the delegate kept in m_ErrorAlertDelegate.
        /// </summary>
        public void add_ErrorAlert(_DBasicNoUIObjEvents_ErrorAlertEventHandler newDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //if ConnectionPoint is null then init
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                //Create SinkHelper, advise on it, and add it to EventSinkHelpersArrayList
                _DBasicNoUIObjEvents_SinkHelper behav = new _DBasicNoUIObjEvents_SinkHelper();
                int dwCookie = 0;
                //Advise passing the Sink object
                m_ConnectionPoint.Advise(behav, out dwCookie);
                behav.m_dwCookie = dwCookie;
                behav.m_ErrorAlertDelegate = newDelegate;  //wire up delegate
                m_aEventSinkHelpers.Add(behav);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of add_ErrorAlert

        /// <summary>
        /// Same scan as remove_ErrorLog, matching on m_ErrorAlertDelegate.
        /// </summary>
        public void remove_ErrorAlert(_DBasicNoUIObjEvents_ErrorAlertEventHandler oldDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //Go thru ArrayList that maintains the EventSinkHelpers that are open. If the delegate
                //matches unadvise on the corresponding connection point.
                int nEventSinkHelperIndex = 0;
                int nEventSinkHelperCount = (m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count;
                if (0 < nEventSinkHelperCount)
                {
                    for (; nEventSinkHelperIndex < nEventSinkHelperCount; nEventSinkHelperIndex++)
                    {
                        _DBasicNoUIObjEvents_SinkHelper behav = (_DBasicNoUIObjEvents_SinkHelper)m_aEventSinkHelpers[nEventSinkHelperIndex];
                        if (null != behav.m_ErrorAlertDelegate && behav.m_ErrorAlertDelegate.Equals(oldDelegate))
                        {
                            m_aEventSinkHelpers.RemoveAt(nEventSinkHelperIndex);
                            //Unadvise here
                            m_ConnectionPoint.Unadvise(behav.m_dwCookie);
                            //release the ArrayList if nothing left
                            if (1 >= nEventSinkHelperCount)
                            { //this is the last event
                                // This runs only when the list held this single sink before
                                // RemoveAt.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of remove_ErrorAlert

        /// <summary>
        /// Same steps as add_ErrorLog, with the delegate kept in m_DoEventsDelegate.
        /// </summary>
        public void add_DoEvents(_DBasicNoUIObjEvents_DoEventsEventHandler newDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //if ConnectionPoint is null then init
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                //Create SinkHelper, advise on it, and add it to EventSinkHelpersArrayList
                _DBasicNoUIObjEvents_SinkHelper behav = new _DBasicNoUIObjEvents_SinkHelper();
                int dwCookie = 0;
                //Advise passing the Sink object
                m_ConnectionPoint.Advise(behav, out dwCookie);
                behav.m_dwCookie = dwCookie;
                behav.m_DoEventsDelegate = newDelegate;  //wire up delegate
                m_aEventSinkHelpers.Add(behav);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of add_DoEvents

        /// <summary>
        /// Same scan as remove_ErrorLog, matching on m_DoEventsDelegate.
        /// </summary>
        public void remove_DoEvents(_DBasicNoUIObjEvents_DoEventsEventHandler oldDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //Go thru ArrayList that maintains the EventSinkHelpers that are open. If the delegate
                //matches unadvise on the corresponding connection point.
                int nEventSinkHelperIndex = 0;
                int nEventSinkHelperCount = (m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count;
                if (0 < nEventSinkHelperCount)
                {
                    for (; nEventSinkHelperIndex < nEventSinkHelperCount; nEventSinkHelperIndex++)
                    {
                        _DBasicNoUIObjEvents_SinkHelper behav = (_DBasicNoUIObjEvents_SinkHelper)m_aEventSinkHelpers[nEventSinkHelperIndex];
                        if (null != behav.m_DoEventsDelegate && behav.m_DoEventsDelegate.Equals(oldDelegate))
                        {
                            m_aEventSinkHelpers.RemoveAt(nEventSinkHelperIndex);
                            //Unadvise here
                            m_ConnectionPoint.Unadvise(behav.m_dwCookie);
                            //release the ArrayList if nothing left
                            if (1 >= nEventSinkHelperCount)
                            { //this is the last event
                                // This is released only when no sink of any event remains.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of remove_DoEvents

        /// <summary>
        /// Same steps as add_ErrorLog, with the delegate kept in m_DebugPrintDelegate.
        /// </summary>
        public void add_DebugPrint(_DBasicNoUIObjEvents_DebugPrintEventHandler newDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //if ConnectionPoint is null then init
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                //Create SinkHelper, advise on it, and add it to EventSinkHelpersArrayList
                _DBasicNoUIObjEvents_SinkHelper behav = new _DBasicNoUIObjEvents_SinkHelper();
                int dwCookie = 0;
                //Advise passing the Sink object
                m_ConnectionPoint.Advise(behav, out dwCookie);
                behav.m_dwCookie = dwCookie;
                behav.m_DebugPrintDelegate = newDelegate;  //wire up delegate
                m_aEventSinkHelpers.Add(behav);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of add_DebugPrint

        /// <summary>
        /// Same scan as remove_ErrorLog, matching on m_DebugPrintDelegate.
        /// </summary>
        public void remove_DebugPrint(_DBasicNoUIObjEvents_DebugPrintEventHandler oldDelegate)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                //Go thru ArrayList that maintains the EventSinkHelpers that are open. If the delegate
                //matches unadvise on the corresponding connection point.
                int nEventSinkHelperIndex = 0;
                int nEventSinkHelperCount = (m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count;
                if (0 < nEventSinkHelperCount)
                {
                    for (; nEventSinkHelperIndex < nEventSinkHelperCount; nEventSinkHelperIndex++)
                    {
                        _DBasicNoUIObjEvents_SinkHelper behav = (_DBasicNoUIObjEvents_SinkHelper)m_aEventSinkHelpers[nEventSinkHelperIndex];
                        if (null != behav.m_DebugPrintDelegate && behav.m_DebugPrintDelegate.Equals(oldDelegate))
                        {
                            m_aEventSinkHelpers.RemoveAt(nEventSinkHelperIndex);
                            //Unadvise here
                            m_ConnectionPoint.Unadvise(behav.m_dwCookie);
                            //release the ArrayList if nothing left
                            if (1 >= nEventSinkHelperCount)
                            { //this is the last event
                                // The count is from before RemoveAt, so this runs only when the
                                // list is now empty.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } //end of remove_DebugPrint
        #endregion

        //Constructor
        public _DBasicNoUIObjEvents_EventProvider(object container)
        {
            // The cast throws InvalidCastException if container does not implement the connection
            // point container interface, so a wrong argument fails here. The connection point
            // lookup itself waits for the first add.
            m_ConnectionPointContainer = (System.Runtime.InteropServices.UCOMIConnectionPointContainer)container;
        }

        #region IDispose Implementation
        /// <summary>
        /// Unadvises every sink still advised and releases the connection point, as the last
        /// remove does, then suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            Finalize();
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
