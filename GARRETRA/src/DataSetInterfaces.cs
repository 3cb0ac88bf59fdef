/*
 * Declares managed views of COM interfaces for a record-oriented data set object and a
 * file-information object, so .NET code can call them through COM interop. The data set interfaces
 * form a chain: each newer one restates every member of the interface it extends, with the same
 * dispatch IDs and in the same order, then appends its own. Data crosses as arrays. GetColumnDefs
 * describes the columns, and ProjectColumns turns a column selection into a BindKey that the lock,
 * read, add and update calls take back in. The Bookmarks arrays that reads and adds return are of
 * the same type that UpdateRecords and DeleteRecords accept.
 */
namespace GARRETRA {
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// ComImport ties this interface to an existing COM interface by its GUID, so casting a COM
    /// object reference to IDataSet asks the object for that GUID and throws InvalidCastException
    /// if it is refused. With no InterfaceType attribute the runtime treats the interface as dual.
    /// Early-bound calls use vtable slots in declaration order, so the order of members below is
    /// part of the contract, and the DispIds serve late-bound callers.
    /// </summary>
    [ComImportAttribute()]
    [GuidAttribute("CBFB3DC1-4BAA-11D1-9AC7-00C04FB94656")]
    [TypeLibTypeAttribute(4304)]
    public interface IDataSet {
        
        /// <summary>
        /// InternalCall means the runtime supplies the body by forwarding to the COM object. There
        /// is no managed implementation to edit. TypeLibFunc FHidden hides the member from type-library
        /// browsers without changing how it is called.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispIdAttribute(1610743826)]
        void Close();
        
        /// <summary>
        /// Both counts come back through out ints in one call, so a caller needs two variables to
        /// receive them. The COM side writes them, and the caller does not initialize them.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1610743838)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        void GetRecordCounts(out int LogicalRecordCount, out int PhysicalRecordCount);
        
        /// <summary>
        /// Flags and BindKey go by value and PositionBookmark by reference, marked In. The record's
        /// values come back split across three arrays: character, numeric and missing-numeric.
        /// ReadRecords uses the same three-way split. In this interface only ProjectColumns
        /// produces a BindKey, so a projection comes before this call.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1610743839)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        void LockRecord([InAttribute()] int Flags, [InAttribute()] int BindKey, [InAttribute()] ref System.Array PositionBookmark, out System.Array CharacterValues, out System.Array NumericValues, out System.Array MissingNumericValues);
        
        /// <summary>
        /// One call returns NumberColumns plus twelve arrays of column metadata. Format names,
        /// widths and decimals and informat names, widths and decimals line up with the six
        /// override arrays that ProjectColumns accepts. FormatLengths, SortedBy, ColumnNames,
        /// ColumnTypes, ColumnLengths and ColumnLabels have no counterpart there.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1610743840)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        void GetColumnDefs([InAttribute()] ref System.Array FieldInclusionMask, out int NumberColumns, out System.Array ColumnNames, out System.Array ColumnTypes, out System.Array ColumnLengths, out System.Array ColumnLabels, out System.Array FormatNames, out System.Array FormatWidths, out System.Array FormatDecimals, out System.Array FormatLengths, out System.Array InformatNames, out System.Array InformatWidths, out System.Array InformatDecimals, out System.Array SortedBy);
        
        /// <summary>
        /// NumberColumns and ProjectedColumns choose the columns, and the six override arrays
        /// replace their format and informat settings. The resulting BindKey is what the record
        /// methods take in. PreserveSig is not applied, so a failing HRESULT from the COM object
        /// surfaces as a COMException. Status is a separate value the caller must inspect on its
        /// own.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispIdAttribute(1610743841)]
        void ProjectColumns([InAttribute()] int NumberColumns, [InAttribute()] ref System.Array ProjectedColumns, [InAttribute()] ref System.Array OverrideFormatNames, [InAttribute()] ref System.Array OverrideFormatWidths, [InAttribute()] ref System.Array OverrideFormatDecimals, [InAttribute()] ref System.Array OverrideInformatNames, [InAttribute()] ref System.Array OverrideInformatWidths, [InAttribute()] ref System.Array OverrideInformatDecimals, out int BindKey, out int Status);
        
