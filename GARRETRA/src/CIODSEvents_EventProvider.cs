/*
 * Turns a COM connection point into .NET events. Each add accessor creates a new
 * CIODSEvents_SinkHelper, advises it on the connection point, and stores the returned cookie and
 * the handler on it. The helper is then kept in a list that all the events share. Each remove
 * accessor finds the first helper whose field for that event equals the handler and unadvises it
 * by cookie; if it was the last helper, the connection point is released. The connection point is
 * looked up from the container given to the constructor, on the first add or on the first add
 * after the list has emptied. Every accessor locks on the provider instance, so adds and removes
 * for all events run one at a time.
 */
namespace GARRETRA {
	using System;
	using System.Collections;
	using System.Reflection;
	using System.Threading;
	using System.Runtime.InteropServices;
	using System.Runtime.InteropServices.ComTypes;

	internal sealed class CIODSEvents_EventProvider : CIODSEvents_Event, IDisposable {
		/// <summary>
		/// Set only by the constructor; Init reads it each time the connection point has to be
		/// looked up again.
		/// </summary>
		private IConnectionPointContainer m_ConnectionPointContainer;
		/// <summary>
		/// Holds one sink helper per subscription, across all events. It is null before the first
		/// add and again after the last helper is removed, and the remove accessors return early in
		/// that case.
		/// </summary>
		private ArrayList m_aEventSinkHelpers = null;

		/// <summary>
		/// Null means not connected; add accessors test it to decide whether Init must run first.
		/// It and the helper list are set together in Init and cleared together on the last
		/// removal.
		/// </summary>
		private IConnectionPoint m_ConnectionPoint = null;

		/// <summary>
		/// Looks up the connection point for the interface ID built below and starts an empty
		/// helper list. It runs only inside an add accessor, while the lock is held.
		/// </summary>
		private void Init() {
			IConnectionPoint connectionPoint = null;
			Guid connectionPointId = new Guid(new byte[] {
				0xDA,
				0x1E,
				0x8B,
				0x50,
				0x86,
				0x0E,
				0xD1,
				0x11,
				0x9F,
				0x6e,
				0x00,
				0xA0,
				0x24,
				0xBB,
				0x85,
				0xA3});
			// The ComTypes declaration turns a failing HRESULT into an exception. If no connection
			// point is found, both fields stay null and the finally in the calling accessor still
			// releases the lock, so the next add simply tries again.
			m_ConnectionPointContainer.FindConnectionPoint(ref connectionPointId, out connectionPoint);
			m_ConnectionPoint = connectionPoint;
			// A fresh list on each connect is safe, because the previous connection point was
			// dropped only when its list had emptied.
			m_aEventSinkHelpers = new ArrayList();
		}

