// The start of SelreTo: it plays the map host (ArcMap, or ArcGlobe with --globe). It loads the
// files named on the command line into a layer or table, makes it the selected item, starts the
// extension, opens the document, finds the export command in a context menu the extension
// filled, creates it and clicks it when it is enabled.
//   MapHost [--globe] [--select OID,...] FILE...
// A .shp (with its .dbf) is a feature layer, a .dbf alone a standalone table, one or more ESRI
// ASCII grids (.asc) one raster layer with a band each; a .prj beside the first file gives the
// spatial reference, else it is Unknown.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ESRI.ArcGIS.ArcGlobe;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.DataSourcesRaster;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.SystemUI;
using NetTopologySuite.IO.Esri;
using NetTopologySuite.IO.Esri.Dbf;
using NetTopologySuite.IO.Esri.Dbf.Fields;
using NetTopologySuite.IO.Esri.Shapefiles.Readers;
using SelreTo;

namespace MapHost
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			bool globe = args.Contains("--globe");
			int select = Array.IndexOf(args, "--select");
			string[] files = args.Where((a, i) => a != "--globe" && i != select && (select < 0 || i != select + 1)).ToArray();
			object item = Load(files);
			if (select >= 0 && item is FeatureLayerClass layer)
				foreach (string oid in args[select + 1].Split(','))
					layer.Selection.IDs.Add(int.Parse(oid));
			ICommand command = Command(Open(item, globe));
			List<Form> shown = new List<Form>();
			Application.Idle += (s, e) => shown.AddRange(Application.OpenForms.Cast<Form>().Except(shown).ToList());
			if (command.Enabled) command.OnClick();
			// Disposed newest first: at exit Mono would finalize them in any order, and an owned one then fails.
			shown.Reverse();
			shown.ForEach(f => f.Dispose());
		}

		/// <summary>The layer or table the files make.</summary>
		public static object Load(string[] files)
		{
			ISpatialReference reference = SpatialReference(Path.ChangeExtension(files[0], ".prj"));
			switch (Path.GetExtension(files[0]).ToLower())
			{
				case ".shp": return Shapes(files[0], reference);
				case ".dbf": return new StandaloneTableClass(Table(files[0]));
				default: return Grids(files, reference);
			}
		}

		/// <summary>The host with the item selected, its extension started and its document opened.</summary>
		public static ApplicationClass Open(object item, bool globe)
		{
			DocumentBase document = globe ? (DocumentBase)new GMxDocumentClass() : new MxDocumentClass();
			document.SelectedItem = item;
			document.SelectedLayer = item as ILayer;
			ApplicationClass application = new ApplicationClass(globe ? "ArcGlobe" : "ArcMap", document);
			string esri = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\ESRI";
			Directory.CreateDirectory(esri + @"\ArcCatalog");
			application.TemplateList.Add(esri + (globe ? @"\ArcGlobe\Templates\Normal.3dd" : @"\ArcMap\Templates\Normal.mxt"));
			SelreToExtension extension = new SelreToExtension();
			application.Extensions.Add(extension);
			object initializationData = application;
			extension.Startup(ref initializationData);
			document.RaiseOpenDocument();
			return application;
		}

		/// <summary>The first command of the document's context menus, created and hooked.</summary>
		public static ICommand Command(ApplicationClass application)
		{
			CommandItemClass item = ((CommandBarsClass)application.Document.CommandBars).Bars.Values.SelectMany(b => b.Items).First();
			Guid id = new Guid(item.ID.Value.ToString());
			ICommand command = (ICommand)Activator.CreateInstance(typeof(SelreToExtension).Assembly.GetTypes().First(t => t.GUID == id));
			command.OnCreate(application);
			return command;
		}

		private static ISpatialReference SpatialReference(string prj)
		{
			string wkt = File.Exists(prj) ? File.ReadAllText(prj) : "";
			Func<string, string> name = kind => Regex.Match(wkt, kind + @"\[""([^""]*)""").Groups[1].Value;
			string unit = Regex.Matches(wkt, @"UNIT\[""([^""]*)""").Cast<Match>().Select(m => m.Groups[1].Value).LastOrDefault();
			GeographicCoordinateSystemClass geographic = new GeographicCoordinateSystemClass { Name = name("GEOGCS"), CoordinateUnit = new UnitClass { Name = unit } };
			if (wkt.StartsWith("PROJCS"))
				return new ProjectedCoordinateSystemClass { Name = name("PROJCS"), CoordinateUnit = geographic.CoordinateUnit, GeographicCoordinateSystem = geographic };
			return wkt.StartsWith("GEOGCS") ? geographic : (ISpatialReference)new UnknownCoordinateSystemClass();
		}

		private static FieldClass Field(DbfField field)
		{
			esriFieldType type = field.FieldType == DbfType.Character ? esriFieldType.esriFieldTypeString
				: field.FieldType == DbfType.Date ? esriFieldType.esriFieldTypeDate
				: field.FieldType == DbfType.Numeric && field.NumericScale == 0 ? esriFieldType.esriFieldTypeInteger
				: field.FieldType == DbfType.Logical ? esriFieldType.esriFieldTypeString : esriFieldType.esriFieldTypeDouble;
			return new FieldClass { Name = field.Name, AliasName = field.Name, Type = type, Length = field.Length, Precision = field.NumericScale };
		}

		private static TableClass Table(string dbf)
		{
			TableClass table = new TableClass { Name = Path.GetFileNameWithoutExtension(dbf) };
			using (DbfReader reader = new DbfReader(dbf, null))
			{
				table.FieldList.Add(new FieldClass { Name = "OID", AliasName = "OID", Type = esriFieldType.esriFieldTypeOID });
				table.FieldList.AddRange(reader.Fields.Select(Field));
				while (reader.Read())
					table.Rows.Add(new RowClass(table.Rows.Count + 1, new object[] { table.Rows.Count + 1 }.Concat(reader.Fields.GetValues()).ToArray()));
			}
			return table;
		}

		private static FeatureLayerClass Shapes(string shp, ISpatialReference reference)
		{
			FeatureClassClass features = new FeatureClassClass { Name = Path.GetFileNameWithoutExtension(shp) };
			using (ShapefileReader reader = Shapefile.OpenRead(shp))
			{
				features.ShapeType = reader is ShapefilePointReader ? esriGeometryType.esriGeometryPoint
					: reader is ShapefilePolyLineReader ? esriGeometryType.esriGeometryPolyline
					: reader is ShapefilePolygonReader ? esriGeometryType.esriGeometryPolygon : esriGeometryType.esriGeometryMultipoint;
				features.FieldList.Add(new FieldClass { Name = "FID", AliasName = "FID", Type = esriFieldType.esriFieldTypeOID });
				features.FieldList.Add(new FieldClass { Name = "Shape", AliasName = "Shape", Type = esriFieldType.esriFieldTypeGeometry, GeometryDef = new GeometryDefClass { SpatialReference = reference } });
				features.FieldList.AddRange(reader.Fields.Select(Field));
				while (reader.Read())
				{
					int oid = features.Rows.Count + 1;
					IGeometry shape = Shape(reader.Geometry, features.ShapeType);
					features.Rows.Add(new RowClass(oid, new object[] { oid, shape }.Concat(reader.Fields.GetValues()).ToArray(), shape));
				}
			}
			return new FeatureLayerClass(features.Name, features);
		}

		/// <summary>A point, or a polyline or polygon with a part for each line string or ring.</summary>
		private static IGeometry Shape(NetTopologySuite.Geometries.Geometry geometry, esriGeometryType type)
		{
			if (type == esriGeometryType.esriGeometryPoint)
				return new PointClass(geometry.Coordinate.X, geometry.Coordinate.Y);
			PolylineClass shape = type == esriGeometryType.esriGeometryPolygon ? new PolygonClass() : new PolylineClass();
			for (int i = 0; i < geometry.NumGeometries; i++)
			{
				NetTopologySuite.Geometries.Geometry part = geometry.GetGeometryN(i);
				IEnumerable<NetTopologySuite.Geometries.LineString> lines = part is NetTopologySuite.Geometries.Polygon polygon
					? new[] { polygon.ExteriorRing }.Concat(polygon.InteriorRings) : new[] { (NetTopologySuite.Geometries.LineString)part };
				foreach (NetTopologySuite.Geometries.LineString line in lines)
				{
					PathClass path = new PathClass();
					path.AddRange(line.Coordinates.Select(c => (IPoint)new PointClass(c.X, c.Y)));
					shape.Add(path);
				}
			}
			return shape;
		}

		/// <summary>One raster layer with a band for each ESRI ASCII grid.</summary>
		private static RasterLayer Grids(string[] files, ISpatialReference reference)
		{
			RasterClass raster = new RasterClass();
			foreach (string file in files)
			{
				string[] words = File.ReadAllText(file).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				Dictionary<string, double> header = new Dictionary<string, double>(StringComparer.OrdinalIgnoreCase);
				int at = 0;
				for (; at + 1 < words.Length && char.IsLetter(words[at][0]); at += 2)
					header[words[at]] = double.Parse(words[at + 1], CultureInfo.InvariantCulture);
				int columns = (int)header["ncols"], rows = (int)header["nrows"];
				double cell = header["cellsize"], noData = header.ContainsKey("nodata_value") ? header["nodata_value"] : double.NaN;
				double x = header.ContainsKey("xllcorner") ? header["xllcorner"] : header["xllcenter"] - cell / 2;
				double y = header.ContainsKey("yllcorner") ? header["yllcorner"] : header["yllcenter"] - cell / 2;
				double?[,] values = new double?[columns, rows];
				for (int k = 0; k < columns * rows; k++)
				{
					double v = double.Parse(words[at + k], CultureInfo.InvariantCulture);
					values[k % columns, k / columns] = v == noData ? (double?)null : v;
				}
				raster.Add(new RasterBandClass { Bandname = "Band_" + (raster.Count + 1), Values = values, CellSize = cell, SpatialReference = reference, Extent = new EnvelopeClass(x, y, x + columns * cell, y + rows * cell) });
			}
			return new RasterLayer(Path.GetFileNameWithoutExtension(files[0]), raster);
		}
	}
}
