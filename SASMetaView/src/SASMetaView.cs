/*
 * Adds a "SAS Metadata" tab view to ArcCatalog that shows an HTML page in a web browser for the
 * current selection. COM registration lists the class's CLSID among the Catalog tab views.
 * Activate stores the application and catalog, hooks the catalog selection's change event and
 * refreshes. On each refresh or selection change, a location in category "SAS Table" gets a
 * metadata page built from the .odc files beside the first template; anything else gets a notice
 * page. Errors are reported in a message box rather than passed to the host.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;


using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.CatalogUI;
using ESRI.ArcGIS.Catalog;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;


namespace SASMetaView
{
    [Guid("2FA02BD6-0F04-3D1D-A4EF-0388CB8E9DBF")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComClass("2FA02BD6-0F04-3D1D-A4EF-0388CB8E9DBF", "83EEE4CF-0F84-4693-9394-C6A019C74FA3", "2B0B33A5-E8EE-4FE5-8FD2-EB8BBB81A205")]
	public partial class SASMetaView : IGxView
	{

			// ArcGIS Component Category Registrar generated code
			 [ComRegisterFunction(), 
			  ComVisible(false)]
			 public static void RegisterFunction(Type registerType)
			 {
				 // Runs during COM registration, so the tab appears only after the assembly is
				 // registered for COM.
				 ArcGISCategoryRegistration(registerType);
			 }
			 
			 [ComUnregisterFunction(), ComVisible(false)]
			 public static void UnregisterFunction(Type registerType)
			 {
				 ArcGISCategoryUnregistration(registerType);
			 }

			 ///Required method for ArcGIS Component Category registration -
			 /// Do not modify the contents of this method with the code editor.
			 static void ArcGISCategoryRegistration(Type registerType)
			 {
				 // Doubled braces give literal braces, so a GUID g becomes
				 // HKEY_CLASSES_ROOT\CLSID\{g}.
				 string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
				 GxTabViews.Register(regKey);
			 }
			 ///Required method for ArcGIS Component Category unregistration -
			 /// Do not modify the contents of this method with the code editor.
			 static void ArcGISCategoryUnregistration(Type registerType)
			 {
				 string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
				 GxTabViews.Unregister(regKey);
			 }


		// Handles ARGIS Catalog Selection Events for Catalog window
		private GxSelection GxSelectionEvents
		{
			get { return _GxSelectionEvents; }
			// Moving the handler inside the setter keeps exactly one subscription: assigning null
			// detaches, and a new selection is attached. The setter runs under a lock on the
			// instance.
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_GxSelectionEvents != null)
					_GxSelectionEvents.OnSelectionChanged -= GxSelectionEvents_OnSelectionChanged;
				_GxSelectionEvents = value;
				if (_GxSelectionEvents != null)
					_GxSelectionEvents.OnSelectionChanged += GxSelectionEvents_OnSelectionChanged;
			}
		}
		private GxCatalogEvents pCatEvents
		{
			get { return _pCatEvents; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _pCatEvents = value; }
		}
		/// <summary>
		/// If the form cannot be created, m_pHTMLForm stays null and later uses fail inside their
		/// own catch blocks.
		/// </summary>
		public SASMetaView()
		{
			try
			{
				m_pHTMLForm = new frmHtmlView();
			}
			catch (Exception e )
			{
				 MessageBox.Show("Error: Could not locate WebBrowser Control");
			}

		}
		private void GxSelectionEvents_OnSelectionChanged(IGxSelection Selection, ref object initiator)
		{
			string NoticePage = null;
			try
			{
				// The comparison is case-sensitive, so only an exact "SAS Table" category reaches
				// Refresh.
				if (Strings.StrComp(Selection.Location.Category, "SAS Table", CompareMethod.Binary) == 0)
					Refresh(Selection);
				else
				{
					// NoticePage comes back holding the path of the page just written.
					modSASMetaView.ScriptNotSASTable(ref NoticePage);
					m_pHTMLForm.WebBrowser.Navigate(NoticePage);
				}
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message);
			}
		}

		private void Refresh(IGxSelection pGxSel)
		{
			try
			{
				IApplication pApp = (IApplication) m_pGxApp;
				// The .odc folder is the first template's directory: "C:\X\Normal.gxt" has its
				// last backslash at position 5, so Left keeps 4 characters, "C:\X".
				strODCPath = pApp.Templates[0];
				if ((strODCPath.Length <= 0))
				{
					string AppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
					strODCPath = AppData + "\\ESRI\\ArcCatalog";
				}
				else
				{
					int x = Strings.InStrRev(strODCPath, @"\", -1, CompareMethod.Binary) - 1;
					strODCPath = Strings.Left(strODCPath, x);
				}

				// The metadata page needs both the category and the active view name to match. The
				// .odc file read is this folder plus the parent object's name.
				IGxObject pGxObj = pGxSel.Location;

				//Check to see if in SAS table and then check to see if part of SAS Metadata extention
				if (Strings.StrComp(pGxObj.Category, "SAS Table", CompareMethod.Binary) == 0 & Strings.StrComp(m_pGxApp.View.Name, "SAS Metadata", CompareMethod.Binary) == 0)
					modSASMetaView.SASMetadata(ref pGxObj, ref strODCPath, ref m_pHTMLForm);
				else
				{
					// TempFile is overwritten with the notice page path before navigating.
					modSASMetaView.ScriptNotSASTable(ref TempFile);
					m_pHTMLForm.WebBrowser.Navigate(TempFile);
				}
			}
			catch (Exception eError)
			{
				MessageBox.Show(eError.Message);
			}

		}
		private void IGxTreeView_ExpandSelection(IGxSelection Selection)
		{

		}

		/// <summary>
		/// Refresh is called only after the selection is hooked, so the first page matches the
		/// current selection.
		/// </summary>
		void IGxView.Activate(IGxApplication Application, IGxCatalog Catalog)
		{
			try
			{
				m_pGxApp = Application;
				m_pGxCatalog = m_pGxApp.Catalog;
				//Cast to GxSelection so it can be used
				GxSelectionEvents = (GxSelection) m_pGxCatalog.Selection;
				((IGxView) this).Refresh();
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message);
			}
		}

		/// <summary>
		/// Returns true for every object, so the tab is offered whatever is selected.
		/// </summary>
		bool IGxView.Applies(IGxObject Selection)
		{
			bool IGxView_Applies = false;
			try
			{
				IGxView_Applies = true;
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message);
			}
			return IGxView_Applies;
		}
		/// <summary>
		/// This is not the interface member; it always yields null.
		/// </summary>
		private object IGxView_DefaultToolbarCLSID
		{
			get
			{
				object IGxView_DefaultToolbarCLSID = null;
				try
				{
					IGxView_DefaultToolbarCLSID = null;

				}
				catch (Exception exc)
				{
					MessageBox.Show(exc.Message);

				}
				return IGxView_DefaultToolbarCLSID;
			}
		}

		/// <summary>
		/// Refresh compares the active view name with this exact text, so both must change
		/// together.
		/// </summary>
		string IGxView.Name
		{
			get
			{
				string IGxView_Name = "";
				try
				{
					IGxView_Name = "SAS Metadata";
				}
				catch (Exception exc)
				{
					MessageBox.Show(exc.Message);
				}
				return IGxView_Name;
			}
		}
		bool IGxView.SupportsTools
		{
			get
			{
				bool IGxView_SupportsTools = false;
				try
				{
					IGxView_SupportsTools = false;
				}
				catch (Exception exc)
				{
					MessageBox.Show(exc.Message);
				}
				return IGxView_SupportsTools;

			}
		}

		void IGxView.Deactivate()
		{
			// Unhooks the selection that Activate hooked; the next Activate hooks it again.
			GxSelectionEvents = null;
		}

		/// <summary>
		/// Reads the catalog's current selection; it works only after Activate has set
		/// m_pGxCatalog.
		/// </summary>
		void IGxView.Refresh()
		{
			try
			{
				Refresh(m_pGxCatalog.Selection);
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message);
			}
		}

		void IGxView.SystemSettingChanged(int Flag, string section)
		{

		}

		public UID DefaultToolbarCLSID
		{
			get
			{
				return null;
			}
		}


		/// <summary>
		/// The catalog hosts the window with this handle, truncated to int; on failure it returns 0
		/// after the message.
		/// </summary>
		public int IGxView_hWnd
		{
			get
			{
				int IGxView_hWnd = 0;
				try
				{
					IGxView_hWnd = (int) m_pHTMLForm.WebBrowser.Handle;
				}
				catch (Exception exc)
				{

					MessageBox.Show(exc.Message);
				}

				return IGxView_hWnd;
			}
		}

		int IGxView.hWnd
		{
			get { return IGxView_hWnd; }
		}

		/// <summary>
		/// The UID holds the ProgID, not the GUID; if setting it fails, null is returned.
		/// </summary>
		public UID ClassID
		{
			get
			{
				UID clsid = default(UID);
			
				UID pUID = new UIDClass();

				try
				{
					pUID.Value = "SASMetaView.SASMetaView";
					clsid = pUID;
				}
				catch (Exception exc)
				{
					MessageBox.Show(exc.Message);
				}
				return clsid;
			}
		}
	}
}
