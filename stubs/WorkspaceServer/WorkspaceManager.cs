// Stand-in for the server's workspace manager (SASWorkspaceManager). Without a server definition
// it starts a local workspace of the replacement; a definition naming this machine ("localhost"
// or its host name) gets one too, and any other machine fails, as no server answers there.
using System;
using System.Collections.Generic;
using System.Net;

namespace SASWorkspaceManager
{
	public enum Protocols { ProtocolCom, ProtocolCorba, ProtocolBridge }

	public enum Visibility { VisibilityProcess }

	public interface ServerDef
	{
		Protocols Protocol { get; set; }
		int Port { get; set; }
		string MachineDNSName { get; set; }
	}

	public class ServerDefClass : ServerDef
	{
		public Protocols Protocol { get; set; }
		public int Port { get; set; }
		public string MachineDNSName { get; set; }
	}

	public interface IWorkspaces
	{
		GARRETRA.IWorkspace CreateWorkspaceByServer(string Name, Visibility Visibility, ServerDef ServerDef, string UserName, string Password, out string xmlInfo);
		void RemoveWorkspaceByUUID(string UUID);
	}

	public interface WorkspaceManager
	{
		IWorkspaces Workspaces { get; }
	}

	/// <summary>Every manager sees the same workspaces of this process.</summary>
	public class WorkspaceManagerClass : WorkspaceManager, IWorkspaces
	{
		private static readonly Dictionary<string, GARRETRA.Workspace> live = new Dictionary<string, GARRETRA.Workspace>();

		public IWorkspaces Workspaces => this;

		public GARRETRA.IWorkspace CreateWorkspaceByServer(string Name, Visibility Visibility, ServerDef ServerDef, string UserName, string Password, out string xmlInfo)
		{
			xmlInfo = "";
			if (ServerDef != null && !ServerDef.MachineDNSName.Equals("localhost", StringComparison.OrdinalIgnoreCase)
				&& !ServerDef.MachineDNSName.Equals(Dns.GetHostName(), StringComparison.OrdinalIgnoreCase))
				throw new Exception("No server answers on " + ServerDef.MachineDNSName + ":" + ServerDef.Port + ".");
			GARRETRA.Workspace workspace = new WorkspaceServer.ServerWorkspace();
			lock (live) live[workspace.UniqueIdentifier] = workspace;
			return workspace;
		}

		public void RemoveWorkspaceByUUID(string UUID)
		{
			lock (live)
				if (!live.Remove(UUID)) throw new Exception("No workspace " + UUID + ".");
		}
	}
}
