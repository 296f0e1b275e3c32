/*
 * Connects .NET event handlers to a COM object's outgoing event interface through the standard
 * connection-point mechanism. The constructor only stores the object as a connection-point
 * container; the first add_ accessor calls Init, which looks up the connection point for one fixed
 * interface ID and creates the list of sink helpers. Each add_ accessor registers a new sink
 * helper with Advise, stores the returned cookie and the handler on it, and appends it to the
 * shared list. Each remove_ accessor finds the first helper holding that handler in its own
 * event's field, unadvises it, and releases the connection point once the list empties, so the
 * next add_ runs Init again. Every accessor holds a lock on the provider instance while it reads
 * or changes this shared state.
 */
namespace VELBENIA {
    internal sealed partial class _DBasicNoUICtlEvents_EventProvider : _DBasicNoUICtlEvents_Event, System.IDisposable {
        /// <summary>
        /// Set once by the constructor and never replaced; Init queries it for the connection point
        /// each time the provider reconnects after the list has emptied.
        /// </summary>
        private System.Runtime.InteropServices.UCOMIConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// One sink helper per add_ call, across all event kinds, in the order they were added. It
        /// is null before the first add_ and again after the last remove_, and it is created and
        /// cleared together with m_ConnectionPoint.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// A null value means "not connected": every add_ checks it to decide whether Init must run
        /// first, and the last successful remove_ resets it to null after releasing the COM
        /// reference.
        /// </summary>
        private System.Runtime.InteropServices.UCOMIConnectionPoint m_ConnectionPoint;
        /// <summary>
        /// Builds a 16-byte interface ID into a Guid and asks the container for the matching
        /// connection point. It is only called from the add_ accessors, under their lock and while
        /// m_ConnectionPoint is null. The connection point is assigned only after
        /// FindConnectionPoint returns, so if the lookup throws, m_ConnectionPoint stays null, the
        /// helper list is not created, and the next add_ calls Init again. Creating a fresh list
        /// here also discards no live helpers, because the list is null whenever m_ConnectionPoint
        /// is null.
        /// </summary>
        private void Init() { System.Runtime.InteropServices.UCOMIConnectionPoint connectionPoint; System.Guid pRefiid; byte[] guidBytes = new byte[16]; guidBytes[0] = (byte)126; guidBytes[1] = (byte)188; guidBytes[2] = (byte)10; guidBytes[3] = (byte)178; guidBytes[4] = (byte)91; guidBytes[5] = (byte)56; guidBytes[6] = (byte)211; guidBytes[7] = (byte)17; guidBytes[8] = (byte)143; guidBytes[9] = (byte)127; guidBytes[10] = (byte)0; guidBytes[11] = (byte)0; guidBytes[12] = (byte)134; guidBytes[13] = (byte)30; guidBytes[14] = (byte)240; guidBytes[15] = (byte)29; pRefiid = new System.Guid(guidBytes); m_ConnectionPointContainer.FindConnectionPoint(ref pRefiid, out connectionPoint); m_ConnectionPoint = (System.Runtime.InteropServices.UCOMIConnectionPoint)connectionPoint; m_aEventSinkHelpers = new System.Collections.ArrayList(); }
        /// <summary>
        /// Registers one ErrorLog handler: it connects lazily through Init, then creates a new
        /// helper, passes it to Advise and keeps the returned cookie on it so remove_ErrorLog can
        /// later call Unadvise. The helper is added to the list only after Advise succeeds, so a
        /// failed Advise records nothing. Adding the same handler twice creates two helpers with
        /// two cookies, and each one needs its own remove call.
        /// </summary>
        public void add_ErrorLog(VELBENIA._DBasicNoUICtlEvents_ErrorLogEventHandler handler) { System.Threading.Monitor.Enter(this); try { if (m_ConnectionPoint == null) Init(); VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = new VELBENIA._DBasicNoUICtlEvents_SinkHelper(); int pdwCookie = 0; m_ConnectionPoint.Advise(sinkHelper, out pdwCookie); sinkHelper.m_dwCookie = pdwCookie; sinkHelper.m_ErrorLogDelegate = handler; m_aEventSinkHelpers.Add(sinkHelper); } finally { System.Threading.Monitor.Exit(this); } }
        /// <summary>
        /// Undoes one earlier add_ErrorLog for an equal delegate; when no helper matches, including
        /// a null handler, the list and the connection stay unchanged.
        /// </summary>
        public void remove_ErrorLog(VELBENIA._DBasicNoUICtlEvents_ErrorLogEventHandler handler) {
            // Every accessor locks the provider object itself, so adds and removes from different
            // threads take turns, and any other code that locks this instance waits for them too.
            System.Threading.Monitor.Enter(this);
            try {
                // A null list means nothing is subscribed, so count becomes 0 and the scan below
                // is skipped without touching m_ConnectionPoint. The count is read once, before
                // any removal.
                int count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                int index = 0;
                // The guard makes the do/while body run only when there is at least one helper,
                // because the body reads index 0 before it tests the loop condition.
                if (0 < count) {
                    do {
                        VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = (VELBENIA._DBasicNoUICtlEvents_SinkHelper)m_aEventSinkHelpers[index];
                        // Only helpers created by add_ErrorLog have this field set; helpers for
                        // other events leave it null and are skipped. Delegate.Equals matches the
                        // same target and method, so a fresh delegate built from the same instance
                        // method still counts as equal.
                        if (sinkHelper.m_ErrorLogDelegate != null && ((System.Delegate)sinkHelper.m_ErrorLogDelegate).Equals(handler)) {
                            // The helper leaves the list before the connection point is told to
                            // drop it. If Unadvise throws, the helper is already gone from the
                            // list and the finally block still releases the lock.
                            m_aEventSinkHelpers.RemoveAt(index);
                            // The cookie is the one Advise returned for this helper in
                            // add_ErrorLog, so only this helper's advisory ends.
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // Count is the size before RemoveAt and is at least 1 here, so this
                            // branch runs only when the removed helper was the last one of any
                            // event. For example, with two helpers (one ErrorLog, one Pause),
                            // count is 2 and the connection stays open for the Pause handler.
                            if (count <= 1) {
                                // ReleaseComObject drops the runtime wrapper's reference to the
                                // connection point once no helper needs it, instead of leaving it
                                // to garbage collection.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                // Clearing both fields returns the provider to its starting state,
                                // so the next add_ of any event calls Init and creates a new list.
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            // Stops after the first match, so a handler added twice keeps its
                            // second helper. Going on would also compare index against the old
                            // count while the list is one shorter, reading past its end.
                            break;
                        }

                        // Moves on only when the current helper did not match; the loop ends after
                        // index count-1 without a match.
                        index++;
                    } while (index < count) ;
                }
            }
            finally {
                // Releasing the lock in finally keeps it balanced even when Unadvise or
                // ReleaseComObject throws.
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// MapMacroName subscription: follows the same lazy-connect, Advise, store-cookie, append
        /// sequence as add_ErrorLog, but stores the handler in the helper's MapMacroName field,
        /// which is the field the matching remove scans.
        /// </summary>
        public void add_MapMacroName(VELBENIA._DBasicNoUICtlEvents_MapMacroNameEventHandler handler) { System.Threading.Monitor.Enter(this); try { if (m_ConnectionPoint == null) Init(); VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = new VELBENIA._DBasicNoUICtlEvents_SinkHelper(); int pdwCookie = 0; m_ConnectionPoint.Advise(sinkHelper, out pdwCookie); sinkHelper.m_dwCookie = pdwCookie; sinkHelper.m_MapMacroNameDelegate = handler; m_aEventSinkHelpers.Add(sinkHelper); } finally { System.Threading.Monitor.Exit(this); } }
        /// <summary>
        /// Scans helpers from index 0 and removes the first whose MapMacroName delegate equals
        /// handler. For example, with helpers [ErrorLog A, MapMacroName B], removing B skips index
        /// 0 (its MapMacroName field is null), removes index 1 and leaves the connection open
        /// because count was 2.
        /// </summary>
        public void remove_MapMacroName(VELBENIA._DBasicNoUICtlEvents_MapMacroNameEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                int count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 < count) {
                    do {
                        VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = (VELBENIA._DBasicNoUICtlEvents_SinkHelper)m_aEventSinkHelpers[index];
                        // A helper added under another event never matches here, even if it holds
                        // this same delegate instance, because only this event's field is
                        // compared.
                        if (sinkHelper.m_MapMacroNameDelegate != null && ((System.Delegate)sinkHelper.m_MapMacroNameDelegate).Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (count <= 1) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            break;
                        }

                        index++;
                    } while (index < count) ;
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// DebugClear subscription: each call costs one Advise on the shared connection point. The
        /// first call after construction, or after the list emptied, also pays for the Init lookup.
        /// </summary>
        public void add_DebugClear(VELBENIA._DBasicNoUICtlEvents_DebugClearEventHandler handler) { System.Threading.Monitor.Enter(this); try { if (m_ConnectionPoint == null) Init(); VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = new VELBENIA._DBasicNoUICtlEvents_SinkHelper(); int pdwCookie = 0; m_ConnectionPoint.Advise(sinkHelper, out pdwCookie); sinkHelper.m_dwCookie = pdwCookie; sinkHelper.m_DebugClearDelegate = handler; m_aEventSinkHelpers.Add(sinkHelper); } finally { System.Threading.Monitor.Exit(this); } }
        /// <summary>
        /// Removes at most one DebugClear subscription per call; after the last helper of any event
        /// is removed, the connection point is released and both fields return to null.
        /// </summary>
        public void remove_DebugClear(VELBENIA._DBasicNoUICtlEvents_DebugClearEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                int count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 < count) {
                    do {
                        VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = (VELBENIA._DBasicNoUICtlEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (sinkHelper.m_DebugClearDelegate != null && ((System.Delegate)sinkHelper.m_DebugClearDelegate).Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // With exactly one helper in the list, count is 1, so removing it
                            // releases the connection point.
                            if (count <= 1) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            break;
                        }

                        index++;
                    } while (index < count) ;
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// OverrideModalWindowOwner subscription: the handler is kept only on its new helper, and
        /// the cookie from Advise is what remove_OverrideModalWindowOwner later passes to Unadvise.
        /// </summary>
        public void add_OverrideModalWindowOwner(VELBENIA._DBasicNoUICtlEvents_OverrideModalWindowOwnerEventHandler handler) { System.Threading.Monitor.Enter(this); try { if (m_ConnectionPoint == null) Init(); VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = new VELBENIA._DBasicNoUICtlEvents_SinkHelper(); int pdwCookie = 0; m_ConnectionPoint.Advise(sinkHelper, out pdwCookie); sinkHelper.m_dwCookie = pdwCookie; sinkHelper.m_OverrideModalWindowOwnerDelegate = handler; m_aEventSinkHelpers.Add(sinkHelper); } finally { System.Threading.Monitor.Exit(this); } }
        /// <summary>
        /// Finds the first helper whose OverrideModalWindowOwner field equals handler, removes it
        /// from the list, ends its advisory, and disconnects entirely if it was the only helper
        /// left.
        /// </summary>
        public void remove_OverrideModalWindowOwner(VELBENIA._DBasicNoUICtlEvents_OverrideModalWindowOwnerEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                int count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 < count) {
                    do {
                        VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = (VELBENIA._DBasicNoUICtlEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (sinkHelper.m_OverrideModalWindowOwnerDelegate != null && ((System.Delegate)sinkHelper.m_OverrideModalWindowOwnerDelegate).Equals(handler)) {
                            // Removing at index shifts later helpers down by one, which is safe
                            // here only because the break follows right after.
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (count <= 1) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            break;
                        }

                        index++;
                    } while (index < count) ;
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// HandleError subscription: uses the same lock and the same list as every other event, so
        /// adding here can reuse a connection that another event's add_ created.
        /// </summary>
        public void add_HandleError(VELBENIA._DBasicNoUICtlEvents_HandleErrorEventHandler handler) { System.Threading.Monitor.Enter(this); try { if (m_ConnectionPoint == null) Init(); VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = new VELBENIA._DBasicNoUICtlEvents_SinkHelper(); int pdwCookie = 0; m_ConnectionPoint.Advise(sinkHelper, out pdwCookie); sinkHelper.m_dwCookie = pdwCookie; sinkHelper.m_HandleErrorDelegate = handler; m_aEventSinkHelpers.Add(sinkHelper); } finally { System.Threading.Monitor.Exit(this); } }
        /// <summary>
        /// Removes the first HandleError helper equal to handler. For example, with three helpers
        /// at indexes 0..2 and the match at index 2, indexes 0 and 1 are checked first, index 2 is
        /// removed, and the connection stays because count was 3.
        /// </summary>
        public void remove_HandleError(VELBENIA._DBasicNoUICtlEvents_HandleErrorEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                int count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 < count) {
                    do {
                        VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = (VELBENIA._DBasicNoUICtlEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (sinkHelper.m_HandleErrorDelegate != null && ((System.Delegate)sinkHelper.m_HandleErrorDelegate).Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // Because count covers every event kind, the connection stays open
                            // while any event still has a subscriber.
                            if (count <= 1) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            break;
                        }

                        index++;
                    } while (index < count) ;
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// DebugTrace subscription: Init runs only while m_ConnectionPoint is null, so repeated
        /// adds reuse one connection point and add only new helpers and cookies.
        /// </summary>
        public void add_DebugTrace(VELBENIA._DBasicNoUICtlEvents_DebugTraceEventHandler handler) { System.Threading.Monitor.Enter(this); try { if (m_ConnectionPoint == null) Init(); VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = new VELBENIA._DBasicNoUICtlEvents_SinkHelper(); int pdwCookie = 0; m_ConnectionPoint.Advise(sinkHelper, out pdwCookie); sinkHelper.m_dwCookie = pdwCookie; sinkHelper.m_DebugTraceDelegate = handler; m_aEventSinkHelpers.Add(sinkHelper); } finally { System.Threading.Monitor.Exit(this); } }
        /// <summary>
        /// Removal for DebugTrace. A handler that was never added, or has already been removed,
        /// leaves the state unchanged and returns normally.
        /// </summary>
        public void remove_DebugTrace(VELBENIA._DBasicNoUICtlEvents_DebugTraceEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                int count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 < count) {
                    do {
                        VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = (VELBENIA._DBasicNoUICtlEvents_SinkHelper)m_aEventSinkHelpers[index];
                        // The null check skips helpers for other events before Equals is called,
                        // so no call is made on a null field.
                        if (sinkHelper.m_DebugTraceDelegate != null && ((System.Delegate)sinkHelper.m_DebugTraceDelegate).Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (count <= 1) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            break;
                        }

                        index++;
                    } while (index < count) ;
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// ModalDialog subscription: the helper is appended to the end of the list, so removal
        /// finds earlier registrations of the same handler first.
        /// </summary>
        public void add_ModalDialog(VELBENIA._DBasicNoUICtlEvents_ModalDialogEventHandler handler) { System.Threading.Monitor.Enter(this); try { if (m_ConnectionPoint == null) Init(); VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = new VELBENIA._DBasicNoUICtlEvents_SinkHelper(); int pdwCookie = 0; m_ConnectionPoint.Advise(sinkHelper, out pdwCookie); sinkHelper.m_dwCookie = pdwCookie; sinkHelper.m_ModalDialogDelegate = handler; m_aEventSinkHelpers.Add(sinkHelper); } finally { System.Threading.Monitor.Exit(this); } }
        /// <summary>
        /// Takes the lock, then removes only the first matching ModalDialog helper. Its advisory
        /// ends through the cookie stored at add time.
        /// </summary>
        public void remove_ModalDialog(VELBENIA._DBasicNoUICtlEvents_ModalDialogEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                int count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 < count) {
                    do {
                        VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = (VELBENIA._DBasicNoUICtlEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (sinkHelper.m_ModalDialogDelegate != null && ((System.Delegate)sinkHelper.m_ModalDialogDelegate).Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (count <= 1) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                // The list is discarded rather than cleared, which marks the
                                // provider as disconnected in the same way as the state before the
                                // first add_.
                                m_aEventSinkHelpers = null;
                            }

                            break;
                        }

                        index++;
                    } while (index < count) ;
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// WindowHandle subscription: if Advise throws, the new helper never reaches the list, and
        /// the finally block still releases the lock.
        /// </summary>
        public void add_WindowHandle(VELBENIA._DBasicNoUICtlEvents_WindowHandleEventHandler handler) { System.Threading.Monitor.Enter(this); try { if (m_ConnectionPoint == null) Init(); VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = new VELBENIA._DBasicNoUICtlEvents_SinkHelper(); int pdwCookie = 0; m_ConnectionPoint.Advise(sinkHelper, out pdwCookie); sinkHelper.m_dwCookie = pdwCookie; sinkHelper.m_WindowHandleDelegate = handler; m_aEventSinkHelpers.Add(sinkHelper); } finally { System.Threading.Monitor.Exit(this); } }
        /// <summary>
        /// Unsubscribes one WindowHandle handler. For example, if the same handler was added twice,
        /// the first call removes the helper at the lower index and the second call removes the
        /// other.
        /// </summary>
        public void remove_WindowHandle(VELBENIA._DBasicNoUICtlEvents_WindowHandleEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                int count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 < count) {
                    do {
                        VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = (VELBENIA._DBasicNoUICtlEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (sinkHelper.m_WindowHandleDelegate != null && ((System.Delegate)sinkHelper.m_WindowHandleDelegate).Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            // The connection point is still non-null here, because a non-empty
                            // list implies a live connection: both are set in Init and cleared
                            // together.
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (count <= 1) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            break;
                        }

                        index++;
                    } while (index < count) ;
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// ParseProperties subscription: the handler is kept only on its helper, with no separate
        /// delegate chain in this class, so the list is the only record of subscribers.
        /// </summary>
        public void add_ParseProperties(VELBENIA._DBasicNoUICtlEvents_ParsePropertiesEventHandler handler) { System.Threading.Monitor.Enter(this); try { if (m_ConnectionPoint == null) Init(); VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = new VELBENIA._DBasicNoUICtlEvents_SinkHelper(); int pdwCookie = 0; m_ConnectionPoint.Advise(sinkHelper, out pdwCookie); sinkHelper.m_dwCookie = pdwCookie; sinkHelper.m_ParsePropertiesDelegate = handler; m_aEventSinkHelpers.Add(sinkHelper); } finally { System.Threading.Monitor.Exit(this); } }
        /// <summary>
        /// Removes the first helper whose ParseProperties field equals handler. When it was the
        /// last helper of any kind, the COM reference is released and the provider returns to its
        /// unconnected state.
        /// </summary>
        public void remove_ParseProperties(VELBENIA._DBasicNoUICtlEvents_ParsePropertiesEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                int count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 < count) {
                    do {
                        VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = (VELBENIA._DBasicNoUICtlEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (sinkHelper.m_ParsePropertiesDelegate != null && ((System.Delegate)sinkHelper.m_ParsePropertiesDelegate).Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // The test uses the count taken before RemoveAt; the list's own Count
                            // would already be one lower at this point.
                            if (count <= 1) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            break;
                        }

                        index++;
                    } while (index < count) ;
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// NewInstance subscription: each call yields its own cookie from Advise, which is kept on
        /// the helper and used later as the only key for Unadvise.
        /// </summary>
        public void add_NewInstance(VELBENIA._DBasicNoUICtlEvents_NewInstanceEventHandler handler) { System.Threading.Monitor.Enter(this); try { if (m_ConnectionPoint == null) Init(); VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = new VELBENIA._DBasicNoUICtlEvents_SinkHelper(); int pdwCookie = 0; m_ConnectionPoint.Advise(sinkHelper, out pdwCookie); sinkHelper.m_dwCookie = pdwCookie; sinkHelper.m_NewInstanceDelegate = handler; m_aEventSinkHelpers.Add(sinkHelper); } finally { System.Threading.Monitor.Exit(this); } }
        /// <summary>
        /// NewInstance removal: scans helpers in the order they were added, using Delegate.Equals
        /// on this event's field, and stops at the first match.
        /// </summary>
        public void remove_NewInstance(VELBENIA._DBasicNoUICtlEvents_NewInstanceEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                int count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 < count) {
                    do {
                        VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = (VELBENIA._DBasicNoUICtlEvents_SinkHelper)m_aEventSinkHelpers[index];
                        // Equality is by delegate value, not by reference, so the caller may pass
                        // a different delegate object wrapping the same method and target.
                        if (sinkHelper.m_NewInstanceDelegate != null && ((System.Delegate)sinkHelper.m_NewInstanceDelegate).Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (count <= 1) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            break;
                        }

                        index++;
                    } while (index < count) ;
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// MacroEnd subscription: follows the same pattern as the other add_ accessors, with the
        /// handler stored in the helper's MacroEnd field.
        /// </summary>
        public void add_MacroEnd(VELBENIA._DBasicNoUICtlEvents_MacroEndEventHandler handler) { System.Threading.Monitor.Enter(this); try { if (m_ConnectionPoint == null) Init(); VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = new VELBENIA._DBasicNoUICtlEvents_SinkHelper(); int pdwCookie = 0; m_ConnectionPoint.Advise(sinkHelper, out pdwCookie); sinkHelper.m_dwCookie = pdwCookie; sinkHelper.m_MacroEndDelegate = handler; m_aEventSinkHelpers.Add(sinkHelper); } finally { System.Threading.Monitor.Exit(this); } }
        /// <summary>
        /// Unsubscribes one MacroEnd handler and, if the list empties, releases the connection
        /// point so that no COM reference is held while nothing is subscribed.
        /// </summary>
        public void remove_MacroEnd(VELBENIA._DBasicNoUICtlEvents_MacroEndEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                int count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 < count) {
                    do {
                        VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = (VELBENIA._DBasicNoUICtlEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (sinkHelper.m_MacroEndDelegate != null && ((System.Delegate)sinkHelper.m_MacroEndDelegate).Equals(handler)) {
                            // After this line the list holds count-1 helpers, which is why the
                            // loop must exit right after the match.
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (count <= 1) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            break;
                        }

                        index++;
                    } while (index < count) ;
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// MacroBegin subscription: the lock covers the null check and Init, so two threads adding
        /// at the same time cannot both run Init.
        /// </summary>
        public void add_MacroBegin(VELBENIA._DBasicNoUICtlEvents_MacroBeginEventHandler handler) { System.Threading.Monitor.Enter(this); try { if (m_ConnectionPoint == null) Init(); VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = new VELBENIA._DBasicNoUICtlEvents_SinkHelper(); int pdwCookie = 0; m_ConnectionPoint.Advise(sinkHelper, out pdwCookie); sinkHelper.m_dwCookie = pdwCookie; sinkHelper.m_MacroBeginDelegate = handler; m_aEventSinkHelpers.Add(sinkHelper); } finally { System.Threading.Monitor.Exit(this); } }
        /// <summary>
        /// MacroBegin removal. For example, with helpers [MacroBegin X, MacroBegin Y], removing Y
        /// compares X first, moves to index 1, removes Y, and leaves X connected.
        /// </summary>
        public void remove_MacroBegin(VELBENIA._DBasicNoUICtlEvents_MacroBeginEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                int count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 < count) {
                    do {
                        VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = (VELBENIA._DBasicNoUICtlEvents_SinkHelper)m_aEventSinkHelpers[index];
                        // Only the MacroBegin field is compared, so a helper that holds the same
                        // delegate for another event is left alone.
                        if (sinkHelper.m_MacroBeginDelegate != null && ((System.Delegate)sinkHelper.m_MacroBeginDelegate).Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (count <= 1) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            break;
                        }

                        index++;
                    } while (index < count) ;
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// ReadMacro subscription: one new helper and one new advisory per call, appended to the
        /// shared list.
        /// </summary>
        public void add_ReadMacro(VELBENIA._DBasicNoUICtlEvents_ReadMacroEventHandler handler) { System.Threading.Monitor.Enter(this); try { if (m_ConnectionPoint == null) Init(); VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = new VELBENIA._DBasicNoUICtlEvents_SinkHelper(); int pdwCookie = 0; m_ConnectionPoint.Advise(sinkHelper, out pdwCookie); sinkHelper.m_dwCookie = pdwCookie; sinkHelper.m_ReadMacroDelegate = handler; m_aEventSinkHelpers.Add(sinkHelper); } finally { System.Threading.Monitor.Exit(this); } }
        /// <summary>
        /// Removes the first ReadMacro helper matching handler and ends its advisory. Unknown or
        /// null handlers fall through the loop with no change.
        /// </summary>
        public void remove_ReadMacro(VELBENIA._DBasicNoUICtlEvents_ReadMacroEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                int count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 < count) {
                    do {
                        VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = (VELBENIA._DBasicNoUICtlEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (sinkHelper.m_ReadMacroDelegate != null && ((System.Delegate)sinkHelper.m_ReadMacroDelegate).Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // Reaching here with count 1 means this removal emptied the list, so
                            // the shared connection point is released.
                            if (count <= 1) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            break;
                        }

                        index++;
                    } while (index < count) ;
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Pending subscription: the cookie must be set before the helper is added to the list, so
        /// a later remove can always Unadvise any helper it finds.
        /// </summary>
        public void add_Pending(VELBENIA._DBasicNoUICtlEvents_PendingEventHandler handler) { System.Threading.Monitor.Enter(this); try { if (m_ConnectionPoint == null) Init(); VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = new VELBENIA._DBasicNoUICtlEvents_SinkHelper(); int pdwCookie = 0; m_ConnectionPoint.Advise(sinkHelper, out pdwCookie); sinkHelper.m_dwCookie = pdwCookie; sinkHelper.m_PendingDelegate = handler; m_aEventSinkHelpers.Add(sinkHelper); } finally { System.Threading.Monitor.Exit(this); } }
        /// <summary>
        /// Pending removal runs entirely under the instance lock, so an add_ on another thread
        /// cannot add to the list between the count snapshot and the removal.
        /// </summary>
        public void remove_Pending(VELBENIA._DBasicNoUICtlEvents_PendingEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                int count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 < count) {
                    do {
                        VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = (VELBENIA._DBasicNoUICtlEvents_SinkHelper)m_aEventSinkHelpers[index];
                        // Skips helpers whose Pending field is null, which is every helper created
                        // by other events' add_ accessors.
                        if (sinkHelper.m_PendingDelegate != null && ((System.Delegate)sinkHelper.m_PendingDelegate).Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (count <= 1) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            break;
                        }

                        index++;
                    } while (index < count) ;
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Resume subscription: connects lazily on first use, then registers a new helper whose
        /// Resume field holds the handler.
        /// </summary>
        public void add_Resume(VELBENIA._DBasicNoUICtlEvents_ResumeEventHandler handler) { System.Threading.Monitor.Enter(this); try { if (m_ConnectionPoint == null) Init(); VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = new VELBENIA._DBasicNoUICtlEvents_SinkHelper(); int pdwCookie = 0; m_ConnectionPoint.Advise(sinkHelper, out pdwCookie); sinkHelper.m_dwCookie = pdwCookie; sinkHelper.m_ResumeDelegate = handler; m_aEventSinkHelpers.Add(sinkHelper); } finally { System.Threading.Monitor.Exit(this); } }
        /// <summary>
        /// Resume removal: the first equal Resume handler loses its helper and its advisory, and
        /// the connection is released only when no helper of any event remains.
        /// </summary>
        public void remove_Resume(VELBENIA._DBasicNoUICtlEvents_ResumeEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                int count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 < count) {
                    do {
                        VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = (VELBENIA._DBasicNoUICtlEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (sinkHelper.m_ResumeDelegate != null && ((System.Delegate)sinkHelper.m_ResumeDelegate).Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (count <= 1) {
                                // This is the only place besides the others' matching lines that
                                // gives up the connection point; afterwards m_ConnectionPoint must
                                // not be used until Init runs again.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            break;
                        }

                        index++;
                    } while (index < count) ;
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Pause subscription: the helper is registered with the connection point before it is
        /// recorded, so a recorded helper always has a valid cookie.
        /// </summary>
        public void add_Pause(VELBENIA._DBasicNoUICtlEvents_PauseEventHandler handler) { System.Threading.Monitor.Enter(this); try { if (m_ConnectionPoint == null) Init(); VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = new VELBENIA._DBasicNoUICtlEvents_SinkHelper(); int pdwCookie = 0; m_ConnectionPoint.Advise(sinkHelper, out pdwCookie); sinkHelper.m_dwCookie = pdwCookie; sinkHelper.m_PauseDelegate = handler; m_aEventSinkHelpers.Add(sinkHelper); } finally { System.Threading.Monitor.Exit(this); } }
        /// <summary>
        /// Removes the first Pause helper whose delegate equals handler. For example, with a single
        /// Pause helper, count is 1 and removing it disconnects the provider.
        /// </summary>
        public void remove_Pause(VELBENIA._DBasicNoUICtlEvents_PauseEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                int count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 < count) {
                    do {
                        VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = (VELBENIA._DBasicNoUICtlEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (sinkHelper.m_PauseDelegate != null && ((System.Delegate)sinkHelper.m_PauseDelegate).Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            // Unadvise uses the cookie stored on this helper when it was added,
                            // not its list index.
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (count <= 1) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            break;
                        }

                        index++;
                    } while (index < count) ;
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// End subscription: each added handler stays registered until a matching remove_End call
        /// removes its helper.
        /// </summary>
        public void add_End(VELBENIA._DBasicNoUICtlEvents_EndEventHandler handler) { System.Threading.Monitor.Enter(this); try { if (m_ConnectionPoint == null) Init(); VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = new VELBENIA._DBasicNoUICtlEvents_SinkHelper(); int pdwCookie = 0; m_ConnectionPoint.Advise(sinkHelper, out pdwCookie); sinkHelper.m_dwCookie = pdwCookie; sinkHelper.m_EndDelegate = handler; m_aEventSinkHelpers.Add(sinkHelper); } finally { System.Threading.Monitor.Exit(this); } }
        /// <summary>
        /// Unsubscribes one End handler by scanning from the start of the list, so the oldest
        /// matching registration goes first.
        /// </summary>
        public void remove_End(VELBENIA._DBasicNoUICtlEvents_EndEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                int count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 < count) {
                    do {
                        VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = (VELBENIA._DBasicNoUICtlEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (sinkHelper.m_EndDelegate != null && ((System.Delegate)sinkHelper.m_EndDelegate).Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // A count of 2 or more leaves the connection in place for the helpers
                            // that remain.
                            if (count <= 1) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            break;
                        }

                        index++;
                    } while (index < count) ;
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Begin subscription: the new helper's Begin field is set, and its fields for other events
        /// stay unset.
        /// </summary>
        public void add_Begin(VELBENIA._DBasicNoUICtlEvents_BeginEventHandler handler) { System.Threading.Monitor.Enter(this); try { if (m_ConnectionPoint == null) Init(); VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = new VELBENIA._DBasicNoUICtlEvents_SinkHelper(); int pdwCookie = 0; m_ConnectionPoint.Advise(sinkHelper, out pdwCookie); sinkHelper.m_dwCookie = pdwCookie; sinkHelper.m_BeginDelegate = handler; m_aEventSinkHelpers.Add(sinkHelper); } finally { System.Threading.Monitor.Exit(this); } }
        /// <summary>
        /// Begin removal. A null list (nothing subscribed yet, or everything already removed) gives
        /// count 0, and the method returns without calling the connection point.
        /// </summary>
        public void remove_Begin(VELBENIA._DBasicNoUICtlEvents_BeginEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                int count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 < count) {
                    do {
                        VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = (VELBENIA._DBasicNoUICtlEvents_SinkHelper)m_aEventSinkHelpers[index];
                        // Delegate.Equals on a multicast delegate compares whole invocation lists,
                        // so a combined handler matches only an equal combination.
                        if (sinkHelper.m_BeginDelegate != null && ((System.Delegate)sinkHelper.m_BeginDelegate).Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (count <= 1) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            break;
                        }

                        index++;
                    } while (index < count) ;
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// ErrorAlert subscription: holds the instance lock for the whole sequence, so the list and
        /// the connection point always change together.
        /// </summary>
        public void add_ErrorAlert(VELBENIA._DBasicNoUICtlEvents_ErrorAlertEventHandler handler) { System.Threading.Monitor.Enter(this); try { if (m_ConnectionPoint == null) Init(); VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = new VELBENIA._DBasicNoUICtlEvents_SinkHelper(); int pdwCookie = 0; m_ConnectionPoint.Advise(sinkHelper, out pdwCookie); sinkHelper.m_dwCookie = pdwCookie; sinkHelper.m_ErrorAlertDelegate = handler; m_aEventSinkHelpers.Add(sinkHelper); } finally { System.Threading.Monitor.Exit(this); } }
        /// <summary>
        /// ErrorAlert removal: matching helper is removed, unadvised, and, if it was the last
        /// helper, the connection point is released and both fields are reset.
        /// </summary>
        public void remove_ErrorAlert(VELBENIA._DBasicNoUICtlEvents_ErrorAlertEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                int count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 < count) {
                    do {
                        VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = (VELBENIA._DBasicNoUICtlEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (sinkHelper.m_ErrorAlertDelegate != null && ((System.Delegate)sinkHelper.m_ErrorAlertDelegate).Equals(handler)) {
                            // Removal happens before Unadvise, so a helper that has been unadvised
                            // is never left in the list.
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (count <= 1) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            break;
                        }

                        index++;
                    } while (index < count) ;
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// DoEvents subscription: the handler is stored on a fresh helper together with the Advise
        /// cookie, then appended to the shared list.
        /// </summary>
        public void add_DoEvents(VELBENIA._DBasicNoUICtlEvents_DoEventsEventHandler handler) { System.Threading.Monitor.Enter(this); try { if (m_ConnectionPoint == null) Init(); VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = new VELBENIA._DBasicNoUICtlEvents_SinkHelper(); int pdwCookie = 0; m_ConnectionPoint.Advise(sinkHelper, out pdwCookie); sinkHelper.m_dwCookie = pdwCookie; sinkHelper.m_DoEventsDelegate = handler; m_aEventSinkHelpers.Add(sinkHelper); } finally { System.Threading.Monitor.Exit(this); } }
        /// <summary>
        /// DoEvents removal. For example, with four helpers and the match at index 1, indexes 0 and
        /// 1 are examined, index 1 is removed, the loop breaks, and three helpers remain connected.
        /// </summary>
        public void remove_DoEvents(VELBENIA._DBasicNoUICtlEvents_DoEventsEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                int count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 < count) {
                    do {
                        VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = (VELBENIA._DBasicNoUICtlEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (sinkHelper.m_DoEventsDelegate != null && ((System.Delegate)sinkHelper.m_DoEventsDelegate).Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // Only the helper that empties the list passes this test, because
                            // count cannot be 0 inside the loop.
                            if (count <= 1) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            break;
                        }

                        index++;
                    } while (index < count) ;
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// DebugPrint subscription: like every add_ accessor, it may trigger Init, so it depends on
        /// the container passed to the constructor answering FindConnectionPoint.
        /// </summary>
        public void add_DebugPrint(VELBENIA._DBasicNoUICtlEvents_DebugPrintEventHandler handler) { System.Threading.Monitor.Enter(this); try { if (m_ConnectionPoint == null) Init(); VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = new VELBENIA._DBasicNoUICtlEvents_SinkHelper(); int pdwCookie = 0; m_ConnectionPoint.Advise(sinkHelper, out pdwCookie); sinkHelper.m_dwCookie = pdwCookie; sinkHelper.m_DebugPrintDelegate = handler; m_aEventSinkHelpers.Add(sinkHelper); } finally { System.Threading.Monitor.Exit(this); } }
        /// <summary>
        /// Removes the first DebugPrint helper equal to handler, ends its advisory, and disconnects
        /// when no helpers remain.
        /// </summary>
        public void remove_DebugPrint(VELBENIA._DBasicNoUICtlEvents_DebugPrintEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                int count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 < count) {
                    do {
                        VELBENIA._DBasicNoUICtlEvents_SinkHelper sinkHelper = (VELBENIA._DBasicNoUICtlEvents_SinkHelper)m_aEventSinkHelpers[index];
                        // Only the DebugPrint field takes part in the match, so a helper for
                        // another event never matches here.
                        if (sinkHelper.m_DebugPrintDelegate != null && ((System.Delegate)sinkHelper.m_DebugPrintDelegate).Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (count <= 1) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            break;
                        }

                        index++;
                    } while (index < count) ;
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Only casts and stores the container; no COM call is made until the first add_. The cast
        /// throws InvalidCastException if the object does not implement
        /// UCOMIConnectionPointContainer.
        /// </summary>
        public _DBasicNoUICtlEvents_EventProvider(object connectionPointContainer) { m_ConnectionPointContainer = (System.Runtime.InteropServices.UCOMIConnectionPointContainer)connectionPointContainer; }
        /// <summary>
        /// Runs the Finalize logic right away, then calls SuppressFinalize so the garbage collector
        /// does not run it a second time for this object.
        /// </summary>
        public void Dispose() { Finalize(); System.GC.SuppressFinalize(this); }
    }
}
