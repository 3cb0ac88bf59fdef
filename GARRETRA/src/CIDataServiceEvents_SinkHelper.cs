/*
 * COM sink for the data service notifications: the source calls these methods, and each passes the
 * library name to its delegate only when that delegate is set. A provider creates one sink per
 * subscription, sets one delegate and records the Advise cookie in m_dwCookie so the sink can be
 * unadvised later.
 */
namespace GARRETRA
{
  using System;
  using System.Runtime.InteropServices;

  /// <summary>
  ///The CIDataServiceEvents_SinkHelper class is responsible for wiring up a single delegate with a single event from the object.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None)]
  [TypeLibType(TypeLibTypeFlags.FHidden)]
  public sealed class CIDataServiceEvents_SinkHelper : CIDataServiceEvents
  {
    public CIDataServiceEvents_LibraryAssignEventHandler m_LibraryAssignDelegate;
    public CIDataServiceEvents_LibraryDeassignEventHandler m_LibraryDeassignDelegate;
    public int m_dwCookie;

    #region "Methods"
    public void LibraryAssign(string libraryName)
    {
      // With no delegate set the notification is dropped, which is what happens for the event this
      // sink was not created for.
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
}
