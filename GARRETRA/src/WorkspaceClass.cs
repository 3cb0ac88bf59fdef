/*
 * Declares a COM-imported, creatable workspace. Its get-only properties return the data, file,
 * utilities and language service objects. GetApplication returns an untyped IUnknown object for a
 * named application, and GetNewWorkspace returns another IWorkspace. Close ends the workspace, and
 * UniqueIdentifier is read-only.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace GARRETRA
{
	/// <summary>
	/// FCanCreate together with ComImport and Guid lets the type be created with new, which
	/// activates this CLSID.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[Guid("440196D4-90F0-11D0-9F41-00A024BB830C")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComImport()]
	public class WorkspaceClass : IWorkspace, Workspace
	{
		
		// Methods
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743811)]
		public virtual extern void Close();
		
		/// <summary>
		/// The result is marshaled as IUnknown and typed object, so the caller must cast it to the
		/// interface it needs.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743819)]
		[return: MarshalAs(UnmanagedType.IUnknown)]
		public virtual extern object GetApplication([In(), MarshalAs(UnmanagedType.BStr)] string Application);
		
		/// <summary>
		/// This returns a separate IWorkspace object rather than this instance.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743820)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern IWorkspace GetNewWorkspace();
		
		/// <summary>
		/// InBuffer is input only. The call returns an OutBuffer array and a bool.
		/// </summary>
		[DispId(1610743821)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void lc0001([In()] ref Array InBuffer, out Array OutBuffer, out bool Mode);

		// Properties
		public virtual extern DataService DataService
		{
			// Each property getter returns a COM interface pointer.
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// This getter is the only accessor, so FileService cannot be assigned.
		/// </summary>
		public virtual extern FileService FileService
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// This property is typed as the IUtilities interface rather than a coclass interface.
		/// </summary>
		public virtual extern IUtilities Utilities
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// This is read-only, like the other service properties.
		/// </summary>
		public virtual extern LanguageService LanguageService
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// The identifier comes back as a BSTR.
		/// </summary>
		public virtual extern string UniqueIdentifier
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
	}
}
