/*
 * Connects .NET handlers to a COM object's member create, delete, rename and replace
 * notifications. The constructor stores the object as a connection-point container, and the first
 * subscription runs Init to look up one connection point and create the sink list. Each add
 * advises a new sink holding a single delegate and keeps it with its cookie. Each remove unadvises
 * the first sink holding an equal delegate and releases the connection point when that sink was
 * the only one, so the next add runs Init again. Every add and remove locks on the instance.
 */
namespace GARRETRA
{
  using System;
  using System.Runtime.InteropServices;

  /// <summary>
  ///The CILibrefEvents_EventProvider class implements all the logic to wire up the eventsource of the object.
  /// </summary>
  internal sealed partial class CILibrefEvents_EventProvider : CILibrefEvents_Event, IDisposable
  {
    private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
    /// <summary>
    /// Advised sinks in subscription order; Init creates this list together with m_ConnectionPoint,
    /// and the last removal sets both to null.
    /// </summary>
    private System.Collections.ArrayList m_aEventSinkHelpers;
    private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

    #region "Constructor"
    private void Init()
    {
			
      System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
      Guid connectionPointId = new System.Guid(new byte[] {
                24,
                90,
                0,
                4,
                158,
                164,
                209,
                17,
                159,
                130,
                0,
                96,
                151,
                14,
                119,
                233});
      // The fixed interface id picks the connection point; a failed lookup comes back as an
      // exception from the add call, and the list is then not created.
      m_ConnectionPointContainer.FindConnectionPoint(ref connectionPointId, out connectionPoint);
      m_ConnectionPoint = connectionPoint;
      m_aEventSinkHelpers = new System.Collections.ArrayList();
    }
    #endregion

