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
    private System.Collections.ArrayList m_aEventSinkHelpers;
    private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

    #region "Constructor"
    /// <summary>
    /// Same lazy lookup as the file-events provider, but against the member-event interface ID
    /// below.
    /// </summary>
    private void Init()
    {
			
      System.Runtime.InteropServices.ComTypes.IConnectionPoint tmpConnectionPoint = null;
      Guid tmpIID = new System.Guid(new byte[] {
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
      // A container without this connection point makes the call throw, and the next add retries.
      m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
      m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(tmpConnectionPoint));
      m_aEventSinkHelpers = new System.Collections.ArrayList();
    }
    #endregion

    #region "Event subscriptions"
    public void add_MemberCreate(CILibrefEvents_MemberCreateEventHandler handler)
    {
      // Serializes subscription changes for all four member events, which share one connection
      // point and one sink list.
      lock (this) {
        if ((m_ConnectionPoint == null)) {
          Init();
        }

        // One sink per handler; this sink answers only MemberCreate.
        CILibrefEvents_SinkHelper eventSinkHelper = new CILibrefEvents_SinkHelper();
        int tmpCookie = 0;
        m_ConnectionPoint.Advise(eventSinkHelper, out tmpCookie);
        eventSinkHelper.m_dwCookie = tmpCookie;
        eventSinkHelper.m_MemberCreateDelegate = handler;
        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    public void remove_MemberCreate(CILibrefEvents_MemberCreateEventHandler handler)
    {
      lock (this) {
        if ((m_aEventSinkHelpers != null)) {
          int tmpKey = m_aEventSinkHelpers.Count;
          for (int tmpIndex = 0; (tmpIndex < tmpKey); tmpIndex++) {
            CILibrefEvents_SinkHelper eventSinkHelper = ((CILibrefEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
            // Matches on the MemberCreate delegate only, so a sink created for another member
            // event is never removed here.
            if (((eventSinkHelper.m_MemberCreateDelegate != null) && (((((System.Delegate)(eventSinkHelper.m_MemberCreateDelegate)).Equals(handler) == true)) == true))) {
              m_aEventSinkHelpers.RemoveAt(tmpIndex);
              m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);

              // And if it just happened to be the last eventhandler we might as well release the connectionpoint
              if ((tmpKey == 1)) {
                // The count was 1 before removal, so no handler of any of the four member events
                // remains on this connection point.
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

    public void add_MemberDelete(CILibrefEvents_MemberDeleteEventHandler handler)
    {
      lock (this) {
        if ((m_ConnectionPoint == null)) {
          Init();
        }

        CILibrefEvents_SinkHelper eventSinkHelper = new CILibrefEvents_SinkHelper();
        int tmpCookie = 0;
        m_ConnectionPoint.Advise(eventSinkHelper, out tmpCookie);
        eventSinkHelper.m_dwCookie = tmpCookie;
        eventSinkHelper.m_MemberDeleteDelegate = handler;
        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    public void remove_MemberDelete(CILibrefEvents_MemberDeleteEventHandler handler)
    {
      lock (this) {
        if ((m_aEventSinkHelpers != null)) {
          int tmpKey = m_aEventSinkHelpers.Count;
          for (int tmpIndex = 0; (tmpIndex < tmpKey); tmpIndex++) {
            CILibrefEvents_SinkHelper eventSinkHelper = ((CILibrefEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
            if (((eventSinkHelper.m_MemberDeleteDelegate != null) && (((((System.Delegate)(eventSinkHelper.m_MemberDeleteDelegate)).Equals(handler) == true)) == true))) {
              m_aEventSinkHelpers.RemoveAt(tmpIndex);
              m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);

              // And if it just happened to be the last eventhandler we might as well release the connectionpoint
              if ((tmpKey == 1)) {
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
        if ((m_ConnectionPoint == null)) {
          Init();
        }

        CILibrefEvents_SinkHelper eventSinkHelper = new CILibrefEvents_SinkHelper();
        int tmpCookie = 0;
        m_ConnectionPoint.Advise(eventSinkHelper, out tmpCookie);
        eventSinkHelper.m_dwCookie = tmpCookie;
        eventSinkHelper.m_MemberRenameDelegate = handler;
        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    public void remove_MemberRename(CILibrefEvents_MemberRenameEventHandler handler)
    {
      lock (this) {
        if ((m_aEventSinkHelpers != null)) {
          int tmpKey = m_aEventSinkHelpers.Count;
          for (int tmpIndex = 0; (tmpIndex < tmpKey); tmpIndex++) {
            CILibrefEvents_SinkHelper eventSinkHelper = ((CILibrefEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
            if (((eventSinkHelper.m_MemberRenameDelegate != null) && (((((System.Delegate)(eventSinkHelper.m_MemberRenameDelegate)).Equals(handler) == true)) == true))) {
              m_aEventSinkHelpers.RemoveAt(tmpIndex);
              m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);

              // And if it just happened to be the last eventhandler we might as well release the connectionpoint
              if ((tmpKey == 1)) {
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
        if ((m_ConnectionPoint == null)) {
          Init();
        }

        CILibrefEvents_SinkHelper eventSinkHelper = new CILibrefEvents_SinkHelper();
        int tmpCookie = 0;
        m_ConnectionPoint.Advise(eventSinkHelper, out tmpCookie);
        eventSinkHelper.m_dwCookie = tmpCookie;
        eventSinkHelper.m_MemberReplaceDelegate = handler;
        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    public void remove_MemberReplace(CILibrefEvents_MemberReplaceEventHandler handler)
    {
      lock (this) {
        if ((m_aEventSinkHelpers != null)) {
          int tmpKey = m_aEventSinkHelpers.Count;
          for (int tmpIndex = 0; (tmpIndex < tmpKey); tmpIndex++) {
            CILibrefEvents_SinkHelper eventSinkHelper = ((CILibrefEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
            if (((eventSinkHelper.m_MemberReplaceDelegate != null) && (((((System.Delegate)(eventSinkHelper.m_MemberReplaceDelegate)).Equals(handler) == true)) == true))) {
              m_aEventSinkHelpers.RemoveAt(tmpIndex);
              m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);

              // And if it just happened to be the last eventhandler we might as well release the connectionpoint
              if ((tmpKey == 1)) {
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
      // Same finalization-then-suppress step as the file-events provider.
      typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null); GC.SuppressFinalize(this);
    }
    #endregion
		
    public CILibrefEvents_EventProvider(object container)
      : base()
    {
      // Throws InvalidCastException when the container lacks IConnectionPointContainer; the
      // connection point itself is found on the first add.
      m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
    }
  }
}
