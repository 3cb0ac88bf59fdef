/*
 * Declares a COM-imported class for running and managing named stored processes. Define stores a
 * definition from name-value pairs and source lines, and RetrieveDefinition hands back the same
 * two parts. Execute and ExecuteWithResults run a process by name, and DeleteDefinition removes a
 * definition. Repository is a string property that the caller can read and set.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace GARRETRA
{
	/// <summary>
	/// Creating this type with new activates the COM class under this CLSID. Members are reached
	/// through the implemented interfaces.
	/// </summary>
	[Guid("79B74BA3-BC31-11D2-B955-00C04F8198C0")]
	[ComImport()]
	[ClassInterface(ClassInterfaceType.None)]
	public class StoredProcessServiceClass : IStoredProcessService, StoredProcessService
	{
		
		// Methods
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743814)]
		public virtual extern void Execute([In(), MarshalAs(UnmanagedType.BStr)] string Name, [In(), MarshalAs(UnmanagedType.BStr)] string NameValuePairs);
		
		/// <summary>
		/// The ResultPackage comes back as a COM interface pointer through the out parameter.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743815)]
		public virtual extern void ExecuteWithResults([In(), MarshalAs(UnmanagedType.BStr)] string Name, [In(), MarshalAs(UnmanagedType.BStr)] string NameValuePairs, [MarshalAs(UnmanagedType.Interface)] out ResultPackage ResultPackage);
		
		/// <summary>
		/// SourceLines is passed by ref but marked [In], so it is not copied back.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743816)]
		public virtual extern void Define([In(), MarshalAs(UnmanagedType.BStr)] string Name, [In(), MarshalAs(UnmanagedType.BStr)] string NameValuePairs, [In()] ref Array SourceLines);
		
		/// <summary>
		/// This returns the same two parts that Define takes: a BSTR of name-value pairs and a
		/// SourceLines array.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743817)]
		public virtual extern void RetrieveDefinition([In(), MarshalAs(UnmanagedType.BStr)] string Name, [MarshalAs(UnmanagedType.BStr)] out string NameValuePairs, out Array SourceLines);
		
		/// <summary>
		/// Only the name is needed to delete a definition.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743818)]
		public virtual extern void DeleteDefinition([In(), MarshalAs(UnmanagedType.BStr)] string Name);

		// Properties
		public virtual extern string Repository
		{
			// The getter returns the value as a BSTR.
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			// The setter passes the value to the COM object as a BSTR.
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In(), MarshalAs(UnmanagedType.BStr)]
			set;
		}
	}
}
