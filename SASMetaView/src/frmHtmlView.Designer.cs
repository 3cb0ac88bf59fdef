using Microsoft.VisualBasic;
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace SASMetaView {
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class frmHtmlView : System.Windows.Forms.Form {

        // Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent() {
            this.WebBrowser = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // WebBrowser
            // 
            this.WebBrowser.Location = new System.Drawing.Point(0, 0);
            this.WebBrowser.Name = "WebBrowser";
            this.WebBrowser.Size = new System.Drawing.Size(516, 434);
            this.WebBrowser.TabIndex = 0;
            // 
            // frmHtmlView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(516, 434);
            this.Controls.Add(this.WebBrowser);
            this.Name = "frmHtmlView";
            this.Text = "Form1";
            this.ResumeLayout(false);

        }

		[DebuggerNonUserCode()]
		public frmHtmlView() {
			InitializeComponent();
		}
		private System.ComponentModel.IContainer components;
		internal System.Windows.Forms.WebBrowser WebBrowser;
	}
}
