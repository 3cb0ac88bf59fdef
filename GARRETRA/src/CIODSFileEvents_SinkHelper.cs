/*
 * Receives calls on the CIODSFileEvents interface and forwards each call, with its arguments
 * unchanged, to the matching public delegate field. When an event's field is null, that call does
 * nothing. Each instance also carries a cookie field, so code that advises it on a connection
 * point can store the returned value there for a later Unadvise.
 */
namespace GARRETRA 
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// FHidden hides the class from type library browsers. ClassInterfaceType.None means COM
	/// reaches it only through the interfaces it implements.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class CIODSFileEvents_SinkHelper : CIODSFileEvents 
	{
		public CIODSFileEvents_FileOpenEventHandler m_FileOpenDelegate = null;
		public CIODSFileEvents_FileCloseEventHandler m_FileCloseDelegate = null;
		public CIODSFileEvents_DirectoryBeginEventHandler m_DirectoryBeginDelegate = null;
		public CIODSFileEvents_DirectoryEndEventHandler m_DirectoryEndDelegate = null;
		public CIODSFileEvents_OutputElementEventHandler m_OutputElementDelegate = null;
		public CIODSFileEvents_AnchorElementEventHandler m_AnchorElementDelegate = null;

		/// <summary>
		/// Zero from the constructor until the advising code stores the returned cookie here.
		/// </summary>
		public Int32 m_dwCookie;
		
		public void FileOpen(string bstrName, string bstrKind, short ulType, string bstrOrigin) {
			if (m_FileOpenDelegate != null)
				m_FileOpenDelegate(bstrName, bstrKind, ulType, bstrOrigin);
		}
		
		public void FileClose(string bstrName, string bstrKind, short ulType, string bstrOrigin) {
			if (m_FileCloseDelegate != null)
				m_FileCloseDelegate(bstrName, bstrKind, ulType, bstrOrigin);
		}
		public void DirectoryBegin(int ulLevels, int ulEntries, string bstrPath, string bstrName) {
			if (m_DirectoryBeginDelegate != null)
				m_DirectoryBeginDelegate(ulLevels, ulEntries, bstrPath, bstrName);
		}
		
		public void DirectoryEnd(int ulLevels) {
			if (m_DirectoryEndDelegate != null)
				m_DirectoryEndDelegate(ulLevels);
		}
		
		public void OutputElement(int ulNumber, string bstrID, string bstrText, short ulType, string bstrName) {
			if (m_OutputElementDelegate != null)
				m_OutputElementDelegate(ulNumber, bstrID, bstrText, ulType, bstrName);
		}

		public void AnchorElement(string bstrClass, string bstrID, int ulNumber, string bstrText, string bstrName) {
			if (m_AnchorElementDelegate != null)
				m_AnchorElementDelegate(bstrClass, bstrID, ulNumber, bstrText, bstrName);
		}
		/// <summary>
		/// Internal, so only code in this assembly creates helpers. Every field starts as zero or
		/// null, so no event is forwarded until a delegate is assigned.
		/// </summary>
		internal CIODSFileEvents_SinkHelper() {
			m_dwCookie = 0;
			m_FileOpenDelegate = null;
			m_FileCloseDelegate = null;
			m_DirectoryBeginDelegate = null;
			m_DirectoryEndDelegate = null;
			m_OutputElementDelegate = null;
			m_AnchorElementDelegate = null;
		}
	}
}
