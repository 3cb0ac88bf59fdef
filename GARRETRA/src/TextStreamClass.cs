/*
 * Declares a COM-imported text stream used through ITextStream and TextStream. Read returns a
 * string for a requested character count. ReadLines and WriteLines move lines as arrays and report
 * TruncatedLines separately. Close ends use of the stream.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace GARRETRA
{
	/// <summary>
	/// Creating this type with new activates the COM class registered under this CLSID.
	/// </summary>
	[Guid("4A66119F-A58F-11D2-B95D-00C04F81BC00")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComImport()]
	public class TextStreamClass : ITextStream, TextStream
	{
		// Methods
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743814)]
		public virtual extern void Close();
		
		/// <summary>
		/// The result comes back as a BSTR converted to a .NET string.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[DispId(1610743815)]
		public virtual extern string Read([In()] int NumCharsRequested);
		
		/// <summary>
		/// This returns two arrays: TruncatedLines and the TextLines read.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743816)]
		public virtual extern void ReadLines([In()] int NumLinesRequested, out Array TruncatedLines, out Array TextLines);
		
		/// <summary>
		/// Text is passed as a BSTR.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743817)]
		public virtual extern void Write([In(), MarshalAs(UnmanagedType.BStr)] string Text);
		
		/// <summary>
		/// TextLines is input only. TruncatedLines comes back as a separate array.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743818)]
		public virtual extern void WriteLines([In()] ref Array TextLines, out Array TruncatedLines);
	}
}
