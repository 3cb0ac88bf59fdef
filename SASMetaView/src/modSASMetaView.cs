using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Scripting;
using ESRI.ArcGIS.Catalog;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.DataSourcesOleDB;


namespace SASMetaView
{
    internal static class modSASMetaView
    {
        public const short OFS_MAXPATHNAME = 128;

        [DllImport("kernel32", SetLastError=true, ExactSpelling=true, CharSet=CharSet.Ansi, EntryPoint="GetTempFileNameA")]
        public static extern int GetTempFileName([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpszPath, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpPrefixString, int wUnique, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpTempFileName);

        [DllImport("kernel32", SetLastError=true, ExactSpelling=true, CharSet=CharSet.Ansi, EntryPoint="OpenFile")]
        private static extern int OpenFile([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName, ref OFSTRUCT lpReOpenBuff, int wStyle);

        /// <summary>
        /// Passed by reference to OpenFile, so field order and sizes must match the native OFSTRUCT
        /// layout; szPathName is marshalled as exactly OFS_MAXPATHNAME bytes.
        /// </summary>
        public struct OFSTRUCT
        {
            public byte cBytes;

            public byte fFixedDisk;
            
            public short nErrCode;
            
            public short reserved1;
            
            public short reserved2;
            
            [VBFixedArray(OFS_MAXPATHNAME)]
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = OFS_MAXPATHNAME)]
            public byte[] szPathName;
            
            public void Initialize()
            {
                szPathName = new byte[OFS_MAXPATHNAME + 1];
            }
        }
        
        /// <summary>
        /// Returns -100 only when OpenFile reports error code 2 (file not found); every other
        /// outcome, including other errors, returns 100.
        /// </summary>
        public static short FileExists(ref string FileName)
        {
            OFSTRUCT strOpenFile = new OFSTRUCT();

            //Open the file (0x4000 parameter tells it to determine existance)
            OpenFile(ref FileName, ref strOpenFile, 0x4000);

            //If the file does not exist, return -100
            if (strOpenFile.nErrCode == 2)
                return -100;

            //Otherwise return 100
            return 100;
        }
                
        public static string GetTempName(ref string Path, ref string Prefix, ref string Suffix)
        {
            // The API writes the name into a MAX_PATH buffer; the unused rest stays NUL and is cut.
            string temp1 = new string('\0', 260);

            GetTempFileName(ref Path, ref Prefix, 0, ref temp1);
            temp1 = temp1.TrimEnd('\0');

            // Keeps everything up to and including the last dot and appends Suffix, so
            // "C:\Tmp\abc1.tmp" with Suffix "htm" becomes "C:\Tmp\abc1.htm".
            string TempName = Strings.Left(temp1, Strings.InStrRev(temp1, ".", -1, CompareMethod.Binary)) + Suffix;

            // GetTempFileName with wUnique 0 creates the file on disk, so it is removed here; only
            // the name is returned, and the suffixed file is not created.
            FileSystem.Kill(temp1);

            //return temp name as function value
            return TempName;
        }

        /// <summary>
        /// Writes a fixed notice page to SBFENotSASTable.htm in the TEMP folder and passes that
        /// path back through TempFile; the return value is always null.
        /// </summary>
        public static object ScriptNotSASTable(ref string TempFile)
        {

            //Declare variables
            short x = 0;
            string TextMessage = "<p align='center'><b><font size='4'>The selection is not a SAS data set.</font></b></p>";

            //Set temp file name and location passed in for text
            object tempVarName = "Temp";
            TempFile = GetEnvironmentVar(ref tempVarName) + @"\SBFENotSASTable.htm";

            //Create File and open it
            FileSystemObject fso = new FileSystemObject();
            // true overwrites the page left by an earlier call; false writes it as ASCII rather
            // than Unicode.
            TextStream txtFile = fso.CreateTextFile(TempFile,true,false);

            //Write HTML header information
            txtFile.WriteLine("<html>");
            txtFile.WriteLine("<body>");


            // Six empty paragraphs (x = 0 to 5) push the message down the page.
            for (x = 0; x <= 5; x++)
                txtFile.WriteLine("<p> &nbsp;</p>");

            //Write text message to file
            txtFile.WriteLine(TextMessage);


            //Write end of HTML information
            txtFile.WriteLine("</body>");
            txtFile.WriteLine("</html>");

            //Close File
            txtFile.Close();


