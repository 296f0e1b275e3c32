/*
 * Lets managed handlers subscribe to a COM object's Closed event through its connection point.
 * Each added handler gets its own sink helper, which is advised on the connection point, and the
 * returned cookie is kept so that the sink can be unadvised later. The connection point and sink
 * list are created lazily on the first add and are dropped when the last sink is removed. Both add
 * and remove lock on the instance, so they never interleave.
 */
#pragma warning disable 1591

using System;

namespace VELBENIA
{
    /// <summary>
    /// _IAutoParmEvents_EventProvider
    /// </summary>
    internal sealed partial class _IAutoParmEvents_EventProvider : _IAutoParmEvents_Event, IDisposable
    {
        /// <summary>
        /// Set once in the constructor and kept, so that Init can look up the connection point
        /// again after it has been released.
        /// </summary>
        System.Runtime.InteropServices.UCOMIConnectionPointContainer m_ConnectionPointContainer; 
        System.Collections.ArrayList m_aEventSinkHelpers;
        System.Runtime.InteropServices.UCOMIConnectionPoint  m_ConnectionPoint;

        private void Init()
        {  
            System.Runtime.InteropServices.UCOMIConnectionPoint tmp = null;
            System.Guid IID_Event = new System.Guid(new byte[]{0xf4,0xbc,0x0a,0xb2,0x5b,0x38,0xd3,0x11,0x8f,0x7f,0x00,0x00,0x86,0x1e,0xf0,0x1d});
            // Init runs only while m_ConnectionPoint is null, so the lookup happens once per
            // active subscription period.
            m_ConnectionPointContainer.FindConnectionPoint(ref IID_Event, out tmp);
            m_ConnectionPoint = tmp;
            // A fresh list is made together with the connection point, so both exist or are null
            // together.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        public void add_Closed(_IAutoParmEvents_ClosedEventHandler handler)
        {
            lock(this)
            {
                if(null == m_ConnectionPoint) 
                    Init();
                _IAutoParmEvents_SinkHelper eventSinkHelper = new _IAutoParmEvents_SinkHelper();
                int dwCookie=0;
                // Advise runs first so the cookie it returns can be stored on the sink for
                // Unadvise.
                m_ConnectionPoint.Advise(eventSinkHelper, out dwCookie);
                eventSinkHelper.m_dwCookie = dwCookie;
                eventSinkHelper.m_ClosedDelegate = handler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }
        public void remove_Closed(_IAutoParmEvents_ClosedEventHandler handler)
        {
            lock(this)
            {
                if(null == m_aEventSinkHelpers)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for(int i=0;i<count;i++)
                {
                    _IAutoParmEvents_SinkHelper eventSinkHelper = (_IAutoParmEvents_SinkHelper)m_aEventSinkHelpers[i];
                    // Only the first matching sink is removed because of the break, so a handler
                    // added twice needs two removals.
                    if(eventSinkHelper.m_ClosedDelegate != null && eventSinkHelper.m_ClosedDelegate.Equals(handler))
                    {
                        m_aEventSinkHelpers.RemoveAt(i);
                        m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                        // The count was read before RemoveAt, so 1 means the list is now empty;
                        // nulling both fields lets the next add_Closed call Init again.
                        if(count == 1)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                    
                }
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pConnectionPointContainer">connection point container</param>
        public _IAutoParmEvents_EventProvider(Object pConnectionPointContainer)
        {
            m_ConnectionPointContainer = (System.Runtime.InteropServices.UCOMIConnectionPointContainer)pConnectionPointContainer;
        }

        /// <summary>
        /// Dispose of members
        /// </summary>
        public void Dispose()
        {
            // Runs the Finalize cleanup now, then tells the GC not to run it a second time.
            Finalize();
            System.GC.SuppressFinalize(this);
        }
    }
}
