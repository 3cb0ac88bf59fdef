/*
 * Modal prompt shown when the output data set already exists, offering Replace, Append or Cancel.
 * Each button handler sets the internal flags and a DialogResult, which ends ShowDialog. The
 * caller then reads bReplace, bAppend and bCancel from the form. The constructor builds the
 * controls, then attaches pop-up help text to the three buttons and shows any exception in a
 * message box.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.Win32;

namespace ExportForms
{
	public class ExistsDialog : System.Windows.Forms.Form
	{
		internal bool bReplace = false;
		internal bool bAppend = false;
		/// <summary>
		/// Starts true, so closing the form without clicking a button still reports a cancel.
		/// </summary>
		internal bool bCancel = true;
		private System.Windows.Forms.Button Replace;
		private System.Windows.Forms.Button Append;
		private System.Windows.Forms.Button Cancel;
		internal System.Windows.Forms.TextBox Msg1;
		protected System.Windows.Forms.HelpProvider helpProvider;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.ComponentModel.IContainer components;

		public ExistsDialog()
		{
			string regh;
			RegistryKey regesri = null;

			InitializeComponent();

			try
			{
				// Any failure opening or reading the key, including a missing key, leaves regh
				// empty instead of ending construction.
				try 
				{ 
					regesri  = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\SAS Institute Inc.\SAS Bridge for ESRI\2.0\Settings",true);
					regh = (string) regesri.GetValue("InstallPath"); 
					regesri.Close(); 
					
				} 
				catch 
				{ 
					regh = ""; 
				}
				regh += @"\bridgeforesri.chm";

				// The form's HelpButton is on, so these strings pop up when the user asks for help
				// on a button.
				helpProvider.SetShowHelp(Replace, true);
				helpProvider.SetHelpString(Replace, "Replaces the existing data set with the new values.");

				helpProvider.SetShowHelp(Append, true);
				helpProvider.SetHelpString(Append, "Appends the values to the existing data set.");

				helpProvider.SetShowHelp(Cancel, true);
				helpProvider.SetHelpString(Cancel, "Cancels the action.");
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}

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
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.Replace = new System.Windows.Forms.Button();
			this.Append = new System.Windows.Forms.Button();
			this.Cancel = new System.Windows.Forms.Button();
			this.Msg1 = new System.Windows.Forms.TextBox();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// Replace
			// 
			this.Replace.Location = new System.Drawing.Point(8, 48);
			this.Replace.Name = "Replace";
			this.helpProvider.SetShowHelp(this.Replace, true);
			this.Replace.Size = new System.Drawing.Size(64, 24);
			this.Replace.TabIndex = 0;
			this.Replace.Text = "Replace";
			this.Replace.Click += new System.EventHandler(this.Replace_Click);
			// 
			// Append
			// 
			this.Append.Location = new System.Drawing.Point(88, 48);
			this.Append.Name = "Append";
			this.helpProvider.SetShowHelp(this.Append, true);
			this.Append.Size = new System.Drawing.Size(56, 24);
			this.Append.TabIndex = 1;
			this.Append.Text = "Append";
			this.Append.Click += new System.EventHandler(this.Append_Click);
			// 
			// Cancel
			// 
			this.Cancel.Location = new System.Drawing.Point(352, 48);
			this.Cancel.Name = "Cancel";
			this.helpProvider.SetShowHelp(this.Cancel, true);
			this.Cancel.Size = new System.Drawing.Size(56, 24);
			this.Cancel.TabIndex = 2;
			this.Cancel.Text = "Cancel";
			this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
			// 
			// Msg1
			// 
			this.Msg1.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.Msg1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Msg1.Location = new System.Drawing.Point(8, 16);
			this.Msg1.Name = "Msg1";
			this.Msg1.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
			this.Msg1.Size = new System.Drawing.Size(400, 13);
			this.Msg1.TabIndex = 3;
			this.Msg1.Text = "The Output SAS Data Set already exists.  Do you want to Replace it or Append to i" +
				"t?";
			// 
			// helpProvider
			// 
			this.helpProvider.HelpNamespace = "";
			// 
			// ExistsDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(424, 85);
			this.Controls.Add(this.Msg1);
			this.Controls.Add(this.Cancel);
			this.Controls.Add(this.Append);
			this.Controls.Add(this.Replace);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExistsDialog";
			this.ShowInTaskbar = false;
			this.Text = "Data Set exists";
			this.Load += new System.EventHandler(this.ExistsDialog_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void ExistsDialog_Load(object sender, System.EventArgs e)
		{
		}

		private void Replace_Click(object sender, System.EventArgs e)
		{
			bReplace = true;
			bCancel  = false;
			// Setting DialogResult rather than closing ends the modal run and keeps the form and its
			// flags readable by the caller after ShowDialog returns.
			this.DialogResult = DialogResult.OK;
		}

		private void Append_Click(object sender, System.EventArgs e)
		{
			// bReplace keeps its false value here, so the caller sees exactly one choice set.
			bAppend = true;
			bCancel = false;
			this.DialogResult = DialogResult.OK;
		}

		private void Cancel_Click(object sender, System.EventArgs e)
		{
			bCancel = true;
			this.DialogResult = DialogResult.Cancel;
		}

	}

}
