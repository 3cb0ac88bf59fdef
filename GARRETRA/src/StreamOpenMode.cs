/*
 * Four stream open modes that take the values 0 to 3 by declaration order. Reordering or inserting
 * members changes the numbers sent to COM.
 */
using System;
using System.Runtime.InteropServices;

namespace GARRETRA
{
	[Guid("A553C364-9823-11D1-B6B7-00A024BDDEAE")]
	public enum StreamOpenMode
	{
		StreamOpenModeForUpdating,
		StreamOpenModeForReading,
		StreamOpenModeForWriting,
		StreamOpenModeForAppending
	}
}
