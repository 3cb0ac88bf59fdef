/*
 * Writes a two-variable data set into a fresh temporary folder, opens a catalog host on it through
 * an .odc connection file, and checks the HTML pages the metadata view writes to the temp
 * directory. Selecting the item that is not a data set writes a notice page, and selecting the
 * data set again rewrites the metadata page. A connection whose provider is not the IOM provider
 * must raise a message box naming the file and write no page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.Catalog;
using ESRI.ArcGIS.CatalogUI;
using WorkspaceServer;
using Xunit;
using static Ui;

/// <summary>Plays the catalog host as CatalogHost does, on a data set the replacement wrote.</summary>
public class MetaViewTests : IDisposable
{
	/// <summary>
	/// Each instance gets its own folder, but both page paths are shared temp files, so the
	/// constructor deletes them.
	/// </summary>
	private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
	private readonly string metadata = Path.Combine(Path.GetTempPath(), "SBFESASMetadata.htm");
	private readonly string notice = Path.Combine(Path.GetTempPath(), "SBFENotSASTable.htm");

	public MetaViewTests()
	{
		DataSetFile ds = new DataSetFile();
		ds.Variables.Add(new Variable { Name = "CITY", IsCharacter = true, Length = 20, Label = "City name" });
		// The empty label should produce an empty label cell in the page.
		ds.Variables.Add(new Variable { Name = "POP", Length = 8, Label = "" });
		ds.Write(Path.Combine(folder, "cities.sas7bdat"));
		File.Delete(metadata);
		File.Delete(notice);
	}

	public void Dispose()
	{
		Directory.Delete(folder, true);
	}

	private string Odc(string provider)
	{
		string odc = Path.Combine(folder, "server.odc");
		// Only the provider varies between tests; host1 is what the page reports as the data
		// source.
		File.WriteAllText(odc, "<html><xml><odc:OfficeDataConnection><odc:ConnectionString>Provider=" + provider + ";Data Source=host1;SAS Port=8591</odc:ConnectionString></odc:OfficeDataConnection></xml></html>");
		return odc;
	}

	[Fact]
	public void ASASTableShowsItsColumnsAndAnythingElseTheNotice()
	{
		string odc = Odc("SAS.IOMProvider.1");
		List<GxObjectClass> items = CatalogHost.Program.Items(odc, folder);
		// items[1] is the data set and items[0] is the item the notice page rejects.
		GxApplicationClass app = CatalogHost.Program.Open(odc, items[1]);
		string page = File.ReadAllText(metadata);
		Assert.Contains("SAS Table: cities", page);
		Assert.Contains("Data Source: host1", page);
		Assert.Contains("<tr><td>CITY</td><td>City name</td><td>Character</td><td>20</td></tr>", page);
		Assert.Contains("<tr><td>POP</td><td></td><td>Numeric</td><td>8</td></tr>", page);

		((GxCatalogClass)app.Catalog).GxSelection.Select(items[0], null);
		Assert.Contains("The selection is not a SAS data set.", File.ReadAllText(notice));
		// With the page deleted, the next assertion can only pass if selecting the data set writes
		// it again.
		File.Delete(metadata);
		((GxCatalogClass)app.Catalog).GxSelection.Select(items[1], null);
		Assert.True(File.Exists(metadata));

		Assert.Equal("SAS Metadata", app.View.Name);
		// The view also applies to the item that is not a data set, which is why that item gets
		// the notice.
		Assert.True(app.View.Applies(items[0]));
		Assert.Contains(@"HKEY_CLASSES_ROOT\CLSID\{2fa02bd6-0f04-3d1d-a4ef-0388cb8e9dbf}", GxTabViews.Keys);
	}

	[Fact]
	public void AConnectionThatIsNotSASIsAnError()
	{
		string odc = Odc("Microsoft.Jet.OLEDB.4.0");
		List<GxObjectClass> items = CatalogHost.Program.Items(odc, folder);
		// Run answers the message box; the expected text joins the folder path to the file name
		// with a backslash.
		Run(() => CatalogHost.Program.Open(odc, items[1]), Message(folder + @"\server.odc is not a SAS IOM provider connection."));
		Assert.False(File.Exists(metadata));
	}
}
