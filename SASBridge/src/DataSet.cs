/*
 * Holds a SAS data set name of the form libref.member and accepts it only after checking it
 * against a live workspace. Setting DSname calls ValidDataset, which checks the name's shape, then
 * looks up the libref among the workspace's assigned librefs, then calls IsValid, which opens the
 * member as a file under the TEMP directory through the workspace's file service. Each failure
 * stores a message in errormsg and throws. Workspace must therefore be assigned before DSname.
 */
using System;
using System.IO;
using System.Collections;
using System.Runtime.InteropServices;

namespace SASBridge
{
	/// <summary>
	/// Summary description for DataSet.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class DataSet
	{
		/// <summary>
		/// Holds the last name that passed validation; it stays null until one does.
		/// </summary>
		private string dsname;
		private bool error = false;
		private string errormsg;
		private string[] InvalidChar = new string[] {"~","`","!","@","#","$","%","^","&","*","(",")","+","=","_","-","{","[","}","]",":",";","'","<",",",">",".","?","/","|"};
		private GARRETRA.Workspace workspace;
		private Debug debug;
		private ArrayList formats = new ArrayList();
		private bool append = false;
		

		public DataSet()
		{
		}

		public string DSname
		{
			get
			{
				return dsname;
			}
			set
			{
				// Validation runs before the assignment, so a rejected name never replaces the
				// stored one; errormsg and the exception text are the reason it failed.
				try{ValidDataset(value);}
				catch(Exception e){errormsg = e.Message; throw new Exception(errormsg);}
				dsname=value;
			}
		}
		public string ErrorMsg
		{
			get
			{
				return errormsg;
			}
			set
			{
				errormsg=value;
			}
		}
		public bool Error
		{
			get
			{
				return error;
			}
			set
			{
				error=value;
			}
		}
		public bool Append
		{
			get
			{
				return append;
			}
			set
			{
				this.append = value;
			}
		}
		public GARRETRA.Workspace Workspace
		{
			get
			{
				return workspace;
			}
			set
			{
				this.workspace = value;
			}
		}
		private bool ValidDataset(string dsname)
		{
			int dot;
			string tframe,lib;
			Array Librefs;
			IEnumerator SASLoop;
			bool found = false;

			if (dsname.Length == 0)
			{
				errormsg = dsname + " is an invalid data set name.";
				throw new Exception(errormsg);
			}
			
			// IndexOf finds the first dot, so "work.a.b" splits into libref "work" and member
			// "a.b".
			dot = dsname.IndexOf(".");
			// A name needs a libref before its dot, so one without a dot is rejected too.
			if (dot <= 0)
			{
				errormsg = dsname + " is an invalid data set name.";
				throw new Exception(errormsg);
			}
			lib = dsname.Substring(0,dot);
			tframe = dsname.Substring(dot+1);

			if (dot == 0 || lib.Length == 0)
			{
				errormsg = dsname + " is an invalid data set name.";
				throw new Exception(errormsg);
			}
			if (tframe.Length == 0)
			{
				errormsg = dsname + " is an invalid data set name.";
				throw new Exception(errormsg);
			}
			// A libref of exactly eight characters passes this check; nine or more is rejected.
			if (lib.Length > 8)
			{
				errormsg = lib + " is an invalid library name.  It must be less than 8 characters long.";
				throw new Exception(errormsg);
			}

			// The libref lookup below needs the workspace, so an unset Workspace fails here.
			if (workspace == null)
			{
				errormsg = "SAS Workspace property has not been set.";
				throw new Exception(errormsg);
			}
			workspace.DataService.ListLibrefs(out Librefs);
			SASLoop = Librefs.GetEnumerator();
			while (SASLoop.MoveNext()) 
			{
				// Both sides are upper-cased, so "work.x" matches a libref listed as WORK.
				if (SASLoop.Current.ToString().ToUpper().Equals(lib.ToUpper()))
				{
					found = true;
					break;
				}
			}
			if (!found)
			{
				errormsg = "Libref, " + lib + " has not been assigned.";
				throw new Exception(errormsg);			
			}
			// IsValid either returns true or throws, so a failed file check surfaces as an
			// exception, not as false.
			if (!IsValid(tframe)) return false;
			return true;
		}
		private bool IsValid(string File)
		{
			GARRETRA.FileService fs = null;
			GARRETRA.Fileref FileTag = null;
			GARRETRA.TextStream saveOutput=null;
			// The member part becomes a file path under TEMP; for example, "work.sales" with TEMP
			// set to C:\Temp gives C:\Temp\sales.
			File = System.Environment.GetEnvironmentVariable("TEMP") + "\\" + File;
			string innerXml = null;

			try
			{
				fs = workspace.FileService;
				// The fileref is always named outFile and is released on both the failure and the
				// success path, so the next validation can assign it again.
				FileTag = fs.AssignFileref("outFile","",File,"", ref innerXml);
				// Opening the stream for reading is the test itself; if it throws, the catch
				// reports why.
				saveOutput = FileTag.OpenTextStream(GARRETRA.StreamOpenMode.StreamOpenModeForReading,16500);
			}
			catch(Exception e)
			{
				if (FileTag != null) fs.DeassignFileref("outFile");
				// The session's error arrives as XML inside the exception message; the first
				// SASMessage element's text is reported, else the message itself.
				System.Xml.XmlTextReader xmlre = new System.Xml.XmlTextReader(e.Message,System.Xml.XmlNodeType.Element,null);
				xmlre.XmlResolver = null;
				while(xmlre.Read())
				{
					if (xmlre.Name == "SASMessage")
					{
						errormsg = "Export failed:" + xmlre.ReadElementString();
						throw new Exception(errormsg);
					}
				}
				errormsg = "Export failed:" + e.Message;
				throw new Exception(errormsg);
			}
			// On success, the stream is closed and the fileref released before returning true.
			saveOutput.Close();
			fs.DeassignFileref("outFile");
			FileTag = null;
			fs = null;

			return true;
		}
	}
}
