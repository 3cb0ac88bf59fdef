using ESRI.ArcGIS.Catalog;
using ESRI.ArcGIS.CatalogUI;

namespace SASMetaView
{
	public partial class SASMetaView
	{
		// The page form, the catalog host and its catalog, kept from Activate.
		private frmHtmlView m_pHTMLForm;
		private IGxApplication m_pGxApp;
		private IGxCatalog m_pGxCatalog;
		// The folder of the connection files, and the notice page last written.
		private string strODCPath;
		private string TempFile;
		private GxSelection _GxSelectionEvents;
		private GxCatalogEvents _pCatEvents;
	}
}
