using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS;
using ESRI.ArcGIS.esriSystem;


namespace SelreTo
{
	/// <summary>
	/// Summary description for RasterDialog.
	/// </summary>
	internal class RasterDialog : ExportForms.ExportDialog
	{

		#region Windows Form Designer generated code
		private System.ComponentModel.IContainer components = null;
		#endregion
        
        /// <summary>
        /// The base constructor runs before this body, so the inherited controls that
        /// InitializeComponent renames already exist.
        /// </summary>
        internal RasterDialog(ref IApplication papp)
            : base(ref papp)
        {	
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base dialog is disposed after this form's own components, so its inherited
			// controls are released as well.
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.ExportType.Name = "ExportType";
            this.Open.Name = "Open";
            this.Status.Name = "Status";
            this.OKbutton.Name = "OKbutton";
            this.Cancelbutton.Name = "Cancelbutton";
            this.ServerConn.Name = "ServerConn";
            this.OutputFile.Name = "OutputFile";
            // 
            // RasterDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(296, 197);
            this.Name = "RasterDialog";
            this.Text = "Raster Export";
            this.Load += new System.EventHandler(this.RasterDialog_Load);
		}
		#endregion

        private void RasterDialog_Load(object sender, EventArgs e)
        {
            
        }
	}
}
