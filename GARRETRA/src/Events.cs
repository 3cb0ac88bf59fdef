/*
 * Declares the COM event contracts used by the helpers and providers. For each event set there is
 * an interface a sink implements, an _Event interface for managed subscribers, and one delegate
 * per event with the same parameters as the matching sink method. Sink helpers forward a call by
 * passing its arguments unchanged to the delegate of the same shape, so any parameter change must
 * be made in all three places.
 */
namespace GARRETRA
{
	/// <summary>
	/// The outgoing event interfaces of the server, the sinks' side and the providers' side, and
	/// the delegates with the arguments each sink hands on.
	/// </summary>
	public interface CIDataServiceMemEvents
	{
		/// <summary>
		/// Unlike CILibrefEvents, each member call here names the library as well as the member.
		/// </summary>
		void MemberCreate(string libraryName, string memberName);
		void MemberDelete(string libraryName, string memberName);
		void MemberReplace(string libraryName, string memberName);
		void MemberRename(string libraryName, string memberName);
	}

	/// <summary>
	/// The managed-event side of CIDataServiceMemEvents. Each event uses the delegate below that
	/// has the same two string parameters.
	/// </summary>
	public interface CIDataServiceMemEvents_Event
	{
		event CIDataServiceMemEvents_MemberCreateEventHandler MemberCreate;
		event CIDataServiceMemEvents_MemberDeleteEventHandler MemberDelete;
		event CIDataServiceMemEvents_MemberReplaceEventHandler MemberReplace;
		event CIDataServiceMemEvents_MemberRenameEventHandler MemberRename;
	}

	public delegate void CIDataServiceMemEvents_MemberCreateEventHandler(string libraryName, string memberName);
	public delegate void CIDataServiceMemEvents_MemberDeleteEventHandler(string libraryName, string memberName);
	public delegate void CIDataServiceMemEvents_MemberReplaceEventHandler(string libraryName, string memberName);
	public delegate void CIDataServiceMemEvents_MemberRenameEventHandler(string libraryName, string memberName);

	/// <summary>
	/// Implemented by CIODSEvents_SinkHelper, whose methods pass these parameters on to the
	/// delegates declared after CIODSEvents_Event.
	/// </summary>
	public interface CIODSEvents
	{
		void Hierarchy(int handle, string label);
		void HierarchyClose(int handle);
		void Directory(int handle, int level, int type, string name, string label);
		void DirectoryClose(int handle, int level);
		void HTMLFileOpen(int handle, string name, string path);
		void HTMLAnchor(int handle, int level, int type, string name, string label);
		void HTMLFileClose(int handle, string name, string path);
		void Output(int handle, int level, string name, string label, string path);
		void HTMLText(string text);
		void HTMLMark(string mark);
	}

	/// <summary>
	/// Events for managed subscribers, one per CIODSEvents method, typed by the delegates that
	/// follow.
	/// </summary>
	public interface CIODSEvents_Event
	{
		event CIODSEvents_HierarchyEventHandler Hierarchy;
		event CIODSEvents_HierarchyCloseEventHandler HierarchyClose;
		event CIODSEvents_DirectoryEventHandler Directory;
		event CIODSEvents_DirectoryCloseEventHandler DirectoryClose;
		event CIODSEvents_HTMLFileOpenEventHandler HTMLFileOpen;
		event CIODSEvents_HTMLAnchorEventHandler HTMLAnchor;
		event CIODSEvents_HTMLFileCloseEventHandler HTMLFileClose;
		event CIODSEvents_OutputEventHandler Output;
		event CIODSEvents_HTMLTextEventHandler HTMLText;
		event CIODSEvents_HTMLMarkEventHandler HTMLMark;
	}

	/// <summary>
	/// Each delegate repeats the parameter list of the CIODSEvents method of the same name, which
	/// lets the helper forward arguments exactly as they arrive.
	/// </summary>
	public delegate void CIODSEvents_HierarchyEventHandler(int handle, string label);
	public delegate void CIODSEvents_HierarchyCloseEventHandler(int handle);
	public delegate void CIODSEvents_DirectoryEventHandler(int handle, int level, int type, string name, string label);
	public delegate void CIODSEvents_DirectoryCloseEventHandler(int handle, int level);
	public delegate void CIODSEvents_HTMLFileOpenEventHandler(int handle, string name, string path);
	public delegate void CIODSEvents_HTMLAnchorEventHandler(int handle, int level, int type, string name, string label);
	public delegate void CIODSEvents_HTMLFileCloseEventHandler(int handle, string name, string path);
	public delegate void CIODSEvents_OutputEventHandler(int handle, int level, string name, string label, string path);
	public delegate void CIODSEvents_HTMLTextEventHandler(string text);
	public delegate void CIODSEvents_HTMLMarkEventHandler(string mark);

