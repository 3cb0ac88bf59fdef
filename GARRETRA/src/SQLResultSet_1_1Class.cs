/*
 * Declares a COM-imported result-set class. The runtime forwards each extern call to the
 * registered COM object, and the DispId values route late-bound calls. The usual flow starts with
 * GetColumnDefs to learn the columns. ProjectColumns then selects columns and returns a BindKey,
 * which the read, lock, add and update calls take as input. Bookmarks returned by ReadRecords and
 * AddRecords are the same type of array that UpdateRecords and DeleteRecords accept. Close ends
 * use of the object.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace GARRETRA
{
	/// <summary>
	/// Because of ComImport and Guid, creating this type with new activates the COM class
	/// registered under that CLSID. ClassInterfaceType.None means no class interface is generated,
	/// so its members are reached through the two interfaces it implements.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("95F36C96-9F9D-11D4-B5B7-00C04F2BB326")]
	[ComImport()]
	public class SQLResultSet_1_1Class : IDataSet_1_1, SQLResultSet_1_1
	{
		
		// Methods
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743826)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void Close();
		
		/// <summary>
		/// Both counts come back only through out parameters. As with every method here, a failing
		/// HRESULT from the COM object is raised as a .NET exception rather than returned.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743838)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void GetRecordCounts(out int LogicalRecordCount, out int PhysicalRecordCount);
		
		/// <summary>
		/// PositionBookmark is marked [In] even though it is passed by ref, so whatever the COM
		/// side does to it is not copied back. The three arrays come back in the order character,
		/// numeric, missing-numeric.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743839)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void LockRecord([In()] int Flags, [In()] int BindKey, [In()] ref Array PositionBookmark, out Array CharacterValues, out Array NumericValues, out Array MissingNumericValues);
		
		/// <summary>
		/// A single call returns NumberColumns plus twelve out arrays. FieldInclusionMask is input
		/// only.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743840)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void GetColumnDefs([In()] ref Array FieldInclusionMask, out int NumberColumns, out Array ColumnNames, out Array ColumnTypes, out Array ColumnLengths, out Array ColumnLabels, out Array FormatNames, out Array FormatWidths, out Array FormatDecimals, out Array FormatLengths, out Array InformatNames, out Array InformatWidths, out Array InformatDecimals, out Array SortedBy);
		
		/// <summary>
		/// The eight ref arrays are input only. The BindKey returned here is the int that
		/// ReadRecords, LockRecord, AddRecords and UpdateRecords expect as their BindKey argument.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743841)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void ProjectColumns([In()] int NumberColumns, [In()] ref Array ProjectedColumns, [In()] ref Array OverrideFormatNames, [In()] ref Array OverrideFormatWidths, [In()] ref Array OverrideFormatDecimals, [In()] ref Array OverrideInformatNames, [In()] ref Array OverrideInformatWidths, [In()] ref Array OverrideInformatDecimals, out int BindKey, out int Status);
		
		/// <summary>
		/// Reading is positioned by PositionBookmark, NumberRowsToRead and RowsOffset. The output
		/// order is character, numeric, missing-numeric, then Bookmarks and Status.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743842)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void ReadRecords([In()] int Flags, [In()] int BindKey, [In()] ref Array PositionBookmark, [In()] int NumberRowsToRead, [In()] int RowsOffset, out Array CharacterValues, out Array NumericValues, out Array MissingNumericValues, out Array Bookmarks, out int Status);
		
		/// <summary>
		/// The input order here is numeric, missing-numeric, character, which differs from
		/// ReadRecords. Every argument is typed Array, so swapped arguments still compile.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743843)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void AddRecords([In()] int BindKey, [In()] ref Array NumericValues, [In()] ref Array MissingNumericValues, [In()] ref Array CharacterValues, out Array Bookmarks, out int Status);
		
		/// <summary>
		/// This call returns an overall MethodStatus and a separate RecordStatus array, so check
		/// both.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743844)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void UpdateRecords([In()] ref Array Bookmarks, [In()] int BindKey, [In()] ref Array ChangedNumericValues, [In()] ref Array NumericValues, [In()] ref Array MissingNumericValues, [In()] ref Array ChangedCharacterValues, [In()] ref Array CharacterValues, out int MethodStatus, out Array RecordStatus);
		
		/// <summary>
		/// The width and decimal arguments are short, so a value above 32767 cannot be passed.
		/// Strings go across as BSTRs.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743845)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void AlterColumnDef([In(), MarshalAs(UnmanagedType.BStr)] string ColName, [In(), MarshalAs(UnmanagedType.BStr)] string NewColName, [In(), MarshalAs(UnmanagedType.BStr)] string ColLabel, [In(), MarshalAs(UnmanagedType.BStr)] string FormatName, [In()] short FormatWidth, [In()] short FormatDecimal, [In(), MarshalAs(UnmanagedType.BStr)] string InformatName, [In()] short InformatWidth, [In()] short InformatDecimal);
		
		/// <summary>
		/// This takes the same Bookmarks array type that ReadRecords and AddRecords return.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743846)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void DeleteRecords([In()] ref Array Bookmarks, out int Status, out Array RecordStatus);
		
		/// <summary>
		/// Mode is a plain int. Its valid values are defined by the COM class, not by this file.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743847)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void ChangeMode([In()] int Mode);
		
		/// <summary>
		/// This has the same signature as GetRecordCounts but its own DispId, so a late-bound call
		/// by this id reaches a separate member.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(1610743851)]
		public virtual extern void GetRecordCounts_2(out int LogicalRecordCount, out int PhysicalRecordCount);

		/// <summary>
		/// This has the same parameters as ReadRecords, with a distinct DispId.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743852)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void ReadRecords_2([In()] int Flags, [In()] int BindKey, [In()] ref Array PositionBookmark, [In()] int NumberRowsToRead, [In()] int RowsOffset, out Array CharacterValues, out Array NumericValues, out Array MissingNumericValues, out Array Bookmarks, out int Status);

		/// <summary>
		/// This has the same parameters as AlterColumnDef, with a distinct DispId.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(1610743853)]
		public virtual extern void AlterColumnDef_2([In(), MarshalAs(UnmanagedType.BStr)] string ColName, [In(), MarshalAs(UnmanagedType.BStr)] string NewColName, [In(), MarshalAs(UnmanagedType.BStr)] string ColLabel, [In(), MarshalAs(UnmanagedType.BStr)] string FormatName, [In()] short FormatWidth, [In()] short FormatDecimal, [In(), MarshalAs(UnmanagedType.BStr)] string InformatName, [In()] short InformatWidth, [In()] short InformatDecimal);
	}
}