        /// <summary>
        /// NumberRowsToRead and RowsOffset are plain ints passed by value, next to a
        /// PositionBookmark passed by reference. Besides the three value arrays, the call returns
        /// Bookmarks for the rows read and a Status int. ReadRecords_2 and ReadRecords_3 declare
        /// exactly this parameter list.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispIdAttribute(1610743842)]
        void ReadRecords([InAttribute()] int Flags, [InAttribute()] int BindKey, [InAttribute()] ref System.Array PositionBookmark, [InAttribute()] int NumberRowsToRead, [InAttribute()] int RowsOffset, out System.Array CharacterValues, out System.Array NumericValues, out System.Array MissingNumericValues, out System.Array Bookmarks, out int Status);
        
        /// <summary>
        /// The value arrays here run numeric, missing-numeric, character. That is not the
        /// character-first order that ReadRecords and LockRecord return. The vtable call is
        /// positional, so swapping arguments to match the read order hands each array to the wrong
        /// parameter.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispIdAttribute(1610743843)]
        void AddRecords([InAttribute()] int BindKey, [InAttribute()] ref System.Array NumericValues, [InAttribute()] ref System.Array MissingNumericValues, [InAttribute()] ref System.Array CharacterValues, out System.Array Bookmarks, out int Status);
        
        /// <summary>
        /// Bookmarks come first and BindKey second, the reverse of the other record methods.
        /// ChangedNumericValues and ChangedCharacterValues travel beside the value arrays. Status
        /// returns at two levels: MethodStatus as a single int for the call, and RecordStatus as an
        /// array.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispIdAttribute(1610743844)]
        void UpdateRecords([InAttribute()] ref System.Array Bookmarks, [InAttribute()] int BindKey, [InAttribute()] ref System.Array ChangedNumericValues, [InAttribute()] ref System.Array NumericValues, [InAttribute()] ref System.Array MissingNumericValues, [InAttribute()] ref System.Array ChangedCharacterValues, [InAttribute()] ref System.Array CharacterValues, out int MethodStatus, out System.Array RecordStatus);
        
        /// <summary>
        /// The five strings are marshaled as COM BSTRs. Widths and decimals are 16-bit shorts,
        /// limited to -32768 through 32767, so an int value must be cast explicitly: a width held
        /// in an int as 300 is passed as (short)300.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1610743845)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        void AlterColumnDef([InAttribute()] [MarshalAs(UnmanagedType.BStr)] string ColName, [InAttribute()] [MarshalAs(UnmanagedType.BStr)] string NewColName, [InAttribute()] [MarshalAs(UnmanagedType.BStr)] string ColLabel, [InAttribute()] [MarshalAs(UnmanagedType.BStr)] string FormatName, [InAttribute()] short FormatWidth, [InAttribute()] short FormatDecimal, [InAttribute()] [MarshalAs(UnmanagedType.BStr)] string InformatName, [InAttribute()] short InformatWidth, [InAttribute()] short InformatDecimal);
        
        /// <summary>
        /// Unlike add and update, this call takes no BindKey, only the Bookmarks array. Results
        /// come back as an overall Status int plus a RecordStatus array.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispIdAttribute(1610743846)]
        void DeleteRecords([InAttribute()] ref System.Array Bookmarks, out int Status, out System.Array RecordStatus);
        
        /// <summary>
        /// The mode is a single int passed by value, and nothing here restricts its range.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1610743847)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        void ChangeMode([InAttribute()] int Mode);
    }
    #pragma warning disable 1591
    
    /// <summary>
    /// COM interop does not carry an inherited interface's members into the derived interface's
    /// vtable. So all eleven IDataSet members are restated here with new, in the base order and
    /// with the base DispIds, and three members are appended after them. Removing or reordering any
    /// restated member shifts every later slot, and early-bound calls would land on the wrong COM
    /// method.
    /// </summary>
    [ComImportAttribute()]
    [GuidAttribute("8E6F3C30-5768-11D4-87B7-00C04F422C57")]
    [TypeLibTypeAttribute(4304)]
    public interface IDataSet_1_1 : GARRETRA.IDataSet {
        
        /// <summary>
        /// The same DispId as IDataSet.Close makes a late-bound call by ID reach the same member.
        /// An early-bound call through an IDataSet_1_1 reference uses this interface's own slot.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispIdAttribute(1610743826)]
        new void Close();
        
