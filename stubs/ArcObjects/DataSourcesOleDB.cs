// Stand-in for the map host's OLE DB workspace factory: it reads the connection string of an
// Office data connection (.odc) file.
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.DataSourcesOleDB
{
	public class OLEDBWorkspaceFactoryClass : IWorkspaceFactory
	{
		/// <summary>
		/// The text of the file's odc:ConnectionString element becomes the first property; a file
		/// without one throws.
		/// </summary>
		public IPropertySet ReadConnectionPropertiesFromFile(string FileName)
		{
			Match m = Regex.Match(File.ReadAllText(FileName), @"<odc:ConnectionString>(.*?)</odc:ConnectionString>", RegexOptions.Singleline);
			if (!m.Success) throw new ArgumentException("No connection string in " + FileName);
			PropertySetClass properties = new PropertySetClass();
			properties.SetProperty("CONNECTSTRING", WebUtility.HtmlDecode(m.Groups[1].Value.Trim()));
			return properties;
		}
	}
}
