using System.Diagnostics;
using Microsoft.VisualBasic.CompilerServices;


namespace SASMetaView.My
{
	internal partial class MyApplication : Microsoft.VisualBasic.ApplicationServices.ApplicationBase
	{
		[DebuggerNonUserCode()]
		public MyApplication()
		{
		}
	}
}
