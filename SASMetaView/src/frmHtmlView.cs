/*
 * Points the form's embedded web browser at an address the caller supplies.
 */
using System.Windows.Forms;

namespace SASMetaView
{
    public partial class frmHtmlView : Form
    {
        /// <summary>
        /// Navigation only starts here, and the page finishes loading after this returns.
        /// </summary>
        public void SetDefaultURL(string sURL)
        {
            WebBrowser.Navigate(sURL);
        }
    }
}