        /// <summary>
        /// Restated unchanged, so a caller holding either interface gets the same two out counts.
        /// The hiding new only settles which managed declaration a call binds to.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1610743838)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        new void GetRecordCounts(out int LogicalRecordCount, out int PhysicalRecordCount);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1610743839)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        new void LockRecord([InAttribute()] int Flags, [InAttribute()] int BindKey, [InAttribute()] ref System.Array PositionBookmark, out System.Array CharacterValues, out System.Array NumericValues, out System.Array MissingNumericValues);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1610743840)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        new void GetColumnDefs([InAttribute()] ref System.Array FieldInclusionMask, out int NumberColumns, out System.Array ColumnNames, out System.Array ColumnTypes, out System.Array ColumnLengths, out System.Array ColumnLabels, out System.Array FormatNames, out System.Array FormatWidths, out System.Array FormatDecimals, out System.Array FormatLengths, out System.Array InformatNames, out System.Array InformatWidths, out System.Array InformatDecimals, out System.Array SortedBy);
        
        /// <summary>
        /// The restated signature must match the base exactly, including the In and out markings on
        /// all ten parameters. Any difference changes what is marshaled for this slot.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispIdAttribute(1610743841)]
        new void ProjectColumns([InAttribute()] int NumberColumns, [InAttribute()] ref System.Array ProjectedColumns, [InAttribute()] ref System.Array OverrideFormatNames, [InAttribute()] ref System.Array OverrideFormatWidths, [InAttribute()] ref System.Array OverrideFormatDecimals, [InAttribute()] ref System.Array OverrideInformatNames, [InAttribute()] ref System.Array OverrideInformatWidths, [InAttribute()] ref System.Array OverrideInformatDecimals, out int BindKey, out int Status);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispIdAttribute(1610743842)]
        new void ReadRecords([InAttribute()] int Flags, [InAttribute()] int BindKey, [InAttribute()] ref System.Array PositionBookmark, [InAttribute()] int NumberRowsToRead, [InAttribute()] int RowsOffset, out System.Array CharacterValues, out System.Array NumericValues, out System.Array MissingNumericValues, out System.Array Bookmarks, out int Status);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispIdAttribute(1610743843)]
        new void AddRecords([InAttribute()] int BindKey, [InAttribute()] ref System.Array NumericValues, [InAttribute()] ref System.Array MissingNumericValues, [InAttribute()] ref System.Array CharacterValues, out System.Array Bookmarks, out int Status);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispIdAttribute(1610743844)]
        new void UpdateRecords([InAttribute()] ref System.Array Bookmarks, [InAttribute()] int BindKey, [InAttribute()] ref System.Array ChangedNumericValues, [InAttribute()] ref System.Array NumericValues, [InAttribute()] ref System.Array MissingNumericValues, [InAttribute()] ref System.Array ChangedCharacterValues, [InAttribute()] ref System.Array CharacterValues, out int MethodStatus, out System.Array RecordStatus);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispIdAttribute(1610743845)]
        new void AlterColumnDef([InAttribute()] [MarshalAs(UnmanagedType.BStr)] string ColName, [InAttribute()] [MarshalAs(UnmanagedType.BStr)] string NewColName, [InAttribute()] [MarshalAs(UnmanagedType.BStr)] string ColLabel, [InAttribute()] [MarshalAs(UnmanagedType.BStr)] string FormatName, [InAttribute()] short FormatWidth, [InAttribute()] short FormatDecimal, [InAttribute()] [MarshalAs(UnmanagedType.BStr)] string InformatName, [InAttribute()] short InformatWidth, [InAttribute()] short InformatDecimal);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispIdAttribute(1610743846)]
        new void DeleteRecords([InAttribute()] ref System.Array Bookmarks, out int Status, out System.Array RecordStatus);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispIdAttribute(1610743847)]
        new void ChangeMode([InAttribute()] int Mode);
        
        /// <summary>
        /// The parameter list is identical to GetRecordCounts but the DispId is its own, so this is
        /// a distinct COM method, not an overload. Callers pick it by name, because C# would reject
        /// two members with the same name and signature.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispIdAttribute(1610743851)]
        void GetRecordCounts_2(out int LogicalRecordCount, out int PhysicalRecordCount);
        
        /// <summary>
        /// This is the thirteenth member declared in the interface and the second with the
        /// ReadRecords parameter list. A late-bound caller reaches it only through its own DispId,
        /// not through the one ReadRecords uses.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1610743852)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        void ReadRecords_2([InAttribute()] int Flags, [InAttribute()] int BindKey, [InAttribute()] ref System.Array PositionBookmark, [InAttribute()] int NumberRowsToRead, [InAttribute()] int RowsOffset, out System.Array CharacterValues, out System.Array NumericValues, out System.Array MissingNumericValues, out System.Array Bookmarks, out int Status);
        
        /// <summary>
        /// This repeats AlterColumnDef's BSTR strings and 16-bit width and decimal parameters under
        /// a separate DispId. The same explicit short casts apply.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispIdAttribute(1610743853)]
        void AlterColumnDef_2([InAttribute()] [MarshalAs(UnmanagedType.BStr)] string ColName, [InAttribute()] [MarshalAs(UnmanagedType.BStr)] string NewColName, [InAttribute()] [MarshalAs(UnmanagedType.BStr)] string ColLabel, [InAttribute()] [MarshalAs(UnmanagedType.BStr)] string FormatName, [InAttribute()] short FormatWidth, [InAttribute()] short FormatDecimal, [InAttribute()] [MarshalAs(UnmanagedType.BStr)] string InformatName, [InAttribute()] short InformatWidth, [InAttribute()] short InformatDecimal);
    }
    
    /// <summary>
    /// This interface stands outside the data set chain and restates nothing. Its type-library flag
    /// value differs from that of the data set interfaces, and its members carry no FHidden flag,
    /// so type-library browsers list them.
    /// </summary>
    [ComImportAttribute()]
    [GuidAttribute("FF76344F-99D3-11D2-B959-00C04F81BC00")]
    [TypeLibTypeAttribute(4288)]
    public interface IFileInfo {
        
        /// <summary>
        /// Names and values come back as two separate arrays. A caller pairs them by index, so both
        /// arrays must be read together.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1610743812)]
        void GetInfoProperties(out System.Array PropertyNames, out System.Array PropertyValues);
        
        /// <summary>
        /// This has the same two-array shape as GetInfoProperties but its own DispId, so the two
        /// calls are separate COM methods.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1610743813)]
        void GetStandardProperties(out System.Array PropertyNames, out System.Array PropertyValues);
        
        /// <summary>
        /// The getter of this get-only property takes the slot after the two methods, and it
        /// carries no explicit DispId. The int type bounds the value it can report to at most
        /// 2,147,483,647.
        /// </summary>
        int Filesize { get; }
    }
    
    /// <summary>
    /// IDataSet_1_1 has fourteen members, and all of them are restated here with new in the same
    /// order and with the same DispIds. ProjectColumns_2 and ReadRecords_3 then follow them, so the
    /// slots that older callers use stay where they were.
    /// </summary>
    [ComImportAttribute()]
    [GuidAttribute("938F3D68-CE04-40A5-A454-ED61C8663C44")]
    [TypeLibTypeAttribute(4304)]
    public interface IDataSet_1_2 : GARRETRA.IDataSet_1_1 {
        
        /// <summary>
        /// Restated as the first member, matching its position in both base interfaces, so every
        /// later slot in this interface lines up with IDataSet_1_1.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispIdAttribute(1610743826)]
        new void Close();
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispIdAttribute(1610743838)]
        new void GetRecordCounts(out int LogicalRecordCount, out int PhysicalRecordCount);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1610743839)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        new void LockRecord([InAttribute()] int Flags, [InAttribute()] int BindKey, [InAttribute()] ref System.Array PositionBookmark, out System.Array CharacterValues, out System.Array NumericValues, out System.Array MissingNumericValues);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1610743840)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        new void GetColumnDefs([InAttribute()] ref System.Array FieldInclusionMask, out int NumberColumns, out System.Array ColumnNames, out System.Array ColumnTypes, out System.Array ColumnLengths, out System.Array ColumnLabels, out System.Array FormatNames, out System.Array FormatWidths, out System.Array FormatDecimals, out System.Array FormatLengths, out System.Array InformatNames, out System.Array InformatWidths, out System.Array InformatDecimals, out System.Array SortedBy);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispIdAttribute(1610743841)]
        new void ProjectColumns([InAttribute()] int NumberColumns, [InAttribute()] ref System.Array ProjectedColumns, [InAttribute()] ref System.Array OverrideFormatNames, [InAttribute()] ref System.Array OverrideFormatWidths, [InAttribute()] ref System.Array OverrideFormatDecimals, [InAttribute()] ref System.Array OverrideInformatNames, [InAttribute()] ref System.Array OverrideInformatWidths, [InAttribute()] ref System.Array OverrideInformatDecimals, out int BindKey, out int Status);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispIdAttribute(1610743842)]
        new void ReadRecords([InAttribute()] int Flags, [InAttribute()] int BindKey, [InAttribute()] ref System.Array PositionBookmark, [InAttribute()] int NumberRowsToRead, [InAttribute()] int RowsOffset, out System.Array CharacterValues, out System.Array NumericValues, out System.Array MissingNumericValues, out System.Array Bookmarks, out int Status);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispIdAttribute(1610743843)]
        new void AddRecords([InAttribute()] int BindKey, [InAttribute()] ref System.Array NumericValues, [InAttribute()] ref System.Array MissingNumericValues, [InAttribute()] ref System.Array CharacterValues, out System.Array Bookmarks, out int Status);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispIdAttribute(1610743844)]
        new void UpdateRecords([InAttribute()] ref System.Array Bookmarks, [InAttribute()] int BindKey, [InAttribute()] ref System.Array ChangedNumericValues, [InAttribute()] ref System.Array NumericValues, [InAttribute()] ref System.Array MissingNumericValues, [InAttribute()] ref System.Array ChangedCharacterValues, [InAttribute()] ref System.Array CharacterValues, out int MethodStatus, out System.Array RecordStatus);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispIdAttribute(1610743845)]
        new void AlterColumnDef([InAttribute()] [MarshalAs(UnmanagedType.BStr)] string ColName, [InAttribute()] [MarshalAs(UnmanagedType.BStr)] string NewColName, [InAttribute()] [MarshalAs(UnmanagedType.BStr)] string ColLabel, [InAttribute()] [MarshalAs(UnmanagedType.BStr)] string FormatName, [InAttribute()] short FormatWidth, [InAttribute()] short FormatDecimal, [InAttribute()] [MarshalAs(UnmanagedType.BStr)] string InformatName, [InAttribute()] short InformatWidth, [InAttribute()] short InformatDecimal);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispIdAttribute(1610743846)]
        new void DeleteRecords([InAttribute()] ref System.Array Bookmarks, out int Status, out System.Array RecordStatus);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispIdAttribute(1610743847)]
        new void ChangeMode([InAttribute()] int Mode);
        
        /// <summary>
        /// The three members that IDataSet_1_1 added are restated too, with their DispIds, because
        /// the runtime lays out this vtable only from what this interface declares.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispIdAttribute(1610743851)]
        new void GetRecordCounts_2(out int LogicalRecordCount, out int PhysicalRecordCount);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1610743852)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        new void ReadRecords_2([InAttribute()] int Flags, [InAttribute()] int BindKey, [InAttribute()] ref System.Array PositionBookmark, [InAttribute()] int NumberRowsToRead, [InAttribute()] int RowsOffset, out System.Array CharacterValues, out System.Array NumericValues, out System.Array MissingNumericValues, out System.Array Bookmarks, out int Status);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispIdAttribute(1610743853)]
        new void AlterColumnDef_2([InAttribute()] [MarshalAs(UnmanagedType.BStr)] string ColName, [InAttribute()] [MarshalAs(UnmanagedType.BStr)] string NewColName, [InAttribute()] [MarshalAs(UnmanagedType.BStr)] string ColLabel, [InAttribute()] [MarshalAs(UnmanagedType.BStr)] string FormatName, [InAttribute()] short FormatWidth, [InAttribute()] short FormatDecimal, [InAttribute()] [MarshalAs(UnmanagedType.BStr)] string InformatName, [InAttribute()] short InformatWidth, [InAttribute()] short InformatDecimal);
        
        /// <summary>
        /// This has the same inputs and outputs as ProjectColumns, including the BindKey and Status
        /// outs, but its own DispId. It and ReadRecords_3 are the only members this interface adds.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispIdAttribute(1610743854)]
        void ProjectColumns_2([InAttribute()] int NumberColumns, [InAttribute()] ref System.Array ProjectedColumns, [InAttribute()] ref System.Array OverrideFormatNames, [InAttribute()] ref System.Array OverrideFormatWidths, [InAttribute()] ref System.Array OverrideFormatDecimals, [InAttribute()] ref System.Array OverrideInformatNames, [InAttribute()] ref System.Array OverrideInformatWidths, [InAttribute()] ref System.Array OverrideInformatDecimals, out int BindKey, out int Status);
        
        /// <summary>
        /// This is the third method with the ReadRecords parameter list, and it is the last slot.
        /// Members added later belong after it, so existing callers' slots do not move.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispIdAttribute(1610743857)]
        void ReadRecords_3([InAttribute()] int Flags, [InAttribute()] int BindKey, [InAttribute()] ref System.Array PositionBookmark, [InAttribute()] int NumberRowsToRead, [InAttribute()] int RowsOffset, out System.Array CharacterValues, out System.Array NumericValues, out System.Array MissingNumericValues, out System.Array Bookmarks, out int Status);
    }
}
