// Stand-in for the map host's tables: fields, rows, features, cursors, selection sets and query
// filters, holding what their caller puts in, with only the members the parts call.
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Geodatabase
{
	public enum esriFieldType
	{
		esriFieldTypeSmallInteger, esriFieldTypeInteger, esriFieldTypeSingle, esriFieldTypeDouble,
		esriFieldTypeString, esriFieldTypeDate, esriFieldTypeOID, esriFieldTypeGeometry, esriFieldTypeBlob
	}

	public interface IGeometryDef
	{
		ISpatialReference SpatialReference { get; }
	}

	public interface IField
	{
		string Name { get; }
		string AliasName { get; }
		esriFieldType Type { get; }
		int Length { get; }
		int Precision { get; }
		IGeometryDef GeometryDef { get; }
	}

	public interface IFields
	{
		int FieldCount { get; }
		IField get_Field(int Index);
	}

	public interface IRow
	{
		object get_Value(int Index);
	}

	public interface IFeature : IRow
	{
		int OID { get; }
		IGeometry Shape { get; }
	}

	public interface ICursor
	{
		IRow NextRow();
	}

	public interface IFeatureCursor
	{
		IFeature NextFeature();
	}

	public interface IQueryFilter { }

	public class QueryFilterClass : IQueryFilter { }

	public interface IDataset
	{
		string Name { get; }
	}

	public interface ITable
	{
		IFields Fields { get; }
		ICursor Search(IQueryFilter QueryFilter, bool Recycling);
	}

	public interface IFeatureClass
	{
		IFields Fields { get; }
		esriGeometryType ShapeType { get; }
		string ShapeFieldName { get; }
		int FindField(string Name);
		IFeatureCursor Search(IQueryFilter filter, bool Recycling);
	}

	public interface ISelectionSet
	{
		int Count { get; }
		void Search(IQueryFilter QueryFilter, bool Recycling, out ICursor Cursor);
	}

	public interface IWorkspaceFactory
	{
		ESRI.ArcGIS.esriSystem.IPropertySet ReadConnectionPropertiesFromFile(string FileName);
	}

	public class GeometryDefClass : IGeometryDef
	{
		public ISpatialReference SpatialReference { get; set; }
	}

	public class FieldClass : IField
	{
		public string Name { get; set; }
		public string AliasName { get; set; }
		public esriFieldType Type { get; set; }
		public int Length { get; set; }
		public int Precision { get; set; }
		public IGeometryDef GeometryDef { get; set; }
	}

	public class FieldsClass : List<IField>, IFields
	{
		public int FieldCount => Count;
		public IField get_Field(int Index) { return this[Index]; }
	}

	/// <summary>A row, or a feature when it has a shape; a null value reads as DBNull.</summary>
	public class RowClass : IFeature
	{
		public RowClass(int oid, object[] values, IGeometry shape = null)
		{
			OID = oid;
			Values = values;
			Shape = shape;
		}
		public object[] Values { get; }
		public int OID { get; }
		public IGeometry Shape { get; }
		public object get_Value(int Index) { return Values[Index] ?? DBNull.Value; }
	}

	/// <summary>Walks the rows it was given, as rows or as features.</summary>
	public class CursorClass : ICursor, IFeatureCursor
	{
		private readonly IEnumerator<RowClass> rows;
		public CursorClass(IEnumerable<RowClass> rows) { this.rows = rows.GetEnumerator(); }
		public IRow NextRow() { return NextFeature(); }
		public IFeature NextFeature() { return rows.MoveNext() ? rows.Current : null; }
	}

	public class TableClass : ITable, IDataset
	{
		public string Name { get; set; }
		public FieldsClass FieldList { get; } = new FieldsClass();
		public List<RowClass> Rows { get; } = new List<RowClass>();
		public IFields Fields => FieldList;
		/// <summary>
		/// Search ignores QueryFilter and Recycling and returns every row, unlike ArcObjects, which
		/// returns only rows the filter passes.
		/// </summary>
		public ICursor Search(IQueryFilter QueryFilter, bool Recycling) { return new CursorClass(Rows); }
	}

	public class FeatureClassClass : TableClass, IFeatureClass
	{
		public esriGeometryType ShapeType { get; set; }
		/// <summary>
		/// Stays "Shape" whatever the geometry field is named, unlike ArcObjects, which reports the
		/// feature class's own shape field name.
		/// </summary>
		public string ShapeFieldName { get; set; } = "Shape";
		public int FindField(string Name) { return FieldList.FindIndex(f => f.Name.Equals(Name, StringComparison.OrdinalIgnoreCase)); }
		IFeatureCursor IFeatureClass.Search(IQueryFilter filter, bool Recycling) { return new CursorClass(Rows); }
	}

	/// <summary>The rows of a table whose object ids are in the set.</summary>
	public class SelectionSetClass : ISelectionSet
	{
		private readonly TableClass table;
		public SelectionSetClass(TableClass table) { this.table = table; }
		public HashSet<int> IDs { get; } = new HashSet<int>();
		public int Count => IDs.Count;
		public void Search(IQueryFilter QueryFilter, bool Recycling, out ICursor Cursor)
		{
			// The QueryFilter is ignored here, so the cursor gives all selected rows; ArcObjects
			// also applies the filter.
			Cursor = new CursorClass(table.Rows.FindAll(r => IDs.Contains(r.OID)));
		}
	}
}
