/*
 * Receives the ten CIODSEvents callbacks and passes each call's arguments unchanged, in the same
 * order, to the delegate field of the same name. A null field makes that callback a no-op. The
 * internal constructor starts every field null and the cookie at 0, so a new helper ignores all
 * calls until delegates are assigned.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Threading;
namespace GARRETRA
{
	/// <summary>
	/// With ClassInterfaceType.None, COM clients reach the helper only through the interfaces it
	/// implements, here CIODSEvents. FHidden marks the type as hidden in a type library.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class CIODSEvents_SinkHelper : CIODSEvents
	{
		/// <summary>
		/// There is one delegate per callback. They are public and separate, so a helper can carry
		/// any mix of them, and each callback reads only its own field.
		/// </summary>
		public CIODSEvents_HierarchyEventHandler m_HierarchyDelegate;
		public CIODSEvents_HierarchyCloseEventHandler m_HierarchyCloseDelegate;
		public CIODSEvents_DirectoryEventHandler m_DirectoryDelegate;
		public CIODSEvents_DirectoryCloseEventHandler m_DirectoryCloseDelegate;
		public CIODSEvents_HTMLFileOpenEventHandler m_HTMLFileOpenDelegate;
		public CIODSEvents_HTMLAnchorEventHandler m_HTMLAnchorDelegate;
		public CIODSEvents_HTMLFileCloseEventHandler m_HTMLFileCloseDelegate;
		public CIODSEvents_OutputEventHandler m_OutputDelegate;
		public CIODSEvents_HTMLTextEventHandler m_HTMLTextDelegate;
		public CIODSEvents_HTMLMarkEventHandler m_HTMLMarkDelegate;
		/// <summary>
		/// Holds the Advise cookie for this helper's connection. It is 0 until set.
		/// </summary>
		public int m_dwCookie;
		public void Hierarchy(int handle,string label)
		{
			if (m_HierarchyDelegate != null)
			{
				this.m_HierarchyDelegate.Invoke(handle,label);
				return;
			}
		}
		public void HierarchyClose(int handle)
		{
			if (m_HierarchyCloseDelegate != null)
			{
				this.m_HierarchyCloseDelegate.Invoke(handle);
				return;
			}
		}
		/// <summary>
		/// Directory and HTMLAnchor share one parameter list, but each forwards only to its own
		/// delegate field.
		/// </summary>
		public void Directory(int handle,int level,int type,string name,string label)
		{
			if (m_DirectoryDelegate != null)
			{
				this.m_DirectoryDelegate.Invoke(handle,level,type,name,label);
				return;
			}
		}
		public void DirectoryClose(int handle,int level)
		{
			if (m_DirectoryCloseDelegate != null)
			{
				this.m_DirectoryCloseDelegate.Invoke(handle,level);
				return;
			}
		}
		public void HTMLFileOpen(int handle,string name,string path)
		{
			if (m_HTMLFileOpenDelegate != null)
			{
				this.m_HTMLFileOpenDelegate.Invoke(handle,name,path);
				return;
			}
		}
		public void HTMLAnchor(int handle,int level,int type,string name,string label)
		{
			if (m_HTMLAnchorDelegate != null)
			{
				this.m_HTMLAnchorDelegate.Invoke(handle,level,type,name,label);
				return;
			}
		}
		public void HTMLFileClose(int handle,string name,string path)
		{
			if (m_HTMLFileCloseDelegate != null)
			{
				this.m_HTMLFileCloseDelegate.Invoke(handle,name,path);
				return;
			}
		}
		public void Output(int handle,int level,string name,string label,string path)
		{
			if (m_OutputDelegate != null)
			{
				this.m_OutputDelegate.Invoke(handle,level,name,label,path);
				return;
			}
		}
		/// <summary>
		/// HTMLText and HTMLMark carry a single string and no handle.
		/// </summary>
		public void HTMLText(string text)
		{
			if (m_HTMLTextDelegate != null)
			{
				this.m_HTMLTextDelegate.Invoke(text);
				return;
			}
		}
		public void HTMLMark(string mark)
		{
			if (m_HTMLMarkDelegate != null)
			{
				this.m_HTMLMarkDelegate.Invoke(mark);
				return;
			}
		}
		/// <summary>
		/// Every field is set explicitly, so a helper never starts with a delegate attached.
		/// </summary>
		internal CIODSEvents_SinkHelper()
		{
			this.m_dwCookie = 0;
			this.m_HierarchyDelegate = null;
			this.m_HierarchyCloseDelegate = null;
			this.m_DirectoryDelegate = null;
			this.m_DirectoryCloseDelegate = null;
			this.m_HTMLFileOpenDelegate = null;
			this.m_HTMLAnchorDelegate = null;
			this.m_HTMLFileCloseDelegate = null;
			this.m_OutputDelegate = null;
			this.m_HTMLTextDelegate = null;
			this.m_HTMLMarkDelegate = null;
		}
	}
}
