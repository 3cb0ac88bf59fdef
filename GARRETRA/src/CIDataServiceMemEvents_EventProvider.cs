/*
 * Connects .NET handlers to a COM object's member create, delete, replace and rename notifications
 * through C# event accessors. The first add looks up the connection point through Init. Every add
 * advises a new single-delegate sink and stores it, and every remove unadvises the first sink
 * holding an equal delegate, releasing the connection point when the list held only that one.
 * Dispose runs Finalize, which unadvises all remaining sinks and releases the connection point,
 * then suppresses finalization. All accessors hold the instance's monitor while they work.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Threading;
namespace GARRETRA
{
	internal sealed partial class CIDataServiceMemEvents_EventProvider : CIDataServiceMemEvents_Event, IDisposable
	{
		private IConnectionPointContainer m_ConnectionPointContainer;
		/// <summary>
		/// Advised sinks in subscription order; created by Init alongside m_ConnectionPoint and set
		/// to null together with it when the last sink is removed.
		/// </summary>
		private ArrayList m_aEventSinkHelpers;
		private IConnectionPoint m_ConnectionPoint;
		private void Init()
		{
			IConnectionPoint connectionPoint = null;
			Guid connectionPointId = new Guid(new byte[]{100,68,21,166,131,147,210,17,185,77,0,192,79,129,152,198 });
			// A failed lookup throws out of the add accessor, and the sink list is then not
			// created.
			m_ConnectionPointContainer.FindConnectionPoint(ref connectionPointId, out connectionPoint);
			this.m_ConnectionPoint = connectionPoint;
			this.m_aEventSinkHelpers = new ArrayList();
		}
		public event CIDataServiceMemEvents_MemberCreateEventHandler MemberCreate
		{
			add
			{
				// Monitor.Enter with Exit in finally is the expanded form of lock(this): the
				// monitor is released even when Init or Advise throws.
				Monitor.Enter(this);
				try
				{
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					CIDataServiceMemEvents_SinkHelper eventSink = new CIDataServiceMemEvents_SinkHelper();
					int cookie = 0;
					// The cookie returned by Advise is the only handle Unadvise accepts, so it is
					// stored on the sink; the sink is added to the list only after Advise
					// succeeds.
					this.m_ConnectionPoint.Advise(eventSink, out cookie);
					eventSink.m_dwCookie = cookie;
					// Only the create delegate is set, so this sink does nothing when the source
					// reports delete, replace or rename.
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
					// A null list means no sink is advised, so removing does nothing; a handler
					// that matches no sink likewise leaves everything unchanged.
					if (this.m_aEventSinkHelpers != null)
					{
						int num = this.m_aEventSinkHelpers.Count;
						for (int i = 0; i < num; i++)
						{
							CIDataServiceMemEvents_SinkHelper eventSink = (CIDataServiceMemEvents_SinkHelper)this.m_aEventSinkHelpers[i];
							// Skips sinks made for other events and sinks holding a different
							// handler; delegate equality compares target and method.
							if (eventSink.m_MemberCreateDelegate == null || !eventSink.m_MemberCreateDelegate.Equals(value))
							{
								continue;
							}
							this.m_aEventSinkHelpers.RemoveAt(i);
							this.m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
							// num was taken before RemoveAt: with 3 sinks the list drops to 2 and
							// the connection point stays; only with num equal to 1 is the list now
							// empty, and the code falls through to the release.
							if (num > 1)
							{
								break;
							}
							// Releasing and nulling both fields puts the provider back in its
							// starting state, so the next add runs Init again.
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
					int cookie = 0;
					this.m_ConnectionPoint.Advise(eventSink, out cookie);
					eventSink.m_dwCookie = cookie;
					// Sink for delete notifications only; its other three delegates stay null.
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
							// Matches delete delegates only, so sinks made for the other three
							// events are never removed here.
							if (eventSink.m_MemberDeleteDelegate == null || !eventSink.m_MemberDeleteDelegate.Equals(value))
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
					int cookie = 0;
					this.m_ConnectionPoint.Advise(eventSink, out cookie);
					eventSink.m_dwCookie = cookie;
					// Sink for replace notifications only; the other delegates stay null.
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
							// Matches replace delegates only; removal then follows the same count
							// rule as the create event.
							if (eventSink.m_MemberReplaceDelegate == null || !eventSink.m_MemberReplaceDelegate.Equals(value))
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
					int cookie = 0;
					this.m_ConnectionPoint.Advise(eventSink, out cookie);
					eventSink.m_dwCookie = cookie;
					// Sink for rename notifications only; the other delegates stay null.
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
							// Matches rename delegates only; removal then follows the same count
							// rule as the create event.
							if (eventSink.m_MemberRenameDelegate == null || !eventSink.m_MemberRenameDelegate.Equals(value))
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
		public CIDataServiceMemEvents_EventProvider(object container)
		{
			// The cast fails with InvalidCastException if the object has no connection points; no
			// COM call is made until the first add.
			this.m_ConnectionPointContainer = (IConnectionPointContainer)container;
		}
		public void Dispose()
		{
			// Finalize unadvises every stored sink by its cookie, releases the connection point
			// and ignores any exception; SuppressFinalize then keeps the runtime from finalizing
			// this object later.
			Finalize();
			GC.SuppressFinalize(this);
		}
	}
}
