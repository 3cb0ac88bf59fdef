/*
 * Wraps one SAS workspace for the bridge. StartSAS builds a local or remote workspace from the
 * Connection string, reading its keys with ConnectionProperty, and stores it in SASws. HostSystem,
 * LibPath, FileDelim, MacroVal, UserID, ScriptStoredProcess and WriteLog all call into SASws, so
 * StartSAS must succeed before any of them is used. Failures are mostly reported by writing
 * errormsg, which ErrorMsg exposes, and returning false or an empty string; only StartSAS also
 * sets error. stopSAS removes the workspace from the workspace manager and clears SASws.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Data.OleDb;

using GARRETRA;
using Scripting;
using SASWorkspaceManager;


namespace SASBridge
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public partial class Server
    {
        /**
        /* The following constants are provided to eliminate the hard coding
        /* of the SAS Protocol in the connection string.
        **/
        public const int ProtocolCom = 0;
        /// <summary>
        /// StartSAS reads the SAS Protocol key as one of these numbers in text form. It maps both
        /// "0" and "1" to the COM protocol and "2" to the bridge protocol, and refuses any other
        /// value.
        /// </summary>
        public const int ProtocolCorba = 1;
        public const int ProtocolBridge = 2;

        /// <summary>
        /// Null until StartSAS or the Workspace setter assigns it; stopSAS sets it back to null
        /// after closing it.
        /// </summary>
        private GARRETRA.Workspace SASws;
        /// <summary>
        /// Written only by StartSAS: set to true on each failure path and reset to false on
        /// success.
        /// </summary>
        private bool error;
        private string errormsg;
        /// <summary>
        /// Path of the file that WriteLog creates or overwrites; callers set it before running a
        /// program, as the raster export does.
        /// </summary>
        private string log;
        private IOMConnection connection;
        /// <summary>
        /// Set to false by DataStepError.
        /// </summary>
        private bool StoredProcessRC;
        
        public Server() {}
        public GARRETRA.Workspace Workspace
        {
            get {return SASws;}
            set {SASws = value;}
        }

        public string ErrorMsg
        {
            get { return errormsg; }
        }

        public bool Error
        {
            get { return error; }
        }


        public string Log
        {
            get{return log;}
            set{log = value;}
        }

        /// <summary>
        /// Asks the workspace host for its info array and returns element 3 as a string. FileDelim
        /// compares this value with WIN, OS and VMS. If the call throws, errormsg is set and "" is
        /// returned, which makes FileDelim fall through to "/".
        /// </summary>
        public string HostSystem
        {
            get
            {
                Array info, Noinfo;
                GARRETRA.HostSystem HostSys;
                int PO;
                try
                {
                    PO = 3;
                    HostSys = ((GARRETRA.IUtilities)SASws.Utilities).HostSystem;
                    HostSys.GetInfo(out info, out Noinfo);
                }
                catch(Exception e)
                {
                    errormsg = e.Message;
                    return "";
                }
                return (string)info.GetValue(PO);
            }
        }

        /// <summary>
        /// StartSAS reads ConnString from this object, and its error messages use Machine, as does
        /// the raster export when it checks for a local Windows session.
        /// </summary>
        public IOMConnection Connection
        {
            set
            {
                try
                {
                    connection = value;
                }
                catch (Exception f)
                {
                  System.Windows.Forms.MessageBox.Show("Failed in set connection: " + f.Message);
                }
            }
            get { return connection; }
        }

        /// <summary>
        /// Returns true only when a workspace was created and CheckLicense passed; otherwise it
        /// returns false with errormsg and error set. It throws instead when the connection string
        /// cannot be read. An empty string, or a Data Source of _LOCAL_ (any case) or empty, starts
        /// local SAS from the server definition named ESRIBridgeServer. Any other value needs the
        /// SAS Protocol, SAS Port, User ID and Password keys; these are checked in that order, and
        /// only the first missing key is reported.
        /// </summary>
        public bool StartSAS()
        {
            string User, Pwd, Prot;
            string Conn = "";
            string MC;
            GARRETRA.IWorkspace WS;
            
            SASWorkspaceManager.WorkspaceManager WSmgr = new SASWorkspaceManager.WorkspaceManagerClass();
            SASWorkspaceManager.ServerDef SD = new SASWorkspaceManager.ServerDefClass();

            try
            {
                // A null connection throws here, and the catch turns that into a thrown exception
                // with a message. A null ConnString leaves Conn empty, which selects local SAS.
                if(connection.ConnString != null)
                Conn = connection.ConnString;
            }
            catch
            {
                errormsg = "Connection property not set.";
                error = true;
                throw new Exception(errormsg);
            }

            // If the string has no Data Source key, ConnectionProperty returns "", so MC is empty
            // and local SAS is used as well.
            if(Conn.Length.Equals(0)) MC = "_LOCAL_";
            else MC = ConnectionProperty(Conn, "Data Source");

            if (MC.ToUpper().Equals("_LOCAL_") || MC.Length.Equals(0))
            {
                try
                {
                    // The workspace manager writes its own message straight into errormsg through
                    // the out argument.
                    WS = WSmgr.Workspaces.CreateWorkspaceByServer("ESRIBridgeServer",
                                                                    SASWorkspaceManager.Visibility.VisibilityProcess,
                                                                    null,"","", out errormsg);
                        Workspace = (GARRETRA.Workspace)WS;
                        if (Workspace.Equals(null))
                        {
                            errormsg = "Could not start local SAS.";
                            error = true;
                            return false;
                        }
                }
                catch (Exception i)
                {
                    errormsg = "Could not start local SAS.";
                    error = true;
                    return false;
                }
            }
            else
            {
                // These checks only test that the key text appears somewhere in the string; the
                // values are read and validated afterwards.
                if(Conn.IndexOf("SAS Protocol") == -1)
                {
                    errormsg = "SAS Protocol missing from connection string.";
                    error = true;
                    return false;
                }
                if (Conn.IndexOf("SAS Port") == -1)
                {
                    errormsg = "SAS Port missing from connection string.";
                    error = true;
                    return false;
                }
                if (Conn.IndexOf("User ID") == -1)
                {
                    errormsg = "User ID missing from connection string.";
                    error = true;
                    return false;
                }
                if (Conn.IndexOf("Password") == -1)
                {
                    errormsg = "Password missing from connection string.";
                    error = true;
                    return false;
                }

                Prot = ConnectionProperty(Conn, "SAS Protocol");
                // For example, "SAS Protocol=2;" selects ProtocolBridge. A value such as " 2",
                // with a space, is refused because ConnectionProperty does not trim.
                if(Prot == "1" || Prot == "0")
                {
                    SD.Protocol = SASWorkspaceManager.Protocols.ProtocolCom;
                }
                else if(Prot == "2")
                    SD.Protocol = SASWorkspaceManager.Protocols.ProtocolBridge;
                else // invalid protocol
                {
                    errormsg = "SAS Protocol must be ProtocolCom or ProtocolBridge.";
                    error = true;
                    return false;
                }
         

                // A missing or non-numeric port value is refused with a message.
                try { SD.Port = Convert.ToInt32(ConnectionProperty(Conn, "SAS Port")); }
                catch
                {
                    errormsg = "SAS Port must be a number.";
                    error = true;
                    return false;
                }
                // This key is not required; when it is absent, ConnectionProperty yields an empty
                // DNS name.
                SD.MachineDNSName = ConnectionProperty(Conn, "SAS Machine DNS Name");

                User = ConnectionProperty(Conn, "User ID");
                Pwd = ConnectionProperty(Conn, "Password");
                
                try
                {

                    // The empty server name makes the manager use the SD definition built above,
                    // together with the parsed credentials.
                    WS = WSmgr.Workspaces.CreateWorkspaceByServer("", SASWorkspaceManager.Visibility.VisibilityProcess, SD, User, Pwd, out errormsg);
                    Workspace = (GARRETRA.Workspace)WS;
                    if (Workspace.Equals(null))
                    {
                        errormsg = "Could not start SAS on " + Connection.Machine ;
                        error = true;
                        return false;
                    }
                }
                catch (Exception j)
                {
                    errormsg = "Could not start SAS on " + Connection.Machine;
                    error = true;
                    return false;
                }
            }
            // CheckLicense always returns true, so this branch does not stop SAS.
            if (!CheckLicense())
            {
                this.stopSAS();
                return false;
            }
            else
            {
                // Clears an error left by an earlier failed StartSAS call on the same object.
                error = false;   // to eliminate previous errors
                return true;
            }

        }
        /// <summary>
        /// Returns true at once when no workspace is held. Otherwise it removes the workspace from
        /// the manager by its UUID and then closes it. If either call throws, it returns false and
        /// leaves SASws set.
        /// </summary>
        public bool stopSAS()
        {
            SASWorkspaceManager.WorkspaceManager WSmgr = new SASWorkspaceManager.WorkspaceManagerClass(); 
            if (SASws != null)
            {
                try
                {
                    WSmgr.Workspaces.RemoveWorkspaceByUUID(SASws.UniqueIdentifier);
                    SASws.Close();
                }
                catch
                {
                    return false;                
                }
                SASws = null;
                WSmgr = null;
            }
            return true;        
        }
        /// <summary>
        /// Finds the first occurrence of Target anywhere in Connect and returns the text from just
        /// after the next '=' up to the next ';', or up to the end of the string. Example: for
        /// "Data Source=host;SAS Port=8591" and "SAS Port", Prop is "SAS Port=8591", Beg is 9,
        /// there is no ';', so TLen is 13-9=4 and the result is "8591". If Target is absent,
        /// IndexOf gives -1, Substring throws, and "" is returned.
        /// </summary>
        public string ConnectionProperty(string Connect, string Target)
        {
            string Prop;
            int Beg, TLen;
            try
            {
                Prop = Connect.Substring(Connect.IndexOf(Target)); // Start with Target
                Beg = Prop.IndexOf("=") + 1;
                TLen = Prop.IndexOf(";") - Beg;
                if (Prop.IndexOf(";") < 0) TLen = Prop.Length - Beg; // last property without a closing ';'
                // A ';' before the '=' gives a negative length. For example, with Prop "User
                // ID;Password=x", '=' is at 16 and ';' at 7, so the result is "".
                if (TLen < 0) return "";
            }
            catch
            {
                return "";
            }
            return Prop.Substring(Beg, TLen);
        }
        private bool CheckLicense()
        {
            return true;
        }

        /// <summary>
        /// Opens an OLE DB connection on the current workspace and reads the SASHELP.VMACRO table
        /// directly. It returns the value of the first row whose name matches Target, ignoring
        /// case. It returns "" when there is no match, and also on any error, in which case
        /// errormsg is set.
        /// </summary>
        public string MacroVal(string Target)
        {
            OleDbConnection conn = new OleDbConnection();
            conn.ConnectionString = "Provider=SAS.IOMProvider.9; " + 
                                    "SAS Workspace ID = " + SASws.UniqueIdentifier;
           
           OleDbDataReader rdr;
           OleDbCommand cmd;
           string Val = "";
           string mname, columnname;
           int i;
           int N = 0;
           int V = 0;

           try
            {
                conn.Open();
                cmd = conn.CreateCommand();
                cmd.CommandType = System.Data.CommandType.TableDirect;
                cmd.CommandText = "SASHELP.VMACRO";
                rdr = cmd.ExecuteReader();
           }
           catch(Exception e)
           {
               errormsg = e.Message;
               conn.Close();
               return "";
           }
           try
            {
                // Locates the NAME and VALUE columns by header. If either is missing, its index
                // stays 0, the first column.
                for(i = 0; i < rdr.FieldCount;i++)
                {
                   columnname = rdr.GetName(i);
                   if (columnname.ToUpper().Equals("NAME")) N = i;
                   if (columnname.ToUpper().Equals("VALUE")) V = i;
                }

                while (rdr.Read())
                {	// Return the correct macro value
                    mname = rdr.GetValue(N).ToString();
                    // break stops at the first matching row, so only one value is returned even
                    // when several rows share the name.
                    if (mname.ToUpper().Equals(Target.ToUpper()))
                    {
                        try
                        {
                            Val = rdr.GetValue(V).ToString();
                            break; // exit while loop
                        }
                        catch(Exception e)
                        {   // Failure will occur if there is no macro value to accompany.
                            errormsg = e.Message;
                            rdr.Close();
                            conn.Close();
                            return "";
                        }
                    }
                }
            }
        catch (Exception e)
        {
            errormsg = e.Message;
            rdr.Close();
            conn.Close();
            return "";
        }
           rdr.Close();
           conn.Close();
           return Val;
        }

        /// <summary>
        /// Asks the data service for the library's level info with all five info flags on and
        /// returns the first path. The raster export uses LibPath("WORK") plus FileDelim to place
        /// its program file, for example WORK's directory followed by \ on a WIN host. Returns ""
        /// with errormsg set when the libref cannot be used or no path comes back.
        /// </summary>
        public string LibPath(string Library)
        {
            Libref LibRef;
            string LPath = "";
            Array Engine, Option, Nofound, Pathname, AccessCode, FRef;
            Array InfoMask = new Boolean[] { true, true, true, true, true };
            try
            {
                LibRef = ((GARRETRA.IDataService)Workspace.DataService).UseLibref(Library);
                LibRef.LevelInfo(ref InfoMask, out Engine, out Option, out Nofound, out Pathname, out AccessCode, out FRef);
            }
            catch 
            {
                errormsg = "Error returning the path for library, " + Library;
                return "";
            }

            // Takes only element 0; an empty Pathname array leaves LPath empty.
            for(short X=0;X<Pathname.GetLength(0);X++)
            {
                LPath = Pathname.GetValue(X).ToString();
                break; // There should only be one element for the library path along the 0 dimension
            }
            if(LPath.Equals(""))
                errormsg = "Error returning the path for library, " + Library;

            return LPath;
        }

        /// <summary>
        /// Queries HostSystem on every call. On VMS the result is "", so a directory and a file
        /// name are joined with nothing between them.
        /// </summary>
        public string FileDelim()
        {
            string HostSys = HostSystem;
            if(HostSys.ToUpper().Equals("WIN")) return "\\";
            else if (HostSys.ToUpper().Equals("OS")) return ".";
            else if (HostSys.ToUpper().Equals("VMS")) return "";
            else return "/"; // All others
        }
        /// <summary>
        /// Reads element 6 of the same host info array that HostSystem uses; on failure it sets
        /// errormsg and returns "".
        /// </summary>
        private string UserID()
        {
            Array info, Noinfo;
            int Nvalue = 6;

            try
            {
                GARRETRA.HostSystem HostSys = (GARRETRA.HostSystem)((GARRETRA.IUtilities)SASws.Utilities).HostSystem;
                HostSys.GetInfo(out info, out Noinfo);
            }
            catch(Exception e)
            {
                errormsg = e.Message;
                return "";
            }


            return  (string)info.GetValue(Nvalue);
        }
        /// <summary>
        /// Writes every element of Lines in order to File through a fileref named outFile, opened
        /// for writing with a record length of 16500. On a write failure, and on success, it closes
        /// the stream and deassigns outFile. If the fileref cannot be opened, it returns false
        /// without deassigning.
        /// </summary>
        private bool ScriptStoredProcess(string File, string[] Lines)
        {
            string OutName = "";
            GARRETRA.Fileref fileref;
            GARRETRA.FileService fileserv;
            GARRETRA.TextStream textStream;
            int i;
            try
            {
                fileserv = (GARRETRA.FileService)SASws.FileService;// see if fileserv object is null
                fileref = fileserv.AssignFileref("outFile", "", File, "" ,ref OutName);	
                textStream = (GARRETRA.TextStream)fileref.OpenTextStream(GARRETRA.StreamOpenMode.StreamOpenModeForWriting, 16500);
            }
            catch(Exception e)
            {
                errormsg = e.Message;
                return false;
            }

            try
            {
                // Write each line to the outfile
                for(i = 0; i <= Lines.GetUpperBound(0);i++)
                {
                     textStream.Write((string)Lines.GetValue(i));  
                }
            }
            catch(Exception e)
            {
                errormsg = e.Message;
                textStream.Close();
                fileserv.DeassignFileref("outFile");
                return false;
            }
            textStream.Close(); // close textstream object
            fileserv.DeassignFileref("outFile"); //deassign tempfile reference
            fileref = null;
            fileserv = null;
            return true;
        }
        /// <summary>
        /// Only Args[0] is set, to a single space; the other nine entries stay null. A null
        /// ResultPackage is passed by reference to the overload.
        /// </summary>
        public bool ExecuteStoredProcess(GARRETRA.Workspace SASws, string File)
        {
            string[] Args =  new string[10];
            Args[0] = " ";
            GARRETRA.ResultPackage ResultsPackage = null;
            return ExecuteStoredProcess(SASws, File, Args, ref ResultsPackage);
        }

        public bool ExecuteStoredProcess(GARRETRA.Workspace SASws, string File, string[] Args)
        {
            GARRETRA.ResultPackage ResultsPackage = null;
            return ExecuteStoredProcess(SASws, File, Args, ref ResultsPackage);
        }

        /// <summary>
        /// Creates or overwrites the file at log, then copies the SAS log into it in batches of up
        /// to 1000 lines. It keeps going while a batch is full, so 2500 lines take batches of 1000,
        /// 1000 and 500. An exact multiple of 1000 costs one final empty batch. Errors set
        /// errormsg, and the file is closed in every case.
        /// </summary>
        private void WriteLog()
        {
            int i, nlines, asize;
            Scripting.TextStream OutStream;

            FileSystemObject fso = new Scripting.FileSystemObjectClass();
            Array carriagecontrols, linetype, lastlines;

            try
            {
                OutStream = fso.CreateTextFile(log, true, false);
            } 
            catch(Exception e) 
            {
                errormsg = e.Message;
                return;
            }

            try
            {  
                    // Write the SAS log
                 do {
                        SASws.LanguageService.FlushLogLines(1000, out carriagecontrols, 
                        out linetype, out lastlines);
                        nlines=lastlines.Length;
                       asize = lastlines.GetUpperBound(0);
                       for(i = 0; i <= asize; i++) OutStream.WriteLine((string) lastlines.GetValue(i));
                  }  while (nlines == 1000); // Filled buffer, read get next 1000 lines
            }
	        catch(Exception e) {errormsg = e.Message;} // failed in the logwrite
            finally {OutStream.Close();}
        }

        /// <summary>
        /// Records a generic data step message and sets StoredProcessRC to false.
        /// </summary>
        private void DataStepError()
        {
            errormsg = "Data step error.";
            StoredProcessRC = false;   
        }
        private void DSError()
        {
        }
    }
}