    #region "Event subscriptions"
    public void add_MemberCreate(CILibrefEvents_MemberCreateEventHandler handler)
    {
      // Locking the instance serializes adds and removes, so only one caller can run Init for a
      // released provider and the list is not changed by two of these methods at once.
      lock (this) {
        if (m_ConnectionPoint == null) {
          Init();
        }

        CILibrefEvents_SinkHelper eventSinkHelper = new CILibrefEvents_SinkHelper();
        int cookie = 0;
        // Advise returns the cookie that Unadvise needs later; the sink joins the list only after
        // Advise succeeds, so a failed Advise leaves no entry behind.
        m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
        eventSinkHelper.m_dwCookie = cookie;
        // Only the create delegate is set, so this sink ignores the delete, rename and replace
        // calls the source also makes on it.
        eventSinkHelper.m_MemberCreateDelegate = handler;
        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    public void remove_MemberCreate(CILibrefEvents_MemberCreateEventHandler handler)
    {
      lock (this) {
        // A null list means nothing is advised, so removing does nothing; a handler that matches
        // no sink also leaves the state unchanged.
        if (m_aEventSinkHelpers != null) {
          int totalSinks = m_aEventSinkHelpers.Count;
          for (int i = 0; i < totalSinks; i++) {
            CILibrefEvents_SinkHelper eventSinkHelper = (CILibrefEvents_SinkHelper)m_aEventSinkHelpers[i];
            // Delegate equality compares target and method, so the first sink built from an equal
            // handler is removed; a handler added twice needs two removals.
            if (eventSinkHelper.m_MemberCreateDelegate != null && eventSinkHelper.m_MemberCreateDelegate.Equals(handler)) {
              m_aEventSinkHelpers.RemoveAt(i);
              m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);

              // And if it just happened to be the last eventhandler we might as well release the connectionpoint
              if (totalSinks == 1) {
                // totalSinks was counted before RemoveAt, so 1 means the list is now empty; with
                // one create sink and one rename sink, removing either keeps the connection point.
                Marshal.ReleaseComObject(m_ConnectionPoint);
                m_ConnectionPoint = null;
                // With both fields null the provider is back in its starting state, and the next
                // add looks up a fresh connection point.
                m_aEventSinkHelpers = null;
              }
              break;
            }
          }
        }
      }
    }

    public void add_MemberDelete(CILibrefEvents_MemberDeleteEventHandler handler)
    {
      lock (this) {
        if (m_ConnectionPoint == null) {
          Init();
        }

        CILibrefEvents_SinkHelper eventSinkHelper = new CILibrefEvents_SinkHelper();
        int cookie = 0;
        m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
        eventSinkHelper.m_dwCookie = cookie;
        // Sink for delete notifications only; its other delegates stay null.
        eventSinkHelper.m_MemberDeleteDelegate = handler;
        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    public void remove_MemberDelete(CILibrefEvents_MemberDeleteEventHandler handler)
    {
      lock (this) {
        if (m_aEventSinkHelpers != null) {
          int totalSinks = m_aEventSinkHelpers.Count;
          for (int i = 0; i < totalSinks; i++) {
            CILibrefEvents_SinkHelper eventSinkHelper = (CILibrefEvents_SinkHelper)m_aEventSinkHelpers[i];
            // Matches delete delegates only, so sinks made for the other events are skipped.
            if (eventSinkHelper.m_MemberDeleteDelegate != null && eventSinkHelper.m_MemberDeleteDelegate.Equals(handler)) {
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

    public void add_MemberRename(CILibrefEvents_MemberRenameEventHandler handler)
    {
      lock (this) {
        if (m_ConnectionPoint == null) {
          Init();
        }

        CILibrefEvents_SinkHelper eventSinkHelper = new CILibrefEvents_SinkHelper();
        int cookie = 0;
        m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
        eventSinkHelper.m_dwCookie = cookie;
        // Sink for rename notifications only; its other delegates stay null.
        eventSinkHelper.m_MemberRenameDelegate = handler;
        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    public void remove_MemberRename(CILibrefEvents_MemberRenameEventHandler handler)
    {
      lock (this) {
        if (m_aEventSinkHelpers != null) {
          int totalSinks = m_aEventSinkHelpers.Count;
          for (int i = 0; i < totalSinks; i++) {
            CILibrefEvents_SinkHelper eventSinkHelper = (CILibrefEvents_SinkHelper)m_aEventSinkHelpers[i];
            // Matches rename delegates only; the count rule for releasing is the same as in
            // remove_MemberCreate.
            if (eventSinkHelper.m_MemberRenameDelegate != null && eventSinkHelper.m_MemberRenameDelegate.Equals(handler)) {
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

    public void add_MemberReplace(CILibrefEvents_MemberReplaceEventHandler handler)
    {
      lock (this) {
        if (m_ConnectionPoint == null) {
          Init();
        }

        CILibrefEvents_SinkHelper eventSinkHelper = new CILibrefEvents_SinkHelper();
        int cookie = 0;
        m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
        eventSinkHelper.m_dwCookie = cookie;
        // Sink for replace notifications only; its other delegates stay null.
        eventSinkHelper.m_MemberReplaceDelegate = handler;
        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    public void remove_MemberReplace(CILibrefEvents_MemberReplaceEventHandler handler)
    {
      lock (this) {
        if (m_aEventSinkHelpers != null) {
          int totalSinks = m_aEventSinkHelpers.Count;
          for (int i = 0; i < totalSinks; i++) {
            CILibrefEvents_SinkHelper eventSinkHelper = (CILibrefEvents_SinkHelper)m_aEventSinkHelpers[i];
            // Matches replace delegates only; the count rule for releasing is the same as in
            // remove_MemberCreate.
            if (eventSinkHelper.m_MemberReplaceDelegate != null && eventSinkHelper.m_MemberReplaceDelegate.Equals(handler)) {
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
		
    public CILibrefEvents_EventProvider(object container)
      : base()
    {
      // The cast throws InvalidCastException if the object has no connection points; no COM call
      // is made until the first add.
      m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;
    }
  }
}
