using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace GARRETRA
{
	internal sealed partial class CIDataServiceMemEvents_EventProvider
	{
		/// <summary>
		/// Called by Dispose: every sink still advised is unadvised and the connection point is
		/// released, as the last removal does.
		/// </summary>
		private void Finalize()
		{
			Monitor.Enter(this);
			try
			{
				if (this.m_ConnectionPoint != null)
				{
					int num = this.m_aEventSinkHelpers.Count;
					for (int i = 0; i < num; i++)
					{
						CIDataServiceMemEvents_SinkHelper eventSink = (CIDataServiceMemEvents_SinkHelper)this.m_aEventSinkHelpers[i];
						this.m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
					}
					Marshal.ReleaseComObject(this.m_ConnectionPoint);
					this.m_ConnectionPoint = null;
					this.m_aEventSinkHelpers = null;
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
	}
}
