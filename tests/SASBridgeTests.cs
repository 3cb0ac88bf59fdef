/*
 * Runs the bridge classes end to end against local sessions. The tests cover starting and stopping
 * sessions, reading values from connection strings, running a stored program and its log, and
 * checking data set names. They also export attributes, coordinates and raster bands from host
 * layers into WORK data sets, then read those data sets back from disk. The export tests run under
 * a culture that uses a comma as the decimal separator. Numeric values of every field type are
 * compared as doubles.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using SASBridge;
using Xunit;
using static ESRI.ArcGIS.Geodatabase.esriFieldType;

public class ServerTests
{
	[Fact]
	public void LocalSessionGivesLibrariesAndHostAndStops()
	{
		Server server = Host.Start();
		Assert.True(Directory.Exists(server.LibPath("WORK")));
		Assert.True(Directory.Exists(server.LibPath("SASUSER")));
		Assert.Equal("/", server.FileDelim());
		// An unknown library returns an empty path and sets ErrorMsg instead of throwing.
		Assert.Equal("", server.LibPath("NOLIB"));
		Assert.Equal("Error returning the path for library, NOLIB", server.ErrorMsg);
		Assert.True(server.stopSAS());
		Assert.Null(server.Workspace);
	}

	[Fact]
	public void RemoteSessionFollowsTheConnectionString()
	{
		string[] keys = { "Provider=SAS.IOMProvider.1", "Data Source=localhost", "SAS Protocol=2", "SAS Port=8591", "SAS Machine DNS Name=localhost", "User ID=me", "Password=pw" };
		Func<string, string, string> start = (key, value) =>
		{
			// Drops any entry for the key and appends key=value unless value is null, so
			// start("SAS Port", null) gives a string with no port.
			Server server = new Server { Connection = new IOMConnection { ConnString = string.Join(";", keys.Where(k => !k.StartsWith(key + "=")).Concat(value == null ? new string[0] : new[] { key + "=" + value })) } };
			bool started = server.StartSAS();
			server.stopSAS();
			return started ? "started" : server.ErrorMsg;
		};
		Assert.Equal("started", start("Password", "pw"));
		// Protocols 2 and 0 both start, while 5 is rejected below.
		Assert.Equal("started", start("SAS Protocol", "0"));
		Assert.Equal("SAS Port missing from connection string.", start("SAS Port", null));
		Assert.Equal("User ID missing from connection string.", start("User ID", null));
		Assert.Equal("SAS Protocol must be ProtocolCom or ProtocolBridge.", start("SAS Protocol", "5"));
		Assert.Equal("SAS Port must be a number.", start("SAS Port", "x"));
		Assert.Equal("started", start("SAS Port", "40000"));
		// The error names the Data Source in upper case, not the DNS name that was changed.
		Assert.Equal("Could not start SAS on LOCALHOST", start("SAS Machine DNS Name", "elsewhere.invalid"));
		Assert.Equal("8591", new Server().ConnectionProperty(string.Join(";", keys), "SAS Port"));
		// A key that is absent gives an empty string.
		Assert.Equal("", new Server().ConnectionProperty(string.Join(";", keys), "Nothing"));
	}

	[Fact]
	public void StoredProcessRunsTheProgramAndWritesEveryLogLine()
	{
		Server server = Host.Start();
		string program = server.LibPath("WORK") + "/two.sas";
		// ONE gets two rows, and TWO reads ONE twice, so x comes out as 1, 2, 1, 2.
		File.WriteAllText(program, "data one; infile datalines dsd; input x y $;\ndatalines;\n1,a\n2,b\n;run;\ndata two; set one one; run;\n");
		server.Log = Path.Combine(Path.GetTempPath(), "two.log");
		Assert.True(server.ExecuteStoredProcess(server.Workspace, program));
		Assert.Equal(new object[] { 1.0, 2.0, 1.0, 2.0 }, Host.Column(Host.Read(server, "WORK", "two"), "x"));
		// The log file holds exactly the two NOTE lines, one per data step.
		Assert.Equal(new[] { "NOTE: The data set WORK.ONE has 2 observations and 2 variables.", "NOTE: The data set WORK.TWO has 4 observations and 2 variables." }, File.ReadAllLines(server.Log));
	}

	[Fact]
	public void DebugWritesMessagesToItsFile()
	{
		string file = Path.Combine(Path.GetTempPath(), "debug.txt");
		SASBridge.Debug debug = new SASBridge.Debug(file);
		debug.Print("first");
		// Stop writes its message as the last line.
		debug.Stop("last");
		Assert.Equal(new[] { "first", "last" }, File.ReadAllLines(file));
	}

	[Fact]
	public void MachineIsTheDataSourceInUpperCase()
	{
		IOMConnection connection = new IOMConnection { ConnString = "Provider=SAS.IOMProvider.1;Data Source=host1;SAS Port=1" };
		Assert.Equal("HOST1", connection.Machine);
		connection.ConnString = "Provider=SAS.IOMProvider.1;";
		// A connection string without a Data Source keeps the machine from the earlier string.
		Assert.Equal("HOST1", connection.Machine);
		connection.ConnString = "Provider=SAS.IOMProvider.1;Data Source=host2";
		Assert.Equal("HOST2", connection.Machine);
	}
}

public class DataSetNameTests
{
	[Fact]
	public void NamesAreCheckedAgainstTheSession()
	{
		SASBridge.DataSet ds = new SASBridge.DataSet();
		// The name can only be checked once a workspace has been set.
		Assert.Equal("SAS Workspace property has not been set.", Assert.Throws<Exception>(() => ds.DSname = "work.a").Message);
		ds.Workspace = Host.Start().Workspace;
		Assert.Equal(" is an invalid data set name.", Assert.Throws<Exception>(() => ds.DSname = "").Message);
		Assert.Equal(".a is an invalid data set name.", Assert.Throws<Exception>(() => ds.DSname = ".a").Message);
		// "libraryss" has nine characters, so it fails the length rule for library names.
		Assert.Equal("libraryss is an invalid library name.  It must be less than 8 characters long.", Assert.Throws<Exception>(() => ds.DSname = "libraryss.a").Message);
		Assert.Equal("Libref, nolib has not been assigned.", Assert.Throws<Exception>(() => ds.DSname = "nolib.a").Message);
		// A name without a libref is rejected.
		Assert.Equal("cities is an invalid data set name.", Assert.Throws<Exception>(() => ds.DSname = "cities").Message);
		// The accepted name keeps the case it was given.
		ds.DSname = "Work.cities";
		Assert.Equal("Work.cities", ds.DSname);
	}
}

/// <summary>Exports run where a comma is the decimal separator, as on many users' machines.</summary>
public class ExportTests : IDisposable
{
	/// <summary>
	/// The field initializer runs before the constructor switches cultures, so Dispose restores
	/// whatever culture was current before each test.
	/// </summary>
	private readonly CultureInfo culture = CultureInfo.CurrentCulture;

	public ExportTests()
	{
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
	}

	public void Dispose()
	{
		CultureInfo.CurrentCulture = culture;
	}

	private static GeographicCoordinateSystemClass Wgs84()
	{
		return new GeographicCoordinateSystemClass { Name = "GCS_WGS_1984", CoordinateUnit = new UnitClass { Name = "Degree" } };
	}

	private static FeatureLayerClass Layer(esriGeometryType shape, ISpatialReference reference)
	{
		FeatureClassClass fc = Host.Features(shape, reference, Host.Field("NAME", esriFieldTypeString, 20));
		return new FeatureLayerClass("layer", fc);
	}

	[Fact]
	public void AttributesOfEachFieldTypeGoThroughTheFileService()
	{
		FeatureClassClass fc = Host.Features(esriGeometryType.esriGeometryPoint, Host.Utm(),
			Host.Field("NAME", esriFieldTypeString, 20), Host.Field("COUNT", esriFieldTypeSmallInteger),
			Host.Field("POP", esriFieldTypeInteger), Host.Field("RATIO", esriFieldTypeSingle),
			Host.Field("AREA", esriFieldTypeDouble), Host.Field("WHEN", esriFieldTypeDate),
			Host.Field("a_field_name_that_runs_past_thirty_two", esriFieldTypeString, 10),
			Host.Field("a-b", esriFieldTypeString, 5), Host.Field("A_B", esriFieldTypeString, 5),
			Host.Field("NOTE", esriFieldTypeString, 10));
		DateTime when = new DateTime(2020, 5, 17);
		// The first row holds double quotes and a semicolon, and its NOTE is null; the second row
		// holds a newline.
		Host.Add(fc, new PointClass(1, 2), "say \"hi\"; bye", (short)3, 1000, 0.5f, 12.25, when, "long", "x", "y", null);
		Host.Add(fc, new PointClass(3, 4), "two\nlines", (short)4, 2000, 1.5f, 2.5, when, "l2", "x2", "y2", "last");
		IApplication app = Host.App(new FeatureLayerClass("layer", fc));
		Server server = Host.Start();

		// The last argument false writes a new data set; true appends to an existing one, as the
		// later tests show.
		AttribDataSet ds = new AttribDataSet(ref server, ref app, "work.fields", false);

		Assert.False(ds.Error, ds.ErrorMsg);
		WorkspaceServer.DataSetFile data = Host.Read(server, "WORK", "fields");
		// Names are upper-cased and cut to 32 characters. "a-b" becomes A_B and leaves a single
		// A_B variable. Ordinal sorting puts AREA before A_B because 'R' sorts before '_'.
		Assert.Equal(new[] { "AREA", "A_B", "A_FIELD_NAME_THAT_RUNS_PAST_THIR", "COUNT", "NAME", "NOTE", "OBJECTID", "POP", "RATIO", "WHEN" }, data.Variables.Select(v => v.Name).OrderBy(n => n, StringComparer.Ordinal));
		Func<string, object[]> column = name => Host.Column(data, name);
		// Double quotes become single quotes and the semicolon becomes a comma; the newline below
		// becomes a space.
		Assert.Equal("say 'hi', bye", column("NAME")[0]);
		Assert.Equal("two lines", column("NAME")[1]);
		// Short, integer, single and double fields all read back as doubles.
		Assert.Equal(new object[] { 1.0, 2.0 }, column("OBJECTID"));
		Assert.Equal(new object[] { 3.0, 4.0 }, column("COUNT"));
		Assert.Equal(new object[] { 1000.0, 2000.0 }, column("POP"));
		Assert.Equal(new object[] { 0.5, 1.5 }, column("RATIO"));
		Assert.Equal(new object[] { 12.25, 2.5 }, column("AREA"));
		// The date is stored as text, formatted by the de-DE culture that is current during the
		// test.
		Assert.Equal(when.ToString(), column("WHEN")[0]);
		Assert.Equal(new object[] { "long", "l2" }, column("A_FIELD_NAME_THAT_RUNS_PAST_THIR"));
		Assert.Equal(new object[] { "x", "x2" }, column("A_B"));
		// A null string comes back as an empty string.
		Assert.Equal(new object[] { "", "last" }, column("NOTE"));
	}

	[Fact]
	public void SelectedFeaturesOnly()
	{
		FeatureLayerClass layer = Layer(esriGeometryType.esriGeometryPoint, Host.Utm());
		for (int i = 0; i < 3; i++) Host.Add(layer.Features, new PointClass(i, i), "n" + i);
		// ID 2 is the second row, whose name is n1, because IDs start at 1.
		layer.Selection.IDs.Add(2);
		IApplication app = Host.App(layer);
		Server server = Host.Start();
		ICursor cursor;
		layer.DisplaySelectionSet.Search(new QueryFilterClass(), false, out cursor);
		IFeatureCursor features = (IFeatureCursor)cursor;

		// The export takes the cursor over the displayed selection, so only the selected row is
		// written.
		AttribDataSet ds = new AttribDataSet(ref server, ref app, ref features, "work.sel", false);

		Assert.False(ds.Error, ds.ErrorMsg);
		Assert.Equal(new object[] { "n1" }, Host.Column(Host.Read(server, "WORK", "sel"), "NAME"));
	}

	[Fact]
	public void CoordinatesOfPointsAndPolygonPartsWithTheirMeta()
	{
		Server server = Host.Start();
		IApplication multipoints = Host.App(Layer(esriGeometryType.esriGeometryMultipoint, Host.Utm()));
		// Multipoint layers are rejected with an error before anything is written.
		Assert.Equal("Layer geometry type must be either Point, PolyLine, or Polygon.", new CoordDataSet(ref server, ref multipoints, "work.multi_XY", false).ErrorMsg);
		FeatureLayerClass points = Layer(esriGeometryType.esriGeometryPoint, Wgs84());
		Host.Add(points.Features, new PointClass(10.5, -3), "p");
		IApplication app = Host.App(points);
		Assert.False(new CoordDataSet(ref server, ref app, "work.pts_XY", false).Error);
		FeatureLayerClass polygons = Layer(esriGeometryType.esriGeometryPolygon, new UnknownCoordinateSystemClass());
		Host.Add(polygons.Features, Host.Polygon(new double[] { 0, 0, 0, 1, 1, 1 }, new double[] { 5, 5, 6, 6 }), "a");
		IApplication globe = Host.App(polygons, globe: true);

		CoordDataSet ds = new CoordDataSet(ref server, ref globe, "work.poly_XY", false);

		Assert.False(ds.Error, ds.ErrorMsg);
		WorkspaceServer.DataSetFile pts = Host.Read(server, "WORK", "pts_xy"), ptsMeta = Host.Read(server, "WORK", "pts_xy_meta");
		// A point row holds ObjectID, X and Y: 1, 10.5 and -3.
		Assert.Equal(new object[] { 1.0, 10.5, -3.0 }, pts.Observations.Single());
		Assert.Equal(new object[] { "GCS_WGS_1984", "Degree" }, ptsMeta.Observations.Single());
		Assert.Equal("Geographic Coordinate System Name", ptsMeta.Variables[0].Label);
		WorkspaceServer.DataSetFile poly = Host.Read(server, "WORK", "poly_xy");
		Assert.Equal(new[] { "ObjectID", "Segment", "X", "Y" }, poly.Variables.Select(v => v.Name));
		// Segment counts the polygon's parts: the three-point ring is segment 1 and the two-point
		// ring is segment 2.
		Assert.Equal(new object[] { 1.0, 1.0, 1.0, 2.0, 2.0 }, Host.Column(poly, "Segment"));
		Assert.Equal(new object[] { 0.0, 0.0, 1.0, 5.0, 6.0 }, Host.Column(poly, "X"));
		Assert.Equal(new object[] { "Unknown Coordinate System", "Unknown Units" }, Host.Read(server, "WORK", "poly_xy_meta").Observations.Single());
	}

	[Fact]
	public void ArcGlobeRasterIsRefused()
	{
		Server server = Host.Start();
		IApplication globe = Host.App(Host.Raster(Host.Utm(), new double?[1, 1]), globe: true);
		string name = "work.r";
		RasterDataSet ds = new RasterDataSet(ref server, ref globe, ref name, 0, false);
		Assert.True(ds.Error);
		// Raster export refuses the globe application and names it in upper case.
		Assert.Equal("Unrecognized application: ARCGLOBE", ds.ErrorMsg);
	}

	[Fact]
	public void RasterOneBandOrAllMergedWithMetaOnTheLocalWindowsBranch()
	{
		Server server = Host.Start(windows: true);
		// Cells are written with the first array index varying fastest, so {{1,2},{3,null}} gives
		// 1, 3, 2, null.
		IApplication app = Host.App(Host.Raster(Host.Utm(), new double?[,] { { 1, 2 }, { 3, null } }, new double?[,] { { 5, 6 }, { 7, 8 } }));
		string one = "work.one", all = "work.all";

		// A band number picks that band alone, and 0 merges every band into one data set.
		RasterDataSet second = new RasterDataSet(ref server, ref app, ref one, 2, false);
		RasterDataSet both = new RasterDataSet(ref server, ref app, ref all, 0, false);

		Assert.False(second.Error, second.ErrorMsg);
		Assert.False(both.Error, both.ErrorMsg);
		WorkspaceServer.DataSetFile band = Host.Read(server, "WORK", "one"), merged = Host.Read(server, "WORK", "all");
		Assert.Equal(new[] { "Band_2" }, band.Variables.Select(v => v.Name));
		Assert.Equal(new object[] { 5.0, 7.0, 6.0, 8.0 }, Host.Column(band, "Band_2"));
		// The null cell stays missing in the output.
		Assert.Equal(new object[] { 1.0, 3.0, 2.0, null }, Host.Column(merged, "Band_1"));
		Assert.Equal(new object[] { 5.0, 7.0, 6.0, 8.0 }, Host.Column(merged, "Band_2"));
		// The counts of 2 and the cell sizes of 10 follow from the 2x2 array, and the 0 and 20
		// values come from its extent.
		Assert.Equal(new object[] { "NAD_1983_UTM_Zone_17N", "GCS_North_American_1983", "Meter", 2.0, 2.0, 10.0, 10.0, 0.0, 20.0, 20.0, 0.0 },
			Host.Read(server, "WORK", "all_meta").Observations.Single());
		IApplication geographic = Host.App(Host.Raster(Wgs84(), new double?[,] { { 0.5 } }));
		string geo = "work.geo";
		Assert.False(new RasterDataSet(ref server, ref geographic, ref geo, 0, false).Error);
		Assert.Equal(new object[] { 0.5 }, Host.Column(Host.Read(server, "WORK", "geo"), "Band_1"));
		// With a geographic reference, the projected name is written as Unknown.
		Assert.Equal(new object[] { "Unknown", "GCS_WGS_1984", "Degree" }, Host.Read(server, "WORK", "geo_meta").Observations.Single().Take(3));
	}

	[Fact]
	public void ConstructorsTakeTheTableCursorOrLayerAndAppendAfterTheOldRows()
	{
		Server server = Host.Start(windows: true);
		FeatureLayerClass layer = Layer(esriGeometryType.esriGeometryPoint, Host.Utm());
		Host.Add(layer.Features, new PointClass(1, 1), "old");
		Host.Add(layer.Features, new PointClass(2, 2), "new");
		layer.Selection.IDs.Add(2);
		ITable table = layer.Features;
		IFeatureLayer featureLayer = layer;
		IRasterLayer raster = Host.Raster(new UnknownCoordinateSystemClass(), new double?[,] { { 9 } });
		// No item is selected, so each constructor below uses the table, cursor or layer passed to
		// it.
		IApplication app = Host.App(null);
		ICursor cursor;
		layer.Selection.Search(null, false, out cursor);
		IFeatureCursor selected = (IFeatureCursor)cursor;
		string rasterName = "work.grid";

		Assert.False(new AttribDataSet(ref server, "work.t", false, ref table).Error);
		Assert.False(new AttribDataSet(ref server, "work.t", true, ref selected, ref table).Error);
		Assert.False(new CoordDataSet(ref server, ref app, "work.c", false, ref featureLayer).Error);
		// With nothing selected and no layer passed, the coordinate export reports an error.
		Assert.True(new CoordDataSet(ref server, ref app, "work.none", false).Error);
		Assert.False(new RasterDataSet(ref server, ref app, ref rasterName, 0, false, ref raster).Error);

		// The first export writes old and new, and the append adds the selected new row again.
		Assert.Equal(new object[] { "old", "new", "new" }, Host.Column(Host.Read(server, "WORK", "t"), "NAME"));
		Assert.Equal(new object[] { 1.0, 2.0 }, Host.Column(Host.Read(server, "WORK", "c"), "X"));
		Assert.Equal(new object[] { 9.0 }, Host.Column(Host.Read(server, "WORK", "grid"), "Band_1"));
	}

	[Fact]
	public void FailingStepGivesErrorAndALogEndingWithItsLastLine()
	{
		Server server = Host.Start();
		FeatureLayerClass layer = Layer(esriGeometryType.esriGeometryPoint, Host.Utm());
		Host.Add(layer.Features, new PointClass(1, 1), "a");
		IApplication app = Host.App(layer);

		// Appending to a data set that does not exist makes the data step fail.
		AttribDataSet ds = new AttribDataSet(ref server, ref app, "work.absent", true);

		Assert.True(ds.Error);
		Assert.Equal("Attribute export failed: Data step error.", ds.ErrorMsg);
		string[] log = File.ReadAllLines(server.Log);
		// The error line is second to last, just before the note that processing stopped.
		Assert.Equal("ERROR: File WORK.TEMPDS.DATA does not exist.", log[log.Length - 2]);
		Assert.Equal("NOTE: The SAS System stopped processing this step because of errors.", log.Last());
	}
}
