/*
 * Declares a COM-imported result-set class with the same call flow as the 1_1 class.
 * ProjectColumns yields a BindKey for reads, locks, adds and updates, and read and add return
 * bookmarks for later update or delete. It exposes every member of the 1_1 class with identical
 * DispIds and adds ProjectColumns_2 and ReadRecords_3. It implements IDataSet_1_2 and
 * SQLResultSet_1_2 instead. Calls go straight to the COM object, and failures surface as
 * exceptions.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace GARRETRA
{
	/// <summary>
	/// Creating this type with new activates the COM class registered under this CLSID, which
	/// differs from the 1_1 class. ClassInterfaceType.None means callers reach members through the
	/// implemented interfaces.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("EEA38B06-BE96-4685-86EB-ED7F3FABFCCB")]
	[ComImport()]
	public class SQLResultSet_1_2Class : IDataSet_1_2, SQLResultSet_1_2
	{
		// Methods
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743826)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void Close();
		
		/// <summary>
		/// LogicalRecordCount and PhysicalRecordCount are separate out values, so a caller must
		/// pick the one it needs.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743838)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void GetRecordCounts(out int LogicalRecordCount, out int PhysicalRecordCount);
		
		/// <summary>
		/// PositionBookmark is input only despite ref.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743839)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void LockRecord([In()] int Flags, [In()] int BindKey, [In()] ref Array PositionBookmark, out Array CharacterValues, out Array NumericValues, out Array MissingNumericValues);
		
		/// <summary>
		/// Twelve arrays come back alongside NumberColumns, and FieldInclusionMask selects what is
		/// described.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743840)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void GetColumnDefs([In()] ref Array FieldInclusionMask, out int NumberColumns, out Array ColumnNames, out Array ColumnTypes, out Array ColumnLengths, out Array ColumnLabels, out Array FormatNames, out Array FormatWidths, out Array FormatDecimals, out Array FormatLengths, out Array InformatNames, out Array InformatWidths, out Array InformatDecimals, out Array SortedBy);
		
		/// <summary>
		/// The returned BindKey is the int later passed to ReadRecords, LockRecord, AddRecords and
		/// UpdateRecords.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(1610743841)]
		public virtual extern void ProjectColumns([In()] int NumberColumns, [In()] ref Array ProjectedColumns, [In()] ref Array OverrideFormatNames, [In()] ref Array OverrideFormatWidths, [In()] ref Array OverrideFormatDecimals, [In()] ref Array OverrideInformatNames, [In()] ref Array OverrideInformatWidths, [In()] ref Array OverrideInformatDecimals, out int BindKey, out int Status);
		
		/// <summary>
		/// Results come back as character, numeric and missing-numeric arrays, followed by
		/// Bookmarks and Status.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(1610743842)]
		public virtual extern void ReadRecords([In()] int Flags, [In()] int BindKey, [In()] ref Array PositionBookmark, [In()] int NumberRowsToRead, [In()] int RowsOffset, out Array CharacterValues, out Array NumericValues, out Array MissingNumericValues, out Array Bookmarks, out int Status);
		
		/// <summary>
		/// Inputs are ordered numeric, missing-numeric, character. Because all are typed Array, a
		/// wrong order is not caught at compile time.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(1610743843)]
		public virtual extern void AddRecords([In()] int BindKey, [In()] ref Array NumericValues, [In()] ref Array MissingNumericValues, [In()] ref Array CharacterValues, out Array Bookmarks, out int Status);
		
		/// <summary>
		/// Check both MethodStatus and the per-call RecordStatus array after the call.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(1610743844)]
		public virtual extern void UpdateRecords([In()] ref Array Bookmarks, [In()] int BindKey, [In()] ref Array ChangedNumericValues, [In()] ref Array NumericValues, [In()] ref Array MissingNumericValues, [In()] ref Array ChangedCharacterValues, [In()] ref Array CharacterValues, out int MethodStatus, out Array RecordStatus);

		/// <summary>
		/// The width and decimal arguments are 16-bit, limiting them to 32767.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(1610743845)]
		public virtual extern void AlterColumnDef([In(), MarshalAs(UnmanagedType.BStr)] string ColName, [In(), MarshalAs(UnmanagedType.BStr)] string NewColName, [In(), MarshalAs(UnmanagedType.BStr)] string ColLabel, [In(), MarshalAs(UnmanagedType.BStr)] string FormatName, [In()] short FormatWidth, [In()] short FormatDecimal, [In(), MarshalAs(UnmanagedType.BStr)] string InformatName, [In()] short InformatWidth, [In()] short InformatDecimal);
		
		/// <summary>
		/// Bookmarks is the array type returned by ReadRecords or AddRecords.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743846)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void DeleteRecords([In()] ref Array Bookmarks, out int Status, out Array RecordStatus);
		
		/// <summary>
		/// The meaning of Mode values is set by the COM class.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743847)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void ChangeMode([In()] int Mode);
		
		/// <summary>
		/// This has the same signature as GetRecordCounts under a separate DispId.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743851)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void GetRecordCounts_2(out int LogicalRecordCount, out int PhysicalRecordCount);
		
		/// <summary>
		/// This has the same parameters as ReadRecords under DispId 1610743852.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(1610743852)]
		public virtual extern void ReadRecords_2([In()] int Flags, [In()] int BindKey, [In()] ref Array PositionBookmark, [In()] int NumberRowsToRead, [In()] int RowsOffset, out Array CharacterValues, out Array NumericValues, out Array MissingNumericValues, out Array Bookmarks, out int Status);

		/// <summary>
		/// This has the same parameters as AlterColumnDef under its own DispId.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(1610743853)]
		public virtual extern void AlterColumnDef_2([In(), MarshalAs(UnmanagedType.BStr)] string ColName, [In(), MarshalAs(UnmanagedType.BStr)] string NewColName, [In(), MarshalAs(UnmanagedType.BStr)] string ColLabel, [In(), MarshalAs(UnmanagedType.BStr)] string FormatName, [In()] short FormatWidth, [In()] short FormatDecimal, [In(), MarshalAs(UnmanagedType.BStr)] string InformatName, [In()] short InformatWidth, [In()] short InformatDecimal);

		/// <summary>
		/// This member is new relative to the 1_1 class. It has the same parameters as
		/// ProjectColumns but DispId 1610743854, and it returns a BindKey and Status in the same
		/// way.
		/// </summary>
		[DispId(1610743854)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void ProjectColumns_2([In()] int NumberColumns, [In()] ref Array ProjectedColumns, [In()] ref Array OverrideFormatNames, [In()] ref Array OverrideFormatWidths, [In()] ref Array OverrideFormatDecimals, [In()] ref Array OverrideInformatNames, [In()] ref Array OverrideInformatWidths, [In()] ref Array OverrideInformatDecimals, out int BindKey, out int Status);

		/// <summary>
		/// This member is new relative to the 1_1 class. It has the same parameters as ReadRecords
		/// under DispId 1610743857; the gap after 1610743854 is in the ids as declared.
		/// </summary>
		[DispId(1610743857)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void ReadRecords_3([In()] int Flags, [In()] int BindKey, [In()] ref Array PositionBookmark, [In()] int NumberRowsToRead, [In()] int RowsOffset, out Array CharacterValues, out Array NumericValues, out Array MissingNumericValues, out Array Bookmarks, out int Status);

	}
}
