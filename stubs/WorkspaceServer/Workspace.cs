// Part of the small working replacement of the workspace server: a workspace with its librefs,
// filerefs, text streams, host information and language service, implementing GARRETRA's
// interfaces. Settings come from the environment: WORKSPACE_SASUSER names the SASUSER folder
// (by default sasuser under the user's home), WORKSPACE_HOST the host code (by default WIN on
// Windows, else LIN X64).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using GARRETRA;

namespace WorkspaceServer
{
	public class ServerWorkspace : Workspace, DataService, FileService, IUtilities, HostSystem
	{
		private readonly Dictionary<string, string> librefs = new Dictionary<string, string>();
		private readonly Dictionary<string, ServerFileref> filerefs = new Dictionary<string, ServerFileref>();
		private readonly Language language;

		public ServerWorkspace()
		{
			UniqueIdentifier = Guid.NewGuid().ToString().ToUpper();
			string work = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "SAS_work" + UniqueIdentifier.Substring(0, 8));
			string sasuser = Environment.GetEnvironmentVariable("WORKSPACE_SASUSER");
			if (string.IsNullOrEmpty(sasuser))
				sasuser = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "sasuser");
			Directory.CreateDirectory(work);
			Directory.CreateDirectory(sasuser);
			librefs["WORK"] = work;
			librefs["SASUSER"] = LocalPath(sasuser);
			language = new Language(this);
		}

		public string UniqueIdentifier { get; }
		public DataService DataService => this;
		public FileService FileService => this;
		public IUtilities Utilities => this;
		public HostSystem HostSystem => this;
		public LanguageService LanguageService => language;

		public void Close()
		{
			Directory.Delete(librefs["WORK"], true);
		}

		/// <summary>Names compare without case and trailing blanks.</summary>
		internal static string Key(string name)
		{
			return name.TrimEnd().ToUpper();
		}

		/// <summary>Backslashes of a Windows-style path become this system's separator.</summary>
		internal static string LocalPath(string path)
		{
			return path.Replace('\\', System.IO.Path.DirectorySeparatorChar);
		}

		/// <summary>An error as the server reports it: XML with a SASMessage element.</summary>
		internal static Exception Error(string message)
		{
			return new Exception("<Exceptions><Exception><SASMessage severity=\"Error\">" + SecurityElement.Escape(message) + "</SASMessage></Exception></Exceptions>");
		}

		/// <summary>The folder of an assigned library, or null.</summary>
		internal string LibraryFolder(string name)
		{
			string folder;
			return librefs.TryGetValue(Key(name), out folder) ? folder : null;
		}

		public Libref AssignLibref(string Name, string Engine, string Path, string Options)
		{
			// Engine and Options are ignored here: every library is a folder of this replacement's
			// plain text files, where the server assigns it through the named engine.
			string folder = LocalPath(Path);
			if (!Directory.Exists(folder))
				throw Error("Library " + Name.ToUpper() + " does not exist.");
			librefs[Key(Name)] = folder;
			return new ServerLibref(folder);
		}

		public void DeassignLibref(string Name)
		{
			if (!librefs.Remove(Key(Name)))
				throw Error("Libref " + Name.ToUpper() + " is not assigned.");
		}

		public void ListLibrefs(out Array ListOfLibrefs)
		{
			ListOfLibrefs = librefs.Keys.ToArray();
		}

		public Libref UseLibref(string Name)
		{
			string folder = LibraryFolder(Name);
			if (folder == null)
				throw Error("Libref " + Name.ToUpper() + " is not assigned.");
			return new ServerLibref(folder);
		}

		public Fileref AssignFileref(string Name, string Engine, string FileName, string Options, ref string FullName)
		{
			string file = LocalPath(FileName);
			string folder = System.IO.Path.GetDirectoryName(file);
			if (folder.Length > 0 && !Directory.Exists(folder))
				throw Error("Physical file does not exist, " + FileName + ".");
			FullName = file;
			return filerefs[Key(Name)] = new ServerFileref(file);
		}

		public Fileref UseFileref(string Name)
		{
			ServerFileref fileref;
			if (!filerefs.TryGetValue(Key(Name), out fileref))
				throw Error("Fileref " + Name.ToUpper() + " is not assigned.");
			return fileref;
		}

		public void DeassignFileref(string Name)
		{
			if (!filerefs.Remove(Key(Name)))
				throw Error("Fileref " + Name.ToUpper() + " is not assigned.");
		}

		/// <summary>Element 3 is the host code, element 6 the user.</summary>
		public void GetInfo(out Array Info, out Array NoInfo)
		{
			string host = Environment.GetEnvironmentVariable("WORKSPACE_HOST");
			if (string.IsNullOrEmpty(host))
				host = Environment.OSVersion.Platform == PlatformID.Win32NT ? "WIN" : "LIN X64";
			Info = new string[] { Environment.OSVersion.Platform.ToString(), Environment.OSVersion.VersionString, Environment.MachineName, host, Environment.ProcessorCount.ToString(), Environment.Is64BitOperatingSystem ? "64" : "32", Environment.UserName };
			NoInfo = new bool[Info.Length];
		}
	}

	public class ServerLibref : Libref
	{
		private readonly string folder;

		public ServerLibref(string folder)
		{
			this.folder = folder;
		}

		public void LevelInfo(ref Array InfoPropertiesMask, out Array Engine, out Array Option, out Array Nofound, out Array Pathname, out Array AccessCode, out Array FRef)
		{
			// Fixed answer: one level with engine V9 and no options, whatever InfoPropertiesMask
			// asks for, where the server reports each level of the library.
			Engine = new string[] { "V9" };
			Option = new string[] { "" };
			Nofound = new bool[] { false };
			Pathname = new string[] { folder };
			AccessCode = new string[] { "" };
			FRef = new string[] { "" };
		}
	}

	public class ServerFileref : Fileref, IFileInfo
	{
		private readonly string file;

		public ServerFileref(string file)
		{
			this.file = file;
		}

		public int Filesize => File.Exists(file) ? (int)new FileInfo(file).Length : 0;

		public void GetInfoProperties(out Array PropertyNames, out Array PropertyValues)
		{
			throw new NotSupportedException();
		}

		public void GetStandardProperties(out Array PropertyNames, out Array PropertyValues)
		{
			throw new NotSupportedException();
		}

		public GARRETRA.TextStream OpenTextStream(StreamOpenMode OpenMode, int RecordLength)
		{
			if (OpenMode == StreamOpenMode.StreamOpenModeForReading)
				return new ServerTextStream(File.Exists(file) ? new StreamReader(file) : new StreamReader(new MemoryStream()));
			// RecordLength is ignored in this stub, while the server uses it as the record length
			// of the stream.
			return new ServerTextStream(new StreamWriter(file, OpenMode == StreamOpenMode.StreamOpenModeForAppending));
		}
	}

	/// <summary>For writing, each Write is one record: a line break ends it unless it has one.</summary>
	public class ServerTextStream : GARRETRA.TextStream
	{
		private readonly IDisposable stream;

		public ServerTextStream(IDisposable stream)
		{
			this.stream = stream;
		}

		public void Write(string Text)
		{
			((StreamWriter)stream).Write(Text.EndsWith("\n") ? Text : Text + "\n");
		}

		public void Close()
		{
			stream.Dispose();
		}
	}
}
