// Stand-in for the map host (ArcMap, ArcGlobe): the application, its extensions, templates and
// command bars, with only the members the parts call.
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.esriSystem;

namespace ESRI.ArcGIS.Framework
{
	public interface IApplication
	{
		string Name { get; }
		IDocument Document { get; }
		ITemplates Templates { get; }
		IExtension FindExtensionByName(string extensionName);
	}

	public interface IDocument
	{
		ICommandBars CommandBars { get; }
	}

	public interface ITemplates
	{
		string this[int index] { get; }
	}

	public interface IExtension
	{
		string Name { get; }
		void Startup(ref object initializationData);
		void Shutdown();
	}

	public interface IAutoExtension { }

	public interface IExtensionConfig
	{
		string ProductName { get; }
		string Description { get; }
		esriExtensionState State { get; set; }
	}

	public interface ICommandItem { }

	public interface ICommandBar : ICommandItem
	{
		ICommandItem Add(UID id, ref object Index);
		ICommandItem Find(UID id, bool noRecurse);
	}

	public interface ICommandBars
	{
		ICommandItem Find(UID identifier, bool noRecurse, bool noCreate);
	}

	public class TemplatesClass : List<string>, ITemplates { }

	/// <summary>The host application: its name, document, templates and started extensions.</summary>
	public class ApplicationClass : IApplication
	{
		public readonly List<IExtension> Extensions = new List<IExtension>();
		public readonly TemplatesClass TemplateList = new TemplatesClass();

		public ApplicationClass(string name, IDocument document)
		{
			Name = name;
			Document = document;
		}

		public string Name { get; }
		public IDocument Document { get; }
		public ITemplates Templates => TemplateList;

		public IExtension FindExtensionByName(string extensionName)
		{
			return Extensions.Find(e => e.Name == extensionName);
		}
	}

	public class CommandItemClass : ICommandItem
	{
		public UID ID { get; set; }
	}

	/// <summary>A bar keeps the command items added to it, in order.</summary>
	public class CommandBarClass : ICommandBar
	{
		public readonly List<CommandItemClass> Items = new List<CommandItemClass>();

		public ICommandItem Add(UID id, ref object Index)
		{
			CommandItemClass item = new CommandItemClass { ID = id };
			Items.Insert(Math.Min(Convert.ToInt32(Index), Items.Count), item);
			return item;
		}

		public ICommandItem Find(UID id, bool noRecurse)
		{
			return Items.Find(i => Same(i.ID, id));
		}

		internal static bool Same(UID a, UID b)
		{
			return string.Equals(a.Value.ToString(), b.Value.ToString(), StringComparison.OrdinalIgnoreCase);
		}
	}

	/// <summary>The document's bars by id; a bar asked for the first time is made empty.</summary>
	public class CommandBarsClass : ICommandBars
	{
		public readonly Dictionary<string, CommandBarClass> Bars = new Dictionary<string, CommandBarClass>(StringComparer.OrdinalIgnoreCase);

		public ICommandItem Find(UID identifier, bool noRecurse, bool noCreate)
		{
			string key = identifier.Value.ToString();
			if (!Bars.ContainsKey(key)) Bars[key] = new CommandBarClass();
			return Bars[key];
		}
	}
}
