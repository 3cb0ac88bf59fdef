using System;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.DataSourcesRaster;
using System.IO ;
using System.Globalization;
using System.Text;
using System.Runtime.InteropServices;


namespace SASBridge
{
    /// <summary>
    /// Exports raster bands of a map layer by writing a SAS program to a file and running it. A
    /// metadata dataset named &lt;DSname&gt;_meta is built from the first exported band only, and
    /// the band datasets are merged into DSname.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class RasterDataSet : DataSet 
    {
        /// <summary>
        /// When null, ExportAll takes the layer from the document's selected item.
        /// </summary>
        private IRasterLayer rasterlayer = null;
        // Characters that SAS cannot have in a variable name
        private string[] InvalidChar = new string[]{"~","`","!","@","#","$","%","^",
                                                        "&","*","(",")","+","=","_",
                                                         "-","{","[","}","]",":",";",
                                                         "'","<",",", ">",".","?","/","|"," "};
        //Supported Raster Image Formats
        private System.Collections.ArrayList formats = new System.Collections.ArrayList();
        /// <summary>
        /// One-based band number, where 0 means all bands. ExportAll decrements and increments this
        /// field, so after an export it no longer holds the value that was set.
        /// </summary>
        private int band = 0;

        /// <summary>
        /// RasterDataSet default constructor
        /// </summary>
        public RasterDataSet(){}

        public RasterLayer RasterLayer
        { set { this.rasterlayer = value;} }

        public int Band
        { set {this.band = value;} }

        /// <summary>
        /// Constructs and initializes a RasterDataSet
        /// </summary>
        /// <param name="SASServer"> SAS/Connect Server </param>
        /// <param name="Application"> Instance of an ArcMap application </param>
        /// <param name="DSname"> Name of the output/append SAS dataset  </param>
        /// <param name="Band"> Band to be exported, if 0 then export all </param>
        /// <param name="Append"> Sets the append mode. If true then the export is appended to the first raster found in the dataset</param>
        /// <remarks>
        ///     #1 - The ExportAll method is called after the member variables are initialized.
        ///     #2 - To access the appropriate layer the ArcMap Document is pulled from the Application.Document attribute.
        ///     #3 - For each band a metadata dataset is built thus identitying the geographic reference system and extent.
        /// </remarks>
        public RasterDataSet(ref Server SASServer, ref IApplication Application, ref string DSname, int Band, bool Append)
        {
            // The workspace is read before anything else, so a Server with no workspace still sets
            // Workspace here, and the export then fails inside ExportAll.
            Workspace = SASServer.Workspace;
            
            try
            {
                // If this assignment throws, Error is set and the constructor returns before any
                // export is attempted.
                this.DSname = DSname;
            }
            catch (Exception)
            {
                Error = true;
                return;
            }
            this.Append = Append;
            band = Band;
            rasterlayer = null;
            Error = false;
            // Runs the whole export at construction time. Callers check Error and ErrorMsg
            // afterwards, because a constructor has no return value.
            if(!ExportAll(ref SASServer, ref Application))
            {
               Error = true;
            }
            else {} // success
        }
        /// <summary>
        /// Constructs and initializes a RasterDataset
        /// </summary>
        /// <param name="SASServer"> SAS/Connect Server </param>
        /// <param name="Application"> Instance of an ArcMap application </param>
        /// <param name="DSname"> Name of the output/append SAS dataset  </param>
        /// <param name="Band"> Band to be exported, if 0 then export all  </param>
        /// <param name="Append"> Sets the append mode. If true then the export is appended to the first raster found in the dataset</param>
        /// <param name="RasterLayer"> Raster to export </param>
        /// <remarks>
        ///     #1 - The ExportAll method is called after the member variables are initialized.
        ///     #2 - For each band a metadata dataset is built thus identitying the geographic reference system and extent.
        /// </remarks>
        public RasterDataSet(ref Server SASServer, ref IApplication Application, ref string DSname, int Band, bool Append, ref IRasterLayer RasterLayer)
        {
            Workspace = SASServer.Workspace;
            this.DSname = DSname;
            this.Append = Append;
            band = Band;
            // A layer passed in here is used instead of the document's selected item.
            rasterlayer = RasterLayer; 
            Error = false;
            if(!ExportAll(ref SASServer, ref Application))
            {
               Error = true;
            }
            else {} // success
        }

        /// <summary>
        /// Exports a raster to a SAS dataset
        /// </summary>
        /// <param name="SASServer"> The SAS/Connect server defined for the export </param>
        /// <param name="Application"> The ARCGIS Products currently running on the client machine </param>
        /// <returns> Boolean, whether or not export succeeds </returns>
        public bool ExportAll(ref Server SASServer, ref IApplication Application)
        {
            IRaster geoRaster;
            IMxDocument docPtr;
            IRawPixels rawPixelsPtr;
            IPixelBlock pixelBlockPtr;
            IRasterProps rasterPropsPtr;
            IPnt tlCornerPntPtr, blockSizePtr, cellSizePtr;
            IRasterBand rasterBandPtr;
            IRasterBandCollection rasterBandColPtr;
            ISpatialReference mySpatialRef;
            IProjectedCoordinateSystem myProjection;
            IEnvelope raster_extent;
            string Prod, DataStepID, ProjName, GeoName, Unit;
            int i, j, k;
            int NumBands;
            object pixelVal;
            string str;
            string pixelstr;
            string outstr = "";
            string ProgramFile, Log, DSID = null;
            bool Win;  

            // SAS variables
            GARRETRA.FileService fileserv = null;
            GARRETRA.TextStream textStream = null;
            GARRETRA.Fileref fileref = null;

            //Used in connecting to the file directly. This is a workaround for
            //the SAS/Connect bug where; on a Windows local connection the
            //filestream only transfers the first 4K, which obviously truncates
            //the program file
            System.IO.FileStream FileStreamFile = null; 
            System.IO.StreamWriter FileWriter = null;

            // Error is reset so that a failure from an earlier export does not carry over into
            // this one.
            Error = false;
            // Only a local Windows session writes the program through System.IO. Every other
            // session streams it through the SAS file service instead.
            Win = SASServer.HostSystem.ToUpper().Equals("WIN") && SASServer.Connection.Machine.ToUpper().Equals("_LOCAL_");
            // The program file is placed in the WORK library path, so its path is formed with the
            // server's own delimiter.
            ProgramFile = SASServer.LibPath("WORK") + SASServer.FileDelim() + "RasterDataSet.sas";
            // The log is written to the client's Temp folder, whatever host SAS runs on.
            Log = Environment.GetEnvironmentVariable("Temp") + "\\RasterDataSet.log";


            try
            {
                Prod = Application.Name.ToUpper();
                // Only ArcMap is accepted, because the layer is taken from an IMxDocument.
                if(Prod.Equals("ARCMAP"))
                {            
                    docPtr = (IMxDocument)Application.Document;
                    // The cast throws if the selected item is not a raster layer, and the outer
                    // catch then reports that exception's message.
                    if (rasterlayer == null) { rasterlayer = (IRasterLayer)docPtr.SelectedItem; }
                }
                else
                {
                    ErrorMsg = "Unrecognized application: " + Prod;
                    Error = true;
                    return false;
                }

                if (Win) 
                {
                    // FileMode.Create overwrites any program left by an earlier export.
                    FileStreamFile = new System.IO.FileStream(ProgramFile, System.IO.FileMode.Create);
                    FileWriter = new System.IO.StreamWriter(FileStreamFile, System.Text.Encoding.Default);
                }
                else
                {
                    fileserv = (GARRETRA.FileService)SASServer.Workspace.FileService;		// set fileserv object
                    fileref = fileserv.AssignFileref("SASTemp", "", ProgramFile, "" ,ref DSID);	// SASTemp is the name of the outfiles fileref
                    // The 200 passed here is the record length used when opening the stream for
                    // writing.
                    textStream = (GARRETRA.TextStream)fileref.OpenTextStream(GARRETRA.StreamOpenMode.StreamOpenModeForWriting, 200); // open for write
                }

                // When one band is requested, it is converted from one-based to the zero-based
                // index that the band collection uses. For example, Band 3 reads Item(2).
                if (band == 0) NumBands = rasterlayer.BandCount;
                else
                {
                    NumBands = 1;
                    band--;
                }

                geoRaster = rasterlayer.Raster;
                rasterBandColPtr = (IRasterBandCollection)geoRaster;
                // Reading always starts at pixel (0,0). The block size set below equals the full
                // width and height, so each band is read in one pass.
                tlCornerPntPtr = new DblPntClass();
                tlCornerPntPtr.SetCoords(0, 0);
                i = 0;

                do
                {

                    rasterBandPtr = rasterBandColPtr.Item(band);
                    DataStepID = rasterBandPtr.Bandname;
                    foreach (string s in InvalidChar) DataStepID = DataStepID.Replace(s, "_");
                    rasterPropsPtr = (IRasterProps)rasterBandPtr;
                    raster_extent = rasterPropsPtr.Extent;
                    cellSizePtr = rasterPropsPtr.MeanCellSize();
                    rawPixelsPtr = (IRawPixels)rasterBandPtr;
                    blockSizePtr = new DblPntClass();
                    blockSizePtr.SetCoords(rasterPropsPtr.Width, rasterPropsPtr.Height);
                    geoRaster = rasterlayer.Raster;
                    mySpatialRef = rasterPropsPtr.SpatialReference;
                    // A spatial reference named Unknown gives Unknown throughout, a geographic one
                    // its name and unit with an Unknown projection; any other is a projected system.
                    if (mySpatialRef.Name.ToUpper().Equals("UNKNOWN"))
                    {
                        ProjName = "Unknown";
                        GeoName = "Unknown";
                        Unit = "Unknown";
                    }
                    else if (mySpatialRef is IGeographicCoordinateSystem)
                    {
                        ProjName = "Unknown";
                        GeoName = mySpatialRef.Name;
                        Unit = ((IGeographicCoordinateSystem)mySpatialRef).CoordinateUnit.Name;
                    }
                    else
                    {
                        myProjection = (IProjectedCoordinateSystem)mySpatialRef;
                        ProjName = myProjection.Name;
                        GeoName = myProjection.GeographicCoordinateSystem.Name;
                        Unit = myProjection.CoordinateUnit.Name;
                    }
                    // One pixel block holds the entire band, so its memory grows with Width times
                    // Height.
                    pixelBlockPtr = (IPixelBlock)rawPixelsPtr.CreatePixelBlock(blockSizePtr);
                 
                    // initialize metadata dataset
                    if (i == 0)
                    {
                        // The metadata step is written only on the first pass through the loop, so
                        // the extent and cell size come from the first exported band.
                        str = "data metadata;\n";
                        str = str + "infile datalines dsd;\n";
                        str = str + "length ProjCSName $40;\n";
                        str = str + "length GeoCSName $40;\n";
                        str = str + "length Units $20;\n";
                        str = str + "length nRows 8;\n";
                        str = str + "length nCols 8;\n";
                        str = str + "length XCellSize 8;\n";
                        str = str + "length YCellSize 8;\n";
                        str = str + "length UpperLeftX 8;\n";
                        str = str + "length UpperLeftY 8;\n";
                        str = str + "length LowerRightX 8;\n";
                        str = str + "length LowerRightY 8;\n";
                        str = str + "label ProjCSName='Projected Coordinate System Name';\n";
                        str = str + "label GeoCSName='Geographic Coordinate System Name';\n";
                        str = str + "label Units='Planar Distance Units';\n";
                        str = str + "label nRows='Number of rows';\n";
                        str = str + "label nCols='Number of columns';\n";
                        str = str + "label XCellSize='X cell size';\n";
                        str = str + "label YCellSize='Y cell size';\n";
                        str = str + "label UpperLeftX='Upper Left x-coordinate';\n";
                        str = str + "label UpperLeftY='Upper Left y-coordinate';\n";
                        str = str + "label LowerRightX='Lower Right x-coordinate';\n";
                        str = str + "label LowerRightY='Lower Right y-coordinate';\n";
                        str = str + "input ProjCSName $ GeoCSName $ Units $ nRows nCols XCellSize YCellSize UpperLeftX UpperLeftY LowerRightX LowerRightY;\n";
                        str = str + "datalines;\n";
                        // Values are separated by commas for the dsd infile, numbers in the invariant
                        // form; the names are quoted, so a comma inside one stays in it.
                        str = str + string.Format(CultureInfo.InvariantCulture, "\"{0}\",\"{1}\",\"{2}\",{3},{4},{5},{6},{7},{8},{9},{10}\n", ProjName, GeoName, Unit, rasterPropsPtr.Height, rasterPropsPtr.Width,
                            cellSizePtr.X, cellSizePtr.Y, raster_extent.UpperLeft.X, raster_extent.UpperLeft.Y,
                            raster_extent.LowerRight.X, raster_extent.LowerRight.Y);
                        str = str + ";run;\n";
                        if (Win)
                        {
                            FileWriter.WriteLine(str);
                            if (Append)
                            {
                                // In append mode, the existing _meta dataset is copied to tempds
                                // and then stacked with the new metadata row.
                                str = "data tempds; set " + DSname + "_meta; run;\n";
                                str = str + "data " + DSname + "_meta;\n";
                                str = str + "set tempds metadata; run;\n";
                                FileWriter.WriteLine(str);
                            }
                            else
                                FileWriter.WriteLine("data " + DSname + "_meta;set metadata; run;\n");
                        }
                        else
                        {
                            textStream.Write(str);
                            if (Append)
                            {
                                str = "data tempds; set " + DSname + "_meta; run;\n";
                                str = str + "data " + DSname + "_meta;\n";
                                str = str + "set tempds metadata; run;\n";
                                textStream.Write(str);
                            }
                            else
                                textStream.Write("data " + DSname + "_meta;set metadata; run;\n");
                         }
                    }

                    // outstr collects the names of the band datasets, for example " Band1 Band2",
                    // for the final merge statement.
                    outstr = outstr + " Band" + (band + 1);
                    str = "data Band" + (band + 1) + ";\n";
                    str = str + "infile datalines dsd;\n";
                    // The input variable is named after the band name, with InvalidChar replaced.
                    str = str + "input " + DataStepID +  ";\n" ; 
                    str = str + "datalines;";
                    if (Win)
                        FileWriter.WriteLine(str);
                    else
                        textStream.Write(str);

                    rawPixelsPtr.Read(tlCornerPntPtr, (IPixelBlock) pixelBlockPtr);
                    StringBuilder rowdata = new StringBuilder(rasterPropsPtr.Width);
                    for (k = 0; k < rasterPropsPtr.Height; k++)
                    {
                        str = "";
                        for (j = 0; j < rasterPropsPtr.Width; j++)
                        {
                            // GetVal(0, j, k) reads plane 0 at column j and row k. Each pixel is
                            // written on its own data line, in row-major order.
                            pixelVal = pixelBlockPtr.GetVal(0, j, k);
                            try
                            {
                                pixelstr = Convert.ToString(pixelVal, CultureInfo.InvariantCulture);
                                int index = pixelstr.IndexOf("\"");
                                // Double quotes are replaced with single quotes only when the
                                // quote is not the first character, because an index of 0 fails
                                // the test.
                                if (index > 0) pixelstr = pixelstr.Replace("\"", "'");
                            }
                            catch
                            {
                                // A null or unconvertible pixel becomes an empty line, which the
                                // dsd input reads as missing.
                                pixelstr = "";
                            }

                            // The last pixel of a row gets no trailing newline from this code.
                            // WriteLine adds one, but the SAS stream write does not.
                            if (j == rasterPropsPtr.Width - 1) rowdata.Append(pixelstr);
                            else rowdata.Append(pixelstr + "\n");
                        }
 
                        if (Win) FileWriter.WriteLine(rowdata.ToString());
                        else
                            textStream.Write(rowdata.ToString());

                        // The builder is cleared so that the next row starts empty.
                        rowdata.Remove(0, rowdata.Length);
                    }
                    if(Win) FileWriter.WriteLine(";");
                    else
                        textStream.Write(";");

                    i = i + 1;
                    // Each pass moves to the next band index. This is why the all-bands case
                    // covers indexes 0 through NumBands-1.
                    band = band + 1;
                } while (i < NumBands);

                if (Append)
                {
                    // Append mode saves the existing dataset as tempds; the merge then writes newds,
                    // so a failed append leaves DSname as it was.
                    if (Win) FileWriter.WriteLine("data tempds; set " + DSname + ";run;");
                    else
                        textStream.Write("data tempds; set " + DSname + ";run;");
                }

                // create output dataset 
                str = str + "data " + (Append ? "newds" : DSname) + ";\n";
                // The merge has no BY statement, so bands are combined row by row in the order
                // they were written.
                str = str + "merge " + outstr + "\n";
                str = str + ";run;";

                if (Win)
                {
                    FileWriter.WriteLine(str);
                    // The old rows from tempds come first, followed by the newly merged rows.
                    if (Append) FileWriter.WriteLine("data " + DSname + "; set tempds newds ;run;");
                    // The file must be closed before SAS runs it, so that all buffered text is on
                    // disk.
                    FileWriter.Close();
                    FileStreamFile.Close();
                }
                else
                {
                    textStream.Write(str);
                    if (Append) textStream.Write("data " + DSname + "; set tempds newds ;run;");
                    textStream.Close();
                    // The fileref name passed here carries a trailing space, unlike the name that
                    // was assigned.
                    fileserv.DeassignFileref("SASTemp ");
                }

                // execute stored proc
                try
                {
                    // Sets where the SAS log is saved once the program has run.
                    SASServer.Log = Log;
                    if (!SASServer.ExecuteStoredProcess(SASServer.Workspace, ProgramFile))
                    {
                        ErrorMsg = "Raster export failed: " + SASServer.ErrorMsg;
                        Error = true;
                    }
                }
                catch
                {
                    ErrorMsg = "Raster export failed.";
                    Error = true;
                }
            }
            catch (Exception e)
            {
                ErrorMsg = e.Message;
                if (FileWriter != null) FileWriter.Close();
                if (textStream != null) textStream.Close();
                if (fileref != null) fileserv.DeassignFileref("SASTemp");
                return false;
            }              
            // Error can also be set by the execute step while no exception is raised.
            if(Error) return false;
            else return true;
        }    
    }

}
