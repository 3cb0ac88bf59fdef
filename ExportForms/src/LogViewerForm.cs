/*
 * Dialog that displays a log as read-only, fixed-width text with no word wrap; the caller fills
 * the public richTextBox before showing it. Clicking Close sets DialogResult to OK, which ends a
 * modal ShowDialog call with that result.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ExportForms
{
	/// <summary>
	/// Shows the server's log of a failed export; the caller loads the log into richTextBox.
	/// </summary>
	public class LogViewerForm : System.Windows.Forms.Form
	{
		public System.Windows.Forms.RichTextBox richTextBox;
		private System.Windows.Forms.Button CloseButton;
		private System.ComponentModel.IContainer components = null;

		public LogViewerForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.richTextBox = new System.Windows.Forms.RichTextBox();
			this.CloseButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// richTextBox
			// 
			this.richTextBox.Font = new System.Drawing.Font("Courier New", 8.25F);
			this.richTextBox.Location = new System.Drawing.Point(8, 8);
			this.richTextBox.Name = "richTextBox";
			this.richTextBox.ReadOnly = true;
			this.richTextBox.Size = new System.Drawing.Size(560, 320);
			this.richTextBox.TabIndex = 0;
			this.richTextBox.Text = "";
			this.richTextBox.WordWrap = false;
			// 
			// CloseButton
			// 
			this.CloseButton.Location = new System.Drawing.Point(504, 336);
			this.CloseButton.Name = "CloseButton";
			this.CloseButton.Size = new System.Drawing.Size(64, 24);
			this.CloseButton.TabIndex = 1;
			this.CloseButton.Text = "Close";
			this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
			// 
			// LogViewerForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(576, 369);
			this.Controls.Add(this.CloseButton);
			this.Controls.Add(this.richTextBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LogViewerForm";
			this.ShowInTaskbar = false;
			this.Text = "SAS Log";
			this.ResumeLayout(false);

		}
		#endregion

		private void CloseButton_Click(object sender, System.EventArgs e)
		{
			// On a form shown with ShowDialog, setting DialogResult closes the form, so no Close
			// or Hide call is needed here.
			this.DialogResult = DialogResult.OK;
		}
	}
}
