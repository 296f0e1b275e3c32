/*
 * Connects the outgoing events of one COM connection point to .NET delegates, one event kind per
 * add/remove pair. The constructor stores a connection point container, and the first add call
 * runs Init, which asks that container for a single connection point by a fixed interface ID and
 * starts an empty helper list. Each add call makes its own sink helper, subscribes it with Advise,
 * keeps the returned cookie on it and puts the handler in that helper's field for one event, so
 * every handler has a separate COM subscription. Each remove call drops the earliest helper whose
 * field for that event equals the handler and unsubscribes it by cookie. When that helper was the
 * last one in the shared list, it releases the connection point and nulls both fields, so a later
 * add starts over through Init; every add and remove runs under a lock on the instance.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;

namespace VELBENIA {
    internal sealed partial class _DBasicIdeCtlEvents_EventProvider : _DBasicIdeCtlEvents_Event, IDisposable {
        /// <summary>
        /// Set once by the constructor from the object passed in. Init queries it each time the
        /// connection point has to be found again, which includes the first add after the last
        /// handler was removed.
        /// </summary>
        private UCOMIConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds one sink helper per successful add call, in the order they were added, across all
        /// event kinds. It is null before the first add and again after the last helper is removed,
        /// and the remove methods treat null as an empty list.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null means no subscription is held. Every add method checks it to decide whether Init
        /// must run, and a remove that drops the last helper sets it back to null after releasing
        /// it.
        /// </summary>
        private UCOMIConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Called only from inside an add method's lock, and only while the connection point field
        /// is null. It resolves the connection point for one fixed interface ID and then replaces
        /// the helper list with a new, empty one.
        /// </summary>
        private void Init() {
            UCOMIConnectionPoint tmp;
            // The interface ID comes from a fixed sixteen-byte array passed to the Guid byte-array
            // constructor. The container is asked for the connection point that matches this ID.
            Guid g  = new Guid(new byte[] {0x72, 0xbc, 0x0a, 0xb2, 0x5b, 0x38, 0xd3, 0x11, 0x8f, 0x7f, 0x00, 0x00, 0x86, 0x1e, 0xf0, 0x1d});
            // FindConnectionPoint takes the ID by ref and returns the match through the out
            // parameter. If this call throws, the exception leaves the calling add method before
            // any helper is created or advised, and both fields stay null.
            m_ConnectionPointContainer.FindConnectionPoint(ref g, out tmp);
            m_ConnectionPoint = (UCOMIConnectionPoint)tmp;
            // The list is created only after the connection point has been found, so a non-null
            // list always comes with a connection point that Init has set.
            m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Registers a MouseUp handler by giving it its own sink helper and its own COM
        /// subscription instead of adding it to a shared delegate chain. Every other add method
        /// below follows the same steps and only stores the handler in a different field.
        /// </summary>
        public void add_MouseUp (_DBasicIdeCtlEvents_MouseUpEventHandler handler) {
            lock (this) {
                // Lazy setup. The first add after construction, or after some remove has released
                // the connection point, runs Init to find the connection point and recreate the
                // list.
                if (m_ConnectionPoint == null)
                    Init();
                // A new helper is made on every call, even for a handler that is already
                // registered. Adding one handler twice therefore gives two helpers with two
                // cookies, and removing it fully takes two remove calls.
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                // Advise subscribes the helper and hands back the cookie that Unadvise needs
                // later. If Advise throws, the helper never reaches the list, so nothing is left
                // for a remove call to find.
                m_ConnectionPoint.Advise(boxI, out cookie);
                // The cookie is kept on the helper itself because the remove methods find helpers
                // by delegate, not by cookie, and then need the cookie to unsubscribe.
                boxI.m_dwCookie = cookie;
                boxI.m_MouseUpDelegate = handler;
                // Adding to the list is the last step, so the list only holds helpers whose Advise
                // succeeded. For example, after three successful adds of any kinds the list holds
                // three helpers with three cookies.
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Removes at most one registration: the earliest-added helper whose MouseUp field equals
        /// the handler. An unknown handler, a null handler, or a call made before any add returns
        /// without changing anything.
        /// </summary>
        public void remove_MouseUp (_DBasicIdeCtlEvents_MouseUpEventHandler handler) {
            lock (this) {
                // The count is read once, before the loop. A null list, as before the first add or
                // after the last removal, gives zero, and the loop is skipped.
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    // The null check skips helpers whose MouseUp field is not set, which includes
                    // helpers made by the other add methods, and it makes a null handler match
                    // nothing. Delegate Equals compares target and method, so a separate delegate
                    // instance built from the same method and target also matches.
                    if (eventSink.m_MouseUpDelegate != null && eventSink.m_MouseUpDelegate.Equals(handler)) {
                        // The helper leaves the list before Unadvise runs. If Unadvise throws, the
                        // helper is already out of the list and the release check below is not
                        // reached.
                        m_aEventSinkHelpers.RemoveAt(index);
                        // The cookie saved by add_MouseUp tells the connection point which
                        // subscription to end.
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        // This compares the count taken before RemoveAt, so a value of one means
                        // the list is now empty. With count 1 and a match at index 0, the helper
                        // is removed and the connection point is released. With count 3, the
                        // connection point is kept for the two helpers that remain.
                        if (count == 1) {
                            // ReleaseComObject drops this wrapper's reference to the COM
                            // connection point. The field is nulled right after, so no later call
                            // uses the released wrapper.
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            // The list is nulled together with the connection point, which
                            // restores the state from before the first add: the next add sees a
                            // null connection point and runs Init.
                            m_aEventSinkHelpers = null;
                        }
                        // Stops after one match. This leaves any duplicate registrations in place,
                        // and it keeps the loop from reading the shifted list against the stale
                        // count.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as add_MouseUp, but the handler goes into the helper's MouseMove field, which
        /// is the field remove_MouseMove searches.
        /// </summary>
        public void add_MouseMove (_DBasicIdeCtlEvents_MouseMoveEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_MouseMoveDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Matches only on the MouseMove field. Helpers registered for other events stay in the
        /// list and keep the shared connection point held after this call.
        /// </summary>
        public void remove_MouseMove (_DBasicIdeCtlEvents_MouseMoveEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_MouseMoveDelegate != null && eventSink.m_MouseMoveDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers a MouseDown handler. All event kinds share one connection point and one helper
        /// list, so this helper adds to the total that decides when the connection point is
        /// released.
        /// </summary>
        public void add_MouseDown (_DBasicIdeCtlEvents_MouseDownEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_MouseDownDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Release depends on the total across all events. With one MouseDown helper and one KeyUp
        /// helper, count is 2 here, so after this removal the connection point stays held for the
        /// KeyUp helper.
        /// </summary>
        public void remove_MouseDown (_DBasicIdeCtlEvents_MouseDownEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_MouseDownDelegate != null && eventSink.m_MouseDownDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        // Only the last helper of any kind triggers the release. Removing every
                        // MouseDown handler is not enough while any other event still has a
                        // helper.
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers a KeyUp handler. The instance lock serializes this call with every other add
        /// and remove, so two threads cannot both see a null connection point and run Init twice.
        /// </summary>
        public void add_KeyUp (_DBasicIdeCtlEvents_KeyUpEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_KeyUpDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Walks the shared list from index 0 and takes the first helper whose KeyUp field equals
        /// the handler. If two equal handlers were added, the earlier one is dropped and the later
        /// one stays subscribed.
        /// </summary>
        public void remove_KeyUp (_DBasicIdeCtlEvents_KeyUpEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_KeyUpDelegate != null && eventSink.m_KeyUpDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers a KeyPress handler. A null handler still gets a helper and a subscription, and
        /// because every remove method skips null fields, no remove call will ever match that
        /// helper.
        /// </summary>
        public void add_KeyPress (_DBasicIdeCtlEvents_KeyPressEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_KeyPressDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Does nothing when no helper matches: the loop runs to count, nothing is unadvised, and
        /// the connection point and list stay as they were.
        /// </summary>
        public void remove_KeyPress (_DBasicIdeCtlEvents_KeyPressEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_KeyPressDelegate != null && eventSink.m_KeyPressDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers a KeyDown handler. If Advise throws right after Init has run, the provider is
        /// left with a connection point and an empty list, and the next add reuses them without
        /// calling Init.
        /// </summary>
        public void add_KeyDown (_DBasicIdeCtlEvents_KeyDownEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_KeyDownDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// The same index drives both RemoveAt and the cookie read, because the helper is fetched
        /// before it is removed, so the entry dropped from the list is the one that gets
        /// unsubscribed.
        /// </summary>
        public void remove_KeyDown (_DBasicIdeCtlEvents_KeyDownEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_KeyDownDelegate != null && eventSink.m_KeyDownDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers an ErrorLog handler. List position records the order of registration, and the
        /// remove methods rely on that order when several helpers hold equal delegates.
        /// </summary>
        public void add_ErrorLog (_DBasicIdeCtlEvents_ErrorLogEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_ErrorLogDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Worked case: the list holds a MouseUp helper and then an ErrorLog helper, so count is 2.
        /// The match is at index 1; it is removed and unadvised, and because count is not 1, the
        /// connection point stays held for the remaining helper.
        /// </summary>
        public void remove_ErrorLog (_DBasicIdeCtlEvents_ErrorLogEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_ErrorLogDelegate != null && eventSink.m_ErrorLogDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers a SelChange handler. After a full teardown by any remove call, the connection
        /// point field is null again, so this call re-runs Init and starts a new list.
        /// </summary>
        public void add_SelChange (_DBasicIdeCtlEvents_SelChangeEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_SelChangeDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Release happens only inside the matching branch. A call that finds no match never
        /// releases anything, even if the list it scanned is empty.
        /// </summary>
        public void remove_SelChange (_DBasicIdeCtlEvents_SelChangeEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_SelChangeDelegate != null && eventSink.m_SelChangeDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers a MapMacroName handler. On the fresh helper, this method assigns only the
        /// cookie and the MapMacroName field.
        /// </summary>
        public void add_MapMacroName (_DBasicIdeCtlEvents_MapMacroNameEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_MapMacroNameDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Matching uses delegate equality, not reference identity. Two delegates built from the
        /// same method on the same target compare equal, so either one can remove a registration
        /// made with the other.
        /// </summary>
        public void remove_MapMacroName (_DBasicIdeCtlEvents_MapMacroNameEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_MapMacroNameDelegate != null && eventSink.m_MapMacroNameDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers a DebugClear handler under its own cookie. The cookie value comes from the
        /// connection point and is stored exactly as received.
        /// </summary>
        public void add_DebugClear (_DBasicIdeCtlEvents_DebugClearEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_DebugClearDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// The count guard handles a null list. The connection point is used only inside the
        /// matching branch, and a non-null list means Init has already set the connection point.
        /// </summary>
        public void remove_DebugClear (_DBasicIdeCtlEvents_DebugClearEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_DebugClearDelegate != null && eventSink.m_DebugClearDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers a ModalIdeDialog handler. Each successful call adds exactly one entry, so the
        /// list length equals successful adds minus matched removals since the last teardown.
        /// </summary>
        public void add_ModalIdeDialog (_DBasicIdeCtlEvents_ModalIdeDialogEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_ModalIdeDialogDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Ends one subscription in three steps: RemoveAt, then Unadvise with the helper's cookie,
        /// then, only if this was the last helper, release of the connection point.
        /// </summary>
        public void remove_ModalIdeDialog (_DBasicIdeCtlEvents_ModalIdeDialogEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_ModalIdeDialogDelegate != null && eventSink.m_ModalIdeDialogDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers a FileMRUChange handler. If Init has already run, this call skips it and
        /// advises the new helper on the existing connection point.
        /// </summary>
        public void add_FileMRUChange (_DBasicIdeCtlEvents_FileMRUChangeEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_FileMRUChangeDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Scans for the FileMRUChange field. For example, with five helpers and the match at index
        /// 4, all five are examined, and the last one is removed and unadvised.
        /// </summary>
        public void remove_FileMRUChange (_DBasicIdeCtlEvents_FileMRUChangeEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    // Helpers are cast from the untyped ArrayList. Only add methods of this class
                    // put entries into it, so every entry is a sink helper.
                    if (eventSink.m_FileMRUChangeDelegate != null && eventSink.m_FileMRUChangeDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers an OpenSheet handler. Two different handlers added here get two helpers, each
        /// with its own cookie and its own OpenSheet field.
        /// </summary>
        public void add_OpenSheet (_DBasicIdeCtlEvents_OpenSheetEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_OpenSheetDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Removes the first OpenSheet helper whose delegate equals the handler. Helpers at earlier
        /// indexes that belong to other events are stepped over, not touched.
        /// </summary>
        public void remove_OpenSheet (_DBasicIdeCtlEvents_OpenSheetEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_OpenSheetDelegate != null && eventSink.m_OpenSheetDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers an ActiveSheetChange handler. Init runs while the lock is held, so a remove on
        /// another thread cannot release the connection point between the null check and Advise.
        /// </summary>
        public void add_ActiveSheetChange (_DBasicIdeCtlEvents_ActiveSheetChangeEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_ActiveSheetChangeDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// When the matching ActiveSheetChange helper is the only entry, count 1 leads to
        /// ReleaseComObject and both fields are nulled, which ends every subscription this provider
        /// holds.
        /// </summary>
        public void remove_ActiveSheetChange (_DBasicIdeCtlEvents_ActiveSheetChangeEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_ActiveSheetChangeDelegate != null && eventSink.m_ActiveSheetChangeDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers a LeaveDesignMode handler. Like every add, it returns nothing, so callers must
        /// keep the same delegate, or an equal one, to remove it later.
        /// </summary>
        public void add_LeaveDesignMode (_DBasicIdeCtlEvents_LeaveDesignModeEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_LeaveDesignModeDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Looks for the LeaveDesignMode handler among all helpers. Count is never re-read inside
        /// the loop, which is safe only because the loop breaks right after the one RemoveAt.
        /// </summary>
        public void remove_LeaveDesignMode (_DBasicIdeCtlEvents_LeaveDesignModeEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_LeaveDesignModeDelegate != null && eventSink.m_LeaveDesignModeDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers an EnterDesignMode handler. Each registration costs one Advise call on the
        /// connection point, so many handlers mean many separate subscriptions on the COM side.
        /// </summary>
        public void add_EnterDesignMode (_DBasicIdeCtlEvents_EnterDesignModeEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_EnterDesignModeDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Removes one EnterDesignMode registration. A second call with the same handler removes
        /// the next equal one, if there is one; otherwise it does nothing.
        /// </summary>
        public void remove_EnterDesignMode (_DBasicIdeCtlEvents_EnterDesignModeEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_EnterDesignModeDelegate != null && eventSink.m_EnterDesignModeDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers an OverrideModalWindowOwner handler. The helper enters the list only after its
        /// cookie and delegate field are both set.
        /// </summary>
        public void add_OverrideModalWindowOwner (_DBasicIdeCtlEvents_OverrideModalWindowOwnerEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_OverrideModalWindowOwnerDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Drops the first OverrideModalWindowOwner helper equal to the handler and unsubscribes
        /// it. The release branch still tests the total list size, not how many helpers this event
        /// has.
        /// </summary>
        public void remove_OverrideModalWindowOwner (_DBasicIdeCtlEvents_OverrideModalWindowOwnerEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_OverrideModalWindowOwnerDelegate != null && eventSink.m_OverrideModalWindowOwnerDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers a HandleError handler. A repeated registration is not detected here; it simply
        /// adds another helper and another subscription.
        /// </summary>
        public void add_HandleError (_DBasicIdeCtlEvents_HandleErrorEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_HandleErrorDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Removes one HandleError registration. With two equal handlers at indexes 0 and 3 and
        /// count 4, index 0 is removed, and the helper originally at index 3 stays.
        /// </summary>
        public void remove_HandleError (_DBasicIdeCtlEvents_HandleErrorEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_HandleErrorDelegate != null && eventSink.m_HandleErrorDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers a DebugTrace handler. Setup is lazy, so a provider that never gets an add
        /// never calls FindConnectionPoint.
        /// </summary>
        public void add_DebugTrace (_DBasicIdeCtlEvents_DebugTraceEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_DebugTraceDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Removes one DebugTrace registration. Calling it after a teardown finds a null list, so
        /// count is zero and nothing happens.
        /// </summary>
        public void remove_DebugTrace (_DBasicIdeCtlEvents_DebugTraceEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_DebugTraceDelegate != null && eventSink.m_DebugTraceDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers a ModalDialog handler. The new helper's cookie is the only link the remove
        /// step has to the COM subscription, so it is written to the helper before the helper is
        /// listed.
        /// </summary>
        public void add_ModalDialog (_DBasicIdeCtlEvents_ModalDialogEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_ModalDialogDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Removes one ModalDialog registration, and releases the connection point only when the
        /// removed helper was the sole entry of any kind.
        /// </summary>
        public void remove_ModalDialog (_DBasicIdeCtlEvents_ModalDialogEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_ModalDialogDelegate != null && eventSink.m_ModalDialogDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers a ShowForm handler. The helper list only grows here, with one entry per call.
        /// </summary>
        public void add_ShowForm (_DBasicIdeCtlEvents_ShowFormEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_ShowFormDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Removes the earliest equal ShowForm helper. Entries after it shift down by one index,
        /// which does not matter because the loop stops right away.
        /// </summary>
        public void remove_ShowForm (_DBasicIdeCtlEvents_ShowFormEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_ShowFormDelegate != null && eventSink.m_ShowFormDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers an UpdateProperties handler by following the shared pattern: Init if needed, a
        /// new helper, Advise, store the cookie and delegate, then add to the list.
        /// </summary>
        public void add_UpdateProperties (_DBasicIdeCtlEvents_UpdatePropertiesEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_UpdatePropertiesDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Removes one UpdateProperties registration. A handler that was never added here, or was
        /// already removed, leaves all state unchanged.
        /// </summary>
        public void remove_UpdateProperties (_DBasicIdeCtlEvents_UpdatePropertiesEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_UpdatePropertiesDelegate != null && eventSink.m_UpdatePropertiesDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers a ParseProperties handler. Multiple providers built on the same container each
        /// keep their own list and their own connection point wrapper.
        /// </summary>
        public void add_ParseProperties (_DBasicIdeCtlEvents_ParsePropertiesEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_ParsePropertiesDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Removes one ParseProperties registration. The null check comes before Equals, so helpers
        /// without this field set never cause a null call.
        /// </summary>
        public void remove_ParseProperties (_DBasicIdeCtlEvents_ParsePropertiesEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_ParsePropertiesDelegate != null && eventSink.m_ParsePropertiesDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers a NewInstance handler. Because of the instance lock, a call blocks while
        /// another thread is inside any add or remove on this provider.
        /// </summary>
        public void add_NewInstance (_DBasicIdeCtlEvents_NewInstanceEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_NewInstanceDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Removes one NewInstance registration. If this empties the list, the connection point is
        /// released, and the next add of any event kind finds it again through Init.
        /// </summary>
        public void remove_NewInstance (_DBasicIdeCtlEvents_NewInstanceEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_NewInstanceDelegate != null && eventSink.m_NewInstanceDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers an OverrideMenuCommand handler, with its own helper and cookie like every
        /// other event kind.
        /// </summary>
        public void add_OverrideMenuCommand (_DBasicIdeCtlEvents_OverrideMenuCommandEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_OverrideMenuCommandDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Removes one OverrideMenuCommand registration. Unadvise is called with the removed
        /// helper's own cookie, so other subscriptions on the same connection point are unaffected.
        /// </summary>
        public void remove_OverrideMenuCommand (_DBasicIdeCtlEvents_OverrideMenuCommandEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_OverrideMenuCommandDelegate != null && eventSink.m_OverrideMenuCommandDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers a MacroEnd handler. Handlers for MacroEnd and MacroBegin live in separate
        /// helpers, even when both are added by the same caller.
        /// </summary>
        public void add_MacroEnd (_DBasicIdeCtlEvents_MacroEndEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_MacroEndDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Removes one MacroEnd registration. This searches only the MacroEnd field, so it cannot
        /// affect a MacroBegin registration.
        /// </summary>
        public void remove_MacroEnd (_DBasicIdeCtlEvents_MacroEndEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_MacroEndDelegate != null && eventSink.m_MacroEndDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers a MacroBegin handler. The list grows by exactly one entry when Advise
        /// succeeds.
        /// </summary>
        public void add_MacroBegin (_DBasicIdeCtlEvents_MacroBeginEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_MacroBeginDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Removes one MacroBegin registration. With count 2, after removal one helper remains and
        /// the connection point is kept.
        /// </summary>
        public void remove_MacroBegin (_DBasicIdeCtlEvents_MacroBeginEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_MacroBeginDelegate != null && eventSink.m_MacroBeginDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers a GetMacroCaption handler. After Init, the connection point stays until the
        /// last remove matches, regardless of which event kinds were added in between.
        /// </summary>
        public void add_GetMacroCaption (_DBasicIdeCtlEvents_GetMacroCaptionEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_GetMacroCaptionDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Removes one GetMacroCaption registration, matched by delegate equality on the
        /// GetMacroCaption field.
        /// </summary>
        public void remove_GetMacroCaption (_DBasicIdeCtlEvents_GetMacroCaptionEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_GetMacroCaptionDelegate != null && eventSink.m_GetMacroCaptionDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers a WriteMacro handler. Both the delegate and the cookie are written before the
        /// helper becomes visible in the list.
        /// </summary>
        public void add_WriteMacro (_DBasicIdeCtlEvents_WriteMacroEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_WriteMacroDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Removes one WriteMacro registration. If Unadvise throws, the exception leaves the lock
        /// with the helper already out of the list and the connection point still held.
        /// </summary>
        public void remove_WriteMacro (_DBasicIdeCtlEvents_WriteMacroEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_WriteMacroDelegate != null && eventSink.m_WriteMacroDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers a ReadMacro handler, and runs Init first when no connection point is held.
        /// </summary>
        public void add_ReadMacro (_DBasicIdeCtlEvents_ReadMacroEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_ReadMacroDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Removes one ReadMacro registration. Only a matching helper can end the subscription or
        /// trigger the release.
        /// </summary>
        public void remove_ReadMacro (_DBasicIdeCtlEvents_ReadMacroEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_ReadMacroDelegate != null && eventSink.m_ReadMacroDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers a GetMacroName handler. Adding the same delegate here three times gives three
        /// list entries and three cookies.
        /// </summary>
        public void add_GetMacroName (_DBasicIdeCtlEvents_GetMacroNameEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_GetMacroNameDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Removes one GetMacroName registration. After three equal adds, three remove calls are
        /// needed to drop all of them, one per call, oldest first.
        /// </summary>
        public void remove_GetMacroName (_DBasicIdeCtlEvents_GetMacroNameEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_GetMacroNameDelegate != null && eventSink.m_GetMacroNameDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers a CloseSheet handler. The helper list itself is never exposed, so the add and
        /// remove methods are the only way to change it.
        /// </summary>
        public void add_CloseSheet (_DBasicIdeCtlEvents_CloseSheetEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_CloseSheetDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Removes one CloseSheet registration. The loop index starts at 0 each call, so the
        /// earliest equal registration is always the one taken.
        /// </summary>
        public void remove_CloseSheet (_DBasicIdeCtlEvents_CloseSheetEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_CloseSheetDelegate != null && eventSink.m_CloseSheetDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers a FileExit handler, creating the connection point on first use through Init.
        /// </summary>
        public void add_FileExit (_DBasicIdeCtlEvents_FileExitEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_FileExitDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Removes one FileExit registration. A count of zero from a null list means the loop does
        /// not run and the connection point is not touched.
        /// </summary>
        public void remove_FileExit (_DBasicIdeCtlEvents_FileExitEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_FileExitDelegate != null && eventSink.m_FileExitDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers a StatusBar handler. The cookie stored here is the value that remove_StatusBar
        /// later passes to Unadvise.
        /// </summary>
        public void add_StatusBar (_DBasicIdeCtlEvents_StatusBarEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_StatusBarDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Removes one StatusBar registration. The release branch tests the pre-removal count, so a
        /// list that had two entries is not torn down by this call.
        /// </summary>
        public void remove_StatusBar (_DBasicIdeCtlEvents_StatusBarEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_StatusBarDelegate != null && eventSink.m_StatusBarDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers a Pending handler. The list stores entries untyped, so the remove methods cast
        /// each entry back to a sink helper.
        /// </summary>
        public void add_Pending (_DBasicIdeCtlEvents_PendingEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_PendingDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Removes one Pending registration. Teardown order is Unadvise first, then
        /// ReleaseComObject, so the last subscription ends before the wrapper is released.
        /// </summary>
        public void remove_Pending (_DBasicIdeCtlEvents_PendingEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_PendingDelegate != null && eventSink.m_PendingDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers a Resume handler. Each registration is independent, and removing another
        /// event's handler never changes this one.
        /// </summary>
        public void add_Resume (_DBasicIdeCtlEvents_ResumeEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_ResumeDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Removes one Resume registration. Only the helper found at the matching index is
        /// unadvised.
        /// </summary>
        public void remove_Resume (_DBasicIdeCtlEvents_ResumeEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_ResumeDelegate != null && eventSink.m_ResumeDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers a Pause handler under the instance lock, after making sure Init has run.
        /// </summary>
        public void add_Pause (_DBasicIdeCtlEvents_PauseEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_PauseDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Removes one Pause registration. The break after the match stops the search, so at most
        /// one RemoveAt and one Unadvise happen per call.
        /// </summary>
        public void remove_Pause (_DBasicIdeCtlEvents_PauseEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_PauseDelegate != null && eventSink.m_PauseDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers an End handler. Separate add calls never share a helper, so each End handler
        /// has its own cookie.
        /// </summary>
        public void add_End (_DBasicIdeCtlEvents_EndEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_EndDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Removes one End registration. The release branch nulls the list together with the
        /// connection point, so a later remove of any kind sees count zero.
        /// </summary>
        public void remove_End (_DBasicIdeCtlEvents_EndEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_EndDelegate != null && eventSink.m_EndDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers a Begin handler, following the same Advise-then-record order as the other add
        /// methods.
        /// </summary>
        public void add_Begin (_DBasicIdeCtlEvents_BeginEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_BeginDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Removes one Begin registration. An equal delegate passed here matches even when it is a
        /// different instance from the one that was added.
        /// </summary>
        public void remove_Begin (_DBasicIdeCtlEvents_BeginEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_BeginDelegate != null && eventSink.m_BeginDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers an ErrorAlert handler. If this is the first add, Init has to succeed before
        /// any Advise happens.
        /// </summary>
        public void add_ErrorAlert (_DBasicIdeCtlEvents_ErrorAlertEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_ErrorAlertDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Removes one ErrorAlert registration. With count 1 and a match, the provider drops back
        /// to its initial state: no connection point and no list.
        /// </summary>
        public void remove_ErrorAlert (_DBasicIdeCtlEvents_ErrorAlertEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_ErrorAlertDelegate != null && eventSink.m_ErrorAlertDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers a Help handler, with one new helper and one new subscription per call.
        /// </summary>
        public void add_Help (_DBasicIdeCtlEvents_HelpEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_HelpDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Removes one Help registration. Helpers for other events whose Help field is null are
        /// passed over by the null check.
        /// </summary>
        public void remove_Help (_DBasicIdeCtlEvents_HelpEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_HelpDelegate != null && eventSink.m_HelpDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers a DoEvents handler. The list entry is added last, so a failed Advise leaves
        /// the list length unchanged.
        /// </summary>
        public void add_DoEvents (_DBasicIdeCtlEvents_DoEventsEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_DoEventsDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Removes one DoEvents registration. Unknown handlers fall through the loop without any
        /// side effect.
        /// </summary>
        public void remove_DoEvents (_DBasicIdeCtlEvents_DoEventsEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_DoEventsDelegate != null && eventSink.m_DoEventsDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers a DebugPrint handler. Like every add, it relies on the list existing whenever
        /// the connection point is set, which Init guarantees.
        /// </summary>
        public void add_DebugPrint (_DBasicIdeCtlEvents_DebugPrintEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_DebugPrintDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Removes one DebugPrint registration, unsubscribing by the cookie stored when it was
        /// added.
        /// </summary>
        public void remove_DebugPrint (_DBasicIdeCtlEvents_DebugPrintEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_DebugPrintDelegate != null && eventSink.m_DebugPrintDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers a Change handler, the last of the add methods, with the same lazy Init and
        /// per-handler Advise.
        /// </summary>
        public void add_Change (_DBasicIdeCtlEvents_ChangeEventHandler handler) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _DBasicIdeCtlEvents_SinkHelper boxI = new _DBasicIdeCtlEvents_SinkHelper();
                Int32 cookie;
                m_ConnectionPoint.Advise(boxI, out cookie);
                boxI.m_dwCookie = cookie;
                boxI.m_ChangeDelegate = handler;
                m_aEventSinkHelpers.Add(boxI);
            }
        }

        /// <summary>
        /// Removes one Change registration. Like every remove method, it releases the connection
        /// point only when the removed helper was the last entry in the shared list.
        /// </summary>
        public void remove_Change (_DBasicIdeCtlEvents_ChangeEventHandler handler) {
            lock (this) {
                Int32 count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++) {
                    _DBasicIdeCtlEvents_SinkHelper eventSink = (_DBasicIdeCtlEvents_SinkHelper) (m_aEventSinkHelpers[index]);
                    if (eventSink.m_ChangeDelegate != null && eventSink.m_ChangeDelegate.Equals(handler)) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                        if (count == 1) {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Only stores the container and makes no COM call. The connection point is looked up
        /// later, on the first add.
        /// </summary>
        public _DBasicIdeCtlEvents_EventProvider(Object container) {
            // The cast to the container interface throws InvalidCastException for an object that
            // does not support it. A null container is stored as it is, and the first add then
            // fails inside Init.
            m_ConnectionPointContainer = (UCOMIConnectionPointContainer)container;
        }

        /// <summary>
        /// Takes no lock, unlike the add and remove methods.
        /// </summary>
        public void Dispose() {
            // Calls Finalize directly instead of waiting for the garbage collector to do it.
            Finalize();
            // SuppressFinalize keeps the runtime from calling this object's finalizer later, after
            // Finalize has already been called here.
            GC.SuppressFinalize(this);
        }
    }
}
