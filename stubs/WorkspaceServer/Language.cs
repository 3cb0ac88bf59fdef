// Part of the small working replacement of the workspace server: the language service, whose
// stored process service runs a program file from its repository folder and keeps the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GARRETRA;

namespace WorkspaceServer
{
	public class Language : LanguageService, StoredProcessService
	{
		private readonly ServerWorkspace workspace;
		private readonly List<string> log = new List<string>();

		public Language(ServerWorkspace workspace)
		{
			this.workspace = workspace;
		}

		public event CILanguageEvents_ProcStartEventHandler ProcStart;
		public event CILanguageEvents_SubmitCompleteEventHandler SubmitComplete;
		public event CILanguageEvents_ProcCompleteEventHandler ProcComplete;
		public event CILanguageEvents_DatastepStartEventHandler DatastepStart;
		public event CILanguageEvents_DatastepCompleteEventHandler DatastepComplete;
		public event CILanguageEvents_StepErrorEventHandler StepError;

		public StoredProcessService StoredProcessService => this;

		/// <summary>"file:" and the folder that holds the programs.</summary>
		public string Repository { get; set; }

		public void Execute(string Name, string NameValuePairs)
		{
			string file = Path.Combine(ServerWorkspace.LocalPath(Repository.Substring("file:".Length)), Name + ".sas");
			if (!File.Exists(file))
				throw ServerWorkspace.Error("Stored process " + Name + " was not found.");
			new DataStep(workspace, log, () => StepError?.Invoke()).Run(File.ReadAllText(file));
		}

		public void ExecuteWithResults(string Name, string NameValuePairs, out ResultPackage ResultPackage)
		{
			Execute(Name, NameValuePairs);
			ResultPackage = new Results();
		}

		/// <summary>Hands out up to NumLinesRequested log lines and drops them from the log.</summary>
		public void FlushLogLines(int NumLinesRequested, out Array CarriageControls, out Array LineTypes, out Array LogLines)
		{
			string[] lines = log.Take(NumLinesRequested).ToArray();
			log.RemoveRange(0, lines.Length);
			LogLines = lines;
			CarriageControls = new int[lines.Length];
			LineTypes = lines.Select(l => l.StartsWith("ERROR") ? 2 : l.StartsWith("NOTE") ? 1 : 0).ToArray();
		}

		private class Results : ResultPackage
		{
		}
	}
}
