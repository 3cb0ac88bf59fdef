// The start of SASMetaView: it plays the catalog host (ArcCatalog).
//   CatalogHost ODCFILE FOLDER
// A window lists the connection and each data set of FOLDER as a "SAS Table" under it, with the
// tab view registered in the tab views category beside it; picking an item changes the catalog's
// selection. The host's first template sits in the .odc file's folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.Catalog;
using ESRI.ArcGIS.CatalogUI;
using ESRI.ArcGIS.Geodatabase;
using WorkspaceServer;

namespace CatalogHost
{
	public static class Program
	{
		[STAThread]
		public static void Main(string[] args)
		{
			List<GxObjectClass> items = Items(args[0], args[1]);
			GxApplicationClass application = Open(args[0], items[0]);
			ListBox list = new ListBox { Dock = DockStyle.Fill, DataSource = items, DisplayMember = "Name" };
			list.SelectedIndexChanged += (s, e) => ((GxCatalogClass)application.Catalog).GxSelection.Select((IGxObject)list.SelectedItem, list);
			Form catalog = new Form { Text = "Catalog", Width = 240, Height = 400 };
			catalog.Controls.Add(list);
			Form view = Control.FromHandle(new IntPtr(application.View.hWnd)).FindForm();
			catalog.Load += (s, e) =>
			{
				view.StartPosition = FormStartPosition.Manual;
				view.Location = new System.Drawing.Point(catalog.Right, catalog.Top);
				view.Show();
			};
			Application.Run(catalog);
		}

		/// <summary>The connection, and a SAS Table under it for each data set of the folder.</summary>
		public static List<GxObjectClass> Items(string odc, string folder)
		{
			GxObjectClass connection = new GxObjectClass { Name = Path.GetFileName(odc), Category = "OLE DB Connection" };
			List<GxObjectClass> items = new List<GxObjectClass> { connection };
			foreach (string file in Directory.GetFiles(folder, "*.sas7bdat").OrderBy(f => f))
			{
				TableClass table = new TableClass { Name = Path.GetFileNameWithoutExtension(file) };
				foreach (Variable v in DataSetFile.Read(file).Variables)
					table.FieldList.Add(new FieldClass { Name = v.Name, AliasName = v.Label, Length = v.Length, Type = v.IsCharacter ? esriFieldType.esriFieldTypeString : esriFieldType.esriFieldTypeDouble });
				items.Add(new GxDatasetClass { Name = table.Name, Category = "SAS Table", Parent = connection, Dataset = table });
			}
			return items;
		}

		/// <summary>
		/// The host with the first item selected and the registered tab view activated, as ArcCatalog
		/// does once the view is installed.
		/// </summary>
		public static GxApplicationClass Open(string odc, IGxObject selected)
		{
			GxApplicationClass application = new GxApplicationClass();
			application.TemplateList.Add(Path.GetDirectoryName(Path.GetFullPath(odc)) + @"\Normal.gxt");
			Type type = typeof(SASMetaView.SASMetaView);
			type.GetMethod("RegisterFunction").Invoke(null, new object[] { type });
			Guid id = new Guid(GxTabViews.Keys.Last().Split('{', '}')[1]);
			application.View = (IGxView)Activator.CreateInstance(type.Assembly.GetTypes().First(t => t.GUID == id));
			((GxCatalogClass)application.Catalog).GxSelection.Select(selected, null);
			application.View.Activate(application, application.Catalog);
			return application;
		}
	}
}
