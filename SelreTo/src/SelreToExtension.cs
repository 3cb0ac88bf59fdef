using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using ESRI.ArcGIS;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.ArcGlobe;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.SystemUI;
using ESRI.ArcGIS.ADF.CATIDs;

namespace SelreTo
{
	/// <summary>
	/// A class that provides an extension for exporting GARRETRA data set.
	/// This class will enable this extension when an ArcMap document is open,
    /// and will add the export button to the context menus.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None),
	Guid("85ae5676-9b90-4fba-adad-367b75264163"),
	ProgId("SelreTo.SelreToExtension")]
	public class SelreToExtension : IExtension, IAutoExtension, IExtensionConfig
	{
		private esriExtensionState m_ExtState;
		private IApplication m_App;
		private MxDocument m_MxDoc;
		private IDocumentEvents_NewDocumentEventHandler NewDocEvtDel;
		private IDocumentEvents_OpenDocumentEventHandler OpenDocEvtDel;
		private IDocumentEvents_MapsChangedEventHandler MapsChangedEvtDel;

		/// <summary>
		/// Runs during COM registration and files the class under the ArcMap extension category, so
		/// ArcMap loads it at startup.
		/// </summary>
		[ComRegisterFunction]
		[ComVisible(true)]
		static void RegisterFunction(Type registerType)
		{
			// Required for ArcGIS Component Category Registrar support
			ArcGISCategoryRegistration(registerType);
		}

		[ComVisible(true)]
		[ComUnregisterFunction]
		static void UnregisterFunction(Type registerType)
		{
			// Required for ArcGIS Component Category Registrar support
			ArcGISCategoryUnregistration(registerType);
		}

		private static void ArcGISCategoryRegistration(Type registerType)
		{
			// The doubled braces produce literal braces around the GUID, e.g.
			// HKEY_CLASSES_ROOT\CLSID\{85ae5676-9b90-4fba-adad-367b75264163}.
			string regKey = string.Format(@"HKEY_CLASSES_ROOT\CLSID\{{{0}}}", registerType.GUID);
			MxExtension.Register(regKey);
		}
		private static void ArcGISCategoryUnregistration(Type registerType)
		{
			string regKey = string.Format(@"HKEY_CLASSES_ROOT\CLSID\{{{0}}}", registerType.GUID);
			MxExtension.Unregister(regKey);
		}

		private bool m_CommandState = false;
		private ICommandBars m_CommandBars = null;
    
        public SelreToExtension()
        {
		}

        #region "IExtension interface members"
		/// <summary>
		/// SelreTo.Enabled looks the extension up by this exact string, so changing it without
		/// changing that call leaves the command disabled.
		/// </summary>
		public string Name
		{
			get
			{
				// Name of the extension
				return "GARRETRA Data Exporter Extension for ArcGIS 9.2";
			}
		}

		/// <summary>
		/// Takes the application from the host and hooks its document's new, open and
		/// maps-changed events.
		/// </summary>
		public void Startup(ref object initializationData)
		{
			m_App = (IApplication)initializationData;
			m_MxDoc = (MxDocument)m_App.Document;
			NewDocEvtDel = new IDocumentEvents_NewDocumentEventHandler(OnNewDoc);
			m_MxDoc.NewDocument += NewDocEvtDel;
			OpenDocEvtDel = new IDocumentEvents_OpenDocumentEventHandler(OnOpenDoc);
			m_MxDoc.OpenDocument += OpenDocEvtDel;
			MapsChangedEvtDel = new IDocumentEvents_MapsChangedEventHandler(OnMapsChanged);
			m_MxDoc.MapsChanged += MapsChangedEvtDel;
		}

		public void Shutdown()
		{
		}

		public string Description
		{
			get
			{
				// Simple descripton of the extension
                return "GARRETRA Data Exporter Extension for ArcGIS 9.2\r\nCopyright(c) 1999-2001 GARRETRA Institute Inc., Anytown, USA\r\n\r\nProvides a tool for exporting data from map layers to GARRETRA data sets.";	
			}
		}

		public string ProductName
		{
			get
			{
				// Product that the extension is published with
                return "GARRETRA Data Exporter Extension for ArcGIS 9.2";
			}
		}
		#endregion

        #region "IExtenstion Members"

        public esriExtensionState State
		{
			get
			{
				//return the extension state
				return m_ExtState;
			}
			set
			{
				//set the extension state
				m_ExtState = value;
				switch(m_ExtState) 
				{
					case esriExtensionState.esriESDisabled:
						break;
					case esriExtensionState.esriESUnavailable:
						break;
				}
			}
		}

		public esriExtensionState ExtensionState
		{
			get
			{
				//return extension state
				return m_ExtState;
			}
		}
        #endregion  
  
        #region "IAutoExtension Members"

        /// <summary>
        /// The state is forced to enabled before the check, so the first opened document adds the
        /// command. m_CommandState keeps it from being added a second time.
        /// </summary>
        public void OnOpenDoc()
        {
            m_ExtState = esriExtensionState.esriESEnabled;
            if ((m_ExtState == esriExtensionState.esriESEnabled) && (!m_CommandState))
                AddToContext();
        }

        /// <summary>
        /// Clearing the flag makes the next OnNewDoc or OnOpenDoc add the command again.
        /// </summary>
        private void OnMapsChanged()
        {
            m_CommandState = false;
        }

        /// <summary>
        /// Unlike OnOpenDoc, this does not change the state, so the command is added only if the
        /// extension is already enabled.
        /// </summary>
        public void OnNewDoc()
        {
            if ((m_ExtState == esriExtensionState.esriESEnabled) && (!m_CommandState))
                AddToContext();
        }
        #endregion

        #region "Local Methods"
        /// <summary>
        /// Adds the export command to each of five command bars found by GUID. Bars that are not
        /// found are skipped. Any exception leaves m_CommandState false, so a later document event
        /// tries again.
        /// </summary>
        private void AddToContext()
        {
            ICommandBar cbar = null;
            ICommandItem ci = null;
            UID uid = new UIDClass();
            UID puid = new UIDClass();
            // The same position is passed to every bar.
            object Before = 2;

            try
            {
                m_CommandBars = m_App.Document.CommandBars;
                // This is the Guid of the SelreTo command class, so the two must change together.
                uid.Value = "{1B51E654-F5A0-42ef-85D7-E35E66296E5B}";
 
                puid.Value = "{2CB757F7-D42A-11D2-AAFF-000000000000}";
                cbar = (ICommandBar)m_CommandBars.Find(puid, false, false);
                if (cbar != null)
                {
                    cbar.Add(uid, ref Before);
                    ci = cbar.Find(uid, false);
                }

                puid.Value = "{B9198C2E-D264-11D2-9F25-00C04F6BC886}";
                cbar = (ICommandBar)m_CommandBars.Find(puid, false, false);
                if (cbar != null)
                {
                    cbar.Add(uid, ref Before);
                }

                puid.Value = "{720E21E1-2199-11d6-B2B3-00508BCDDE28}";
                cbar = (ICommandBar)m_CommandBars.Find(puid, false, false);
                if (cbar != null)
                {
                    cbar.Add(uid, ref Before);
                }

                puid.Value = "{B461CE2C-216D-11d6-B2B3-00508BCDDE28}";
                cbar = (ICommandBar)m_CommandBars.Find(puid, false, false);
                if (cbar != null)
                {
                    cbar.Add(uid, ref Before);
                }

                puid.Value = "{A34B58B0-7E60-11D2-AACE-00C04FA375FB}";
                cbar = (ICommandBar)m_CommandBars.Find(puid, false, false);
                if (cbar != null)
                {
                    cbar.Add(uid, ref Before);
                }

                // Set only after every bar has been tried.
                m_CommandState = true;
            }
            catch (Exception)
            {
                m_CommandState = false;
            }
        }
        #endregion
    }
}
