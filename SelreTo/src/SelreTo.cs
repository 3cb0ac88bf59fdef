/*
 * Defines an ArcGIS command that opens an export dialog for the item selected in the document.
 * Registration with the ArcMap command category happens through the COM register and unregister
 * hooks. The host calls OnCreate first to hand over the application, and Enabled and OnClick both
 * depend on that stored reference. Enabled turns the command on only while SelreToExtension
 * reports esriESEnabled, which that extension sets when a document is opened. OnClick picks the
 * raster or attribute dialog from the host's name and the type of the selected item.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;

using ESRI.ArcGIS.SystemUI;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.ArcGlobe;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.esriSystem;

namespace SelreTo
{
	/// <summary>
	/// Command that exports the selected layer to a GARRETRA data set.
	/// </summary>
	[Guid("1B51E654-F5A0-42ef-85D7-E35E66296E5B"),
    ProgId("SelreTo.SelreTo"),
    ClassInterface(ClassInterfaceType.None)]
	public class SelreTo : ICommand
	{
        /// <summary>
        /// Stays null until OnCreate runs, and Enabled and OnClick dereference it without a check.
        /// </summary>
        private IApplication pApp;

        #region COM Registration Function(s)
        [ComRegisterFunction]
        [ComVisible(true)]
        static void RegisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryRegistration(registerType);
        }

        [ComUnregisterFunction]
        [ComVisible(true)]
        static void UnregisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryUnregistration(registerType);
        }

        private static void ArcGISCategoryRegistration(Type registerType)
        {
            // The doubled braces in the format string produce literal braces, so the key reads
            // HKEY_CLASSES_ROOT\CLSID\{guid}.
            string regKey = string.Format(@"HKEY_CLASSES_ROOT\CLSID\{{{0}}}", registerType.GUID);
            MxCommands.Register(regKey);
        }

        private static void ArcGISCategoryUnregistration(Type registerType)
        {
            string regKey = string.Format(@"HKEY_CLASSES_ROOT\CLSID\{{{0}}}", registerType.GUID);
            MxCommands.Unregister(regKey);
        }

        #endregion

        public SelreTo()
        {
			
        }

        #region "ICommand Sub-Methods"
        public int Bitmap
        {
            get { return 0; }
        }
        public string Caption
        {
            get { return "Export to a GARRETRA data set"; }
        }

        public string Category
        {
            get { return ""; }
        }

        public bool Checked
        {
            get { return false; }
        }

        public bool Enabled
        {
            get
            {
                SelreToExtension pExtension = null;

                try
                {
                    // The name must match SelreToExtension.Name exactly. If the lookup fails, the
                    // error is shown and the command reports disabled.
                    pExtension = (SelreToExtension)pApp.FindExtensionByName("GARRETRA Data Exporter Extension for ArcGIS 9.2");
                }
                catch (Exception error)
                {
                    MessageBox.Show(error.Message);
                }
                if (pExtension == null)
                    return false;
                else
                {
                    // Any state other than esriESEnabled, including the default value of a fresh
                    // extension, disables the command.
                    if (pExtension.ExtensionState == esriExtensionState.esriESEnabled)
                        return true;
                    else
                        return false;
                }
             }
        }

        public int HelpContextID
        {
            get { return 0; }
        }

        public string HelpFile
        {
            get { return ""; }
        }

        public string Message
        {
            get { return ""; }
        }

        public string Name
        {
            get { return ""; }
        }

        public string Tooltip
        {
            get { return "Export to a GARRETRA data set"; }
        }

        public void OnClick()
        {
            // The host name is compared in upper case. An application other than ArcMap or
            // ArcGlobe matches neither branch, and clicking then opens nothing.
            string appname = pApp.Name;
            if (appname.ToUpper().Equals("ARCMAP"))
            {
                // ArcMap exposes its document through IMxDocument, while the ArcGlobe branch below
                // uses IGMxDocument. Each branch casts to its own interface to reach SelectedItem.
                IMxDocument pDoc = (IMxDocument)pApp.Document;
                // A selected raster layer gets RasterDialog. Any other selection, including none,
                // gets AttributeDialog.
                if (pDoc.SelectedItem is IRasterLayer)
                {
                    RasterDialog r = new RasterDialog(ref pApp);
                    r.ShowDialog();
                    // A form shown with ShowDialog is not disposed when it closes, so it is
                    // released explicitly here.
                    r.Dispose();
                }
                else
                {
                    AttributeDialog ad = new AttributeDialog(ref pApp);
                    // The dialog is shown only if its base set up successfully, but it is disposed
                    // in either case.
                    if (ad.Initialized)
                        ad.ShowDialog();
                    ad.Dispose();
                }
 
            }
            else if (appname.ToUpper().Equals("ARCGLOBE"))
            {
                IGMxDocument pDoc = (IGMxDocument)pApp.Document;
                if (pDoc.SelectedItem is IRasterLayer)
                {
                    RasterDialog r = new RasterDialog(ref pApp);
                    r.ShowDialog();
                    r.Dispose();
                }
                else
                {
                    AttributeDialog ad = new AttributeDialog(ref pApp);
                    if (ad.Initialized)
                        ad.ShowDialog();
                    ad.Dispose();
                }
            }
            

        }

        public void OnCreate(Object Hook)
        {
            // The cast throws if the host passes a hook that is not an IApplication.
            pApp = (IApplication)Hook;
        }
        #endregion
    }
}
