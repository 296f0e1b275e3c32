/*
 * Connects .NET handlers for the Closed event to a COM connection point. The constructor takes the
 * source as a connection point container. The first add looks up the connection point, and each
 * add advises a new sink helper holding the delegate and its cookie. Removal unadvises the first
 * matching helper and, after the last one, releases the connection point so a later add looks it
 * up again.
 */
namespace VELBENIA
{
	using System;
	using System.Runtime.InteropServices;

	internal sealed partial class _IAutoFillEvents_EventProvider : _IAutoFillEvents_Event, IDisposable
	{
		public _IAutoFillEvents_EventProvider(Object UnkSrc)
		{
			m_ConnectionPointContainer = (UCOMIConnectionPointContainer) UnkSrc;
		}

		public void add_Closed(_IAutoFillEvents_ClosedEventHandler theDelegate)
		{
			lock(this)
			{
				if (m_ConnectionPoint == null)
					Init();

				_IAutoFillEvents_SinkHelper  SinkHelper = new _IAutoFillEvents_SinkHelper();
				int Cookie;

				// Each add advises its own sink, so adding one delegate twice gives two
				// subscriptions, each needing its own remove.
				m_ConnectionPoint.Advise(SinkHelper, out Cookie);
				SinkHelper.m_dwCookie     = Cookie;
				SinkHelper.m_ClosedDelegate = theDelegate;
				m_aEventSinkHelpers.Add(SinkHelper);
			}
		}

		public void remove_Closed(_IAutoFillEvents_ClosedEventHandler theDelegate)
		{
			lock(this)
			{
				int Count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
				for (int i = 0; i < Count; i++)
				{
					_IAutoFillEvents_SinkHelper TempSinkHelper = (_IAutoFillEvents_SinkHelper)m_aEventSinkHelpers[i];

					if ((TempSinkHelper.m_ClosedDelegate != null) &&
						(TempSinkHelper.m_ClosedDelegate.Equals(theDelegate)))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(TempSinkHelper.m_dwCookie);

						// Count was read before RemoveAt, so 1 means the list is now empty.
						if (Count == 1)
						{
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
		}

		private void Init()
		{
			UCOMIConnectionPoint TempConnectionPoint = null;
			// Identifies the outgoing event interface whose connection point is requested.
			Guid TempGuid = new Guid( 0xB20ABCF1, 0x385B, 0x11D3, 0x8F, 0x7F, 0, 0, 0x86, 0x1E, 0xF0, 0x1D );
			m_ConnectionPointContainer.FindConnectionPoint( ref TempGuid, out TempConnectionPoint);
			m_ConnectionPoint = TempConnectionPoint;
			m_aEventSinkHelpers = new System.Collections.ArrayList();
		}

		public void Dispose()
		{
			Finalize();
			GC.SuppressFinalize(this);
		}

		private UCOMIConnectionPointContainer m_ConnectionPointContainer;
		private System.Collections.ArrayList m_aEventSinkHelpers;
		private UCOMIConnectionPoint m_ConnectionPoint;
	}
}
