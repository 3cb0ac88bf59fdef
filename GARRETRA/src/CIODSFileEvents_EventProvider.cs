/*
 * Lets managed code subscribe delegates to file events of a COM object through its connection
 * point. The constructor keeps the object as an IConnectionPointContainer. The first add call,
 * through Init, looks up the connection point and creates the sink list. Each add advises a new
 * CIODSFileEvents_SinkHelper that holds just that delegate and its cookie. Each remove finds the
 * first helper with an equal delegate and unadvises it; when that was the last helper, it releases
 * the connection point and drops the list, so the next add starts over. All adds and removes lock
 * on the provider itself.
 */
namespace GARRETRA
{
  using System;
  using System.Runtime.InteropServices;

  /// <summary>
  ///The CIODSFileEvents_EventProvider class implements all the logic to wire up the eventsource of the object.
  /// </summary>
  internal sealed partial class CIODSFileEvents_EventProvider : CIODSFileEvents_Event, IDisposable
  {
    /// <summary>
    /// Set once by the constructor. Init asks it for the connection point whenever that point is
    /// null.
    /// </summary>
    private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
    /// <summary>
    /// Holds one helper per successful add, in add order. It is null before the first add and again
    /// after the last remove, which is why every remove method checks it first.
    /// </summary>
    private System.Collections.ArrayList m_aEventSinkHelpers;
    /// <summary>
    /// The point that every helper is advised on. Null means it has not been found yet or was
    /// released after the last remove, and that is what makes an add call Init.
    /// </summary>
    private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

    #region "Constructor"
    /// <summary>
    /// Finds the connection point for the interface id built from the fixed bytes below, then
    /// starts an empty helper list. If the lookup throws, m_ConnectionPoint stays null, the calling
    /// add passes the exception on, and nothing is advised.
    /// </summary>
    private void Init()
    {
			
      System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
      // Guid(byte[]) requires exactly 16 bytes; any other length throws ArgumentException.
      Guid connectionPointId = new System.Guid(new byte[] {
                192,
                147,
                93,
                5,
                218,
                103,
                212,
                17,
                135,
                186,
                0,
                192,
                79,
                66,
                44,
                87});
      m_ConnectionPointContainer.FindConnectionPoint(ref connectionPointId, out connectionPoint);
      m_ConnectionPoint = connectionPoint;
      m_aEventSinkHelpers = new System.Collections.ArrayList();
    }
    #endregion

