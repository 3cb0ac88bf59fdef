/*
 * Shows a modal export form inside ArcMap or ArcGlobe that copies the selected raster layer,
 * feature layer or table of the active document into a SAS data set through a SASBridge server
 * session. The constructor connects first: Connect uses ODCInfo and ReadODC to gather SAS OLE DB
 * connection files, or falls back to a local SAS session. It leaves label texts in fields that are
 * copied into the controls once InitializeComponent has built them. The chosen server and each
 * server's output data set are remembered per user in the registry through DefaultServer and
 * DefaultDataset. OKbutton_Click turns the output path into a libref and member name and hands the
 * work to RasterDataSet, AttribDataSet or CoordDataSet, while picking another server restarts the
 * session and closing the form stops it.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.IO;
using SASBridge;
using GARRETRA;
using ESRI.ArcGIS.DataSourcesRaster;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.ArcGlobe;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.DataSourcesOleDB;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.esriSystem;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Collections;

namespace ExportForms
{
    /// <summary>
    /// Summary description for ExportDialog.
    /// </summary>
    public class ExportDialog : System.Windows.Forms.Form
    {
        #region Registry Constants

        /// <summary>
        /// Registry path under HKEY_CURRENT_USER that holds the remembered Server value; each
        /// server name gets its own subkey beneath it, which holds that server's Dataset value.
        /// </summary>
        private const string basekey = @"SOFTWARE\SAS Institute Inc.\SAS Bridge for ESRI\2.0\Export";

        #endregion

        private System.ComponentModel.IContainer components;
        protected System.Windows.Forms.ComboBox ExportType;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        protected System.Windows.Forms.Button Open;
        public System.Windows.Forms.Label Status;
        protected System.Windows.Forms.Button OKbutton;
        protected System.Windows.Forms.Button Cancelbutton;
        /// <summary>
        /// Taken from SASServer.Workspace at the start of each OK click; its DataService and
        /// FileService assign and release the SASTemp libref and fileref used for the export.
        /// </summary>
        private GARRETRA.Workspace         SASws;
        private SASBridge.DataSet     SASds;
        private SASBridge.RasterDataSet   SASRasterds;
        private SASBridge.CoordDataSet    SASCoordds;
        /// <summary>
        /// The one server session that every method shares: created in the constructor, started by
        /// Connect, restarted by ServerConn_SelectionChangeCommitted and stopped in
        /// ExportDialog_Closing.
        /// </summary>
        private SASBridge.Server      SASServer;
        /// <summary>
        /// Output folder. OKbutton_Click sets it to everything up to and including the last file
        /// delimiter, DefaultDataset may set it to the SASUSER library path, and Open_Click starts
        /// its file dialog there.
        /// </summary>
        private string Path;
        /// <summary>
        /// One of RASTER, TABLE or VECTOR, set by the constructor from the document's selected item
        /// and read by OKbutton_Click to pick the export branch.
        /// </summary>
        private string ExportFeatType;
        /// <summary>
        /// Texts that Connect works out before any control exists; the constructor copies them into
        /// ExportType, ServerConn and Status right after InitializeComponent.
        /// </summary>
        private string ExportTypeText;
        private string ServerConnText;
        private string StatusText;
        /// <summary>
        /// Last error text from Connect, ODCInfo or a failed check, shown in a message box by the
        /// constructor.
        /// </summary>
        private string ErrorMsg;
        private string installpath;
        protected System.Windows.Forms.ComboBox ServerConn;
        /// <summary>
        /// Connection built when the user picks another server in the list; Connect builds its own
        /// local connection instead of this one.
        /// </summary>
        private SASBridge.IOMConnection  Connection;
        protected System.Windows.Forms.TextBox OutputFile;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        /// <summary>
        /// Host application; its Name chooses between ArcMap and ArcGlobe handling, and its first
        /// template path is used to locate the connection files.
        /// </summary>
        private IApplication pApp;
        private System.Windows.Forms.ToolTip toolTip1;
        protected System.Windows.Forms.HelpProvider helpProvider;
        /// <summary>
        /// Sounds a beep of the same type before each error or question message in this form.
        /// </summary>
        [DllImport("User32.dll")]
        protected static extern bool MessageBeep(UInt32 beepType);
        /// <summary>
        /// When true, vector and table exports also write a second data set of coordinates whose
        /// member name ends in _XY; only the ExportCoord setter changes it.
        /// </summary>
        private bool exportcoord=false;
        /// <summary>
        /// Reset to false on each OK click, then taken from ExistsDialog when the target file
        /// already has content; it is passed to every data set constructor.
        /// </summary>
        private bool bAppend=false;

        /// <summary>
        /// Gets or sets whether the coordinates are exported as well
        /// </summary>
        protected bool ExportCoord
        {
            get { return exportcoord; }
            set { exportcoord = value; }
        }

        /// <summary>
        /// Set true by the public constructor once the controls exist, even when connecting failed;
        /// the private parameterless constructor leaves it false.
        /// </summary>
        private bool initialized = false;
        private string[] InvalidChar = new string[]{"~", "`", "!", "@","#","$", "%","^","&","*", "(",")","+","=","-","{","["
                                                        ,"}","]",":",";","\'","<",",",">",".","?","/","|"};
        /// <summary>
        /// ODCFiles and ConnProp are parallel lists filled by ODCInfo: the name of each SAS
        /// connection file and its connection string at the same index, with the remembered server
        /// moved to index 0.
        /// </summary>
        private ArrayList ODCFiles = new ArrayList();
        private ArrayList ConnProp = new ArrayList();
        /// <summary>
        /// One-based position in ConnProp of the connection in use, or 0 when none. Connect counts
        /// it up while walking the list, and ServerConn_SelectionChangeCommitted compares it with
        /// SelectedIndex+1 so it does not reconnect to the server already in use.
        /// </summary>
        private int ConnNum = 0;

        public bool Initialized
        {
            get
            {
                return initialized;
            }
        }

        /// <summary>
        /// Reads InstallPath from a Settings key under HKEY_LOCAL_MACHINE, opened for writing. A
        /// missing key or value, or a key that cannot be opened, ends in the catch and gives an
        /// empty string, which is also cached in installpath.
        /// </summary>
        public string InstallPath
        {
            get
            {
                try
                {
                    RegistryKey pKey = null;
                    pKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\SAS Institute Inc.\SAS Bridge for ESRI\2.0\Settings", true);
                    installpath = (string)pKey.GetValue("InstallPath");
                    pKey.Close();
                }
                catch
                {
                    installpath = "";
                }
                return installpath;
            }
        }

        /// <summary>
        /// Returns the Server value under basekey, creating basekey first when it is absent so that
        /// the setter and later writes can open it. A missing value gives null, and a registry
        /// error gives an empty string.
        /// </summary>
        private string DefaultServer
        {
            get
            {
                RegistryKey pKey = null;
                try
                {
                    pKey = Registry.CurrentUser.OpenSubKey(basekey);
                }
                catch
                {
                    return "";
                }
                if (pKey == null)
                    pKey = Registry.CurrentUser.CreateSubKey(basekey);
                string server;
                try
                {
                    server = (string)pKey.GetValue("Server");
                }
                catch
                {
                    return "";
                }
                pKey.Close();
                return server;
            }
            // Stores the server name under basekey, then makes sure a subkey named after that
            // server exists, so that DefaultDataset has a place to keep the server's output path.
            // If the first write throws, no subkey is made.
            set
            {
                RegistryKey pKey = null;
                try
                {
                    pKey = Registry.CurrentUser.OpenSubKey(basekey, true);
                    pKey.SetValue("Server", value);
                    pKey.Close();
                }
                catch
                {
                    return;
                }
                try
                {
                    pKey = Registry.CurrentUser.OpenSubKey(basekey + "\\" + value);
                }
                catch
                {
                    return;
                }
                if (pKey == null)
                    pKey = Registry.CurrentUser.CreateSubKey(basekey + "\\" + value);
                pKey.Close();
            }
        }

        /// <summary>
        /// Reads the Dataset value from the current default server's subkey. When that value is
        /// empty, it builds a default in the server's SASUSER library and saves it: a library path
        /// of /u/sasuser with delimiter / gives /u/sasuser/Export_Output.sas7bdat. An empty library
        /// path returns an empty string. As a side effect it also sets Path.
        /// </summary>
        private string DefaultDataset
        {
            get
            {
                string ds;
                RegistryKey pKey = null;
                try
                {
                    pKey = Registry.CurrentUser.OpenSubKey(basekey + "\\" + DefaultServer, true);
                    ds = (string)pKey.GetValue("Dataset");
                }
                catch
                {
                    ds = "";
                }
                if ((ds == null) || (ds == ""))
                {
                    Path = SASServer.LibPath("SASUSER");
                    if (Path.Length == 0)
                        return "";
                    ds = Path + SASServer.FileDelim() + "Export_Output.sas7bdat";
                    pKey.SetValue("Dataset", ds);
                    pKey.Close();
                }
                else
                    pKey.Close();
                return ds;
            }
            // Saves the path under the current default server's subkey. Registry errors are
            // swallowed, so a failed write never stops an export.
            set
            {
                RegistryKey pKey = null;
                try
                {
                    pKey = Registry.CurrentUser.OpenSubKey(basekey + "\\" + DefaultServer, true);
                    pKey.SetValue("Dataset", value);
                    pKey.Close();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Connects before building the controls, because Connect fills ServerConnText, StatusText,
        /// ExportTypeText and the connection lists that are copied into the controls afterwards. A
        /// failed connection only shows ErrorMsg, and the form still opens with OK disabled when
        /// SASServer.Error is set. The document's selected item then decides ExportFeatType and the
        /// choices offered in ExportType.
        /// </summary>
        public ExportDialog(ref IApplication papp)
        {
            pApp               = papp;
            SASServer          = new SASBridge.Server();
            bool bdone;
            string appname;
            IFeatureSelection pLayerSel = null;
            IRasterLayer pRLayer = null;
            bool tableorlayer = false;

            appname = pApp.Name;
            
            try
            {
                // Exceptions thrown while connecting are swallowed here; SASServer.Error below
                // decides whether exporting is allowed.
                bdone = Connect();
                if (!bdone)
                {
                    MessageBeep(0x00000030);
                    MessageBox.Show(ErrorMsg);
                }
            }
            catch (System.Exception e)
            {
            }
            
            //
            // Required for Windows Form Designer support
            //

            InitializeComponent();
            initialized = true;
            
            if (SASServer.Error)
                OKbutton.Enabled = false;
            else
                OKbutton.Enabled = true;

            helpProvider.SetShowHelp(ExportType, true);
            helpProvider.SetHelpString(ExportType, "Select, All Features, to export all the attributes."
                + "\n\nSelect, Selected Features, to export selected attributes.");

            helpProvider.SetShowHelp(ServerConn, true);
            helpProvider.SetHelpString(ServerConn, "Select the SAS server to which the data is to be exported.");

            helpProvider.SetShowHelp(OutputFile, true);
            helpProvider.SetHelpString(OutputFile, "Specify the name and location of the SAS data set to be created");

            helpProvider.SetShowHelp(Open, true);
            helpProvider.SetHelpString(Open, "Click this button to select a file by browsing to it.");

            helpProvider.SetShowHelp(OKbutton, true);
            helpProvider.SetHelpString(OKbutton, "Perform the action and close the window.");

            helpProvider.SetShowHelp(Cancelbutton, true);
            helpProvider.SetHelpString(Cancelbutton, "Close the window without performing the action.");
     

            // ServerConnText is set only when the local SAS session was started because no SAS
            // connection file exists.
            if (ServerConnText != null)
            {
                ServerConn.Items.Add(ServerConnText);
                ServerConn.Text = ServerConnText;
            }

            if (StatusText != null)
                Status.Text = StatusText;

            // Applies any text Connect left in ExportTypeText; the ExportType items themselves are
            // filled further down from the selected item.
            if (ExportTypeText != null)
            {
                ExportType.Text = ExportTypeText;
            }

            // Lists every connection file name in ConnProp order and shows the entry at ConnNum-1,
            // which is the connection Connect started; with ConnNum 2, the second file name is
            // shown.
            IEnumerator myEnumerator = ODCFiles.GetEnumerator();
            int i=0;

            while ( myEnumerator.MoveNext() )
            {
                ServerConn.Items.Add(myEnumerator.Current);
                if ( i == ConnNum-1 )
                   ServerConn.Text = myEnumerator.Current.ToString();
                i++;
            }

            // Saving the shown server first makes DefaultDataset read that server's own subkey
            // when it fills the output field.
            DefaultServer = ServerConn.Text;
            OutputFile.Text = DefaultDataset;
            toolTip1.SetToolTip(OutputFile, OutputFile.Text);
            // The browse button is shown only when the connection's Data Source is _LOCAL_,
            // because the file dialog browses this machine's file system.
            string constring = SASServer.Connection.ConnString;
            string serverstr = SASServer.ConnectionProperty(constring, "Data Source");
            if (serverstr.ToUpper().Equals("_LOCAL_"))
            {
                Open.Visible = true;
                Open.Enabled = true;
            }
            else
                Open.Visible = false;

            // In ArcMap the selected item may be a raster layer, a standalone table or anything
            // else, which is treated as a feature layer; in ArcGlobe only the raster and
            // feature-layer cases are handled.
            if ( appname.ToUpper().Equals("ARCMAP") )
            {
               IMxDocument pmapDoc = (IMxDocument)pApp.Document;
               if ( pmapDoc.SelectedItem is IRasterLayer)
               {
                  pRLayer = (IRasterLayer) pmapDoc.SelectedItem;  
                  ExportFeatType = "RASTER";
               }
               else if ( pmapDoc.SelectedItem is IStandaloneTable )
               {
                  ITable pTable = (ITable) pmapDoc.SelectedItem;
                  tableorlayer = pmapDoc.SelectedItem is IStandaloneTable;
                  ExportFeatType = "TABLE";
               }
               else
               {
                  // Any other selection is cast to IFeatureSelection through the document's
                  // selected layer.
                  pLayerSel = (IFeatureSelection)pmapDoc.SelectedLayer;
                  tableorlayer = pmapDoc.SelectedItem is IStandaloneTable;
                  ExportFeatType = "VECTOR";
               } 
            }
            else if ( appname.ToUpper().Equals("ARCGLOBE"))
            {
               IGMxDocument pgloDoc = (IGMxDocument)pApp.Document;
               if ( pgloDoc.SelectedItem is IRasterLayer)
               {
                  pRLayer = (IRasterLayer) pgloDoc.SelectedItem;  
                  ExportFeatType = "RASTER";
               }
               else
               {
                  pLayerSel = (IFeatureSelection)pgloDoc.SelectedLayer;
                  tableorlayer = pgloDoc.SelectedItem is IStandaloneTable;
                  ExportFeatType = "VECTOR";
               }
            }

            // Selected features is offered, and preselected, only when the layer has at least one
            // selected feature; otherwise All features is the only choice.
            if(ExportFeatType.Equals("VECTOR"))
            {
                if ( pLayerSel.SelectionSet.Count > 0 && !tableorlayer)
                {
                    ExportType.Items.Add("All features");
                    ExportType.Items.Add("Selected features");
                    ExportType.Text = "Selected features";
                    ExportType.SelectedIndex = 1;
                }
                else
                {
                    ExportType.Items.Add("All features");
                    ExportType.Text = "All features";
                    ExportType.SelectedIndex = 0;
                }
            }
            else if (ExportFeatType.Equals("TABLE"))
            {
               ExportType.Items.Add("All features");
               ExportType.Text="All features";
               ExportType.SelectedIndex = 0;
            } 
            else if(ExportFeatType.Equals("RASTER"))
            {
               // A multi-band raster lists All bands first and then each band name, so with 3
               // bands the items are All bands, b1, b2, b3 and picking b2 gives index 2. A
               // one-band raster lists only its band name, at index 0.
               IRaster pRaster = (IRaster)pRLayer.Raster;
               IRasterBandCollection pRasBandcol  = (IRasterBandCollection)pRaster;
               int nbands = pRLayer.BandCount;
               helpProvider.SetShowHelp(ExportType, true);
               helpProvider.SetHelpString(ExportType, "Export All or only a selected band.");
               // The first label reads Bands instead of Export, since the choice here is a band
               // and not a feature set.
               label1.Text="Bands";
                if ( nbands > 1 )
                {
                    ExportType.Items.Add("All bands");
                    ExportType.Text="All bands";
                }
                else
                {
                    IRasterBand pRasBand = pRasBandcol.Item(0);
                    ExportType.Items.Add(pRasBand.Bandname);
                    ExportType.Text=pRasBand.Bandname;
                }
               ExportType.SelectedIndex = 0;
                if ( nbands > 1 )
                {
                     for ( i=0; i<nbands; i++ )
                    {
                        IRasterBand pRasBand = pRasBandcol.Item(i);
                        ExportType.Items.Add(pRasBand.Bandname);
                     }
                }
            }
        }

        /// <summary>
        /// Builds only the controls; it neither connects nor reads the document, and leaves the
        /// form uninitialized.
        /// </summary>
        private ExportDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// 
       
        protected override void Dispose( bool disposing )
        {
            // Only the designer container is disposed here; the SAS session is stopped in
            // ExportDialog_Closing instead.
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
            this.components = new System.ComponentModel.Container();
           System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ExportDialog));
            this.ExportType = new System.Windows.Forms.ComboBox();
            this.ServerConn = new System.Windows.Forms.ComboBox();
            this.OutputFile = new System.Windows.Forms.TextBox();
            this.Open = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.Status = new System.Windows.Forms.Label();
            this.OKbutton = new System.Windows.Forms.Button();
            this.Cancelbutton = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.SuspendLayout();
            // 
            // ExportType
            // 
            this.ExportType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            helpProvider.SetHelpNavigator(this.ExportType, System.Windows.Forms.HelpNavigator.Topic);
            this.ExportType.Location = new System.Drawing.Point(64, 16);
            this.ExportType.Name = "ExportType";
            helpProvider.SetShowHelp(this.ExportType, true);
            this.ExportType.Size = new System.Drawing.Size(216, 21);
            this.ExportType.TabIndex = 0;
            this.ExportType.Tag = "\"Tag\"";
            this.ExportType.SelectedIndexChanged += new System.EventHandler(this.ExportType_SelectedIndexChanged);
            this.ExportType.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ExportType_HelpRequested);
            // 
            // ServerConn
            // 
            this.ServerConn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            helpProvider.SetHelpNavigator(this.ServerConn, System.Windows.Forms.HelpNavigator.Topic);
            this.ServerConn.Location = new System.Drawing.Point(8, 64);
            this.ServerConn.Name = "ServerConn";
            helpProvider.SetShowHelp(this.ServerConn, true);
            this.ServerConn.Size = new System.Drawing.Size(272, 21);
            this.ServerConn.TabIndex = 1;
            this.ServerConn.SelectedValueChanged += new System.EventHandler(this.ServerConn_SelectedValueChanged);
            this.ServerConn.HelpRequested +=new HelpEventHandler(ServerConn_HelpRequested);
            this.ServerConn.SelectionChangeCommitted += new System.EventHandler(this.ServerConn_SelectionChangeCommitted);
            // 
            // OutputFile
            // 
            helpProvider.SetHelpNavigator(this.OutputFile, System.Windows.Forms.HelpNavigator.Topic);
            this.OutputFile.Location = new System.Drawing.Point(8, 112);
            this.OutputFile.Name = "OutputFile";
            helpProvider.SetShowHelp(this.OutputFile, true);
            this.OutputFile.Size = new System.Drawing.Size(232, 20);
            this.OutputFile.TabIndex = 2;
            this.OutputFile.Text = "";
            this.OutputFile.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OutputFile_KeyDown);
            this.OutputFile.HelpRequested +=new HelpEventHandler(OutputFile_HelpRequested);
            // 
            // Open
            // 
            helpProvider.SetHelpNavigator(this.Open, System.Windows.Forms.HelpNavigator.Topic);
            this.Open.Image = ((System.Drawing.Image)(resources.GetObject("Open.Image")));
            this.Open.Location = new System.Drawing.Point(256, 112);
            this.Open.Name = "Open";
            helpProvider.SetShowHelp(this.Open, true);
            this.Open.Size = new System.Drawing.Size(24, 24);
            this.Open.TabIndex = 3;
            this.Open.Click += new System.EventHandler(this.Open_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 16);
            this.label1.TabIndex = 4;
            this.label1.Text = "Export";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(96, 16);
            this.label2.TabIndex = 5;
            this.label2.Text = "SAS Server";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 96);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(192, 16);
            this.label3.TabIndex = 6;
            this.label3.Text = "Output SAS Data Set";
            // 
            // Status
            // 
            this.Status.ForeColor = System.Drawing.Color.Black;
            this.Status.Location = new System.Drawing.Point(8, 176);
            this.Status.Name = "Status";
            this.Status.Size = new System.Drawing.Size(280, 16);
            this.Status.TabIndex = 7;
            // 
            // OKbutton
            // 
            helpProvider.SetHelpNavigator(this.OKbutton, System.Windows.Forms.HelpNavigator.Topic);
            this.OKbutton.Location = new System.Drawing.Point(128, 144);
            this.OKbutton.Name = "OKbutton";
            helpProvider.SetShowHelp(this.OKbutton, true);
            this.OKbutton.Size = new System.Drawing.Size(64, 24);
            this.OKbutton.TabIndex = 8;
            this.OKbutton.Text = "OK";
            this.OKbutton.Click += new System.EventHandler(this.OKbutton_Click);
            this.OKbutton.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.OKbutton_HelpRequested);
            // 
            // Cancelbutton
            // 
            helpProvider.SetHelpNavigator(this.Cancelbutton, System.Windows.Forms.HelpNavigator.Topic);
            this.Cancelbutton.Location = new System.Drawing.Point(216, 144);
            this.Cancelbutton.Name = "Cancelbutton";
            helpProvider.SetShowHelp(this.Cancelbutton, true);
            this.Cancelbutton.Size = new System.Drawing.Size(64, 24);
            this.Cancelbutton.TabIndex = 9;
            this.Cancelbutton.Text = "Cancel";
            this.Cancelbutton.Click += new System.EventHandler(this.Cancelbutton_Click);
            this.Cancelbutton.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.Cancelbutton_HelpRequested);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.CheckFileExists = false;
            this.openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog1_FileOk);
            // 
            // ExportDialog
            // 
            this.helpProvider.HelpNamespace = "C:\\temp\\ExportType.htm";
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(296, 197);
            this.Controls.Add(this.Cancelbutton);
            this.Controls.Add(this.OKbutton);
            this.Controls.Add(this.Status);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.Open);
            this.Controls.Add(this.OutputFile);
            this.Controls.Add(this.ServerConn);
            this.Controls.Add(this.ExportType);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportDialog";
            this.ShowInTaskbar = false;
            this.Text = "Export";
            this.Load += new System.EventHandler(this.ExportDialog_Load_1);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.ExportDialog_Closing);
            this.ResumeLayout(false);

        }
        #endregion
       
        private void ExportDialog_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Validates the output path, asks whether to append when the target already exists, then
        /// runs the raster, vector or table export. The data set is reached through the libref
        /// SASTemp, which is assigned to the output folder for the export and released after it.
        /// </summary>
        private void OKbutton_Click(object sender, System.EventArgs e)
        {
            string SASPath = "";
            string SASATOut, SASDSOut;
            string ConnectName;
            string FullName = null;
            const string sasext = ".sas7bdat";
            ArrayList  idlist = new ArrayList();  
            Fileref SASfileref;
            Libref  SASlib;
            IFileInfo SASfileinfo;
            FileService SASFileService = null;
            int dotidx, i;
            IFeatureSelection FeatureSel = null;
            ICursor SelCursor = null;

            SASws = SASServer.Workspace;
            // SASPath holds the server's file delimiter, not a path; it splits the output text
            // into a folder and a file name.
            SASPath = SASServer.FileDelim();

            try
            {
                // The folder is everything up to and including the last delimiter: with delimiter
                // / and text /data/out/parcels.sas7bdat, Path becomes /data/out/. A text
                // containing no delimiter is rejected.
                if (OutputFile.Text.IndexOf(SASPath) >= 0)
                    Path = OutputFile.Text.Substring(0, OutputFile.Text.LastIndexOf(SASPath)+1);
                else
                {
                    ErrorMsg = "Error: File path is invalid.";
                    SetError(ErrorMsg, OutputFile);
                    return;
                }
            }
            catch(System.Exception ex)
            {
                ErrorMsg = ex.Message;
                SetError(ErrorMsg, OutputFile);
                return;
            }
           try
            {
                 // Any failure to assign the libref to the folder is reported as an invalid path,
                 // and nothing is exported.
                 SASlib = SASws.DataService.AssignLibref("SASTemp", "", Path, "");
            }
    
            catch
           {
                ErrorMsg = "Error: File path is invalid.";
                SetError(ErrorMsg, OutputFile);
                return;
           }

             // The member part after the last delimiter, e.g. parcels.sas7bdat.
             ConnectName = OutputFile.Text.Substring(OutputFile.Text.LastIndexOf(SASPath)+1);

            // Looks for the extension without regard to case. At index 0 the name is only the
            // extension and is rejected. Found later, the name is lowercased and cut before it, so
            // Parcels.SAS7BDAT becomes parcels; a name without the extension keeps its case.
            dotidx = ConnectName.ToUpper().IndexOf(sasext.ToUpper());
            if ( dotidx == 0 )
            {
                ErrorMsg = "Error: Output SAS Data Set name is invalid.";
                SetError(ErrorMsg, this.OutputFile);
                return;
            }
            if (dotidx > 0 )
                ConnectName = ConnectName.ToLower().Substring(0, dotidx);

            // SASATOut is the two-level name, such as SASTEMP.parcels, that the export classes
            // write to; SASDSOut is the file path /data/out/parcels.sas7bdat, used for the
            // existence check and saved as the default.
            SASATOut = "SASTEMP." + ConnectName;
            SASDSOut = Path + ConnectName + sasext;
            SASFileService = SASws.FileService;
            // A fileref on the target file lets its size be read. A nonzero size means the data
            // set already exists, so ExistsDialog asks the user: its bAppend is copied and its
            // bCancel aborts the export.
            SASfileref = SASFileService.AssignFileref("SASTemp", "", SASDSOut, "", ref FullName);
            SASfileinfo = (IFileInfo)SASFileService.UseFileref("SASTemp");
            bAppend = false;
            try
            {
               if ( SASfileinfo.Filesize != 0 )
               {
                    ExistsDialog ed = new ExistsDialog();
                    ed.ShowDialog();
                    bAppend = ed.bAppend;
                    // On cancel, the fileref and libref are released before returning, so the next
                    // click can assign them again.
                    if ( ed.bCancel == true)
                    {
                        SASFileService.DeassignFileref("SASTemp ");
                        SASws.DataService.DeassignLibref("SASTemp");
                        return;
                    }
               }
            }
            catch
            {
                   bAppend = false;
            }

            // Only the libref is needed by the export classes; the fileref served the size check
            // alone.
            SASFileService.DeassignFileref("SASTemp");

            // Remembered only after the path has passed the checks above, so the next dialog for
            // this server offers it.
            DefaultDataset = SASDSOut;
            Status.Text = "Exporting data. Please wait.";
            // Wait cursor and Refresh come before the long call, so the status text is painted
            // while the export blocks the UI thread.
            Cursor.Current = Cursors.WaitCursor;
            Cursor.Show();
            this.Refresh();

            if ( ExportFeatType.Equals("RASTER") )
            {
                int which_band;
                // All bands gives 0; any other entry passes its list index, so the band names
                // count from 1. A one-band raster also passes 0, because its single entry sits at
                // index 0.
                if ( ExportType.Text.Equals("All bands") )
                     which_band = 0;
                else
                     which_band = ExportType.SelectedIndex;
                    SASRasterds = new SASBridge.RasterDataSet(ref SASServer, ref pApp, 
                            ref SASATOut, which_band, bAppend);

                // On failure ShowLog offers the SAS log; on success ExportComplete hides the form.
                if ( SASRasterds.Error)
                    ShowLog(ref SASServer, SASRasterds.ErrorMsg);
                else
                    ExportComplete(ref SASServer);
                Cursor.Current = Cursors.Default;
                Cursor.Hide();
            }
            else if(ExportFeatType.Equals("VECTOR"))
            {
            
            // Reads the selected layer again from the document, then searches its display
            // selection set with an empty query filter, so every selected row comes back through
            // the cursor that AttribDataSet reads.
            if ( ExportType.Text.Equals("Selected features") )
            {
                ISelectionSet SelectionSet;
                IFeatureCursor FeatCursor;
                IDisplayTable DisplayTable;
           
                if ( pApp.Name.ToUpper().Equals("ARCMAP"))
                {
                    IMxDocument mxDoc = (IMxDocument)pApp.Document;
                    FeatureSel = (IFeatureSelection)mxDoc.SelectedLayer;
                }
                else if ( pApp.Name.ToUpper().Equals("ARCGLOBE"))
                {
                    IGMxDocument gloDoc = (IGMxDocument)pApp.Document;
                    FeatureSel = (IFeatureSelection)gloDoc.SelectedLayer;
                }
                SelectionSet = FeatureSel.SelectionSet;
                DisplayTable = (IDisplayTable)FeatureSel;
                DisplayTable.DisplaySelectionSet.Search(new QueryFilterClass(), false, out SelCursor);
                FeatCursor = (IFeatureCursor) SelCursor;
                try
                {
                    // Errors thrown while building the data set are written to the status line,
                    // and the output field is highlighted.
                    SASds = new SASBridge.AttribDataSet(ref SASServer, ref pApp,
                            ref FeatCursor, SASATOut, bAppend);  
                }
                catch(System.Exception ex)
                {
                    SetError(ex.Message, OutputFile);
                    return;
                }
            }
            else
                {
                     // Without a cursor, the data set is built from the application itself rather
                     // than from a selection.
                     SASds = new SASBridge.AttribDataSet(ref SASServer, ref pApp, 
                            SASATOut, bAppend);
                }

               if ( SASds.Error)
                    ShowLog(ref SASServer, SASds.ErrorMsg);
                else
                {
                   if ( exportcoord )
                   {
                        // Keeps the libref and its dot, at most 27 characters of the member name,
                        // and appends _XY. A 40-character name becomes 27 + 3 = 30 characters,
                        // within the 32-character SAS member name limit; SASTEMP.parcels becomes
                        // SASTEMP.parcels_XY.
                        dotidx = SASATOut.IndexOf(".")+1;
                        i = SASATOut.Length - dotidx;
                        SASATOut = SASATOut.Substring(0,dotidx) 
                                 + SASATOut.Substring(dotidx, Math.Min(i, 27)) + "_XY";
                        
                        try
                        {
                            if ( ExportType.Text.Equals("Selected features") )
                            {
                                // The coordinate data set gets its own cursor over the layer's
                                // selection set, searched with a null filter.
                                FeatureSel.SelectionSet.Search(null, false, out SelCursor);
                                SASCoordds = new SASBridge.CoordDataSet(ref SASServer, ref pApp,
                                        ref SelCursor, SASATOut, bAppend);
                            }
                            else
                                SASCoordds = new SASBridge.CoordDataSet(ref SASServer, ref pApp, 
                                        SASATOut, bAppend);
                        }
                        catch (System.Exception ex)
                        {
                          SetError(ex.Message, OutputFile);
                          return;
                        }

                       // Export Complete is shown only when both the attribute data set and the
                       // coordinate data set succeeded.
                       if ( SASCoordds.Error)
                            ShowLog(ref SASServer, SASCoordds.ErrorMsg);
                       else
                            ExportComplete(ref SASServer);
                   }
                   else
                       ExportComplete(ref SASServer);
                }
                // Restores the default cursor once the vector export has finished, whatever the
                // result.
                Cursor.Current = Cursors.Default;
                Cursor.Show();
            }
            else if(ExportFeatType.Equals("TABLE"))
            {
           
            
            // The table branch follows the vector flow, except that the selection is reached
            // through the selected layer's IDisplayTable.
            if ( ExportType.Text.Equals("Selected features") )
            {
                IDisplayTable DisplayTable = null;
                ICursor fcursor;
                 
                if ( pApp.Name.ToUpper().Equals("ARCMAP"))
                {
                    IMxDocument myMap;
                    myMap = (IMxDocument)pApp.Document;
                    DisplayTable = (IDisplayTable)myMap.SelectedLayer;
                }
                else if ( pApp.Name.ToUpper().Equals("ARCGLOBE"))
                {
                    IGMxDocument myMap;
                    myMap = (IGMxDocument)pApp.Document;
                    DisplayTable = (IDisplayTable)myMap.SelectedLayer;
                }
                // An empty query filter returns every row of the display selection set, and the
                // resulting cursor is cast to IFeatureCursor for AttribDataSet.
                DisplayTable.DisplaySelectionSet.Search(new QueryFilterClass(), false, out fcursor);
                IFeatureCursor pfcur = (IFeatureCursor)fcursor;
                try
                {
                    SASds = new SASBridge.AttribDataSet(ref SASServer, ref pApp, ref pfcur, 
                            SASATOut, bAppend);
                }
                catch(System.Exception ex)
                {
                    SetError(ex.Message, OutputFile);
                    return;
                }

            }
            else
                {
                     SASds = new SASBridge.AttribDataSet(ref SASServer, ref pApp, 
                            SASATOut, bAppend);
                }

               if ( SASds.Error)
                    ShowLog(ref SASServer, SASds.ErrorMsg);
                else
                {
                   // The same coordinate step as the vector branch: the _XY name is built the same
                   // way and the data set is written with the same append flag.
                   if ( exportcoord )
                   {
                        dotidx = SASATOut.IndexOf(".")+1;
                        i = SASATOut.Length - dotidx;
                        SASATOut = SASATOut.Substring(0,dotidx) 
                                 + SASATOut.Substring(dotidx, Math.Min(i, 27)) + "_XY";
                        
                        try
                        {
                            if ( ExportType.Text.Equals("Selected features") )
                            {
                                FeatureSel.SelectionSet.Search(null, false, out SelCursor);
                                SASCoordds = new SASBridge.CoordDataSet(ref SASServer, ref pApp,
                                        ref SelCursor, SASATOut, bAppend);
                            }
                            else
                                SASCoordds = new SASBridge.CoordDataSet(ref SASServer, ref pApp, 
                                        SASATOut, bAppend);
                        }
                        catch (System.Exception ex)
                        {
                          SetError(ex.Message, OutputFile);
                          return;
                        }

                       if ( SASCoordds.Error)
                            ShowLog(ref SASServer, SASCoordds.ErrorMsg);
                       else
                            ExportComplete(ref SASServer);
                   }
                   else
                       ExportComplete(ref SASServer);
                }
                // Restores the default cursor once the table export has finished, whatever the
                // result.
                Cursor.Current = Cursors.Default;
                Cursor.Show();
            }
            // The export has run, so the output folder's libref is released.
            SASws.DataService.DeassignLibref("SASTemp");
        }
        
      

        /// <summary>
        /// Puts Msg on the status line and asks whether to view the server log. On Yes, the file at
        /// SASServer.Log is opened read-only and loaded as plain text into a modal LogViewerForm.
        /// If the log cannot be read, the stream is closed and the error is shown in a message box.
        /// </summary>
        private void ShowLog(ref SASBridge.Server SASServer, string Msg)
        {
              string bodytext = "The export failed.\n" +
                               "\n" + "Would you like to view the SAS log?";
             string title = "Export failed.";
             Status.Text = Msg;
             MessageBoxButtons buttons = MessageBoxButtons.YesNo;
             DialogResult result;

             MessageBeep(0x00000030);
           result = MessageBox.Show(this, bodytext, title, buttons,
                        MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if ( result == DialogResult.Yes)
                {
                     LogViewerForm LogViewer = new LogViewerForm();
                     FileStream fs = null;
                    try
                    {
                        string SASLogPath = SASServer.Log;
                        fs = new FileStream(SASLogPath, FileMode.Open, FileAccess.Read);
                        LogViewer.richTextBox.LoadFile(fs, RichTextBoxStreamType.PlainText);
                        LogViewer.ShowDialog();
                        fs.Close();
                    }
                    catch (Exception exc)
                    {
                         if (fs != null) fs.Close();
                         MessageBox.Show("Error retrieving the SAS log, " + exc.Message);
                    }
                } 
         }

        /// <summary>
        /// Hides the form rather than closing it, so ExportDialog_Closing does not run and the SAS
        /// session stays started.
        /// </summary>
        private void ExportComplete(ref SASBridge.Server SASServer)
        {
             System.Windows.Forms.MessageBox.Show("Export Complete.");
             this.Hide();
        }

        /// <summary>
        /// Hides, like ExportComplete, so the session is not stopped here.
        /// </summary>
        private void Cancelbutton_Click(object sender, System.EventArgs e)
        {
            this.Hide();
        }

        private bool IsValid(string Name)
        {
            foreach(string s in InvalidChar)
            {
                if(Name.IndexOf(s) > 0)
                    return false;                    
            }
            return true;
        }

        /// <summary>
        /// Does nothing when the entry picked is the one already connected, that is when
        /// SelectedIndex+1 equals ConnNum. Otherwise it stops the session, walks ConnProp counting
        /// ConnNum up from 1 until it equals SelectedIndex+1, and starts SAS with that string;
        /// picking index 2 uses ConnProp[2] and leaves ConnNum at 3.
        /// </summary>
        private void ServerConn_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            string  constring,serverstr;
            IEnumerator myEnumerator = ConnProp.GetEnumerator();
            
            
            if ( ServerConn.SelectedIndex+1 == ConnNum )
                return;
            ServerConn.BackColor = Color.White;
                       
            SASServer.stopSAS();
            Status.Text = "Connecting to " + ServerConn.Text;
            Status.Refresh();
            myEnumerator.Reset();
            ConnNum = 1;
            while ( myEnumerator.MoveNext() )
            {
                if ( ConnNum == ServerConn.SelectedIndex+1 )
                {
                    Connection              = new SASBridge.IOMConnection();
                    Connection.ConnString   = myEnumerator.Current.ToString();
                    break;
                }
                else
                    ConnNum++;
            }
            SASServer.Connection = Connection;
            // On failure the error is shown, OK is disabled and the output field is cleared, so
            // nothing can be exported to a session that did not start.
            if(!SASServer.StartSAS())
            {
                MessageBeep(0x00000030);
                MessageBox.Show(SASServer.ErrorMsg);
                Status.Text = SASServer.ErrorMsg;
                OKbutton.Enabled = false;
                OutputFile.Text = "";
                // No connection is active now, so picking the same one again retries it.
                ConnNum = 0;
            }
            else
            {
                OKbutton.Enabled = true;
                Status.Text = "Connected to " + Connection.Machine;
                // On success this repeats the constructor's setup: it remembers the server, loads
                // that server's saved data set into the output field and shows the browse button
                // only for a local session.
                DefaultServer = ServerConn.Text;
                OutputFile.Text = DefaultDataset;
                toolTip1.SetToolTip(OutputFile, OutputFile.Text);
                constring = SASServer.Connection.ConnString;
                serverstr = SASServer.ConnectionProperty(constring, "Data Source");
                if (serverstr.ToUpper().Equals("_LOCAL_"))
                {
                    Open.Visible = true;
                    Open.Enabled = true;
                }
                else
                    Open.Visible = false;
                this.Refresh();
            }
        }

       
        private void ServerConn_SelectedValueChanged(object sender, System.EventArgs e)
        {
            
        }


        /// <summary>
        /// Beeps, writes msg to the status line, focuses the control and grays its background;
        /// typing in OutputFile or choosing a file in the dialog turns it white again.
        /// </summary>
        private void SetError(string msg, Control control)
        {
            MessageBeep(0x00000030);
            Status.Text = msg;
            control.Focus();
            control.BackColor = Color.LightGray;
        }

       
        /// <summary>
        /// Any key press clears the gray highlight that SetError left on the output field.
        /// </summary>
        private void OutputFile_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            OutputFile.BackColor = Color.White;
        }

        /// <summary>
        /// Opens the file dialog in the current output folder. The designer turns off
        /// CheckFileExists, so a new file name may be typed, and openFileDialog1_FileOk copies the
        /// choice into the output field.
        /// </summary>
        private void Open_Click(object sender, System.EventArgs e)
        {
            openFileDialog1.InitialDirectory = Path;
            openFileDialog1.Filter = "SAS tables (*.sas7bdat)|*.sas7bdat|All files (*.*)|*.*" ;
            openFileDialog1.RestoreDirectory = true;
            openFileDialog1.DefaultExt = ".sas7bdat";
            openFileDialog1.CheckPathExists = true;
            openFileDialog1.ShowDialog();
        }

        /// <summary>
        /// Copies the chosen file into the output field, clears any error highlight and updates the
        /// tooltip, which shows paths too long for the box.
        /// </summary>
        private void openFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            OutputFile.BackColor = Color.White;
            OutputFile.Text = openFileDialog1.FileName;
            toolTip1.SetToolTip(OutputFile, OutputFile.Text);
        }

        /// <summary>
        /// Returns -1 with ErrorMsg set when the connection folder cannot be found, 0 when it holds
        /// no SAS connection file and 1 otherwise. The folder comes from the first template path:
        /// the part before ArcMap\Templates or ArcGlobe, without the separator, plus \ArcCatalog\.
        /// For example, X:\data\ArcMap\Templates\a.mxt gives X:\data\ArcCatalog\.
        /// </summary>
        private int ODCInfo()
        {
            string ODCFile;
            string appodcpath;
            string appname;
           
            int dotidx;

            appodcpath = pApp.Templates[0];
            if ( appodcpath.Length == 0 )
            {
                ErrorMsg = "Could not acccess ArcGIS Application Data folder";
                return -1;
            }

            appname = pApp.Name;
            if (appname.ToUpper().Equals("ARCMAP"))
                dotidx = appodcpath.IndexOf("ArcMap\\Templates") - 1;
            else if (appname.ToUpper().Equals("ARCGLOBE"))
                dotidx = appodcpath.IndexOf("ArcGlobe") - 1;
            else
            {
                ErrorMsg = "Unrecognized application: " + pApp.Name;
                return -1;
            }

            // A marker that is missing (IndexOf -1) or at the very start gives a negative index,
            // and both cases are rejected.
            if ( dotidx < 0 )
            {
                ErrorMsg = "Could not locate Database Connections folder.";
                return -1;
            }
            appodcpath = appodcpath.Substring(0,dotidx) + "\\ArcCatalog\\";
           

            string ODCPath;
            string constring;
            int j;
            System.IO.FileInfo[] odcfiles;
            try
            {
                System.IO.DirectoryInfo odcdir = new DirectoryInfo(appodcpath);
                if ( !odcdir.Exists )
                {
                    ErrorMsg= "ArcMap Application Folder, " + appodcpath + ", does not exist.";
                    return -1;
                }
                // Only the top level of the folder is searched for .odc files.
                odcfiles = odcdir.GetFiles("*.odc");
            }
            catch (System.Exception e)
            {
                ErrorMsg = e.Message;
                return -1;
            }

            j = 0;
            // ServerConn items, and so DefaultServer, hold connection file names. A file matching
            // the remembered name is inserted at index 0 of both lists, so Connect tries it first
            // and the lists stay aligned.
            string savefirst = DefaultServer;

            foreach(System.IO.FileInfo odcFile in odcfiles)
            {
                ODCFile = odcFile.Name;
                ODCPath = appodcpath + ODCFile;
                constring = ReadODC(ODCPath);
                // Keeps only files whose connection string names the SAS.IOMProvider provider,
                // compared without case; files that ReadODC could not read return an empty string
                // and are skipped.
                if ( constring.ToUpper().IndexOf("SAS.IOMPROVIDER") > 0)
                {
                    if ( odcFile.Name.Equals(savefirst) )
                    {
                        ODCFiles.Insert(0, odcFile.Name);
                        ConnProp.Insert(0, constring);
                    }
                    else
                    {
                        ODCFiles.Add(odcFile.Name);
                        ConnProp.Add(constring);
                    }
                    j++;
                }
            }
            if ( j > 0 )
                return 1;
            else
                return 0;
        }

        /// <summary>
        /// Starts the local SAS session only when ODCInfo finds no SAS connection file. When files
        /// exist, it walks ConnProp, counting ConnNum up for each entry, and starts the first
        /// non-empty connection string; if that start fails, it returns false without trying the
        /// next. An ODCInfo result of -1 returns false with ODCInfo's ErrorMsg.
        /// </summary>
        private bool Connect()
        {
            IOMConnection Connection = new SASBridge.IOMConnection();
            bool bStarted = false;
            Connection.ConnString = "";
            SASServer.Connection = Connection;
            
            int rc=ODCInfo();
            if (  rc==0 )
            {  
                try
                {
                    if(!SASServer.StartSAS())
                    {
                        ErrorMsg = "SAS is either not installed on this computer" +
                                " or the setinit has expired." +
                                 "\n\nPlease select a SAS server to connect to from the dropdown list" +
                                 " \nor add a new SAS OLE DB connection to a valid SAS server" +
                                 " in ArcCatalog.";                
                         return false;
                    }
                    ServerConnText = "Local SAS";                    
                    StatusText = "Connected to Local SAS";
                    bStarted = true;
                    // Writing _LOCAL_ as the Data Source lets the constructor and the server
                    // switch handler recognize a local session and show the browse button.
                    SASServer.Connection.ConnString = "Data Source=_LOCAL_;";
                    return true;
                }
                catch (System.Exception e)
                {
                    ;
                }


            }
            else if ( rc > 0 )
            {
                IEnumerator myEnumerator = ConnProp.GetEnumerator();
                while ( myEnumerator.MoveNext() )
                {
                    ConnNum++;
                    Connection.ConnString = myEnumerator.Current.ToString();
                    if ( Connection.ConnString.Length > 0 )
                    {
                        SASServer.Connection = Connection;
                        bStarted = SASServer.StartSAS();
                        if ( bStarted )
                        {
                            // On success, the status reads the machine name, and ConnNum holds the
                            // one-based position of the connection that started.
                            ExportTypeText = myEnumerator.Current.ToString();
                            StatusText =  "Connected to " + Connection.Machine;
                            break;
                        }
                        else
                        {
                            ErrorMsg = SASServer.ErrorMsg;
                            StatusText = SASServer.ErrorMsg;
                            return false;
                        }
                    }
                }
                return true;
            }
            return false;
        }

        private void DefaultDS()
        {
            RegistryKey pKey = null;
            string ds;
            string constring, serverstr;

            try
            {
                pKey = Registry.CurrentUser.OpenSubKey(basekey, true);
                ds = (string)pKey.GetValue("Dataset");
            }
            catch
            {
                ds = null;
            }

                if ((ds == null) || (ds == ""))
                {
                    Path = SASServer.LibPath("SASUSER");
                    if (Path.Length == 0)
                        return;
                    ds = Path + SASServer.FileDelim() + "Export_Output.sas7bdat";
                    try
                    {
                        pKey.SetValue("Dataset", ds);
                        pKey.Close();
                    }
                    catch
                    {
                        ;
                    }
                }

                OutputFile.Text = ds;
                constring = SASServer.Connection.ConnString;
                serverstr = SASServer.ConnectionProperty(constring, "Data Source");
                if (serverstr.ToUpper().Equals("_LOCAL_"))
                {
                    Open.Visible = true;
                    Open.Enabled = true;
                }
                else
                    Open.Visible = false;
        }

        /// <summary>
        /// Reads an .odc file's connection properties through the OLE DB workspace factory and
        /// returns the value of the first property, which ODCInfo treats as the connection string.
        /// Any error gives an empty string.
        /// </summary>
        private string ReadODC(string ODCFile)
        {
            object  key;
            object  value;
            Array   arr = new string[2];

            try
            {
                IWorkspaceFactory pWorkspaceFactory = new OLEDBWorkspaceFactoryClass();
                IPropertySet propertySet = pWorkspaceFactory.ReadConnectionPropertiesFromFile(ODCFile);
                propertySet.GetAllProperties(out key, out value);
                arr = (Array)value;
            }
            catch(System.Exception e)
            {
                return "";
            }
            return (string)arr.GetValue(0);
        }

        /// <summary>
        /// Marks the help request as handled; the other four HelpRequested handlers do the same
        /// without the try block.
        /// </summary>
        private void ExportType_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            try
            {
                Control ctl = (Control)sender;
                hlpevent.Handled = true;
            }
            catch(System.Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
        }

        private void ServerConn_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
               Control ctl = (Control)sender;
               hlpevent.Handled = true;
        }

        private void OutputFile_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
               Control ctl = (Control)sender;
               hlpevent.Handled = true;
        }

        private void OKbutton_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
               Control ctl = (Control)sender;
               hlpevent.Handled = true;
        }

        private void Cancelbutton_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
             Control ctl = (Control)sender;
               hlpevent.Handled = true;
        }

        private void ExportType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Stops the SAS session only when the form truly closes; the Hide calls in ExportComplete
        /// and Cancelbutton_Click do not raise this event.
        /// </summary>
        private void ExportDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            SASServer.stopSAS();
        }

        private void ExportDialog_Load_1(object sender, System.EventArgs e)
        {
        }
    }
}
