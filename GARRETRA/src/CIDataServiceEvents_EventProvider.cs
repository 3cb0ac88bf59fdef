/*
 * Connects .NET handlers to a COM object's library assign and deassign notifications. The
 * constructor only stores the object as a connection-point container, and the first subscription
 * runs Init, which looks up one connection point and creates the sink list. Each add builds a sink
 * helper holding a single delegate, advises it on the connection point and keeps it with its
 * cookie. Each remove unadvises the first sink holding an equal delegate and releases the
 * connection point when that sink was the only one, so a later add starts over through Init. Every
 * subscription change locks on the instance.
 */
namespace GARRETRA
{
  using System;
  using System.Runtime.InteropServices;

  /// <summary>
  ///The CIDataServiceEvents_EventProvider class implements all the logic to wire up the eventsource of the object.
  /// </summary>
  internal sealed partial class CIDataServiceEvents_EventProvider : CIDataServiceEvents_Event, IDisposable
  {
    private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
    /// <summary>
    /// Sinks currently advised, in subscription order; Init creates this list together with
    /// m_ConnectionPoint and the last removal clears both, so the two are null or set together.
    /// </summary>
    private System.Collections.ArrayList m_aEventSinkHelpers;
    private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

    #region "Constructor"
    private void Init()
    {
			
      System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
      Guid connectionPointId = new System.Guid(new byte[] {
                96,
                68,
                21,
                166,
                131,
                147,
                210,
                17,
                185,
                77,
                0,
                192,
                79,
                129,
                152,
                198});
      // The fixed interface id selects which of the container's connection points to use; a failed
      // lookup comes back as an exception from the add call before any sink is advised.
      m_ConnectionPointContainer.FindConnectionPoint(ref connectionPointId, out connectionPoint);
      m_ConnectionPoint = connectionPoint;
      m_aEventSinkHelpers = new System.Collections.ArrayList();
    }
    #endregion

    #region "Event subscriptions"
    public void add_LibraryAssign(CIDataServiceEvents_LibraryAssignEventHandler handler)
    {
      // Locking the instance serializes adds and removes, so two first subscriptions cannot both
      // run Init and the list is not changed by two of these methods at once.
      lock (this) {
        if (m_ConnectionPoint == null) {
          Init();
        }

        CIDataServiceEvents_SinkHelper eventSinkHelper = new CIDataServiceEvents_SinkHelper();
        int cookie = 0;
        // Advise registers the sink with the COM source and returns the cookie that Unadvise needs
        // later; the sink joins the list only after Advise succeeds, so a failed Advise leaves no
        // entry.
        m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
        eventSinkHelper.m_dwCookie = cookie;
        // Only the assign delegate is set, so this sink ignores deassign notifications even though
        // the source calls it for both.
        eventSinkHelper.m_LibraryAssignDelegate = handler;
        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    public void remove_LibraryAssign(CIDataServiceEvents_LibraryAssignEventHandler handler)
    {
      lock (this) {
        if (m_aEventSinkHelpers != null) {
          int totalSinks = m_aEventSinkHelpers.Count;
          for (int i = 0; i < totalSinks; i++) {
            CIDataServiceEvents_SinkHelper eventSinkHelper = (CIDataServiceEvents_SinkHelper)m_aEventSinkHelpers[i];
            // Delegate equality compares target and method, so the first sink built from an equal
            // handler is the one removed; a handler added twice needs two removals, and an unknown
            // handler changes nothing.
            if (eventSinkHelper.m_LibraryAssignDelegate != null && eventSinkHelper.m_LibraryAssignDelegate.Equals(handler)) {
              m_aEventSinkHelpers.RemoveAt(i);
              m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);

              // And if it just happened to be the last eventhandler we might as well release the connectionpoint
              if (totalSinks == 1) {
                // totalSinks was counted before RemoveAt, so 1 means the list is now empty; with
                // one assign sink and one deassign sink, removing either keeps the connection
                // point.
                Marshal.ReleaseComObject(m_ConnectionPoint);
                m_ConnectionPoint = null;
                // Clearing both fields returns the provider to its starting state, so the next add
                // runs Init for a fresh connection point.
                m_aEventSinkHelpers = null;
              }
              break;
            }
          }
        }
      }
    }

    public void add_LibraryDeassign(CIDataServiceEvents_LibraryDeassignEventHandler handler)
    {
      lock (this) {
        if (m_ConnectionPoint == null) {
          Init();
        }

        CIDataServiceEvents_SinkHelper eventSinkHelper = new CIDataServiceEvents_SinkHelper();
        int cookie = 0;
        m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
        eventSinkHelper.m_dwCookie = cookie;
        eventSinkHelper.m_LibraryDeassignDelegate = handler;
        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    public void remove_LibraryDeassign(CIDataServiceEvents_LibraryDeassignEventHandler handler)
    {
      lock (this) {
        if (m_aEventSinkHelpers != null) {
          int totalSinks = m_aEventSinkHelpers.Count;
          for (int i = 0; i < totalSinks; i++) {
            CIDataServiceEvents_SinkHelper eventSinkHelper = (CIDataServiceEvents_SinkHelper)m_aEventSinkHelpers[i];
            // Matches on the deassign delegate only, so a sink created by add_LibraryAssign is
            // skipped here.
            if (eventSinkHelper.m_LibraryDeassignDelegate != null && eventSinkHelper.m_LibraryDeassignDelegate.Equals(handler)) {
              m_aEventSinkHelpers.RemoveAt(i);
              m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);

              // And if it just happened to be the last eventhandler we might as well release the connectionpoint
              if (totalSinks == 1) {
                Marshal.ReleaseComObject(m_ConnectionPoint);
                m_ConnectionPoint = null;
                m_aEventSinkHelpers = null;
              }
              break;
            }
          }
        }
      }
    }
    #endregion

    #region "Dispose"
    public void Dispose()
    {
      // C# does not allow a direct call to Finalize, so it is invoked through reflection;
      // SuppressFinalize then keeps the runtime from finalizing this object again later.
      typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null); GC.SuppressFinalize(this);
    }
    #endregion
		
    public CIDataServiceEvents_EventProvider(object container)
      : base()
    {
      // The cast throws InvalidCastException if the object has no connection points; no COM call
      // is made until the first add.
      m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;
    }
  }
}
