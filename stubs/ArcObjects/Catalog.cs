// Stand-in for the catalog host (ArcCatalog): the catalog, its selection and objects, the
// application and its active tab view, with only the members the parts call.
using ESRI.ArcGIS.Catalog;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.Catalog
{
	public interface IGxObject
	{
		string Name { get; }
		string Category { get; }
		IGxObject Parent { get; }
	}

	public interface IGxDataset
	{
		IDataset Dataset { get; }
	}

	public interface IGxSelection
	{
		IGxObject Location { get; }
	}

	public interface IGxCatalog
	{
		IGxSelection Selection { get; }
	}

	public interface GxCatalogEvents { }

	public delegate void IGxSelectionEvents_OnSelectionChangedEventHandler(IGxSelection Selection, ref object initiator);

	/// <summary>The catalog's selection; picking an object raises OnSelectionChanged.</summary>
	public class GxSelection : IGxSelection
	{
		public event IGxSelectionEvents_OnSelectionChangedEventHandler OnSelectionChanged;
		public IGxObject Location { get; private set; }

		/// <summary>
		/// Select sets Location to the one object and takes no unique flag, unlike ArcObjects,
		/// where Select(object, unique, initiator) can add to the selection.
		/// </summary>
		public void Select(IGxObject location, object initiator)
		{
			Location = location;
			OnSelectionChanged?.Invoke(this, ref initiator);
		}
	}

	public class GxCatalogClass : IGxCatalog
	{
		public GxSelection GxSelection { get; } = new GxSelection();
		public IGxSelection Selection => GxSelection;
	}

	public class GxObjectClass : IGxObject
	{
		public string Name { get; set; }
		public string Category { get; set; }
		public IGxObject Parent { get; set; }
	}

	public class GxDatasetClass : GxObjectClass, IGxDataset
	{
		public IDataset Dataset { get; set; }
	}
}

namespace ESRI.ArcGIS.CatalogUI
{
	public interface IGxView
	{
		string Name { get; }
		bool SupportsTools { get; }
		int hWnd { get; }
		void Activate(IGxApplication Application, IGxCatalog Catalog);
		bool Applies(IGxObject Selection);
		void Deactivate();
		void Refresh();
		void SystemSettingChanged(int Flag, string section);
	}

	public interface IGxApplication
	{
		IGxCatalog Catalog { get; }
		IGxView View { get; }
	}

	/// <summary>The catalog host: its catalog, its active view and its templates.</summary>
	public class GxApplicationClass : IGxApplication, IApplication
	{
		public readonly TemplatesClass TemplateList = new TemplatesClass();
		public IGxCatalog Catalog { get; } = new GxCatalogClass();
		public IGxView View { get; set; }
		public string Name => "ArcCatalog";
		public IDocument Document => null;
		public ITemplates Templates => TemplateList;
		/// <summary>
		/// Always null here, unlike ArcObjects, which returns a loaded extension of that name.
		/// </summary>
		public IExtension FindExtensionByName(string extensionName) { return null; }
	}
}
