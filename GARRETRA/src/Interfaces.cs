/*
 * Declares the workspace, data, file, language and stored-process interfaces as plain managed
 * interfaces. A Workspace hands out the services. LanguageService also carries the language events
 * and leads to the StoredProcessService, where ExecuteStoredProcess sets Repository before calling
 * ExecuteWithResults.
 */
using System;

namespace GARRETRA
{
	/// <summary>
	/// The workspace interfaces of the server, declared with only the members the parts call.
	/// </summary>
	public interface IWorkspace
	{
		void Close();
	}

	public interface Workspace : IWorkspace
	{
		DataService DataService { get; }
		FileService FileService { get; }
		IUtilities Utilities { get; }
		LanguageService LanguageService { get; }
		string UniqueIdentifier { get; }
	}

	public interface Workspace_1_1 : Workspace
	{
	}

	public interface IDataService
	{
		Libref AssignLibref(string Name, string Engine, string Path, string Options);
		void DeassignLibref(string Name);
		void ListLibrefs(out Array ListOfLibrefs);
		Libref UseLibref(string Name);
	}

	public interface DataService : IDataService
	{
	}

	public interface Libref
	{
		void LevelInfo(ref Array InfoPropertiesMask, out Array Engine, out Array Option, out Array Nofound, out Array Pathname, out Array AccessCode, out Array FRef);
	}

	public interface FileService
	{
		/// <summary>
		/// FullName is passed by ref, so the callee can write back into the caller's variable.
		/// </summary>
		Fileref AssignFileref(string Name, string Engine, string FileName, string Options, ref string FullName);
		Fileref UseFileref(string Name);
		void DeassignFileref(string Name);
	}

	public interface Fileref
	{
		TextStream OpenTextStream(StreamOpenMode OpenMode, int RecordLength);
	}

	public interface ITextStream
	{
		void Write(string Text);
		void Close();
	}

	public interface TextStream : ITextStream
	{
	}

	public interface IUtilities
	{
		HostSystem HostSystem { get; }
	}

	public interface HostSystem
	{
		void GetInfo(out Array Info, out Array NoInfo);
	}

	/// <summary>
	/// Extends CILanguageEvents_Event, which is why callers can add and remove StepError handlers
	/// directly on the service.
	/// </summary>
	public interface LanguageService : CILanguageEvents_Event
	{
		StoredProcessService StoredProcessService { get; }
		void FlushLogLines(int NumLinesRequested, out Array CarriageControls, out Array LineTypes, out Array LogLines);
	}

	public interface IStoredProcessService
	{
		/// <summary>
		/// ExecuteStoredProcess sets this to "file:" plus the program's folder before each run,
		/// then passes the program name without its .sas ending.
		/// </summary>
		string Repository { get; set; }
		void Execute(string Name, string NameValuePairs);
		void ExecuteWithResults(string Name, string NameValuePairs, out ResultPackage ResultPackage);
	}

	public interface StoredProcessService : IStoredProcessService
	{
	}

	public interface ResultPackage
	{
	}

	public interface SQLResultSet_1_1 : IDataSet_1_1
	{
	}

	public interface SQLResultSet_1_2 : IDataSet_1_2
	{
	}
}
