/*
 * COM sink for language-processing notifications: procedure start and completion with a program
 * name, submit completion with an integer status, and data step start, data step completion and
 * step error with no arguments. Each method calls its delegate only when that delegate is set and
 * otherwise does nothing. A creator sets the delegate for the notification it wants and keeps the
 * Advise cookie in m_dwCookie; the constructor starts every field at null or zero.
 */
namespace GARRETRA
{
  using System;
  using System.Runtime.InteropServices;

  /// <summary>
  ///The CILanguageEvents_SinkHelper class is responsible for wiring up a single delegate with a single event from the object.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None)]
  [TypeLibType(TypeLibTypeFlags.FHidden)]
  public sealed class CILanguageEvents_SinkHelper : CILanguageEvents
  {
    public CILanguageEvents_ProcStartEventHandler m_ProcStartDelegate;
    public CILanguageEvents_SubmitCompleteEventHandler m_SubmitCompleteDelegate;
    public CILanguageEvents_ProcCompleteEventHandler m_ProcCompleteDelegate;
    public CILanguageEvents_DatastepStartEventHandler m_DatastepStartDelegate;
    public CILanguageEvents_DatastepCompleteEventHandler m_DatastepCompleteDelegate;
    public CILanguageEvents_StepErrorEventHandler m_StepErrorDelegate;
    /// <summary>
    /// Cookie returned by IConnectionPoint.Advise; Unadvise needs it to detach this sink, and it
    /// stays 0 until it is set after Advise.
    /// </summary>
    public int m_dwCookie;

    #region "Methods"
    public void ProcStart(string ProgramName)
    {
      if ((m_ProcStartDelegate != null)) {
        m_ProcStartDelegate(ProgramName);
        return;
      }
    }

    /// <summary>
    /// The status value is passed through unchanged; the handler decides what it means.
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
    /// Notifications without arguments reach delegates with no parameters; an unset delegate makes
    /// the call a no-op.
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

    public void StepError()
    {
      if ((m_StepErrorDelegate != null)) {
        m_StepErrorDelegate();
        return;
      }
    }
    #endregion

    #region "Constructor"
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
