// Stand-in for the map and catalog hosts (ArcMap, ArcGlobe, ArcCatalog): the system types, UIDs,
// property sets and the component category registrars, with only the members the parts call.
using System.Collections.Generic;

namespace ESRI.ArcGIS.esriSystem
{
	public enum esriExtensionState { esriESEnabled, esriESDisabled, esriESUnavailable }

	public interface UID
	{
		object Value { get; set; }
	}

	public class UIDClass : UID
	{
		public object Value { get; set; }
	}

	public interface IPropertySet
	{
		void GetAllProperties(out object names, out object values);
	}

	/// <summary>Names and values kept in the order they were set.</summary>
	public class PropertySetClass : IPropertySet
	{
		private readonly List<object> names = new List<object>();
		private readonly List<object> values = new List<object>();

		public void SetProperty(string name, object value)
		{
			names.Add(name);
			values.Add(value);
		}

		public void GetAllProperties(out object names, out object values)
		{
			names = this.names.ToArray();
			values = this.values.ToArray();
		}
	}
}

namespace ESRI.ArcGIS.SystemUI
{
	public interface ICommand
	{
		int Bitmap { get; }
		string Caption { get; }
		string Category { get; }
		bool Checked { get; }
		bool Enabled { get; }
		int HelpContextID { get; }
		string HelpFile { get; }
		string Message { get; }
		string Name { get; }
		string Tooltip { get; }
		void OnClick();
		void OnCreate(object Hook);
	}
}

namespace ESRI.ArcGIS.ADF.CATIDs
{
	/// <summary>A component category: it keeps the registry keys registered in it.</summary>
	public abstract class Category<T>
	{
		public static readonly List<string> Keys = new List<string>();
		public static void Register(string regKey) { Keys.Add(regKey); }
		public static void Unregister(string regKey) { Keys.Remove(regKey); }
	}

	public class MxCommands : Category<MxCommands> { }
	public class MxExtension : Category<MxExtension> { }
	public class GxTabViews : Category<GxTabViews> { }
}