	/// <summary>
	/// The delegates below are the types that the add_ and remove_ methods of
	/// CIODSFileEvents_EventProvider take.
	/// </summary>
	public interface CIODSFileEvents
	{
		/// <summary>
		/// ulType is a short here and in OutputElement, while ulNumber and ulLevels are int. The
		/// delegates must keep these exact types.
		/// </summary>
		void FileOpen(string bstrName, string bstrKind, short ulType, string bstrOrigin);
		void FileClose(string bstrName, string bstrKind, short ulType, string bstrOrigin);
		void DirectoryBegin(int ulLevels, int ulEntries, string bstrPath, string bstrName);
		void DirectoryEnd(int ulLevels);
		void OutputElement(int ulNumber, string bstrID, string bstrText, short ulType, string bstrName);
		void AnchorElement(string bstrClass, string bstrID, int ulNumber, string bstrText, string bstrName);
	}

	/// <summary>
	/// Its provider is written with add_ and remove_ methods, so no events are declared here.
	/// </summary>
	public interface CIODSFileEvents_Event
	{
	}

	/// <summary>
	/// These delegates match the CIODSFileEvents methods argument for argument. Each add_ method
	/// stores its delegate in its own helper field.
	/// </summary>
	public delegate void CIODSFileEvents_FileOpenEventHandler(string bstrName, string bstrKind, short ulType, string bstrOrigin);
	public delegate void CIODSFileEvents_FileCloseEventHandler(string bstrName, string bstrKind, short ulType, string bstrOrigin);
	public delegate void CIODSFileEvents_DirectoryBeginEventHandler(int ulLevels, int ulEntries, string bstrPath, string bstrName);
	public delegate void CIODSFileEvents_DirectoryEndEventHandler(int ulLevels);
	public delegate void CIODSFileEvents_OutputElementEventHandler(int ulNumber, string bstrID, string bstrText, short ulType, string bstrName);
	public delegate void CIODSFileEvents_AnchorElementEventHandler(string bstrClass, string bstrID, int ulNumber, string bstrText, string bstrName);

	/// <summary>
	/// CILibrefEvents_SinkHelper implements this interface and forwards each name to its delegate
	/// field.
	/// </summary>
	public interface CILibrefEvents
	{
		void MemberCreate(string memberName);
		void MemberDelete(string memberName);
		void MemberRename(string memberName);
		void MemberReplace(string memberName);
	}

	/// <summary>
	/// Its provider is written with add_ and remove_ methods, so no events are declared here.
	/// </summary>
	public interface CILibrefEvents_Event
	{
	}

	/// <summary>
	/// Each delegate matches one CILibrefEvents method and types one field of
	/// CILibrefEvents_SinkHelper.
	/// </summary>
	public delegate void CILibrefEvents_MemberCreateEventHandler(string memberName);
	public delegate void CILibrefEvents_MemberDeleteEventHandler(string memberName);
	public delegate void CILibrefEvents_MemberRenameEventHandler(string memberName);
	public delegate void CILibrefEvents_MemberReplaceEventHandler(string memberName);

	/// <summary>
	/// The assign and deassign calls carry only the library name.
	/// </summary>
	public interface CIDataServiceEvents
	{
		void LibraryAssign(string libraryName);
		void LibraryDeassign(string libraryName);
	}

	/// <summary>
	/// Its provider is written with add_ and remove_ methods, so no events are declared here.
	/// </summary>
	public interface CIDataServiceEvents_Event
	{
	}

	public delegate void CIDataServiceEvents_LibraryAssignEventHandler(string libraryName);
	public delegate void CIDataServiceEvents_LibraryDeassignEventHandler(string libraryName);

	/// <summary>
	/// Only SubmitComplete carries a number. The data step and StepError calls carry no arguments.
	/// </summary>
	public interface CILanguageEvents
	{
		void ProcStart(string ProgramName);
		void SubmitComplete(int status);
		void ProcComplete(string ProgramName);
		void DatastepStart();
		void DatastepComplete();
		void StepError();
	}

	/// <summary>
	/// LanguageService extends this interface, which is how ExecuteStoredProcess adds a StepError
	/// handler before running and removes it in its finally block.
	/// </summary>
	public interface CILanguageEvents_Event
	{
		event CILanguageEvents_ProcStartEventHandler ProcStart;
		event CILanguageEvents_SubmitCompleteEventHandler SubmitComplete;
		event CILanguageEvents_ProcCompleteEventHandler ProcComplete;
		event CILanguageEvents_DatastepStartEventHandler DatastepStart;
		event CILanguageEvents_DatastepCompleteEventHandler DatastepComplete;
		event CILanguageEvents_StepErrorEventHandler StepError;
	}

	/// <summary>
	/// These parameter lists match CILanguageEvents. For example, the StepError delegate takes
	/// nothing, so a handler such as DataStepError must take no arguments either.
	/// </summary>
	public delegate void CILanguageEvents_ProcStartEventHandler(string ProgramName);
	public delegate void CILanguageEvents_SubmitCompleteEventHandler(int status);
	public delegate void CILanguageEvents_ProcCompleteEventHandler(string ProgramName);
	public delegate void CILanguageEvents_DatastepStartEventHandler();
	public delegate void CILanguageEvents_DatastepCompleteEventHandler();
	public delegate void CILanguageEvents_StepErrorEventHandler();
}