            return null;
        }
        /// <summary>
        /// Writes the metadata page of a SAS table to SBFESASMetadata.htm in the TEMP folder and
        /// shows it in the form: the table, the Data Source of its connection, and a row for each
        /// column with its name, label, type and length. The connection is the .odc file named
        /// after the table's parent in strODCPath; anything but a SAS IOM provider connection
        /// raises an error.
        /// </summary>
        public static void SASMetadata(ref IGxObject pGxObj, ref string strODCPath, ref frmHtmlView pHTMLForm)
        {
            string ODCFile = strODCPath + @"\" + pGxObj.Parent.Name;
            string ConnString = ReadODC(ref ODCFile);
            if (Strings.InStr(1, ConnString, "SAS.IOMProvider", CompareMethod.Text) == 0)
            {
                string Source = "SASMetaView";
                string Description = ODCFile + " is not a SAS IOM provider connection.";
                SetError(ref Source, ref Description);
            }

            //Data Source of the connection string
            string DataSource = "";
            int x = Strings.InStr(1, ConnString, "Data Source=", CompareMethod.Text);
            if (x > 0)
                DataSource = Strings.Split(Strings.Mid(ConnString, x + 12), ";")[0];

            //Set temp file name and location for the page
            object tempVarName = "Temp";
            string TempFile = GetEnvironmentVar(ref tempVarName) + @"\SBFESASMetadata.htm";

            //Create File and open it
            FileSystemObject fso = new FileSystemObject();
            TextStream txtFile = fso.CreateTextFile(TempFile, true, false);

            txtFile.WriteLine("<html>");
            txtFile.WriteLine("<body>");
            txtFile.WriteLine("<p><b>SAS Table: " + System.Net.WebUtility.HtmlEncode(pGxObj.Name) + "</b></p>");
            txtFile.WriteLine("<p>Data Source: " + System.Net.WebUtility.HtmlEncode(DataSource) + "</p>");
            txtFile.WriteLine("<table border='1'>");
            txtFile.WriteLine("<tr><th>Column</th><th>Label</th><th>Type</th><th>Length</th></tr>");

            //One row for each column of the table
            IFields pFields = ((ITable) ((IGxDataset) pGxObj).Dataset).Fields;
            for (int i = 0; i < pFields.FieldCount; i++)
            {
                IField pField = pFields.get_Field(i);
                string FieldType = pField.Type == esriFieldType.esriFieldTypeString ? "Character" : "Numeric";
                txtFile.WriteLine("<tr><td>" + System.Net.WebUtility.HtmlEncode(pField.Name) + "</td><td>" + System.Net.WebUtility.HtmlEncode(pField.AliasName)
                    + "</td><td>" + FieldType + "</td><td>" + pField.Length + "</td></tr>");
            }

            txtFile.WriteLine("</table>");
            txtFile.WriteLine("</body>");
            txtFile.WriteLine("</html>");
            txtFile.Close();

            pHTMLForm.WebBrowser.Navigate(TempFile);
        }

        public static void SetError(ref string Source, ref string Description)
        {
            //raise error
            Information.Err().Clear();
            // Raise throws, so no code after a call to SetError runs.
            Information.Err().Raise(Constants.vbObjectError + 7, Source, Description);
        }

        private static string ReadODC(ref string ODCFile)
        {
            //Declare variables
            object names, values;
			try {
					IPropertySet pPropertySet;
					IWorkspaceFactory pFactory = new OLEDBWorkspaceFactoryClass();
					
					pPropertySet = pFactory.ReadConnectionPropertiesFromFile(ODCFile);
					
					pPropertySet.GetAllProperties(out names, out values);
					
			} catch (Exception e) {
				// Any failure reading the connection file yields an empty string.
				return "";
			}
			// Only the first property value in the file is returned.
			return Conversions.ToString(((Array) values).GetValue(0));
        }
        public static string GetEnvironmentVar(ref object strSearch)
        {
            bool boolVarFound = false;

            short counter = 1;
            // Environ entries are numbered from 1 and come back empty past the last one, which
            // ends the loop.
            string TempVar = Interaction.Environ(counter);

            // The caller's object is replaced with its upper-cased text.
            strSearch = Strings.UCase(Conversions.ToString(strSearch));

            while (!(boolVarFound | (TempVar == "")))
            {
                // Compares the name before the '=' of each NAME=value entry, case-sensitively,
                // with the upper-cased search text.
                if (Conversions.ToBoolean(Operators.CompareObjectEqual(Strings.Left(TempVar, Strings.InStr(1, TempVar, "=", CompareMethod.Binary) - 1), strSearch, false)))
                    boolVarFound = true;
                else
                {
                    counter++;
                    TempVar = Interaction.Environ(counter);
                }
            }

            if (boolVarFound)
            {
                // For "TEMP=C:\Tmp", '=' is at position 5, so Mid from 6 returns "C:\Tmp".
                counter = Convert.ToInt16(Strings.InStr(1, TempVar, "=", CompareMethod.Binary));
                return Strings.Mid(TempVar, counter + 1);
            }
            else
                return "";
        }
    }
}
