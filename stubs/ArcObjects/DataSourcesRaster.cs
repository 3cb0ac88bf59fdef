// Stand-in for the map host's rasters: bands of pixel values with their extent, cell size and
// spatial reference, read through pixel blocks, with only the members the parts call.
using System.Collections.Generic;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.DataSourcesRaster
{
	public interface IPnt
	{
		double X { get; }
		double Y { get; }
		void SetCoords(double X, double Y);
	}

	public class DblPntClass : IPnt
	{
		public double X { get; private set; }
		public double Y { get; private set; }
		public void SetCoords(double X, double Y) { this.X = X; this.Y = Y; }
	}

	public interface IRaster { }

	public interface IRasterBand
	{
		string Bandname { get; }
	}

	public interface IRasterBandCollection
	{
		IRasterBand Item(int Index);
	}

	public interface IRasterProps
	{
		int Width { get; }
		int Height { get; }
		IEnvelope Extent { get; }
		ISpatialReference SpatialReference { get; }
		IPnt MeanCellSize();
	}

	public interface IPixelBlock
	{
		object GetVal(int plane, int X, int Y);
	}

	public interface IRawPixels
	{
		IPixelBlock CreatePixelBlock(IPnt Size);
		void Read(IPnt tlc, IPixelBlock block);
	}

	public class RasterClass : List<RasterBandClass>, IRaster, IRasterBandCollection
	{
		public IRasterBand Item(int Index) { return this[Index]; }
	}

	/// <summary>One band: Values[column, row], null where the cell has no data.</summary>
	public class RasterBandClass : IRasterBand, IRasterProps, IRawPixels
	{
		public string Bandname { get; set; }
		public double?[,] Values { get; set; }
		public IEnvelope Extent { get; set; }
		public ISpatialReference SpatialReference { get; set; }
		public double CellSize { get; set; }
		public int Width => Values.GetLength(0);
		public int Height => Values.GetLength(1);

		public IPnt MeanCellSize()
		{
			DblPntClass size = new DblPntClass();
			// Both axes get the one CellSize, so this stub has no non-square cells.
			size.SetCoords(CellSize, CellSize);
			return size;
		}

		public IPixelBlock CreatePixelBlock(IPnt Size)
		{
			return new PixelBlockClass { Values = new double?[(int)Size.X, (int)Size.Y] };
		}

		public void Read(IPnt tlc, IPixelBlock block)
		{
			double?[,] target = ((PixelBlockClass)block).Values;
			for (int x = 0; x < target.GetLength(0); x++)
				for (int y = 0; y < target.GetLength(1); y++)
					target[x, y] = Values[(int)tlc.X + x, (int)tlc.Y + y];
		}
	}

	public class PixelBlockClass : IPixelBlock
	{
		public double?[,] Values { get; set; }
		/// <summary>
		/// GetVal ignores plane and reads the one grid, unlike ArcObjects, where each plane of a
		/// pixel block holds its own band.
		/// </summary>
		public object GetVal(int plane, int X, int Y) { return Values[X, Y]; }
	}
}
