/*
 * Builds the in-memory map objects the tests hand to the exporters, and the sessions that receive
 * the exports. Features and Add assemble a feature class row by row, Polygon and Raster build
 * geometry and bands, and App opens a host application with one item selected. Start opens a local
 * session. Read and Column find a written data set through that session's library path and pull
 * one variable out of it.
 */
using System;
using System.IO;
using System.Linq;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.DataSourcesRaster;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using SASBridge;
using WorkspaceServer;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the host: builds layers and documents, starts sessions, reads data sets back.</summary>
static class Host
{
	public static FieldClass Field(string name, esriFieldType type, int length = 8)
	{
		// The alias is the name itself; the length defaults to 8, so string fields pass their own
		// length.
		return new FieldClass { Name = name, AliasName = name, Type = type, Length = length };
	}

	public static FeatureClassClass Features(esriGeometryType shape, ISpatialReference reference, params FieldClass[] fields)
	{
		// OBJECTID and Shape always come first, so the caller's fields start at position 2.
		FeatureClassClass fc = new FeatureClassClass { Name = "roads", ShapeType = shape };
		fc.FieldList.Add(Field("OBJECTID", esriFieldType.esriFieldTypeOID));
		fc.FieldList.Add(new FieldClass { Name = "Shape", Type = esriFieldType.esriFieldTypeGeometry, GeometryDef = new GeometryDefClass { SpatialReference = reference } });
		fc.FieldList.AddRange(fields);
		return fc;
	}

	public static void Add(FeatureClassClass fc, IGeometry shape, params object[] values)
	{
		// The ID is one more than the current row count, so the first row gets 1 and the third
		// gets 3.
		int oid = fc.Rows.Count + 1;
		// The value order (OID, shape, then caller values) has to match the field order set up in
		// Features.
		fc.Rows.Add(new RowClass(oid, new object[] { oid, shape }.Concat(values).ToArray(), shape));
	}

	public static PolygonClass Polygon(params double[][] parts)
	{
		PolygonClass polygon = new PolygonClass();
		foreach (double[] part in parts)
		{
			PathClass ring = new PathClass();
			// Each part is a flat run of x,y pairs, so { 0,0, 0,1, 1,1 } gives a ring of three
			// points.
			for (int i = 0; i < part.Length; i += 2) ring.Add(new PointClass(part[i], part[i + 1]));
			polygon.Add(ring);
		}
		return polygon;
	}

	public static RasterLayer Raster(ISpatialReference reference, params double?[][,] bands)
	{
		RasterClass raster = new RasterClass();
		for (int i = 0; i < bands.Length; i++)
			raster.Add(new RasterBandClass { Bandname = "Band_" + (i + 1), Values = bands[i], CellSize = 10, SpatialReference = reference, Extent = new EnvelopeClass(0, 0, 10 * bands[i].GetLength(0), 10 * bands[i].GetLength(1)) });
		return new RasterLayer("grid", raster);
	}

	public static ProjectedCoordinateSystemClass Utm()
	{
		return new ProjectedCoordinateSystemClass
		{
			Name = "NAD_1983_UTM_Zone_17N",
			CoordinateUnit = new UnitClass { Name = "Meter" },
			GeographicCoordinateSystem = new GeographicCoordinateSystemClass { Name = "GCS_North_American_1983", CoordinateUnit = new UnitClass { Name = "Degree" } }
		};
	}

	/// <summary>The host as MapHost opens it, with the item selected.</summary>
	public static IApplication App(object selected, bool globe = false)
	{
		return MapHost.Program.Open(selected, globe);
	}

	/// <summary>A local session; with windows the host code is WIN and the data source _LOCAL_.</summary>
	public static Server Start(bool windows = false)
	{
		// Passing null removes the variable, so one test's windows setting does not carry into the
		// next test.
		Environment.SetEnvironmentVariable("WORKSPACE_HOST", windows ? "WIN" : null);
		Server server = new Server { Connection = new IOMConnection { ConnString = "" } };
		if (!server.StartSAS()) throw new Exception(server.ErrorMsg);
		// The session starts with the empty string, and the data source is set only once the
		// session is up.
		server.Connection.ConnString = "Data Source=_LOCAL_;";
		return server;
	}

	public static DataSetFile Read(Server server, string library, string member)
	{
		// Backslashes in the library path become slashes before the member's file name is
		// appended.
		return DataSetFile.Read(Path.Combine(server.LibPath(library).Replace('\\', '/'), member + ".sas7bdat"));
	}

	public static object[] Column(DataSetFile ds, string name)
	{
		int i = ds.IndexOf(name);
		// The variable's position is looked up once, and each observation is indexed by that
		// position.
		return ds.Observations.Select(o => o[i]).ToArray();
	}
}
