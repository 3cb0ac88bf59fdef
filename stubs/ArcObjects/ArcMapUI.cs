// Stand-in for the map host's documents (ArcMap's and ArcGlobe's), with only the members the
// parts call. Whoever plays the host puts the selected item and layer in and raises the events.
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;

namespace ESRI.ArcGIS.ArcMapUI
{
	public delegate void IDocumentEvents_NewDocumentEventHandler();
	public delegate void IDocumentEvents_OpenDocumentEventHandler();
	public delegate void IDocumentEvents_MapsChangedEventHandler();

	public interface IMxDocument
	{
		object SelectedItem { get; }
		ILayer SelectedLayer { get; }
		IMap FocusMap { get; }
	}

	/// <summary>The document events, which both hosts' documents raise.</summary>
	public interface MxDocument
	{
		event IDocumentEvents_NewDocumentEventHandler NewDocument;
		event IDocumentEvents_OpenDocumentEventHandler OpenDocument;
		event IDocumentEvents_MapsChangedEventHandler MapsChanged;
	}

	/// <summary>What both hosts' documents hold: the selection, the focus map and the bars.</summary>
	public abstract class DocumentBase : IDocument, MxDocument
	{
		public event IDocumentEvents_NewDocumentEventHandler NewDocument;
		public event IDocumentEvents_OpenDocumentEventHandler OpenDocument;
		public event IDocumentEvents_MapsChangedEventHandler MapsChanged;

		public object SelectedItem { get; set; }
		public ILayer SelectedLayer { get; set; }
		public IMap FocusMap { get; } = new MapClass();
		public ICommandBars CommandBars { get; } = new CommandBarsClass();

		public void RaiseNewDocument() { NewDocument?.Invoke(); }
		public void RaiseOpenDocument() { OpenDocument?.Invoke(); }
		public void RaiseMapsChanged() { MapsChanged?.Invoke(); }
	}

	public class MxDocumentClass : DocumentBase, IMxDocument { }
}

namespace ESRI.ArcGIS.ArcGlobe
{
	public interface IGMxDocument
	{
		object SelectedItem { get; }
		ILayer SelectedLayer { get; }
	}

	public class GMxDocumentClass : ESRI.ArcGIS.ArcMapUI.DocumentBase, IGMxDocument { }
}
