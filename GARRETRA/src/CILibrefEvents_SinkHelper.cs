/*
 * Receives member create, delete, rename and replace calls through CILibrefEvents and hands each
 * name unchanged to the matching delegate field. A null field makes that call do nothing.
 */
namespace GARRETRA
{
  using System;
  using System.Runtime.InteropServices;

  /// <summary>
  ///The CILibrefEvents_SinkHelper class is responsible for wiring up a single delegate with a single event from the object.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None)]
  [TypeLibType(TypeLibTypeFlags.FHidden)]
  public sealed class CILibrefEvents_SinkHelper : CILibrefEvents
  {
    /// <summary>
    /// These are public, so any code holding the helper can set them. The internal constructor
    /// leaves all four null, so a new helper ignores every event until one is assigned.
    /// </summary>
    public CILibrefEvents_MemberCreateEventHandler m_MemberCreateDelegate;
    public CILibrefEvents_MemberDeleteEventHandler m_MemberDeleteDelegate;
    public CILibrefEvents_MemberRenameEventHandler m_MemberRenameDelegate;
    public CILibrefEvents_MemberReplaceEventHandler m_MemberReplaceDelegate;
    /// <summary>
    /// This is where an Advise cookie goes, like m_dwCookie on the helpers that
    /// CIODSFileEvents_EventProvider creates. It starts at 0.
    /// </summary>
    public int m_dwCookie;

    #region "Methods"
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
}
