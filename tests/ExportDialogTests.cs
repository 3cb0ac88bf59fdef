/*
 * Drives the export command the way the map host does and checks what an export leaves on disk.
 * Each test builds a feature layer, table or raster and opens it in the map or globe host. It
 * clicks the command and passes Answer objects that act on the dialogs the click opens. It then
 * reads the resulting data set files of the workspace server replacement from a per-test temporary
 * folder. The constructor wipes the remembered export settings, the ArcCatalog connection files
 * and WORKSPACE_HOST, so no test sees what an earlier one left.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.SystemUI;
using Microsoft.Win32;
using WorkspaceServer;
using Xunit;
using static ESRI.ArcGIS.Geodatabase.esriFieldType;
using static Ui;

/// <summary>Plays the map host as MapHost does and answers the dialogs itself.</summary>
public class ExportDialogTests : IDisposable
{
	/// <summary>
	/// The constructor deletes this key, Remember writes a Dataset value under a subkey per
	/// connection file, and the connection test reads the chosen Server value back from it.
	/// </summary>
	private const string Settings = @"SOFTWARE\SAS Institute Inc.\SAS Bridge for ESRI\2.0\Export";
	private static readonly string Catalog = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/ESRI/ArcCatalog";
	/// <summary>
	/// Every test instance gets its own fresh folder; each Ok answer writes its output here, and
	/// Dispose deletes the folder.
	/// </summary>
	private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;

	public ExportDialogTests()
	{
		// With WORKSPACE_HOST unset, ServerWorkspace.GetInfo falls back to the host code of the
		// running platform.
		Environment.SetEnvironmentVariable("WORKSPACE_HOST", null);
		Registry.CurrentUser.DeleteSubKeyTree(Settings, false);
		if (Directory.Exists(Catalog)) Directory.Delete(Catalog, true);
	}

	public void Dispose()
	{
		Directory.Delete(folder, true);
	}

	/// <summary>
	/// Writes an ODC file whose connection string names the provider, data source and machine. A
	/// machine other than localhost or this host makes WorkspaceManagerClass throw, and the test
	/// using another provider shows that such a file is left out of the server list.
	/// </summary>
	private static void Connection(string file, string source, string machine = "localhost", string provider = "SAS.IOMProvider.1")
	{
		Directory.CreateDirectory(Catalog);
		File.WriteAllText(Path.Combine(Catalog, file), "<html><head><xml id=msodc><odc:OfficeDataConnection xmlns:odc=\"urn:schemas-microsoft-com:office:odc\"><odc:Connection odc:Type=\"OLEDB\"><odc:ConnectionString>Provider="
			+ provider + ";Data Source=" + source + ";SAS Protocol=2;SAS Port=8591;SAS Machine DNS Name=" + machine + ";User ID=me;Password=pw</odc:ConnectionString></odc:Connection></odc:OfficeDataConnection></xml></head></html>");
	}

	/// <summary>
	/// The dialog shows this value as the output path when that connection is chosen, as the switch
	/// test asserts for b.odc and then a.odc.
	/// </summary>
	private static void Remember(string server, string dataset)
	{
		Registry.CurrentUser.CreateSubKey(Settings + "\\" + server).SetValue("Dataset", dataset);
	}

	private static ICommand Command(object item, bool globe = false)
	{
		return MapHost.Program.Command(MapHost.Program.Open(item, globe));
	}

	private static void Click(object item, bool globe, params Answer[] answers)
	{
		ICommand command = Command(item, globe);
		Assert.True(command.Enabled);
		// The answers go to Run together with OnClick, each one meant for a form the click opens,
		// in the order given.
		Run(command.OnClick, answers);
	}

	private static FeatureLayerClass Cities()
	{
		// Two point features in UTM: Raleigh at (1, 2) and Durham at (3, 4). So an export with
		// geometry has X values 1.0 and 3.0, and selecting ID 2 keeps only Durham.
		FeatureClassClass fc = Host.Features(esriGeometryType.esriGeometryPoint, Host.Utm(), Host.Field("NAME", esriFieldTypeString, 20));
		Host.Add(fc, new PointClass(1, 2), "Raleigh");
		Host.Add(fc, new PointClass(3, 4), "Durham");
		return new FeatureLayerClass("cities", fc);
	}

	private static StandaloneTableClass Table(esriFieldType type, params object[] names)
	{
		TableClass table = new TableClass();
		table.FieldList.Add(Host.Field("NAME", type, 10));
		// Row IDs count from 1 in the order given. Because the single NAME field takes the given
		// type, a string table and an integer table written to one output clash.
		foreach (object name in names) table.Rows.Add(new RowClass(table.Rows.Count + 1, new[] { name }));
		return new StandaloneTableClass(table);
	}

	/// <summary>Types the output and clicks OK.</summary>
	private Answer Ok(string member, Action<Form> before = null)
	{
		return new Answer
		{
			Match = f => f is ExportForms.ExportDialog,
			Act = f =>
			{
				before?.Invoke(f);
				// The output is the test folder plus member.sas7bdat; the export may add suffixed
				// members such as member_XY beside it.
				C(f, "OutputFile").Text = Path.Combine(folder, member + ".sas7bdat");
				Ui.Click(f, "OKbutton");
			}
		};
	}

	private DataSetFile Read(string member)
	{
		// DataStep.FileOf lowercases the member when it writes the file, so Read("globe_XY") looks
		// for globe_xy.sas7bdat.
		return DataSetFile.Read(Path.Combine(folder, member.ToLower() + ".sas7bdat"));
	}

	[Fact]
	public void ExtensionAddsTheCommandToTheContextMenusOnceAndAgainAfterTheMapsChange()
	{
		ApplicationClass app = MapHost.Program.Open(Cities(), false);
		MxDocumentClass doc = (MxDocumentClass)app.Document;
		Func<int[]> counts = () => ((CommandBarsClass)doc.CommandBars).Bars.Values.Select(b => b.Items.Count).ToArray();
		// After opening, each of the five context menu bars holds one item. Raising OpenDocument
		// and NewDocument adds nothing more. Only a MapsChanged followed by NewDocument adds the
		// command a second time.
		Assert.Equal(new[] { 1, 1, 1, 1, 1 }, counts());
		doc.RaiseOpenDocument();
		doc.RaiseNewDocument();
		Assert.Equal(new[] { 1, 1, 1, 1, 1 }, counts());
		doc.RaiseMapsChanged();
		doc.RaiseNewDocument();
		Assert.Equal(new[] { 2, 2, 2, 2, 2 }, counts());

		ICommand command = MapHost.Program.Command(app);
		IExtensionConfig extension = (IExtensionConfig)app.FindExtensionByName("GARRETRA Data Exporter Extension for ArcGIS 9.2");
		extension.State = esriExtensionState.esriESDisabled;
		Assert.False(command.Enabled);
		extension.State = esriExtensionState.esriESEnabled;
		Assert.True(command.Enabled);
		Assert.Contains(@"HKEY_CLASSES_ROOT\CLSID\{1b51e654-f5a0-42ef-85d7-e35e66296e5b}", RegisterCommand());
	}

	private static System.Collections.Generic.List<string> RegisterCommand()
	{
		// RegisterFunction is private, so it is invoked through reflection. MxCommands.Keys is a
		// static list in the stub, so keys registered by earlier calls in the same process stay in
		// it.
		typeof(SelreTo.SelreTo).GetMethod("RegisterFunction", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, new object[] { typeof(SelreTo.SelreTo) });
		return MxCommands.Keys;
	}

	[Fact]
	public void CommandOpensTheRasterDialogForARasterAndTheAttributeDialogOtherwiseInBothHosts()
	{
		foreach (bool globe in new[] { false, true })
		{
			// A feature layer opens AttributeDialog and a raster, even a 1x1 raster with a missing
			// cell, opens RasterDialog in both hosts.
			Click(Cities(), globe, Form("AttributeDialog", f => Ui.Click(f, "Cancel")));
			Click(Host.Raster(Host.Utm(), new double?[1, 1]), globe, Form("RasterDialog", f => Ui.Click(f, "Cancel")));
		}
	}

	[Fact]
	public void WithoutConnectionFilesALocalSessionStartsAndOffersTheBrowseButton()
	{
		Click(Cities(), false, On<ExportForms.ExportDialog>(f =>
		{
			Assert.Equal("Connected to Local SAS", f.Status.Text);
			Assert.Equal("Local SAS", C(f, "ServerConn").Text);
			// Without connection files the output defaults to the SASUSER folder of the local
			// workspace, which is sasuser under the user's home when WORKSPACE_SASUSER is not set.
			Assert.Equal(Environment.GetEnvironmentVariable("HOME") + "/sasuser/Export_Output.sas7bdat", C(f, "OutputFile").Text);
			Assert.True(C(f, "Open").Visible);
			Assert.True(C(f, "OKbutton").Enabled);
			Ui.Click(f, "Cancel");
		}));
	}

	[Fact]
	public void ConnectionsAreListedRememberedFirstAndASwitchStartsTheChosenOne()
	{
		Connection("a.odc", "serverA");
		Connection("b.odc", "serverB");
		Connection("other.odc", "db", provider: "Microsoft.Jet.OLEDB.4.0");
		Registry.CurrentUser.CreateSubKey(Settings).SetValue("Server", "b.odc");
		Remember("a.odc", "/data/a.sas7bdat");
		Remember("b.odc", "/data/b.sas7bdat");
		Click(Cities(), false, On<ExportForms.ExportDialog>(f =>
		{
			ComboBox servers = (ComboBox)C(f, "ServerConn");
			// The remembered b.odc comes first, then a.odc, and the Jet file is not listed.
			Assert.Equal(new object[] { "b.odc", "a.odc" }, servers.Items.Cast<object>());
			Assert.Equal("b.odc", servers.Text);
			Assert.Equal("Connected to SERVERB", f.Status.Text);
			Assert.Equal("/data/b.sas7bdat", C(f, "OutputFile").Text);
			Assert.False(C(f, "Open").Visible);
			servers.SelectedIndex = 1;
			// Setting SelectedIndex from code does not raise SelectionChangeCommitted in Windows
			// Forms, so the handler is raised by hand as a user choice would.
			Raise(servers, "OnSelectionChangeCommitted", EventArgs.Empty);
			Assert.Equal("Connected to SERVERA", f.Status.Text);
			Assert.Equal("/data/a.sas7bdat", C(f, "OutputFile").Text);
			Assert.Equal("a.odc", Registry.CurrentUser.OpenSubKey(Settings).GetValue("Server"));
			Ui.Click(f, "Cancel");
		}));
	}

	[Fact]
	public void AConnectionThatFailsToStartLeavesOKDisabled()
	{
		// elsewhere.invalid is neither localhost nor this machine's name, so starting the
		// workspace throws, the message box is shown and OK stays disabled.
		Connection("far.odc", "far", machine: "elsewhere.invalid");
		Click(Cities(), false, Message("Could not start SAS on FAR"), On<ExportForms.ExportDialog>(f =>
		{
			Assert.Equal("Could not start SAS on FAR", f.Status.Text);
			Assert.False(C(f, "OKbutton").Enabled);
			Ui.Click(f, "Cancel");
		}));
	}

	[Fact]
	public void TheBrowseButtonPutsTheChosenFileInTheOutput()
	{
		string chosen = Path.Combine(folder, "picked.sas7bdat");
		Click(Cities(), false, On<ExportForms.ExportDialog>(f => ((Button)C(f, "Open")).PerformClick()),
			Form("DialogForm", f =>
			{
				// Among the open export dialogs, this finds the one whose openFileDialog1 belongs
				// to the shown DialogForm, then types the path into that dialog and clicks its
				// open button.
				FileDialog dialog = Application.OpenForms.OfType<ExportForms.ExportDialog>().Select(d => (FileDialog)Field(d, "openFileDialog1")).Single(d => Field(d, "form") == f);
				((ComboBox)Field(dialog, "fileNameComboBox")).Text = chosen;
				((Button)Field(dialog, "openSaveButton")).PerformClick();
			}),
			On<ExportForms.ExportDialog>(f =>
			{
				Assert.Equal(chosen, C(f, "OutputFile").Text);
				// A white background means the output is not marked bad, unlike the grey shown
				// after a rejected path.
				Assert.Equal(Color.White, C(f, "OutputFile").BackColor);
				Ui.Click(f, "Cancel");
			}));
	}

	[Fact]
	public void AllFeaturesWithTheirGeometryInBothHosts()
	{
		foreach (bool globe in new[] { false, true })
		{
			string member = globe ? "globe" : "map";
			// With ExportGeom checked, one export writes three data sets: member with the
			// attributes, member_XY with the coordinates, and member_XY_meta holding the
			// projection and unit names.
			Click(Cities(), globe, Ok(member, f => ((CheckBox)C(f, "ExportGeom")).Checked = true), Message("Export Complete."));
			Assert.Equal(new object[] { "Raleigh", "Durham" }, Host.Column(Read(member), "NAME"));
			Assert.Equal(new object[] { 1.0, 3.0 }, Host.Column(Read(member + "_XY"), "X"));
			Assert.Equal(new object[] { "NAD_1983_UTM_Zone_17N", "Meter" }, Read(member + "_XY_meta").Observations.Single());
		}
	}

	[Fact]
	public void SelectedFeaturesOnlyWithTheirGeometry()
	{
		FeatureLayerClass cities = Cities();
		// Selecting ID 2 makes the dialog default to Selected features, so only Durham and its X
		// of 3.0 are written.
		cities.Selection.IDs.Add(2);
		Click(cities, false, Ok("sel", f =>
		{
			Assert.Equal("Selected features", C(f, "ExportType").Text);
			((CheckBox)C(f, "ExportGeom")).Checked = true;
		}), Message("Export Complete."));
		Assert.Equal(new object[] { "Durham" }, Host.Column(Read("sel"), "NAME"));
		Assert.Equal(new object[] { 3.0 }, Host.Column(Read("sel_XY"), "X"));
	}

	[Fact]
	public void AnExistingOutputIsAppendedToReplacedOrLeft()
	{
		Click(Table(esriFieldTypeString, "old"), false, Ok("t"), Message("Export Complete."));
		Click(Table(esriFieldTypeString, "new"), false, Ok("t"), On<ExportForms.ExistsDialog>(d => Ui.Click(d, "Append")), Message("Export Complete."));
		Assert.Equal(new object[] { "old", "new" }, Host.Column(Read("t"), "NAME"));
		// The sequence traces t as "old", then Append gives "old, new". Cancel in the exists
		// dialog leaves t unchanged and the export dialog enabled. Replace at the end leaves only
		// "last".
		Click(Table(esriFieldTypeString, "other"), false, Ok("t"), On<ExportForms.ExistsDialog>(d => Ui.Click(d, "Cancel")), On<ExportForms.ExportDialog>(f =>
		{
			Assert.True(f.Enabled);
			Ui.Click(f, "Cancel");
		}));
		Assert.Equal(new object[] { "old", "new" }, Host.Column(Read("t"), "NAME"));
		Click(Table(esriFieldTypeString, "last"), false, Ok("t"), On<ExportForms.ExistsDialog>(d => Ui.Click(d, "Replace")), Message("Export Complete."));
		Assert.Equal(new object[] { "last" }, Host.Column(Read("t"), "NAME"));
	}

	[Fact]
	public void ARasterBandOrAllBandsWithTheirMeta()
	{
		RasterLayer raster = Host.Raster(Host.Utm(), new double?[,] { { 1 } }, new double?[,] { { 2 } });
		Click(raster, false, Ok("band", f =>
		{
			// The list holds All bands, then one entry per band, so index 2 picks Band_2. All
			// bands writes one observation per cell with the values 1.0 and 2.0.
			Assert.Equal(new object[] { "All bands", "Band_1", "Band_2" }, ((ComboBox)C(f, "ExportType")).Items.Cast<object>());
			((ComboBox)C(f, "ExportType")).SelectedIndex = 2;
		}), Message("Export Complete."));
		Click(raster, false, Ok("bands"), Message("Export Complete."));
		Assert.Equal(new[] { "Band_2" }, Read("band").Variables.Select(v => v.Name));
		Assert.Equal(new object[] { 1.0, 2.0 }, Read("bands").Observations.Single());
		Assert.Equal(1.0, Read("bands_meta").Observations.Single()[3]);
	}

	[Fact]
	public void BadOutputsAreMarkedGreyUntilTyping()
	{
		Click(Cities(), false, On<ExportForms.ExportDialog>(f =>
		{
			TextBox output = (TextBox)C(f, "OutputFile");
			// The three cases are a path with no folder part, a folder that does not exist, and an
			// empty member name. Each greys the box until a key is pressed, and the Assert.Empty
			// below checks that none of them wrote a file.
			foreach (var bad in new[] { Tuple.Create("nodelimiter", "Error: File path is invalid."), Tuple.Create("/no/such/folder/x.sas7bdat", "Error: File path is invalid."), Tuple.Create(folder + "/.sas7bdat", "Error: Output SAS Data Set name is invalid.") })
			{
				output.Text = bad.Item1;
				Ui.Click(f, "OKbutton");
				Assert.Equal(bad.Item2, f.Status.Text);
				Assert.Equal(Color.LightGray, output.BackColor);
				Raise(output, "OnKeyDown", new KeyEventArgs(Keys.A));
				Assert.Equal(Color.White, output.BackColor);
			}
			Ui.Click(f, "Cancel");
		}));
		Assert.Empty(Directory.GetFiles(folder));
	}

	[Fact]
	public void AFailedExportOffersTheServerLog()
	{
		Click(Table(esriFieldTypeString, "text"), false, Ok("t"), Message("Export Complete."));
		string shown = null;
		// Appending the integer NAME to t, whose NAME is character, makes the DATA step log
		// "defined as both character and numeric" and fail. The test then views that log, finds t
		// still holding "text", and retries into u, which succeeds.
		Click(Table(esriFieldTypeInteger, 1), false, Ok("t"), On<ExportForms.ExistsDialog>(d => Ui.Click(d, "Append")),
			Message("The export failed.\n\nWould you like to view the SAS log?", "Yes"),
			On<ExportForms.LogViewerForm>(v =>
			{
				shown = v.richTextBox.Text;
				Ui.Click(v, "Close");
			}),
			Ok("u", f =>
			{
				Assert.Equal("Attribute export failed: Data step error.", ((ExportForms.ExportDialog)f).Status.Text);
				Assert.True(f.Enabled);
			}), Message("Export Complete."));
		Assert.Contains("ERROR: Variable NAME has been defined as both character and numeric.", shown);
		Assert.Equal(new object[] { "text" }, Host.Column(Read("t"), "NAME"));
		Assert.Equal(new object[] { 1.0 }, Host.Column(Read("u"), "NAME"));
	}

	[Fact]
	public void CancelHidesTheDialogAndClosingItStopsTheSession()
	{
		ExportForms.ExportDialog dialog = null;
		// Cancel only hides the dialog; the second test below closes it, which ends the session.
		Click(Cities(), false, On<ExportForms.ExportDialog>(f => Ui.Click(dialog = f, "Cancel")));
		Assert.False(dialog.Visible);
		SASBridge.Server server = null;
		string work = null;
		Click(Cities(), false, On<ExportForms.ExportDialog>(f =>
		{
			server = (SASBridge.Server)Field(f, "SASServer");
			work = server.LibPath("WORK");
			Assert.True(Directory.Exists(work));
			f.Close();
		}));
		Assert.Null(server.Workspace);
		// ServerWorkspace.Close deletes the WORK folder, so its absence shows the workspace was
		// closed along with the form.
		Assert.False(Directory.Exists(work));
	}
}