    #region "Event subscriptions"
    /// <summary>
    /// Each call advises a new helper, so adding the same handler twice creates two connections and
    /// two callbacks per event. Advise runs before the cookie and delegate are stored and before
    /// the helper joins the list, so if Advise throws, the list is unchanged.
    /// </summary>
    public void add_FileOpen(CIODSFileEvents_FileOpenEventHandler handler)
    {
      // Locking on the provider serializes Init, Advise and list changes with every remove method.
      lock (this) {
        if (m_ConnectionPoint == null) {
          Init();
        }

        CIODSFileEvents_SinkHelper eventSinkHelper = new CIODSFileEvents_SinkHelper();
        int cookie = 0;
        m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
        eventSinkHelper.m_dwCookie = cookie;
        eventSinkHelper.m_FileOpenDelegate = handler;
        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    /// <summary>
    /// Removes only the first helper whose FileOpen delegate equals the handler; Delegate.Equals
    /// matches the same method on the same target. A handler that was never added, or a call made
    /// before any add, does nothing.
    /// </summary>
    public void remove_FileOpen(CIODSFileEvents_FileOpenEventHandler handler)
    {
      lock (this) {
        if (m_aEventSinkHelpers != null) {
          int totalSinks = m_aEventSinkHelpers.Count;
          // Example: with helpers [A, B] and B's handler passed in, totalSinks is 2 and i = 1
          // matches. RemoveAt(1) leaves [A], the connection point is kept, and the break ends the
          // loop.
          for (int i = 0; i < totalSinks; i++) {
            CIODSFileEvents_SinkHelper eventSinkHelper = (CIODSFileEvents_SinkHelper)m_aEventSinkHelpers[i];
            // The other add methods don't set this field, and the null test passes over any helper
            // whose FileOpen delegate is unset.
            if (eventSinkHelper.m_FileOpenDelegate != null && eventSinkHelper.m_FileOpenDelegate.Equals(handler)) {
              m_aEventSinkHelpers.RemoveAt(i);
              // Unadvise takes the cookie that the add call stored when it advised this helper.
              m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);

              // And if it just happened to be the last eventhandler we might as well release the connectionpoint
              if (totalSinks == 1) {
                // totalSinks holds the count from before RemoveAt, so 1 means the list is now empty.
                // Nulling both fields below makes the next add call Init again and the next remove
                // return at once.
                Marshal.ReleaseComObject(m_ConnectionPoint);
                m_ConnectionPoint = null;
                m_aEventSinkHelpers = null;
              }
              // This break is required: after RemoveAt the list is one shorter than totalSinks, so
              // continuing the loop could index past its end.
              break;
            }
          }
        }
      }
    }

    /// <summary>
    /// Same steps as add_FileOpen, with the handler stored in the FileClose delegate.
    /// </summary>
    public void add_FileClose(CIODSFileEvents_FileCloseEventHandler handler)
    {
      lock (this) {
        if (m_ConnectionPoint == null) {
          Init();
        }

        CIODSFileEvents_SinkHelper eventSinkHelper = new CIODSFileEvents_SinkHelper();
        int cookie = 0;
        m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
        eventSinkHelper.m_dwCookie = cookie;
        eventSinkHelper.m_FileCloseDelegate = handler;
        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    /// <summary>
    /// Same search and release as remove_FileOpen, matched on the FileClose delegate.
    /// </summary>
    public void remove_FileClose(CIODSFileEvents_FileCloseEventHandler handler)
    {
      lock (this) {
        if (m_aEventSinkHelpers != null) {
          int totalSinks = m_aEventSinkHelpers.Count;
          for (int i = 0; i < totalSinks; i++) {
            CIODSFileEvents_SinkHelper eventSinkHelper = (CIODSFileEvents_SinkHelper)m_aEventSinkHelpers[i];
            if (eventSinkHelper.m_FileCloseDelegate != null && eventSinkHelper.m_FileCloseDelegate.Equals(handler)) {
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

    /// <summary>
    /// Same steps as add_FileOpen, with the handler stored in the DirectoryBegin delegate.
    /// </summary>
    public void add_DirectoryBegin(CIODSFileEvents_DirectoryBeginEventHandler handler)
    {
      lock (this) {
        if (m_ConnectionPoint == null) {
          Init();
        }

        CIODSFileEvents_SinkHelper eventSinkHelper = new CIODSFileEvents_SinkHelper();
        int cookie = 0;
        m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
        eventSinkHelper.m_dwCookie = cookie;
        eventSinkHelper.m_DirectoryBeginDelegate = handler;
        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    /// <summary>
    /// Matches on the DirectoryBegin delegate; otherwise it works like remove_FileOpen, including
    /// the release after the last helper.
    /// </summary>
    public void remove_DirectoryBegin(CIODSFileEvents_DirectoryBeginEventHandler handler)
    {
      lock (this) {
        if (m_aEventSinkHelpers != null) {
          int totalSinks = m_aEventSinkHelpers.Count;
          for (int i = 0; i < totalSinks; i++) {
            CIODSFileEvents_SinkHelper eventSinkHelper = (CIODSFileEvents_SinkHelper)m_aEventSinkHelpers[i];
            if (eventSinkHelper.m_DirectoryBeginDelegate != null && eventSinkHelper.m_DirectoryBeginDelegate.Equals(handler)) {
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

    /// <summary>
    /// Same steps as add_FileOpen, with the handler stored in the DirectoryEnd delegate.
    /// </summary>
    public void add_DirectoryEnd(CIODSFileEvents_DirectoryEndEventHandler handler)
    {
      lock (this) {
        if (m_ConnectionPoint == null) {
          Init();
        }

        CIODSFileEvents_SinkHelper eventSinkHelper = new CIODSFileEvents_SinkHelper();
        int cookie = 0;
        m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
        eventSinkHelper.m_dwCookie = cookie;
        eventSinkHelper.m_DirectoryEndDelegate = handler;
        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    /// <summary>
    /// Matches on the DirectoryEnd delegate; a second equal handler stays attached until another
    /// remove call.
    /// </summary>
    public void remove_DirectoryEnd(CIODSFileEvents_DirectoryEndEventHandler handler)
    {
      lock (this) {
        if (m_aEventSinkHelpers != null) {
          int totalSinks = m_aEventSinkHelpers.Count;
          for (int i = 0; i < totalSinks; i++) {
            CIODSFileEvents_SinkHelper eventSinkHelper = (CIODSFileEvents_SinkHelper)m_aEventSinkHelpers[i];
            if (eventSinkHelper.m_DirectoryEndDelegate != null && eventSinkHelper.m_DirectoryEndDelegate.Equals(handler)) {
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

    /// <summary>
    /// Same steps as add_FileOpen, with the handler stored in the OutputElement delegate.
    /// </summary>
    public void add_OutputElement(CIODSFileEvents_OutputElementEventHandler handler)
    {
      lock (this) {
        if (m_ConnectionPoint == null) {
          Init();
        }

        CIODSFileEvents_SinkHelper eventSinkHelper = new CIODSFileEvents_SinkHelper();
        int cookie = 0;
        m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
        eventSinkHelper.m_dwCookie = cookie;
        eventSinkHelper.m_OutputElementDelegate = handler;
        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    /// <summary>
    /// Matches on the OutputElement delegate; it does nothing when the list is null.
    /// </summary>
    public void remove_OutputElement(CIODSFileEvents_OutputElementEventHandler handler)
    {
      lock (this) {
        if (m_aEventSinkHelpers != null) {
          int totalSinks = m_aEventSinkHelpers.Count;
          for (int i = 0; i < totalSinks; i++) {
            CIODSFileEvents_SinkHelper eventSinkHelper = (CIODSFileEvents_SinkHelper)m_aEventSinkHelpers[i];
            if (eventSinkHelper.m_OutputElementDelegate != null && eventSinkHelper.m_OutputElementDelegate.Equals(handler)) {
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

    /// <summary>
    /// Same steps as add_FileOpen, with the handler stored in the AnchorElement delegate.
    /// </summary>
    public void add_AnchorElement(CIODSFileEvents_AnchorElementEventHandler handler)
    {
      lock (this) {
        if (m_ConnectionPoint == null) {
          Init();
        }

        CIODSFileEvents_SinkHelper eventSinkHelper = new CIODSFileEvents_SinkHelper();
        int cookie = 0;
        m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
        eventSinkHelper.m_dwCookie = cookie;
        eventSinkHelper.m_AnchorElementDelegate = handler;
        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    /// <summary>
    /// Matches on the AnchorElement delegate; the loop bound is the count taken before removal,
    /// which the break keeps in range.
    /// </summary>
    public void remove_AnchorElement(CIODSFileEvents_AnchorElementEventHandler handler)
    {
      lock (this) {
        if (m_aEventSinkHelpers != null) {
          int totalSinks = m_aEventSinkHelpers.Count;
          for (int i = 0; i < totalSinks; i++) {
            CIODSFileEvents_SinkHelper eventSinkHelper = (CIODSFileEvents_SinkHelper)m_aEventSinkHelpers[i];
            if (eventSinkHelper.m_AnchorElementDelegate != null && eventSinkHelper.m_AnchorElementDelegate.Equals(handler)) {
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
    /// <summary>
    /// C# does not allow a direct call to Finalize, so it is reached through reflection.
    /// GC.SuppressFinalize then stops the collector from running it again for this object.
    /// </summary>
    public void Dispose()
    {
      typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null); GC.SuppressFinalize(this);
    }
    #endregion
		
    /// <summary>
    /// The cast throws InvalidCastException if the container does not implement
    /// IConnectionPointContainer. Nothing is looked up until the first add.
    /// </summary>
    public CIODSFileEvents_EventProvider(object container)
      : base()
    {
      m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;
    }
  }
}
