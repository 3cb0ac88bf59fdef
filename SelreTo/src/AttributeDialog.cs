/*
 * Adds an "Export geometry" check box to the inherited export dialog. The box controls the
 * inherited ExportCoord flag. The base constructor runs first, and controls are built only if it
 * reports Initialized, so ExportGeom stays null otherwise. SelreTo.OnClick shows the dialog only
 * when Initialized is true.
 */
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
	/// Summary description for AttributeDialog.
	/// </summary>
	internal class AttributeDialog : ExportForms.ExportDialog
	{
		private System.Windows.Forms.CheckBox ExportGeom;				//Export geometry flag (X,Y coordinates)

		#region Windows Form Designer generated code
		private System.ComponentModel.IContainer components = null;
		#endregion
        
        internal AttributeDialog(ref IApplication papp)
            : base(ref papp)
        {
            //
            // Required for Windows Form Designer support
            //
			if (this.Initialized)
			{
				// InitializeComponent creates ExportGeom, so it has to run before the help calls
				// below touch it.
				InitializeComponent();
				try
				{
					helpProvider.SetShowHelp(this.ExportGeom, true);
					helpProvider.SetHelpString(this.ExportGeom, "Export the X,Y coordinates for each feature.");
				}
				
				catch(Exception error)
				{
					// A failure to attach help is reported in a message box and does not stop the
					// dialog from being built.
					MessageBox.Show(error.Message);
				}
			}
            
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
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ExportGeom = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// ExportType
			// 
			this.ExportType.Name = "ExportType";
			this.helpProvider.SetShowHelp(this.ExportType, true);
			// 
			// Open
			// 
			this.Open.Name = "Open";
			this.helpProvider.SetShowHelp(this.Open, true);
			// 
			// Status
			// 
			this.Status.Name = "Status";
			// 
			// OKbutton
			// 
			this.OKbutton.Name = "OKbutton";
			this.helpProvider.SetShowHelp(this.OKbutton, true);
			this.OKbutton.Click += new System.EventHandler(this.OKbutton_Click);
			// 
			// Cancelbutton
			// 
			this.Cancelbutton.Name = "Cancelbutton";
			this.helpProvider.SetShowHelp(this.Cancelbutton, true);
			// 
			// ServerConn
			// 
			this.ServerConn.Name = "ServerConn";
			this.helpProvider.SetShowHelp(this.ServerConn, true);
			// 
			// OutputFile
			// 
			this.OutputFile.Name = "OutputFile";
			this.helpProvider.SetShowHelp(this.OutputFile, true);
			// 
			// ExportGeom
			// 
			this.helpProvider.SetHelpNavigator(this.ExportGeom, System.Windows.Forms.HelpNavigator.Topic);
			this.ExportGeom.Location = new System.Drawing.Point(8, 144);
			this.ExportGeom.Name = "ExportGeom";
			this.helpProvider.SetShowHelp(this.ExportGeom, true);
			this.ExportGeom.Size = new System.Drawing.Size(152, 16);
			this.ExportGeom.TabIndex = 10;
			this.ExportGeom.Text = "Export geometry";
			this.ExportGeom.CheckedChanged += new System.EventHandler(this.ExportGeom_CheckedChanged);
			// 
			// AttributeDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(296, 197);
			this.Controls.Add(this.ExportGeom);
			this.Name = "AttributeDialog";
			this.Text = "Attribute export";
			this.Load += new System.EventHandler(this.AttributeDialog_Load);
			this.Controls.SetChildIndex(this.ExportGeom, 0);
			this.Controls.SetChildIndex(this.ExportType, 0);
			this.Controls.SetChildIndex(this.ServerConn, 0);
			this.Controls.SetChildIndex(this.OutputFile, 0);
			this.Controls.SetChildIndex(this.Open, 0);
			this.Controls.SetChildIndex(this.Status, 0);
			this.Controls.SetChildIndex(this.OKbutton, 0);
			this.Controls.SetChildIndex(this.Cancelbutton, 0);
			this.ResumeLayout(false);

		}
		#endregion

        private void AttributeDialog_Load(object sender, EventArgs e)
        {
            
        }

		private void OKbutton_Click(object sender, System.EventArgs e)
		{
		}

		private void ExportGeom_CheckedChanged(object sender, System.EventArgs e)
		{
			// ExportCoord is copied from the box on every toggle. The box starts unchecked and is
			// not set anywhere else, so ExportCoord keeps the base dialog's value until the user
			// clicks it.
			if (ExportGeom.Checked.Equals(true)) this.ExportCoord=true;
			else this.ExportCoord=false;
		}

		private void ExportGeom_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			Control ctrl=(Control) sender;
			// Marking the request handled stops the help event from being passed on to parent
			// controls.
			hlpevent.Handled=true;
			
		}
	}
}
