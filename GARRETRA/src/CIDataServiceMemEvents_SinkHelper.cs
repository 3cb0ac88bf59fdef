/*
 * COM sink for member notifications: each method receives a library name and a member name and
 * passes both to the matching delegate if one is set. A provider builds one sink per subscription
 * with a single delegate assigned and stores the Advise cookie in m_dwCookie. A sink therefore
 * forwards one kind of notification and ignores the other three.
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
	/// ClassInterfaceType.None exposes the sink to COM only through the event interface it
	/// implements, and FHidden keeps it out of type library browsers.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class CIDataServiceMemEvents_SinkHelper : CIDataServiceMemEvents
	{
		public CIDataServiceMemEvents_MemberCreateEventHandler m_MemberCreateDelegate;
		public CIDataServiceMemEvents_MemberDeleteEventHandler m_MemberDeleteDelegate;
		public CIDataServiceMemEvents_MemberReplaceEventHandler m_MemberReplaceDelegate;
		public CIDataServiceMemEvents_MemberRenameEventHandler m_MemberRenameDelegate;
		public int m_dwCookie;
		public void MemberCreate(string libraryName,string memberName)
		{
			if (m_MemberCreateDelegate != null)
			{
				this.m_MemberCreateDelegate.Invoke(libraryName,memberName);
				return;
			}
		}
		public void MemberDelete(string libraryName,string memberName)
		{
			if (m_MemberDeleteDelegate != null)
			{
				this.m_MemberDeleteDelegate.Invoke(libraryName,memberName);
				return;
			}
		}
		public void MemberReplace(string libraryName,string memberName)
		{
			if (m_MemberReplaceDelegate != null)
			{
				this.m_MemberReplaceDelegate.Invoke(libraryName,memberName);
				return;
			}
		}
		public void MemberRename(string libraryName,string memberName)
		{
			if (m_MemberRenameDelegate != null)
			{
				this.m_MemberRenameDelegate.Invoke(libraryName,memberName);
				return;
			}
		}
		internal CIDataServiceMemEvents_SinkHelper()
		{
			this.m_dwCookie = 0;
			this.m_MemberCreateDelegate = null;
			this.m_MemberDeleteDelegate = null;
			this.m_MemberReplaceDelegate = null;
			this.m_MemberRenameDelegate = null;
		}
	}
}
