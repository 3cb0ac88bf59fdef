/*
 * A Visual Basic Computer object, hidden from editor completion, whose empty constructor the
 * debugger steps over.
 */
namespace SASMetaView.My
{
	/// <summary>
	/// The object behind My.Computer.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	internal partial class MyComputer : Microsoft.VisualBasic.Devices.Computer
	{
		[System.Diagnostics.DebuggerHidden()]
		public MyComputer()
		{
		}
	}
}
