using System.Runtime.CompilerServices;
using System.Web.Services;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;


namespace SASMetaView.My
{
	[Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	internal partial class MyApplication
	{
	}
}
