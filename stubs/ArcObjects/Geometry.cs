// Stand-in for the map host's geometry: points, polylines and polygons as collections of point
// collections, envelopes, and spatial references, with only the members the parts call.
using System.Collections.Generic;

namespace ESRI.ArcGIS.Geometry
{
	public enum esriGeometryType { esriGeometryNull, esriGeometryPoint, esriGeometryMultipoint, esriGeometryPolyline, esriGeometryPolygon }

	public interface IGeometry { }

	public interface IPoint : IGeometry
	{
		double X { get; }
		double Y { get; }
	}

	public interface IPointCollection
	{
		int PointCount { get; }
		IPoint get_Point(int i);
	}

	public interface IGeometryCollection
	{
		int GeometryCount { get; }
		IGeometry get_Geometry(int index);
	}

	public interface IEnvelope
	{
		IPoint UpperLeft { get; }
		IPoint LowerRight { get; }
	}

	public interface IUnit
	{
		string Name { get; }
	}

	public interface ISpatialReference
	{
		string Name { get; }
	}

	public interface ISpatialReferenceInfo { }

	public interface IGeographicCoordinateSystem : ISpatialReference
	{
		IUnit CoordinateUnit { get; }
	}

	public interface IProjectedCoordinateSystem : ISpatialReference
	{
		IUnit CoordinateUnit { get; }
		IGeographicCoordinateSystem GeographicCoordinateSystem { get; }
	}

	public class PointClass : IPoint
	{
		public PointClass(double x, double y) { X = x; Y = y; }
		public double X { get; }
		public double Y { get; }
	}

	/// <summary>One part of a polyline or polygon: a path or a ring.</summary>
	public class PathClass : List<IPoint>, IPointCollection, IGeometry
	{
		public int PointCount => Count;
		public IPoint get_Point(int i) { return this[i]; }
	}

	public class PolylineClass : List<PathClass>, IGeometryCollection, IGeometry
	{
		public int GeometryCount => Count;
		public IGeometry get_Geometry(int index) { return this[index]; }
	}

	/// <summary>
	/// PolygonClass derives from PolylineClass, so a test for PolylineClass also matches polygons,
	/// and its parts are PathClass rather than rings, unlike ArcObjects, where Polygon and Polyline
	/// are separate classes and polygon parts are rings.
	/// </summary>
	public class PolygonClass : PolylineClass { }

	public class EnvelopeClass : IEnvelope
	{
		public EnvelopeClass(double xMin, double yMin, double xMax, double yMax)
		{
			UpperLeft = new PointClass(xMin, yMax);
			LowerRight = new PointClass(xMax, yMin);
		}
		public IPoint UpperLeft { get; }
		public IPoint LowerRight { get; }
	}

	public class UnitClass : IUnit
	{
		public string Name { get; set; }
	}

	/// <summary>A spatial reference that is neither geographic nor projected.</summary>
	public class UnknownCoordinateSystemClass : ISpatialReference, ISpatialReferenceInfo
	{
		public string Name => "Unknown";
	}

	public class GeographicCoordinateSystemClass : IGeographicCoordinateSystem, ISpatialReferenceInfo
	{
		public string Name { get; set; }
		public IUnit CoordinateUnit { get; set; }
	}

	public class ProjectedCoordinateSystemClass : IProjectedCoordinateSystem, ISpatialReferenceInfo
	{
		public string Name { get; set; }
		public IUnit CoordinateUnit { get; set; }
		public IGeographicCoordinateSystem GeographicCoordinateSystem { get; set; }
	}
}