		/// <summary>
		/// Hierarchy handlers are stored in the helper's m_HierarchyDelegate field; the other
		/// events below repeat this scheme with their own field.
		/// </summary>
		public event CIODSEvents_HierarchyEventHandler Hierarchy {
			add{
				// Keeps Init, Advise and the list update together as one step against concurrent
				// add or remove calls on any event.
				Monitor.Enter(this);
				try {
					if (m_ConnectionPoint == null)
						Init();

					// Each subscription gets its own helper and its own Advise, so two handlers
					// for one event become two separate connections, each with its own cookie.
					CIODSEvents_SinkHelper sinkHelper = new CIODSEvents_SinkHelper();
					int cookie = 0;
					// The cookie identifies this connection to the source and is the only thing
					// Unadvise accepts later, so it is kept on the helper.
					m_ConnectionPoint.Advise(sinkHelper, out cookie);
					sinkHelper.m_dwCookie = cookie;
					sinkHelper.m_HierarchyDelegate = value;
					// If Init or Advise throws, this line is not reached, so the list holds only
					// helpers that were advised.
					m_aEventSinkHelpers.Add(sinkHelper);
				} finally {
					Monitor.Exit(this);
				}
			}
			remove{
				Monitor.Enter(this);
				try {
					// Removing a handler when nothing is subscribed does nothing.
					if (m_aEventSinkHelpers == null)
						return;
					
					// totalSinks counts the helpers of every event before removal. For example,
					// with one Hierarchy and one Output handler, removing the Hierarchy one sees 2
					// and leaves the connection open.
					int totalSinks = m_aEventSinkHelpers.Count;
					for(int i=0; i<totalSinks; i++){
						CIODSEvents_SinkHelper sinkHelper = (CIODSEvents_SinkHelper) m_aEventSinkHelpers[i];
						// Only helpers that carry a delegate for this event are compared.
						// Delegate.Equals compares target and method, so a new delegate built for
						// the same method on the same object still matches.
						if(sinkHelper.m_HierarchyDelegate != null && sinkHelper.m_HierarchyDelegate.Equals(value)){
							m_aEventSinkHelpers.RemoveAt(i);
							// The helper leaves the list before Unadvise runs, so if Unadvise
							// throws, the helper is already gone from the list.
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

							// A count of 1 before removal means the list is now empty. The
							// connection point's wrapper is released and both fields return to
							// null, so the next add calls Init again.
							if(totalSinks == 1){
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							// Stops after the first match, so a handler added twice needs two
							// removes. It also keeps the loop from reading past the list, which
							// RemoveAt has just shortened. For example, with 3 helpers and a match
							// at index 1, 2 remain and the loop exits.
							break;	
						}
					}
				} finally {
					Monitor.Exit(this);
				}
			}
		}
		
		/// <summary>
		/// Same scheme, using the helper's m_HierarchyCloseDelegate field.
		/// </summary>
		public event CIODSEvents_HierarchyCloseEventHandler HierarchyClose {
			add{
				Monitor.Enter(this);
				try {
					if (m_ConnectionPoint == null)
						Init();

					CIODSEvents_SinkHelper sinkHelper = new CIODSEvents_SinkHelper();
					int cookie = 0;
					m_ConnectionPoint.Advise(sinkHelper, out cookie);
					sinkHelper.m_dwCookie = cookie;
					sinkHelper.m_HierarchyCloseDelegate = value;
					m_aEventSinkHelpers.Add(sinkHelper);
				} finally {
					Monitor.Exit(this);
				}
			}
			remove{
				Monitor.Enter(this);
				try {
					if (m_aEventSinkHelpers == null)
						return;
					
					int totalSinks = m_aEventSinkHelpers.Count;
					for(int i=0; i<totalSinks; i++){
						CIODSEvents_SinkHelper sinkHelper = (CIODSEvents_SinkHelper) m_aEventSinkHelpers[i];
						if(sinkHelper.m_HierarchyCloseDelegate != null && sinkHelper.m_HierarchyCloseDelegate.Equals(value)){
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

							if(totalSinks == 1){
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;	
						}
					}
				} finally {
					Monitor.Exit(this);
				}
			}
		}
		
		/// <summary>
		/// Same scheme, using m_DirectoryDelegate. It shares the single helper list and lock with
		/// every other event.
		/// </summary>
		public event CIODSEvents_DirectoryEventHandler Directory {
			add{
				Monitor.Enter(this);
				try {
					if (m_ConnectionPoint == null)
						Init();

					CIODSEvents_SinkHelper sinkHelper = new CIODSEvents_SinkHelper();
					int cookie = 0;
					m_ConnectionPoint.Advise(sinkHelper, out cookie);
					sinkHelper.m_dwCookie = cookie;
					sinkHelper.m_DirectoryDelegate = value;
					m_aEventSinkHelpers.Add(sinkHelper);
				} finally {
					Monitor.Exit(this);
				}
			}
			remove{
				Monitor.Enter(this);
				try {
					if (m_aEventSinkHelpers == null)
						return;
					
					int totalSinks = m_aEventSinkHelpers.Count;
					for(int i=0; i<totalSinks; i++){
						CIODSEvents_SinkHelper sinkHelper = (CIODSEvents_SinkHelper) m_aEventSinkHelpers[i];
						if(sinkHelper.m_DirectoryDelegate != null && sinkHelper.m_DirectoryDelegate.Equals(value)){
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

							if(totalSinks == 1){
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;	
						}
					}
				} finally {
					Monitor.Exit(this);
				}
			}
		}
		
		/// <summary>
		/// Same scheme, using m_DirectoryCloseDelegate.
		/// </summary>
		public event CIODSEvents_DirectoryCloseEventHandler DirectoryClose {
			add{
				Monitor.Enter(this);
				try {
					if (m_ConnectionPoint == null)
						Init();

					CIODSEvents_SinkHelper sinkHelper = new CIODSEvents_SinkHelper();
					int cookie = 0;
					m_ConnectionPoint.Advise(sinkHelper, out cookie);
					sinkHelper.m_dwCookie = cookie;
					sinkHelper.m_DirectoryCloseDelegate = value;
					m_aEventSinkHelpers.Add(sinkHelper);
				} finally {
					Monitor.Exit(this);
				}
			}
			remove{
				Monitor.Enter(this);
				try {
					if (m_aEventSinkHelpers == null)
						return;
					
					int totalSinks = m_aEventSinkHelpers.Count;
					for(int i=0; i<totalSinks; i++){
						CIODSEvents_SinkHelper sinkHelper = (CIODSEvents_SinkHelper) m_aEventSinkHelpers[i];
						if(sinkHelper.m_DirectoryCloseDelegate != null && sinkHelper.m_DirectoryCloseDelegate.Equals(value)){
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

							if(totalSinks == 1){
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;	
						}
					}
				} finally {
					Monitor.Exit(this);
				}
			}
		}
		
		/// <summary>
		/// Same scheme, using m_HTMLFileOpenDelegate.
		/// </summary>
		public event CIODSEvents_HTMLFileOpenEventHandler HTMLFileOpen {
			add{
				Monitor.Enter(this);
				try {
					if (m_ConnectionPoint == null)
						Init();

					CIODSEvents_SinkHelper sinkHelper = new CIODSEvents_SinkHelper();
					int cookie = 0;
					m_ConnectionPoint.Advise(sinkHelper, out cookie);
					sinkHelper.m_dwCookie = cookie;
					sinkHelper.m_HTMLFileOpenDelegate = value;
					m_aEventSinkHelpers.Add(sinkHelper);
				} finally {
					Monitor.Exit(this);
				}
			}
			remove{
				Monitor.Enter(this);
				try {
					if (m_aEventSinkHelpers == null)
						return;
					
					int totalSinks = m_aEventSinkHelpers.Count;
					for(int i=0; i<totalSinks; i++){
						CIODSEvents_SinkHelper sinkHelper = (CIODSEvents_SinkHelper) m_aEventSinkHelpers[i];
						if(sinkHelper.m_HTMLFileOpenDelegate != null && sinkHelper.m_HTMLFileOpenDelegate.Equals(value)){
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

							if(totalSinks == 1){
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;	
						}
					}
				} finally {
					Monitor.Exit(this);
				}
			}
		}
		
		/// <summary>
		/// Same scheme, using m_HTMLAnchorDelegate.
		/// </summary>
		public event CIODSEvents_HTMLAnchorEventHandler HTMLAnchor {
			add{
				Monitor.Enter(this);
				try {
					if (m_ConnectionPoint == null)
						Init();

					CIODSEvents_SinkHelper sinkHelper = new CIODSEvents_SinkHelper();
					int cookie = 0;
					m_ConnectionPoint.Advise(sinkHelper, out cookie);
					sinkHelper.m_dwCookie = cookie;
					sinkHelper.m_HTMLAnchorDelegate = value;
					m_aEventSinkHelpers.Add(sinkHelper);
				} finally {
					Monitor.Exit(this);
				}
			}
			remove{
				Monitor.Enter(this);
				try {
					if (m_aEventSinkHelpers == null)
						return;
					
					int totalSinks = m_aEventSinkHelpers.Count;
					for(int i=0; i<totalSinks; i++){
						CIODSEvents_SinkHelper sinkHelper = (CIODSEvents_SinkHelper) m_aEventSinkHelpers[i];
						if(sinkHelper.m_HTMLAnchorDelegate != null && sinkHelper.m_HTMLAnchorDelegate.Equals(value)){
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

							if(totalSinks == 1){
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;	
						}
					}
				} finally {
					Monitor.Exit(this);
				}
			}
		}
		
		/// <summary>
		/// Same scheme, using m_HTMLFileCloseDelegate.
		/// </summary>
		public event CIODSEvents_HTMLFileCloseEventHandler HTMLFileClose {
			add{
				Monitor.Enter(this);
				try {
					if (m_ConnectionPoint == null)
						Init();

					CIODSEvents_SinkHelper sinkHelper = new CIODSEvents_SinkHelper();
					int cookie = 0;
					m_ConnectionPoint.Advise(sinkHelper, out cookie);
					sinkHelper.m_dwCookie = cookie;
					sinkHelper.m_HTMLFileCloseDelegate = value;
					m_aEventSinkHelpers.Add(sinkHelper);
				} finally {
					Monitor.Exit(this);
				}
			}
			remove{
				Monitor.Enter(this);
				try {
					if (m_aEventSinkHelpers == null)
						return;
					
					int totalSinks = m_aEventSinkHelpers.Count;
					for(int i=0; i<totalSinks; i++){
						CIODSEvents_SinkHelper sinkHelper = (CIODSEvents_SinkHelper) m_aEventSinkHelpers[i];
						if(sinkHelper.m_HTMLFileCloseDelegate != null && sinkHelper.m_HTMLFileCloseDelegate.Equals(value)){
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

							if(totalSinks == 1){
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;	
						}
					}
				} finally {
					Monitor.Exit(this);
				}
			}
		}
		
		/// <summary>
		/// Same scheme, using m_OutputDelegate.
		/// </summary>
		public event CIODSEvents_OutputEventHandler Output {
			add{
				Monitor.Enter(this);
				try {
					if (m_ConnectionPoint == null)
						Init();

					CIODSEvents_SinkHelper sinkHelper = new CIODSEvents_SinkHelper();
					int cookie = 0;
					m_ConnectionPoint.Advise(sinkHelper, out cookie);
					sinkHelper.m_dwCookie = cookie;
					sinkHelper.m_OutputDelegate = value;
					m_aEventSinkHelpers.Add(sinkHelper);
				} finally {
					Monitor.Exit(this);
				}
			}
			remove{
				Monitor.Enter(this);
				try {
					if (m_aEventSinkHelpers == null)
						return;
					
					int totalSinks = m_aEventSinkHelpers.Count;
					for(int i=0; i<totalSinks; i++){
						CIODSEvents_SinkHelper sinkHelper = (CIODSEvents_SinkHelper) m_aEventSinkHelpers[i];
						if(sinkHelper.m_OutputDelegate != null && sinkHelper.m_OutputDelegate.Equals(value)){
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

							if(totalSinks == 1){
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;	
						}
					}
				} finally {
					Monitor.Exit(this);
				}
			}
		}
		
		/// <summary>
		/// Same scheme, using m_HTMLTextDelegate.
		/// </summary>
		public event CIODSEvents_HTMLTextEventHandler HTMLText {
			add{
				Monitor.Enter(this);
				try {
					if (m_ConnectionPoint == null)
						Init();

					CIODSEvents_SinkHelper sinkHelper = new CIODSEvents_SinkHelper();
					int cookie = 0;
					m_ConnectionPoint.Advise(sinkHelper, out cookie);
					sinkHelper.m_dwCookie = cookie;
					sinkHelper.m_HTMLTextDelegate = value;
					m_aEventSinkHelpers.Add(sinkHelper);
				} finally {
					Monitor.Exit(this);
				}
			}
			remove{
				Monitor.Enter(this);
				try {
					if (m_aEventSinkHelpers == null)
						return;
					
					int totalSinks = m_aEventSinkHelpers.Count;
					for(int i=0; i<totalSinks; i++){
						CIODSEvents_SinkHelper sinkHelper = (CIODSEvents_SinkHelper) m_aEventSinkHelpers[i];
						if(sinkHelper.m_HTMLTextDelegate != null && sinkHelper.m_HTMLTextDelegate.Equals(value)){
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

							if(totalSinks == 1){
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;	
						}
					}
				} finally {
					Monitor.Exit(this);
				}
			}
		}
		
		/// <summary>
		/// Same scheme, using m_HTMLMarkDelegate.
		/// </summary>
		public event CIODSEvents_HTMLMarkEventHandler HTMLMark {
			add{
				Monitor.Enter(this);
				try {
					if (m_ConnectionPoint == null)
						Init();

					CIODSEvents_SinkHelper sinkHelper = new CIODSEvents_SinkHelper();
					int cookie = 0;
					m_ConnectionPoint.Advise(sinkHelper, out cookie);
					sinkHelper.m_dwCookie = cookie;
					sinkHelper.m_HTMLMarkDelegate = value;
					m_aEventSinkHelpers.Add(sinkHelper);
				} finally {
					Monitor.Exit(this);
				}
			}
			remove{
				Monitor.Enter(this);
				try {
					if (m_aEventSinkHelpers == null)
						return;
					
					int totalSinks = m_aEventSinkHelpers.Count;
					for(int i=0; i<totalSinks; i++){
						CIODSEvents_SinkHelper sinkHelper = (CIODSEvents_SinkHelper) m_aEventSinkHelpers[i];
						if(sinkHelper.m_HTMLMarkDelegate != null && sinkHelper.m_HTMLMarkDelegate.Equals(value)){
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

							if(totalSinks == 1){
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;	
						}
					}
				} finally {
					Monitor.Exit(this);
				}
			}
		}
		
		/// <summary>
		/// Only stores the container; no connection point is requested until the first handler is
		/// added. The cast throws InvalidCastException if the object does not expose
		/// IConnectionPointContainer.
		/// </summary>
		public CIODSEvents_EventProvider(Object container) {
			m_ConnectionPointContainer = (IConnectionPointContainer) container;
		}
		
		/// <summary>
		/// Uses reflection to find a non-public instance method named Finalize on the runtime type
		/// and invokes it. It then removes the object from finalization, so the runtime will not
		/// run the finalizer again.
		/// </summary>
		public void Dispose() {
			GetType().GetMethod("Finalize", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, null);
			GC.SuppressFinalize(this);
		}
	}
}
