using System;
using System.Collections;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Threading;
namespace GARRETRA
{

	/// <summary>
	/// Receives calls from the COM server on one connection-point subscription. Each sink carries a
	/// single handler, so exactly one delegate field is non-null, and events of the other kinds are
	/// dropped.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class CIDataServiceMemEvents_SinkHelper : CIDataServiceMemEvents
	{
		public CIDataServiceMemEvents_MemberCreateEventHandler m_MemberCreateDelegate;
		public CIDataServiceMemEvents_MemberDeleteEventHandler m_MemberDeleteDelegate;
		public CIDataServiceMemEvents_MemberReplaceEventHandler m_MemberReplaceDelegate;
		public CIDataServiceMemEvents_MemberRenameEventHandler m_MemberRenameDelegate;
		/// <summary>
		/// Cookie returned by Advise. It is zero until the subscription succeeds.
		/// </summary>
		public int m_dwCookie;
		public void MemberCreate(string libraryName,string memberName)
		{
			// The server calls every method on every advised sink. A sink created for another
			// event has a null delegate here and ignores the call.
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
	internal sealed partial class CIDataServiceMemEvents_EventProvider : CIDataServiceMemEvents_Event, IDisposable
	{
		private IConnectionPointContainer m_ConnectionPointContainer;
		/// <summary>
		/// Holds the sink of every live subscription. It is null before the first add and after the
		/// last remove.
		/// </summary>
		private ArrayList m_aEventSinkHelpers;
		private IConnectionPoint m_ConnectionPoint;
		private void Init()
		{
			IConnectionPoint pCP = null;
			// Identifies the outgoing event interface whose connection point this provider advises
			// on.
			Guid connectionPointId = new Guid(new byte[]{100,68,21,166,131,147,210,17,185,77,0,192,79,129,152,198 });
			m_ConnectionPointContainer.FindConnectionPoint(ref connectionPointId, out pCP);
			this.m_ConnectionPoint = (IConnectionPoint) pCP;
			this.m_aEventSinkHelpers = new ArrayList();
		}
		public event CIDataServiceMemEvents_MemberCreateEventHandler MemberCreate
		{
			add
			{
				// Every add and remove locks this same instance, so Init, Advise, Unadvise and the
				// list changes never interleave.
				Monitor.Enter(this);
				try
				{
					// The connection point is looked up lazily on the first add, and again after
					// the last handler has been removed.
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					CIDataServiceMemEvents_SinkHelper eventSink = new CIDataServiceMemEvents_SinkHelper();
					int idx = 0;
					// Advise runs before the sink is stored, so if it throws, the list stays
					// unchanged. An event raised before the delegate is set reaches a sink whose
					// delegate is still null and is ignored.
					this.m_ConnectionPoint.Advise(eventSink, out idx);
					// The cookie from Advise is the only handle Unadvise accepts, so it must be
					// kept with the sink.
					eventSink.m_dwCookie = idx;
					eventSink.m_MemberCreateDelegate = value;
					this.m_aEventSinkHelpers.Add(eventSink);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
			remove
			{
				Monitor.Enter(this);
				try
				{
					if (this.m_aEventSinkHelpers != null)
					{
						int num = this.m_aEventSinkHelpers.Count;
						for (int i = 0; i < num; i++)
						{
							CIDataServiceMemEvents_SinkHelper eventSink = (CIDataServiceMemEvents_SinkHelper)this.m_aEventSinkHelpers[i];
							// Only the first sink whose delegate equals value is removed, so a
							// handler added twice needs two removals; a handler never added leaves
							// everything unchanged.
							if (eventSink.m_MemberCreateDelegate == null || !((Delegate)eventSink.m_MemberCreateDelegate).Equals(value))
							{
								continue;
							}
							this.m_aEventSinkHelpers.RemoveAt(i);
							this.m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
							// num is the count before RemoveAt, so this break keeps the connection
							// point while other sinks are still advised.
							if (num > 1)
							{
								break;
							}
							// The last sink is gone: the connection point is released and the list
							// is set to null, so the next add runs Init again and a remove finds
							// nothing to do.
							Marshal.ReleaseComObject(this.m_ConnectionPoint);
							this.m_ConnectionPoint = null;
							this.m_aEventSinkHelpers = null;
							break;
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}
		public event CIDataServiceMemEvents_MemberDeleteEventHandler MemberDelete
		{
			add
			{
				Monitor.Enter(this);
				try
				{
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					CIDataServiceMemEvents_SinkHelper eventSink = new CIDataServiceMemEvents_SinkHelper();
					int idx = 0;
					this.m_ConnectionPoint.Advise(eventSink, out idx);
					eventSink.m_dwCookie = idx;
					eventSink.m_MemberDeleteDelegate = value;
					this.m_aEventSinkHelpers.Add(eventSink);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
			remove
			{
				Monitor.Enter(this);
				try
				{
					if (this.m_aEventSinkHelpers != null)
					{
						int num = this.m_aEventSinkHelpers.Count;
						for (int i = 0; i < num; i++)
						{
							CIDataServiceMemEvents_SinkHelper eventSink = (CIDataServiceMemEvents_SinkHelper)this.m_aEventSinkHelpers[i];
							if (eventSink.m_MemberDeleteDelegate == null || !((Delegate)eventSink.m_MemberDeleteDelegate).Equals(value))
							{
								continue;
							}
							this.m_aEventSinkHelpers.RemoveAt(i);
							this.m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
							if (num > 1)
							{
								break;
							}
							Marshal.ReleaseComObject(this.m_ConnectionPoint);
							this.m_ConnectionPoint = null;
							this.m_aEventSinkHelpers = null;
							break;
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}
		public event CIDataServiceMemEvents_MemberReplaceEventHandler MemberReplace
		{
			add
			{
				Monitor.Enter(this);
				try
				{
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					CIDataServiceMemEvents_SinkHelper eventSink = new CIDataServiceMemEvents_SinkHelper();
					int idx = 0;
					this.m_ConnectionPoint.Advise(eventSink, out idx);
					eventSink.m_dwCookie = idx;
					eventSink.m_MemberReplaceDelegate = value;
					this.m_aEventSinkHelpers.Add(eventSink);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
			remove
			{
				Monitor.Enter(this);
				try
				{
					if (this.m_aEventSinkHelpers != null)
					{
						int num = this.m_aEventSinkHelpers.Count;
						for (int i = 0; i < num; i++)
						{
							CIDataServiceMemEvents_SinkHelper eventSink = (CIDataServiceMemEvents_SinkHelper)this.m_aEventSinkHelpers[i];
							if (eventSink.m_MemberReplaceDelegate == null || !((Delegate)eventSink.m_MemberReplaceDelegate).Equals(value))
							{
								continue;
							}
							this.m_aEventSinkHelpers.RemoveAt(i);
							this.m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
							if (num > 1)
							{
								break;
							}
							Marshal.ReleaseComObject(this.m_ConnectionPoint);
							this.m_ConnectionPoint = null;
							this.m_aEventSinkHelpers = null;
							break;
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}
		public event CIDataServiceMemEvents_MemberRenameEventHandler MemberRename
		{
			add
			{
				Monitor.Enter(this);
				try
				{
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					CIDataServiceMemEvents_SinkHelper eventSink = new CIDataServiceMemEvents_SinkHelper();
					int idx = 0;
					this.m_ConnectionPoint.Advise(eventSink, out idx);
					eventSink.m_dwCookie = idx;
					eventSink.m_MemberRenameDelegate = value;
					this.m_aEventSinkHelpers.Add(eventSink);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
			remove
			{
				Monitor.Enter(this);
				try
				{
					if (this.m_aEventSinkHelpers != null)
					{
						int num = this.m_aEventSinkHelpers.Count;
						for (int i = 0; i < num; i++)
						{
							CIDataServiceMemEvents_SinkHelper eventSink = (CIDataServiceMemEvents_SinkHelper)this.m_aEventSinkHelpers[i];
							if (eventSink.m_MemberRenameDelegate == null || !((Delegate)eventSink.m_MemberRenameDelegate).Equals(value))
							{
								continue;
							}
							this.m_aEventSinkHelpers.RemoveAt(i);
							this.m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
							if (num > 1)
							{
								break;
							}
							Marshal.ReleaseComObject(this.m_ConnectionPoint);
							this.m_ConnectionPoint = null;
							this.m_aEventSinkHelpers = null;
							break;
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// The cast throws if container is not a connection point container. No COM call is made
		/// until a handler is added.
		/// </summary>
		public CIDataServiceMemEvents_EventProvider(object container)
		{
			this.m_ConnectionPointContainer = (IConnectionPointContainer)container;
		}
		public void Dispose()
		{
			// Runs the cleanup in Finalize directly. SuppressFinalize then stops the finalizer
			// from running it a second time.
			Finalize();
			GC.SuppressFinalize(this);
		}
	}
	/// <summary>
	/// Sink for the report output events. Like the member sink, only the delegate of the event it
	/// was created for is set, and all other calls are ignored.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class CIODSEvents_SinkHelper : CIODSEvents
	{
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
