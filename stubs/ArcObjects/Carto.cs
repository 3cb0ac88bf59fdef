// Stand-in for the map host's layers: feature layers with their selection, standalone tables
// and raster layers, holding what their caller puts in, with only the members the parts call.
using ESRI.ArcGIS.DataSourcesRaster;
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.Carto
{
	/// <summary>
	/// IMap has no members in this stub, unlike ArcObjects, whose map holds layers; MapClass is
	/// only an empty marker.
	/// </summary>
	public interface IMap { }

	public class MapClass : IMap { }

	public interface ILayer
	{
		string Name { get; }
	}

	public interface IFeatureLayer : ILayer
	{
		IFeatureClass FeatureClass { get; }
	}

	public interface IFeatureSelection
	{
		ISelectionSet SelectionSet { get; }
	}

	public interface IDisplayTable
	{
		ITable DisplayTable { get; }
		ISelectionSet DisplaySelectionSet { get; }
	}

	public interface IStandaloneTable
	{
		ITable Table { get; }
	}

	public interface IRasterLayer : ILayer
	{
		int BandCount { get; }
		IRaster Raster { get; }
	}

	public class FeatureLayerClass : IFeatureLayer, IFeatureSelection, IDisplayTable
	{
		public FeatureLayerClass(string name, FeatureClassClass featureClass)
		{
			Name = name;
			Features = featureClass;
			Selection = new SelectionSetClass(featureClass);
		}
		public string Name { get; }
		public FeatureClassClass Features { get; }
		public SelectionSetClass Selection { get; }
		public IFeatureClass FeatureClass => Features;
		public ISelectionSet SelectionSet => Selection;
		public ITable DisplayTable => Features;
		public ISelectionSet DisplaySelectionSet => Selection;
	}

	public class StandaloneTableClass : IStandaloneTable, ITable
	{
		public StandaloneTableClass(TableClass table) { Rows = table; }
		public TableClass Rows { get; }
		public ITable Table => Rows;
		public IFields Fields => Rows.Fields;
		public ICursor Search(IQueryFilter QueryFilter, bool Recycling) { return Rows.Search(QueryFilter, Recycling); }
	}

	public class RasterLayer : IRasterLayer
	{
		public RasterLayer(string name, RasterClass raster)
		{
			Name = name;
			Bands = raster;
		}
		public string Name { get; }
		public RasterClass Bands { get; }
		public int BandCount => Bands.Count;
		public IRaster Raster => Bands;
	}
}
