namespace GARRETRA
{
  using System;
  using System.Runtime.InteropServices;

  /// <summary>
  ///The CIODSFileEvents_EventProvider class implements all the logic to wire up the eventsource of the object.
  /// </summary>
  internal sealed partial class CIODSFileEvents_EventProvider : CIODSFileEvents_Event, IDisposable
  {
    private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
    private System.Collections.ArrayList m_aEventSinkHelpers;
    private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

    #region "Constructor"
    private void Init()
    {
			
      System.Runtime.InteropServices.ComTypes.IConnectionPoint tmpConnectionPoint = null;
      // Interface ID of the outgoing event interface whose connection point this provider
      // requests.
      Guid tmpIID = new System.Guid(new byte[] {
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
      // When the container does not expose this interface the call throws, m_ConnectionPoint stays
      // null and the next add tries the lookup again.
      m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
      m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(tmpConnectionPoint));
      m_aEventSinkHelpers = new System.Collections.ArrayList();
    }
    #endregion

    #region "Event subscriptions"
    public void add_FileOpen(CIODSFileEvents_FileOpenEventHandler handler)
    {
      // Locking the provider serializes add and remove, so the list, the connection point and the
      // last-handler check change together.
      lock (this) {
        // The connection point is looked up only on the first subscription and again after the
        // last removal released it. Init also creates a fresh sink list.
        if ((m_ConnectionPoint == null)) {
          Init();
        }

        // Each handler gets its own sink and its own Advise call. The source therefore holds one
        // connection per handler, and that connection's cookie identifies exactly this handler
        // when it is removed.
        CIODSFileEvents_SinkHelper eventSinkHelper = new CIODSFileEvents_SinkHelper();
        int tmpCookie = 0;
        m_ConnectionPoint.Advise(eventSinkHelper, out tmpCookie);
        // Unadvise accepts only the cookie returned by Advise, so it is kept on the sink that was
        // advised.
        eventSinkHelper.m_dwCookie = tmpCookie;
        eventSinkHelper.m_FileOpenDelegate = handler;
        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    public void remove_FileOpen(CIODSFileEvents_FileOpenEventHandler handler)
    {
      lock (this) {
        // Null before any handler was added and after the last one was removed, and removing then
        // does nothing. A handler that matches no sink also leaves the list and the connection
        // point unchanged.
        if ((m_aEventSinkHelpers != null)) {
          int tmpKey = m_aEventSinkHelpers.Count;
          for (int tmpIndex = 0; (tmpIndex < tmpKey); tmpIndex++) {
            CIODSFileEvents_SinkHelper eventSinkHelper = ((CIODSFileEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
            // Delegate.Equals compares target and method, so a new delegate built over the same
            // method and instance still matches. Only the first matching sink is removed per call,
            // so a handler added twice needs two removals to stop both notifications.
            if (((eventSinkHelper.m_FileOpenDelegate != null) && (((((System.Delegate)(eventSinkHelper.m_FileOpenDelegate)).Equals(handler) == true)) == true))) {
              // Removed from the list before Unadvise is called; the loop breaks right after, so
              // indices shifted by RemoveAt are never read.
              m_aEventSinkHelpers.RemoveAt(tmpIndex);
              m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);

              // And if it just happened to be the last eventhandler we might as well release the connectionpoint
              if ((tmpKey == 1)) {
                // tmpKey holds the count from before RemoveAt, so 1 means the list is now empty.
                // Nulling both fields below makes the next add call Init again and the next remove
                // return at once.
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

    public void add_FileClose(CIODSFileEvents_FileCloseEventHandler handler)
    {
      lock (this) {
        if ((m_ConnectionPoint == null)) {
          Init();
        }

        CIODSFileEvents_SinkHelper eventSinkHelper = new CIODSFileEvents_SinkHelper();
        int tmpCookie = 0;
        m_ConnectionPoint.Advise(eventSinkHelper, out tmpCookie);
        eventSinkHelper.m_dwCookie = tmpCookie;
        eventSinkHelper.m_FileCloseDelegate = handler;
        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    public void remove_FileClose(CIODSFileEvents_FileCloseEventHandler handler)
    {
      lock (this) {
        if ((m_aEventSinkHelpers != null)) {
          int tmpKey = m_aEventSinkHelpers.Count;
          for (int tmpIndex = 0; (tmpIndex < tmpKey); tmpIndex++) {
            CIODSFileEvents_SinkHelper eventSinkHelper = ((CIODSFileEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
            if (((eventSinkHelper.m_FileCloseDelegate != null) && (((((System.Delegate)(eventSinkHelper.m_FileCloseDelegate)).Equals(handler) == true)) == true))) {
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

    public void add_DirectoryBegin(CIODSFileEvents_DirectoryBeginEventHandler handler)
    {
      lock (this) {
        if ((m_ConnectionPoint == null)) {
          Init();
        }

        CIODSFileEvents_SinkHelper eventSinkHelper = new CIODSFileEvents_SinkHelper();
        int tmpCookie = 0;
        m_ConnectionPoint.Advise(eventSinkHelper, out tmpCookie);
        eventSinkHelper.m_dwCookie = tmpCookie;
        eventSinkHelper.m_DirectoryBeginDelegate = handler;
        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    public void remove_DirectoryBegin(CIODSFileEvents_DirectoryBeginEventHandler handler)
    {
      lock (this) {
        if ((m_aEventSinkHelpers != null)) {
          int tmpKey = m_aEventSinkHelpers.Count;
          for (int tmpIndex = 0; (tmpIndex < tmpKey); tmpIndex++) {
            CIODSFileEvents_SinkHelper eventSinkHelper = ((CIODSFileEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
            if (((eventSinkHelper.m_DirectoryBeginDelegate != null) && (((((System.Delegate)(eventSinkHelper.m_DirectoryBeginDelegate)).Equals(handler) == true)) == true))) {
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

    public void add_DirectoryEnd(CIODSFileEvents_DirectoryEndEventHandler handler)
    {
      lock (this) {
        if ((m_ConnectionPoint == null)) {
          Init();
        }

        CIODSFileEvents_SinkHelper eventSinkHelper = new CIODSFileEvents_SinkHelper();
        int tmpCookie = 0;
        m_ConnectionPoint.Advise(eventSinkHelper, out tmpCookie);
        eventSinkHelper.m_dwCookie = tmpCookie;
        eventSinkHelper.m_DirectoryEndDelegate = handler;
        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    public void remove_DirectoryEnd(CIODSFileEvents_DirectoryEndEventHandler handler)
    {
      lock (this) {
        if ((m_aEventSinkHelpers != null)) {
          int tmpKey = m_aEventSinkHelpers.Count;
          for (int tmpIndex = 0; (tmpIndex < tmpKey); tmpIndex++) {
            CIODSFileEvents_SinkHelper eventSinkHelper = ((CIODSFileEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
            if (((eventSinkHelper.m_DirectoryEndDelegate != null) && (((((System.Delegate)(eventSinkHelper.m_DirectoryEndDelegate)).Equals(handler) == true)) == true))) {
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

    public void add_OutputElement(CIODSFileEvents_OutputElementEventHandler handler)
    {
      lock (this) {
        if ((m_ConnectionPoint == null)) {
          Init();
        }

        CIODSFileEvents_SinkHelper eventSinkHelper = new CIODSFileEvents_SinkHelper();
        int tmpCookie = 0;
        m_ConnectionPoint.Advise(eventSinkHelper, out tmpCookie);
        eventSinkHelper.m_dwCookie = tmpCookie;
        eventSinkHelper.m_OutputElementDelegate = handler;
        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    public void remove_OutputElement(CIODSFileEvents_OutputElementEventHandler handler)
    {
      lock (this) {
        if ((m_aEventSinkHelpers != null)) {
          int tmpKey = m_aEventSinkHelpers.Count;
          for (int tmpIndex = 0; (tmpIndex < tmpKey); tmpIndex++) {
            CIODSFileEvents_SinkHelper eventSinkHelper = ((CIODSFileEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
            if (((eventSinkHelper.m_OutputElementDelegate != null) && (((((System.Delegate)(eventSinkHelper.m_OutputElementDelegate)).Equals(handler) == true)) == true))) {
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

    public void add_AnchorElement(CIODSFileEvents_AnchorElementEventHandler handler)
    {
      lock (this) {
        if ((m_ConnectionPoint == null)) {
          Init();
        }

        CIODSFileEvents_SinkHelper eventSinkHelper = new CIODSFileEvents_SinkHelper();
        int tmpCookie = 0;
        m_ConnectionPoint.Advise(eventSinkHelper, out tmpCookie);
        eventSinkHelper.m_dwCookie = tmpCookie;
        eventSinkHelper.m_AnchorElementDelegate = handler;
        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    public void remove_AnchorElement(CIODSFileEvents_AnchorElementEventHandler handler)
    {
      lock (this) {
        if ((m_aEventSinkHelpers != null)) {
          int tmpKey = m_aEventSinkHelpers.Count;
          for (int tmpIndex = 0; (tmpIndex < tmpKey); tmpIndex++) {
            CIODSFileEvents_SinkHelper eventSinkHelper = ((CIODSFileEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
            if (((eventSinkHelper.m_AnchorElementDelegate != null) && (((((System.Delegate)(eventSinkHelper.m_AnchorElementDelegate)).Equals(handler) == true)) == true))) {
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
      // Runs this object's finalization through reflection, then suppresses it so the garbage
      // collector does not run it a second time.
      typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null); GC.SuppressFinalize(this);
    }
    #endregion
		
    public CIODSFileEvents_EventProvider(object container)
      : base()
    {
      // The cast throws InvalidCastException when the container does not implement
      // IConnectionPointContainer. No connection point is looked up until the first handler is
      // added.
      m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
    }
  }

  /// <summary>
  ///The CILibrefEvents_SinkHelper class is responsible for wiring up a single delegate with a single event from the object.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None)]
  [TypeLibType(TypeLibTypeFlags.FHidden)]
  public sealed class CILibrefEvents_SinkHelper : CILibrefEvents
  {
    /// <summary>
    /// Only the delegate for the event whose add method created this sink is ever set. The others
    /// stay null, so the source's calls for other events do nothing on this sink.
    /// </summary>
    public CILibrefEvents_MemberCreateEventHandler m_MemberCreateDelegate;
    public CILibrefEvents_MemberDeleteEventHandler m_MemberDeleteDelegate;
    public CILibrefEvents_MemberRenameEventHandler m_MemberRenameDelegate;
    public CILibrefEvents_MemberReplaceEventHandler m_MemberReplaceDelegate;
    /// <summary>
    /// Cookie returned by Advise for this sink; it stays zero until Advise has succeeded.
    /// </summary>
    public int m_dwCookie;

    #region "Methods"
    /// <summary>
    /// Called by the event source through the CILibrefEvents interface. The member name is passed
    /// on unchanged, and nothing happens when this sink holds no handler for the event.
    /// </summary>
    public void MemberCreate(string memberName)
    {
      if ((m_MemberCreateDelegate != null)) {
        m_MemberCreateDelegate(memberName);
        return;
      }
    }

    public void MemberDelete(string memberName)
    {
      if ((m_MemberDeleteDelegate != null)) {
        m_MemberDeleteDelegate(memberName);
        return;
      }
    }

    public void MemberRename(string memberName)
    {
      if ((m_MemberRenameDelegate != null)) {
        m_MemberRenameDelegate(memberName);
        return;
      }
    }

    public void MemberReplace(string memberName)
    {
      if ((m_MemberReplaceDelegate != null)) {
        m_MemberReplaceDelegate(memberName);
        return;
      }
    }
    #endregion

    #region "Constructor"
    /// <summary>
    /// Internal so that only the providers in this assembly create sinks; every delegate starts
    /// null and is filled in by the matching add method.
    /// </summary>
    internal CILibrefEvents_SinkHelper()
      : base()
    {
      m_dwCookie = 0;
      m_MemberCreateDelegate = null;
      m_MemberDeleteDelegate = null;
      m_MemberRenameDelegate = null;
      m_MemberReplaceDelegate = null;
    }
    #endregion
  }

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

  /// <summary>
  ///The CIDataServiceEvents_SinkHelper class is responsible for wiring up a single delegate with a single event from the object.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None)]
  [TypeLibType(TypeLibTypeFlags.FHidden)]
  public sealed class CIDataServiceEvents_SinkHelper : CIDataServiceEvents
  {
    /// <summary>
    /// A sink carries either the assign delegate or the deassign delegate, never both, because each
    /// add method sets only its own.
    /// </summary>
    public CIDataServiceEvents_LibraryAssignEventHandler m_LibraryAssignDelegate;
    public CIDataServiceEvents_LibraryDeassignEventHandler m_LibraryDeassignDelegate;
    public int m_dwCookie;

    #region "Methods"
    /// <summary>
    /// The library name is passed through unchanged; with no handler set the call returns without
    /// effect.
    /// </summary>
    public void LibraryAssign(string libraryName)
    {
      if ((m_LibraryAssignDelegate != null)) {
        m_LibraryAssignDelegate(libraryName);
        return;
      }
    }

    public void LibraryDeassign(string libraryName)
    {
      if ((m_LibraryDeassignDelegate != null)) {
        m_LibraryDeassignDelegate(libraryName);
        return;
      }
    }
    #endregion

    #region "Constructor"
    internal CIDataServiceEvents_SinkHelper()
      : base()
    {
      m_dwCookie = 0;
      m_LibraryAssignDelegate = null;
      m_LibraryDeassignDelegate = null;
    }
    #endregion
  }

  /// <summary>
  ///The CIDataServiceEvents_EventProvider class implements all the logic to wire up the eventsource of the object.
  /// </summary>
  internal sealed partial class CIDataServiceEvents_EventProvider : CIDataServiceEvents_Event, IDisposable
  {
    private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
    private System.Collections.ArrayList m_aEventSinkHelpers;
    private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

    #region "Constructor"
    private void Init()
    {
			
      System.Runtime.InteropServices.ComTypes.IConnectionPoint tmpConnectionPoint = null;
      // Interface ID of the library event interface whose connection point is requested.
      Guid tmpIID = new System.Guid(new byte[] {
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
      // Throws when the container lacks this connection point, which leaves the provider
      // unsubscribed and lets a later add try again.
      m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
      m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(tmpConnectionPoint));
      m_aEventSinkHelpers = new System.Collections.ArrayList();
    }
    #endregion

    #region "Event subscriptions"
    public void add_LibraryAssign(CIDataServiceEvents_LibraryAssignEventHandler handler)
    {
      // Assign and deassign handlers share this lock, the connection point and the sink list.
      lock (this) {
        if ((m_ConnectionPoint == null)) {
          Init();
        }

        CIDataServiceEvents_SinkHelper eventSinkHelper = new CIDataServiceEvents_SinkHelper();
        int tmpCookie = 0;
        m_ConnectionPoint.Advise(eventSinkHelper, out tmpCookie);
        eventSinkHelper.m_dwCookie = tmpCookie;
        eventSinkHelper.m_LibraryAssignDelegate = handler;
        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    public void remove_LibraryAssign(CIDataServiceEvents_LibraryAssignEventHandler handler)
    {
      lock (this) {
        if ((m_aEventSinkHelpers != null)) {
          int tmpKey = m_aEventSinkHelpers.Count;
          for (int tmpIndex = 0; (tmpIndex < tmpKey); tmpIndex++) {
            CIDataServiceEvents_SinkHelper eventSinkHelper = ((CIDataServiceEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
            // Compares only the assign delegate; a sink made for deassign has it null and is
            // skipped.
            if (((eventSinkHelper.m_LibraryAssignDelegate != null) && (((((System.Delegate)(eventSinkHelper.m_LibraryAssignDelegate)).Equals(handler) == true)) == true))) {
              m_aEventSinkHelpers.RemoveAt(tmpIndex);
              m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);

              // And if it just happened to be the last eventhandler we might as well release the connectionpoint
              if ((tmpKey == 1)) {
                // Releasing here drops this provider's reference to the connection point; the next
                // add obtains a new one through Init.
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

    public void add_LibraryDeassign(CIDataServiceEvents_LibraryDeassignEventHandler handler)
    {
      lock (this) {
        if ((m_ConnectionPoint == null)) {
          Init();
        }

        CIDataServiceEvents_SinkHelper eventSinkHelper = new CIDataServiceEvents_SinkHelper();
        int tmpCookie = 0;
        m_ConnectionPoint.Advise(eventSinkHelper, out tmpCookie);
        eventSinkHelper.m_dwCookie = tmpCookie;
        eventSinkHelper.m_LibraryDeassignDelegate = handler;
        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    public void remove_LibraryDeassign(CIDataServiceEvents_LibraryDeassignEventHandler handler)
    {
      lock (this) {
        if ((m_aEventSinkHelpers != null)) {
          int tmpKey = m_aEventSinkHelpers.Count;
          for (int tmpIndex = 0; (tmpIndex < tmpKey); tmpIndex++) {
            CIDataServiceEvents_SinkHelper eventSinkHelper = ((CIDataServiceEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
            // Compares only the deassign delegate; a sink made for assign has it null and is
            // skipped.
            if (((eventSinkHelper.m_LibraryDeassignDelegate != null) && (((((System.Delegate)(eventSinkHelper.m_LibraryDeassignDelegate)).Equals(handler) == true)) == true))) {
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
      // Same finalization-then-suppress step as the other providers.
      typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null); GC.SuppressFinalize(this);
    }
    #endregion
		
    public CIDataServiceEvents_EventProvider(object container)
      : base()
    {
      // Throws InvalidCastException when the container lacks IConnectionPointContainer.
      m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
    }
  }

  /// <summary>
  ///The CILanguageEvents_SinkHelper class is responsible for wiring up a single delegate with a single event from the object.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None)]
  [TypeLibType(TypeLibTypeFlags.FHidden)]
  public sealed class CILanguageEvents_SinkHelper : CILanguageEvents
  {
    /// <summary>
    /// Six step events share this sink type, but each sink holds only the one delegate set by the
    /// add method that created it.
    /// </summary>
    public CILanguageEvents_ProcStartEventHandler m_ProcStartDelegate;
    public CILanguageEvents_SubmitCompleteEventHandler m_SubmitCompleteDelegate;
    public CILanguageEvents_ProcCompleteEventHandler m_ProcCompleteDelegate;
    public CILanguageEvents_DatastepStartEventHandler m_DatastepStartDelegate;
    public CILanguageEvents_DatastepCompleteEventHandler m_DatastepCompleteDelegate;
    public CILanguageEvents_StepErrorEventHandler m_StepErrorDelegate;
    /// <summary>
    /// Cookie from Advise, needed to disconnect this sink; zero until Advise succeeds.
    /// </summary>
    public int m_dwCookie;

    #region "Methods"
    /// <summary>
    /// The program name arrives from the event source and is handed on unchanged.
    /// </summary>
    public void ProcStart(string ProgramName)
    {
      if ((m_ProcStartDelegate != null)) {
        m_ProcStartDelegate(ProgramName);
        return;
      }
    }

    /// <summary>
    /// The status value is handed on as the source sends it; no meaning is given to any particular
    /// value here.
    /// </summary>
    public void SubmitComplete(int status)
    {
      if ((m_SubmitCompleteDelegate != null)) {
        m_SubmitCompleteDelegate(status);
        return;
      }
    }

    public void ProcComplete(string ProgramName)
    {
      if ((m_ProcCompleteDelegate != null)) {
        m_ProcCompleteDelegate(ProgramName);
        return;
      }
    }

    /// <summary>
    /// Takes no arguments, so the handler learns only that the event occurred.
    /// </summary>
    public void DatastepStart()
    {
      if ((m_DatastepStartDelegate != null)) {
        m_DatastepStartDelegate();
        return;
      }
    }

    public void DatastepComplete()
    {
      if ((m_DatastepCompleteDelegate != null)) {
        m_DatastepCompleteDelegate();
        return;
      }
    }

    /// <summary>
    /// Carries no error details; a handler receives only the notification.
    /// </summary>
    public void StepError()
    {
      if ((m_StepErrorDelegate != null)) {
        m_StepErrorDelegate();
        return;
      }
    }
    #endregion

    #region "Constructor"
    /// <summary>
    /// Internal so only providers in this assembly create sinks; all six delegates start null.
    /// </summary>
    internal CILanguageEvents_SinkHelper()
      : base()
    {
      m_dwCookie = 0;
      m_ProcStartDelegate = null;
      m_SubmitCompleteDelegate = null;
      m_ProcCompleteDelegate = null;
      m_DatastepStartDelegate = null;
      m_DatastepCompleteDelegate = null;
      m_StepErrorDelegate = null;
    }
    #endregion
  }
}
