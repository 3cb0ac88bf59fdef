using System;
using System.IO;
using System.Data;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Permissions;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.ArcGlobe;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.DataSourcesRaster;
using GARRETRA;

namespace SASBridge
{
    /// <summary>
    /// AutoDual exposes this class's members to COM clients through a generated dual interface, so
    /// the ArcGIS side can create it and read its results.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class AttribDataSet : DataSet
    {
        //Global Variables
        private ITable table;
        private IFeatureCursor featurecursor;
        /// <summary>
        /// Each of these characters is replaced by an underscore when a field name is turned into a
        /// SAS variable name.
        /// </summary>
        private String[] InvalidChar = {"~", "`", "!", "@", "#", "$", "%", "^", "&", "*", "(", ")", "+", "=", "_", "-", "{", "[", "}", "]", ":", ";", "'", "<", ",", ">", ".", "?", "/", "|"};
        /// <summary>
        /// One SASFormats per exported field, in table order. The length statement, the input
        /// statement and every data row are all built by walking this list in the same order.
        /// </summary>
        private ArrayList formats = new ArrayList();

        public ITable Table
        {
            set
            {
                table = value;
            }
        }

        public IFeatureCursor FeatureCursor
        {
            set
            {
                featurecursor = value;
            }
        }

        //default constructor for test class
        public AttribDataSet()
        {
        }

        //Export all records in a selected dataset to a SAS dataset
        public AttribDataSet(ref Server SASServer, ref IApplication Application, string DSname, bool Append)
        {
            Workspace = SASServer.Workspace;

            // The DSname setter is guarded here but not in the other constructors. A failure is
            // shown to the user and stops the export before anything is written.
            try
            {
                this.DSname = DSname;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
                Error = true;
                return;
            }

            this.Append = Append;
            // A null table makes ExportAll look up the selected item in the host application.
            table = null;       //assume using ArcMap
            // Error is reset after the setup steps, so only the export result decides it.
            Error = false;
            if (!ExportAll(ref SASServer, ref Application)) Error = true;

        }

        //Export all records in a selected dataset to a SAS dataset
        //This method should be used by the ArcGIS Explorer version
        public AttribDataSet(ref Server SASServer, string DSname, bool Append, ref ITable Table)
        {
            // This path has no application object. The table is supplied, so LayerTable is never
            // reached.
            IApplication App = null;
            Workspace = SASServer.Workspace;
            this.DSname = DSname;
            this.Append = Append;
            table = Table;
            Error = false;
            if (!ExportAll(ref SASServer, ref App)) Error = true;

        }

        //Export selected records in a selected feature class to a SAS dataset
        //This method should be used by the ArcGIS Explorer version
        public AttribDataSet(ref Server SASServer, string DSname, bool Append, ref IFeatureCursor FeatureCursor, ref ITable Table)
        {
            // The selected rows come from the cursor and the field list comes from the supplied
            // table, so both must describe the same feature class.
            IApplication App = null;
            Workspace = SASServer.Workspace;
            this.DSname = DSname;
            this.Append = Append;
            table = Table;
            featurecursor = FeatureCursor;
            Error = false;

            if (!ExportSelected(ref SASServer, ref FeatureCursor, ref App)) Error = true;

        }

        //Export selected records in a selected feature class to a SAS dataset
        public AttribDataSet(ref Server SASServer, ref IApplication Application, ref IFeatureCursor FeatureCursor, string DSname, bool Append)
        {
            Workspace = SASServer.Workspace;
            this.DSname = DSname;
            this.Append = Append;
            Error = false;

            if (!ExportSelected(ref SASServer, ref FeatureCursor, ref Application)) Error = true;
        }


        //Export all rows in a layer to SAS Dataset
        //Note:  This method should be used by ArcMap
        //      ArcExplorer should use the constructor above that passes a table directly
        public bool ExportAll(ref Server SASServer, ref IApplication Application)
        {
            try
            {
                //Assign the layer's underlying table
                if (table == null)
                {
                    if (!LayerTable(ref Application))
                    {
                        Error = true;
                        return false;
                    }
                }

                //build a list of table fields
                if (!LayerFields())
                {
                    Error = true;
                    return false;
                }

                //extract data and export it to a SAS dataset
                if (!AllRows(ref SASServer))
                {
                    Error = true;
                    return false;
                }

            }
            catch (Exception ex)
            {
                ErrorMsg = ex.Message;
                Error = true;
                return false;
            }


            return true;
        }

        //Export selected rows in a layer to SAS Dataset

        //Note:  This method should be used by ArcGIS Explorer version
        //       ArcGIS Desktop version should use the constructor that takes an application object AS a parameter
        public bool ExportSelected(ref Server SASServer, ref IFeatureCursor pFeatureCursor, ref IApplication Application)
        {
            try
            {
                //Assign the layer's underlying table
                if (table == null)
                {
                    if (!LayerTable(ref Application))
                    {
                        Error = true;
                        return false;
                    }
                }

                //build a list of table fields
                if (!LayerFields())
                {
                    Error = true;
                    return false;
                }

                //extract data and export it to a SAS dataset
                if (!SelectedRows(ref SASServer, ref pFeatureCursor))
                {
                    Error = true;
                    return false;
                }

            }
            catch (Exception ex)
            {
                ErrorMsg = ex.Message;
                return false;
            }

            return true;

        }

        //Get the layer's underlying data table
        private bool LayerTable(ref IApplication pApp)
        {
            try
            {

                //ArcGIS desktop
                IFeatureLayer pFLayer;
                IDisplayTable pDisplayTable;
                IStandaloneTable pSTable;
                IMap pMap;
                string s1 = pApp.Name.ToUpper();
                if (s1.Equals("ARCMAP"))
                {
                    IMxDocument pDoc;
                    pDoc = (IMxDocument)pApp.Document;
                    pMap = pDoc.FocusMap;

                    if (pDoc.SelectedItem == null)
                    {
                        ErrorMsg = "No feature layer or table selected";
                        return false;
                    }

                    // For a feature layer the display table is used, so joined fields are included
                    // along with the base attributes.
                    if (pDoc.SelectedItem is IFeatureLayer)
                    {
                        pFLayer = (IFeatureLayer)pDoc.SelectedItem;
                        pDisplayTable = (IDisplayTable)pFLayer;
                        table = pDisplayTable.DisplayTable;
                    }
                    else if (pDoc.SelectedItem is IStandaloneTable)
                    {
                        pSTable = (IStandaloneTable)pDoc.SelectedItem;
                        table = pSTable.Table;
                    }
                    else
                    {
                        ErrorMsg = "Selected item is not a table or feature layer";
                        return false;
                    }

                }
                else if (s1.Equals("ARCGLOBE"))  //ArcGlobe
                {
                    IGMxDocument pGlobe;
                    pGlobe = (IGMxDocument)pApp.Document;

                    if (pGlobe.SelectedItem == null)
                    {
                        ErrorMsg = "No feature layer or table selected";
                        return false;
                    }

                    if (pGlobe.SelectedItem is IFeatureLayer)
                    {
                        pFLayer = (IFeatureLayer)pGlobe.SelectedItem;
                        pDisplayTable = (IDisplayTable)pFLayer;
                        table = pDisplayTable.DisplayTable;
                    }
                    else if (pGlobe.SelectedItem is IStandaloneTable)
                    {
                        pSTable = (IStandaloneTable)pGlobe.SelectedItem;
                        table = pSTable.Table;
                    }
                    else
                    {
                        ErrorMsg = "Selected item is not a table or feature layer";
                        return false;
                    }

                }

            }
            catch (Exception ex)
            {
                ErrorMsg = ex.Message;
                return false;
            }

            return true;

        }

        //Extract the table fields from the layer's underlying table
        private bool LayerFields()
        {
            //Build a list of SASFormat objects describing fields and
            //their attributes
            short i;
            string varname;
            int len = 0;
            int precision = 0;
            int n;
            int fldcount, chk, pos = 0, c = 0;
            int t = 0;
            IField pField;
            IFields pFields;
            ArrayList myList = new ArrayList();   //to check for duplicate varnames

            pFields = table.Fields;
            fldcount = pFields.FieldCount;
            if (fldcount <= 0)
            {
                ErrorMsg = "Input field count is less than 1.";
                return false;
            }

            try
            {
                //Create a list of SASFormat objects
                for (i = 0; i < pFields.FieldCount; i++)
                {
                    pField = pFields.get_Field(i);

                    //shape fields are exported separately so exclude
                    if ((pField.Type != esriFieldType.esriFieldTypeGeometry))
                    {
                        //assign a unque, valid varname to this field
                        varname = pField.Name;
                        // The cut happens before the character replacement. Replacement is one
                        // character for one, so the name never grows past 32 again.
                        if (varname.Length > 32) varname = varname.Substring(0, 32);
                        foreach (string s in InvalidChar)
                        {
                            chk = varname.IndexOf(s);
                            if (chk >= 0) varname = varname.Replace(s, "_");
                        }
                        varname = varname.ToUpper();
                        // Names that collide after cleanup, such as "a-b" and "A_B", keep only the
                        // first field. The later field is left out of the export entirely.
                        if (!myList.Contains(varname))
                        {
                            myList.Add(varname);        //found a unique varname
                            // The table's own field index is stored, not the position in formats.
                            // Skipped geometry fields mean the two can differ, and get_Value needs
                            // the table index.
                            n = i;
                            switch (pField.Type)        //assign field attributes based on field type
                            {
                                case esriFieldType.esriFieldTypeSmallInteger:
                                    t = 0;              //numeric
                                    len = pField.Length;
                                    precision = pField.Precision;
                                    break;
                                case esriFieldType.esriFieldTypeInteger:
                                    t = 0;              //numeric
                                    len = pField.Length;
                                    precision = pField.Precision;
                                    break;
                                case esriFieldType.esriFieldTypeSingle:
                                    t = 0;              //numeric
                                    len = pField.Length;
                                    precision = pField.Precision;
                                    break;
                                case esriFieldType.esriFieldTypeDouble:
                                    t = 0;              //numeric
                                    len = pField.Length;
                                    precision = pField.Precision;
                                    break;
                                case esriFieldType.esriFieldTypeString:
                                    t = 1;              //character
                                    len = pField.Length;
                                    precision = 0;
                                    break;
                                // Dates are typed 2 so the length statement declares them as
                                // 30-character text. The value's ToString form is what gets
                                // written, and it is not parsed as a SAS date.
                                case esriFieldType.esriFieldTypeDate:
                                    t = 2;              //date
                                    len = pField.Length;
                                    precision = pField.Precision;
                                    break;
                                case esriFieldType.esriFieldTypeBlob:
                                    t = 0;              //binary
                                    len = pField.Length;
                                    precision = pField.Precision;
                                    break;
                                // Any other field type, such as object IDs, is treated as numeric
                                // with a length of zero.
                                default:
                                    len = 0;
                                    t = 0;
                                    break;
                            }

                            formats.Add(new SASFormats(varname, t, len, precision, n));

                        }

                    }
                }
            }
            catch (Exception ex)
            {
                ErrorMsg = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes every row of the table, one SAS record per row, then runs the generated program.
        /// </summary>
        private bool AllRows(ref Server SASServer)
        {
            //Extract all rows from the selected layer and export them to a SAS dataset
            int n = 0;
            int m = 0;
            SASFormats format;
            IRow row;
            ICursor cursor;
            IEnumerator etr;
            string line;
            string sFile, sLog;
            string Value = "";
            object o;

            //SAS variables
            GARRETRA.FileService SASFileService = null;
            TextStream SASTextStream = null;
            FileStream fs = null;
            StreamWriter sw = null;
            System.Text.StringBuilder sb = null;


            sFile = SASServer.LibPath("WORK") + SASServer.FileDelim() + "AttribDataSet.sas";
            // Only a Windows server on the local machine gets the program written directly through
            // the file system. Every other server gets it written through the SAS FileService on
            // the server side.
            Boolean WIN = SASServer.HostSystem.ToUpper().Equals("WIN") && SASServer.Connection.Machine.ToUpper().Equals("_LOCAL_");
            // The run log goes to the client's Temp folder, not to the server.
            sLog = Environment.GetEnvironmentVariable("Temp") + "\\AttribDataSet.log";

            //initialize the SAS code
            if (!SetupCode(ref SASServer, WIN, sFile, ref sb, ref sw, ref fs, ref SASFileService, ref SASTextStream)) return false;

            // Capacity is only an initial size hint. The builder is reused and cleared for every
            // row.
            sb = new System.Text.StringBuilder(formats.Count);
            // A null query filter returns every row. The true argument requests a recycling
            // cursor, so the row object is reused and must be fully read before NextRow is called.
            cursor = table.Search(null, true);      //Execute a search of all rows
            row = cursor.NextRow();                 //get the next row

            //write each row's attributes to the SAS program
            while (row != null)
            {
                m++;                                //keep track of row number

                if (sb.Length > 0) sb.Remove(0, sb.Length);     //clear StringBuilder

                //cycle through each attribute in the table row
                //   transform the attibute into a SAS variable        
                //   delimit each variable in a CSV file

                n = 0;
                line = "";
                etr = formats.GetEnumerator();
                try
                {
                    while (etr.MoveNext())      //cycle through the field attributes
                    {

                        n++;

                        if (line.Length > 0) line = line + ",";

                        format = (SASFormats)etr.Current;

                        // Only character fields are passed through ValueToString, which quotes
                        // them and removes their quotes and semicolons. Numbers are written in the
                        // invariant form, so a decimal comma never splits them; dates as they print.
                        if (format.Type == 1)
                        {
                            o = row.get_Value(format.Fieldnum);
                            Value = ValueToString(ref o);
                        }
                        else
                            Value = Convert.ToString(row.get_Value(format.Fieldnum), format.Type == 0 ? CultureInfo.InvariantCulture : CultureInfo.CurrentCulture);

                        // Each value goes on its own line. This matches the "/" after every
                        // variable in the input statement. With three fields, a row is written as
                        // "a\nb\nc" followed by the line break from WriteLine.
                        AppendValue(Value, formats.Count, n, ref sb, WIN);

                    }
                }
                catch (Exception ex)
                {
                    ErrorMsg = ex.Message;
                    if (WIN) sw.Close(); else { SASTextStream.Close(); SASFileService.DeassignFileref("SASTemp"); }
                    return false;
                }

                try
                {
                    // On the local path WriteLine ends the record. On the remote path Write adds
                    // no line break, so the record ends with whatever AppendValue put there.
                    if (WIN) sw.WriteLine(sb.ToString());
                    else SASTextStream.Write(sb.ToString());
                }
                catch (Exception ex)
                {
                    ErrorMsg = ex.Message;
                    if (WIN) sw.Close(); else { SASTextStream.Close(); SASFileService.DeassignFileref("SASTemp"); }
                    return false;
                }

                row = cursor.NextRow();
            }

            if (RunCode(ref SASServer, WIN, ref sw, ref fs, ref SASTextStream, ref SASFileService, sFile, sLog))
                return true;
            else
                return false;

        }

        /// <summary>
        /// Same as AllRows, except the rows come from the given feature cursor. Only the rows it
        /// returns are exported.
        /// </summary>
        private bool SelectedRows(ref Server SASServer, ref IFeatureCursor pFeatureCursor)
        {
            //Extract the selected rows from the layer and export them to a SAS dataset
            int n = 0;
            SASFormats format;
            IFeature feature;
            string sFile, sLog;
            string Value = "";
            object o;

            //SAS variables
            GARRETRA.FileService SASFileService = null;
            TextStream SASTextStream = null;
            FileStream fs = null;
            StreamWriter sw = null;
            System.Text.StringBuilder sb = null;

            sFile = SASServer.LibPath("WORK") + SASServer.FileDelim() + "AttribDataSet.sas";
            Boolean WIN = SASServer.HostSystem.ToUpper().Equals("WIN") && SASServer.Connection.Machine.ToUpper().Equals("_LOCAL_");
            sLog = Environment.GetEnvironmentVariable("Temp") + "\\AttribDataSet.log";

            //initialize the SAS code
            if (!SetupCode(ref SASServer, WIN, sFile, ref sb, ref sw, ref fs, ref SASFileService, ref SASTextStream)) return false;

            sb = new System.Text.StringBuilder(formats.Count);

            //process all selected rows
            feature = pFeatureCursor.NextFeature();
            while (feature != null)
            {
                if (sb.Length > 0) sb.Remove(0, sb.Length);     //clear StringBuilder
                n = 0;
                IEnumerator etr = formats.GetEnumerator();
                try
                {
                    while (etr.MoveNext())
                    {
                        n++;
                        format = (SASFormats)etr.Current;
                        if (format.Type == 1)
                        {
                            o = feature.get_Value(format.Fieldnum);
                            Value = ValueToString(ref o);
                        }
                        else
                            Value = Convert.ToString(feature.get_Value(format.Fieldnum), format.Type == 0 ? CultureInfo.InvariantCulture : CultureInfo.CurrentCulture);

                        AppendValue(Value, formats.Count, n, ref sb, WIN);
                    }
                }
                catch (Exception ex)
                {
                    ErrorMsg = ex.Message;
                    if (WIN) sw.Close(); else { SASTextStream.Close(); SASFileService.DeassignFileref("SASTemp"); }
                    return false;
                }

                try
                {
                    if (WIN) sw.WriteLine(sb.ToString());
                    else SASTextStream.Write(sb.ToString());
                }
                catch (Exception ex)
                {
                    ErrorMsg = ex.Message;
                    if (WIN) sw.Close(); else { SASTextStream.Close(); SASFileService.DeassignFileref("SASTemp"); }
                    return false;
                }

                feature = pFeatureCursor.NextFeature();
            }

            if (RunCode(ref SASServer, WIN, ref sw, ref fs, ref SASTextStream, ref SASFileService, sFile, sLog))
                return true;
            else
                return false;

        }

        /// <summary>
        /// Writes everything that comes before the data lines: the optional copy of the existing
        /// dataset, the data statement, the length statement, the input statement and "datalines;".
        /// It must run before any row is written.
        /// </summary>
        private bool SetupCode(ref Server SASServer, Boolean WIN, String File, ref StringBuilder sb, ref StreamWriter sw,
                                ref FileStream fs, ref GARRETRA.FileService SASFileService, ref TextStream SASTextStream)
        {

            string line;
            string Log = null;
            int n = 0;
            IEnumerator etr;
            SASFormats format;

            if (WIN)
            {
                try
                {
                    fs = new FileStream(File, FileMode.Create);
                    sw = new StreamWriter(fs, Encoding.Default);
                    if (Append)
                    {
                        // When appending, the existing dataset is copied to tempds first and the
                        // data step below writes newds. RunCode then puts the two together under
                        // DSname, so a failed append leaves DSname as it was.
                        sw.WriteLine("data tempds; " + "set " + DSname + ";run;");
                    }
                    // validvarname=any lets variable names that are not standard SAS names be
                    // accepted. It is only written on the local path.
                    sw.WriteLine("options validvarname=any;");
                    sw.WriteLine("data " + (Append ? "newds" : DSname) + "(encoding=any);");
                    // dsd lets commas and quoted strings separate values. This is why
                    // ValueToString turns double quotes into single quotes.
                    sw.WriteLine("infile datalines dsd;");
                }
                catch (Exception ex)
                {
                    ErrorMsg = ex.Message;
                    return false;
                }
            }
            else
            {
                try
                {
                    SASFileService = SASServer.Workspace.FileService;
                    // The fileref is tied to the program file in the server's WORK folder. RunCode
                    // deassigns it after the stream is closed.
                    GARRETRA.Fileref SASFileref = SASFileService.AssignFileref("SASTemp", "", File, "", ref Log);
                    SASTextStream = SASFileref.OpenTextStream(StreamOpenMode.StreamOpenModeForWriting, 16500);
                    if (Append)
                    {
                        SASTextStream.Write("data tempds; " + "set " + DSname + ";run;");
                    }
                    SASTextStream.Write("data " + (Append ? "newds" : DSname) + ";");
                    SASTextStream.Write("infile datalines dsd;");
                }
                catch (Exception ex)
                {
                    ErrorMsg = ex.Message;
                    return false;
                }
            }

            //initialize the SAS code
            try
            {
                line = "length ";
                etr = formats.GetEnumerator();
                while (etr.MoveNext())      //build the length statement
                {
                    format = (SASFormats)etr.Current;
                    // Only character and date variables get an explicit length. Numeric variables
                    // keep the SAS default.
                    if (format.Type == 1)   //character variable
                    {
                        line = line + format.Varname + " $ " + format.Len + " \n";
                    }
                    else if (format.Type == 2)  //date variable
                    {
                        line = line + format.Varname + " $30 \n";
                    }
                }

                if (WIN) sw.WriteLine(line + ";");
                else SASTextStream.Write(line + ";");

                if (WIN) sw.WriteLine("input ");
                else SASTextStream.Write("input ");
                etr = formats.GetEnumerator();
                while (etr.MoveNext())      //build the input statement
                {
                    n++;
                    format = (SASFormats)etr.Current;

                    //last field name requires special formatting
                    if (n == formats.Count)
                    {
                        if (WIN) sw.WriteLine(format.Varname + ";");
                        else SASTextStream.Write(format.Varname + ";");
                    }
                    else
                    {
                        if (WIN) sw.WriteLine(format.Varname + " /");
                        else SASTextStream.Write(format.Varname + " /");
                    }
                }

                if (WIN) sw.WriteLine("datalines;");
                else SASTextStream.Write("datalines;");
            }
            catch (Exception ex)
            {
                ErrorMsg = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Ends the data lines, adds the append step if needed, closes the program file and runs
        /// it. The file must be closed before it is executed, or the server may read it incomplete.
        /// </summary>
        private bool RunCode(ref Server SASServer, Boolean WIN, ref StreamWriter sw, ref FileStream fs, ref TextStream SASTextStream,
                               ref GARRETRA.FileService SASFileService, String File, String Log)
        {

            bool status = false;
            try
            {
                if (WIN)
                {
                    // The leading semicolon marks the end of the data lines. It must come after
                    // the last row, and the final run then finishes the data step.
                    sw.WriteLine(";run;");
                    if (Append)
                    {
                        // tempds comes first, so the old rows stay ahead of the new ones in the
                        // combined dataset.
                        sw.WriteLine("data " + DSname + "; set tempds newds ;run;");
                    }
                    sw.Close();
                    fs.Close();
                }
                else
                {
                    SASTextStream.Write(";run;");
                    if (Append)
                    {
                        SASTextStream.Write("data " + DSname + "; set tempds newds ;run;");
                    }
                    SASTextStream.Close();
                    SASFileService.DeassignFileref("SASTemp ");
                }
            }
            catch (Exception ex)
            {
                ErrorMsg = ex.Message;
                return false;
            }
            
            try
            {
                // The log path must be set before execution so the run's log is written there.
                SASServer.Log = Log;
                if (!SASServer.ExecuteStoredProcess(SASServer.Workspace, File))
                {
                    ErrorMsg = "Attribute export failed: " + SASServer.ErrorMsg;
                    return false;
                }
            }
            catch
            {
                ErrorMsg = "Attribute export failed.";
                return false;
            }

            return true;
        }

        /// <summary>
        /// A null value becomes an empty string; any other value is quoted, so the dsd input keeps
        /// a comma inside it. A double quote would break dsd quoting, and a semicolon inside data
        /// lines would end the data early, so they become a single quote and a comma.
        /// </summary>
        private string ValueToString(ref object Value)
        {
            string x;

            //DBNulls cannot be automatically converted to strings
            if (Convert.IsDBNull(Value))
                x = "";
            else
            {
                x = Value.ToString();

                //watch out for dquotes or semicolons
                if (x.IndexOf("\"") >= 0) x = x.Replace("\"", "'");
                if (x.IndexOf(";") >= 0) x = x.Replace(";", ",");
                x = "\"" + x + "\"";

            }

            return x;
        }

        /// <summary>
        /// Adds one field value to the row being built. Line breaks inside a value become spaces,
        /// because each value must fit on exactly one data line.
        /// </summary>
        private void AppendValue(string sValue, int Count, int n, ref System.Text.StringBuilder sb, bool WIN)
        {
            //watch out for embedded CRs
            if (sValue.IndexOf("\n") >= 0) sValue = sValue.Replace("\n", " ");

            //last field name requires special formatting
            if (n == formats.Count)
            {
                //an empty last value cannot be exported as a zero length
                //string from Linux, so it is followed by a line break
                //to keep the dataset from shrinking
                 
                if (sValue.Length == 0 && !WIN) sb.Append(sValue + "\n");
                else sb.Append(sValue);
            }
            else
                sb.Append(sValue + "\n");

        }
    }

    /// <summary>
    /// Holds what is needed to declare, read and fetch one exported field: its SAS name, type code,
    /// length, decimal places, and index in the source table.
    /// </summary>
    internal class SASFormats
    {
        //Unique SAS Variable used to identify attribute
        private string varname;
        //SAS variable type: 0=numeric, 1=character, 2=date
        private int type;
        //extract length
        private int len;
        // if numeric, number of decimals
        private int precision;
        //ordinal position of field in table
        private int fieldnum;


        internal SASFormats(string varname, int type, int len, int precision, int fieldnum)
        {
            this.varname = varname;
          this.type = type;
            this.len = len;
            this.precision = precision;
            this.fieldnum = fieldnum;
        }

        internal string Varname
        {
            get { return varname; }
            set { varname = value; }
        }

        internal int Type
        {
            get { return type; }
            set { type = value; }
        }

        internal int Len
        {
            get { return len; }
            set { len = value; }
        }

        internal int Precision
        {
            get { return precision; }
            set { precision = value; }
        }

        internal int Fieldnum
        {
            get { return fieldnum; }
            set { fieldnum = value; }
        }


    }

}
