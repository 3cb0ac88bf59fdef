/*
 * Declares a COM-imported, creatable workspace with the same members as WorkspaceClass and the
 * same DispIds. It also implements ISessionControl and adds Kill. Services are read through
 * get-only properties, GetApplication returns an untyped object, and Close ends the workspace.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace GARRETRA
{
	/// <summary>
	/// This type has its own CLSID, so creating it with new activates a different COM class than
	/// WorkspaceClass.
	/// </summary>
	[Guid("CF7BC7E6-C7E8-11D5-87E3-00C04F38F9F6")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComImport()]
	public class Workspace_1_1Class : IWorkspace, Workspace_1_1, SASIOMCommon.ISessionControl
	{
		// Methods
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743811)]
		public virtual extern void Close();
		
		/// <summary>
		/// The result is an IUnknown typed as object, so the caller must cast it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743819)]
		[return: MarshalAs(UnmanagedType.IUnknown)]
		public virtual extern object GetApplication([In(), MarshalAs(UnmanagedType.BStr)] string Application);
		
		/// <summary>
		/// The returned object is typed IWorkspace, not this class.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610743820)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern IWorkspace GetNewWorkspace();
		
		/// <summary>
		/// This has the same signature and DispId as the one in WorkspaceClass.
		/// </summary>
		[DispId(1610743821)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void lc0001([In()] ref Array InBuffer, out Array OutBuffer, out bool Mode);

		/// <summary>
		/// This member is hidden in the type library. It takes ExtremeKillTimer as an int and
		/// returns nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void Kill([In()] int ExtremeKillTimer);

		// Properties
		public virtual extern DataService DataService
		{
			// The getter returns a COM interface pointer and has no setter.
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// The getter returns an interface pointer.
		/// </summary>
		public virtual extern FileService FileService
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// This property is typed as IUtilities.
		/// </summary>
		public virtual extern IUtilities Utilities
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// This property is read-only.
		/// </summary>
		public virtual extern LanguageService LanguageService
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// The identifier is read-only and marshaled as a BSTR.
		/// </summary>
		public virtual extern string UniqueIdentifier
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
	}
}
