using System;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Framework;
using GARRETRA;
using System.Globalization;
using System.IO;
using System.Text;

namespace SASBridge
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class CoordDataSet : DataSet
	{
		private IFeatureLayer featlayer;
		private IFeatureCursor featcur;
		private string[] InvalidChar = new string[] {"~", "`", "!", "@", "#", "$", "%", "^", "&", "*", "(", ")", "+", "=", "_", "-", "{", "[", "}", "]", ":", ";", "'", "<", ",", ">", ".", "?", "/", "|"};
		private System.Collections.ArrayList formats = new System.Collections.ArrayList();

		public CoordDataSet()
		{

		}


		public IFeatureLayer FeatLayer
		{
			set
			{
				featlayer = value;
			}
		}

		//no FeatLayer or IcursorObj provided. Export all features in selected layer
		public CoordDataSet(ref Server SASServer, ref IApplication Application, string DSname, bool Append)
		{
			//references
			this.Workspace = SASServer.Workspace;
			//name
			try{ this.DSname = DSname; }
			catch{ Error = true; return;}
			this.Append = Append;
			// The selected table-of-contents item, of ArcMap's or ArcGlobe's document, is cast to a
			// feature layer; this cast throws when the item is not one.
			featlayer = (IFeatureLayer)(Application.Document is IMxDocument pMxDoc ? pMxDoc.SelectedItem
				: ((ESRI.ArcGIS.ArcGlobe.IGMxDocument)Application.Document).SelectedItem);
			Error = false;
			if(!ExportAll(ref SASServer, ref Application)){Error = true;}
		}


		//no IcursorObj provided, but FeatLayer was. Export all features in specified layer
		public CoordDataSet(ref Server SASServer, ref IApplication Application, string DSname, bool Append, ref IFeatureLayer FeatLayer)
		{
			Workspace = SASServer.Workspace;
			this.DSname = DSname;
			this.Append = Append;
			featlayer = FeatLayer;
			Error = false;
			if(!ExportAll(ref SASServer, ref Application)){Error = true;}
		}


		//ICursor object. Coordinates will exported from selected features in this object
		public CoordDataSet(ref Server SASServer, ref IApplication Application, ref ICursor pCur, string DSname, bool Append)
		{
			Workspace = SASServer.Workspace;
			this.DSname = DSname;
			this.Append = Append;
			Error = false;
			if(!ExportSelected(ref SASServer, ref pCur, ref Application)){Error = true;}
		}



		public bool ExportAll(ref Server SASServer, ref IApplication Application)
		{
			// A null filter returns every feature in the class; the false argument asks for a
			// non-recycling cursor. With no layer the export fails with a message.
			try { featcur = featlayer.FeatureClass.Search(null, false); }
			catch (Exception e) { ErrorMsg = "Coordinate export failed. " + e.Message; return false; }
			if (!Export(ref SASServer, ref Application)){return false;}
			return true;
		}


		public bool ExportSelected(ref Server SASServer, ref ICursor pCur, ref IApplication Application)
		{
			featcur = (IFeatureCursor)pCur;
			if (!Export(ref SASServer, ref Application)){return false;}
			return true;
		}

		private bool Export(ref Server SASServer, ref IApplication Application)
		{
			IMxDocument pMxDoc;
			ICursor pCursor;
			IFeatureSelection pFeatSel;
			IFeature feat;
			IFeatureClass fClass;
			IFields fields;
			IField field;
			IGeometryCollection Gcol;
			IPoint pnt;
			IPointCollection pcol;
			ISpatialReference spatref;
			ISpatialReferenceInfo spatrefInfo;
			IProjectedCoordinateSystem newPCoordsys = null;
			IGeographicCoordinateSystem newGCoordsys = null;
			string proc = null, out_file, temp, coord, catmetads, meta, NewName;
			Error = false;
			FileService sasfserv = null;
			TextStream sasts = null;
			Fileref metaRef = null;

			// Are we doing this locally on a PC?
			FileStream fileStreamObj = null;
			StreamWriter streamWriter = null;
			bool local;

			// Full path to the generated SAS code file
			string filename;

			// Full path to the log file
			string logFile;

			// Only a Windows host on the "_LOCAL_" machine counts as local; any other host goes
			// through the server FileService.
			local = (SASServer.HostSystem.ToUpper().Equals("WIN") && SASServer.Connection.Machine.ToUpper().Equals("_LOCAL_"));

			// The generated program is placed in the WORK library path, so both the local writer
			// and the server fileref point to a location the SAS session can read.
			filename = SASServer.LibPath("WORK") + SASServer.FileDelim() + "CoordDataSet.sas";
			// The log is written under the client's Temp folder, not under WORK.
			logFile = Environment.GetEnvironmentVariable("Temp") + "\\CoordDataSet.log";


			//start SAS code

			try
			{

				string AppName = Application.Name.ToUpper();

				// Construct a FeatureLayer object
				if (AppName.Equals("ARCMAP"))
				{
					pMxDoc = (IMxDocument)Application.Document;

					// A layer passed in earlier takes precedence over the current selection.
					if(featlayer==null)
					{
						featlayer = (IFeatureLayer)pMxDoc.SelectedItem;
					}

				}
				else if (AppName.Equals("ARCGLOBE"))
				{
					ESRI.ArcGIS.ArcGlobe.IGMxDocument pArcGlobeMxDoc = (ESRI.ArcGIS.ArcGlobe.IGMxDocument)Application.Document;

					if(featlayer==null)
					{
						featlayer = (IFeatureLayer)pArcGlobeMxDoc.SelectedItem;
					}
				}
				// Only ArcMap and ArcGlobe are supported
				else
				{
					ErrorMsg = "Unrecognized application: " + AppName;
					Error = true;
					return false;
				}


				// Construct a writer for locally created filename 
				if(local)
				{
					fileStreamObj = new FileStream(filename, FileMode.Create);
					streamWriter = new StreamWriter(fileStreamObj, Encoding.Default);
				}
				// Construct a TextStream object for server created filename
				else
				{
					sasfserv = (FileService)SASServer.Workspace.FileService;
					metaRef = sasfserv.AssignFileref("SASTemp", "", filename, "", ref proc);
					sasts = metaRef.OpenTextStream(StreamOpenMode.StreamOpenModeForWriting, 16500);
				}




				// Other shape types are rejected because the rows below only read single points or
				// collections of point collections.
				if (featlayer.FeatureClass.ShapeType != esriGeometryType.esriGeometryPoint
					&& featlayer.FeatureClass.ShapeType != esriGeometryType.esriGeometryPolyline
					&& featlayer.FeatureClass.ShapeType != esriGeometryType.esriGeometryPolygon)
				{
					ErrorMsg = "Layer geometry type must be either Point, PolyLine, or Polygon.";
					Error = true;
					if (local) streamWriter.Close(); else { sasts.Close(); sasfserv.DeassignFileref("SASTemp"); }
					return false;
				}

				//get spatial reference of the shape field for writing metadata dataset
				fClass = featlayer.FeatureClass;
				fields = fClass.Fields;
				field = fields.get_Field(fClass.FindField(fClass.ShapeFieldName));
				newPCoordsys = null;
				newGCoordsys = null;
				spatref = field.GeometryDef.SpatialReference;
				spatrefInfo = (ISpatialReferenceInfo)field.GeometryDef.SpatialReference;


				//create metadata dataset
				int CatStart = DSname.IndexOf(".") + 1;
				int catSize = DSname.Length - CatStart;
				catmetads = DSname.Substring(0, CatStart);
				// Keeps the text after the first "." and caps it at 27 characters, so with "_meta"
				// added the member name stays at 32 or fewer; a two-level name "mylib.roads" gives
				// catmetads "mylib." and NewName "roads". With no "." IndexOf gives -1, CatStart
				// is 0, and the prefix is empty.
				NewName = DSname.Substring(CatStart, System.Math.Min(catSize,27));


				// Construct the SAS code for the meta data set
				meta = catmetads + NewName + "_meta";
				coord = "data " + meta + ";\ninfile datalines dsd;\nlength CSName $40;";

				if(local)
					streamWriter.WriteLine(coord);
				else
					sasts.Write(coord);

				if (spatref is IGeographicCoordinateSystem)
				{
					newGCoordsys = (IGeographicCoordinateSystem)spatref;
					coord = "label CSName='Geographic Coordinate System Name';";

					if(local)
						streamWriter.WriteLine(coord);
					else
						sasts.Write(coord);
				}
				else if (spatref is IProjectedCoordinateSystem)
				{
					newPCoordsys = (IProjectedCoordinateSystem)spatref;
					coord = "label CSName='Projected Coordinate System Name';";

					if(local)
						streamWriter.WriteLine(coord);
					else
						sasts.Write(coord);
				}
				else
				{
					coord = "label CSName='Coordinate System Name';";

					if(local)
						streamWriter.WriteLine(coord);
					else
						sasts.Write(coord);
				}

				// The "/" in the input statement takes CSName and Units from two consecutive
				// datalines rows, which matches the "\n" placed between the two values below.
				coord = "length Units $20;\nlabel Units='Planar Distance Units';\ninput CSName $ 1 - 40 /\n\tUnits $ 1-20;\ndatalines;";

				if(local)
					streamWriter.WriteLine(coord);
				else
					sasts.Write(coord);


				//only one line (cs and unit)
				if (spatref is IGeographicCoordinateSystem)
				{
					// The name and the unit are each a single datalines row; values over 40 and 20
					// characters are cut by the column ranges.
					coord = newGCoordsys.Name + "\n" + newGCoordsys.CoordinateUnit.Name;

					if(local)
						streamWriter.WriteLine(coord);
					else
						sasts.Write(coord);
				}
				else if (spatref is IProjectedCoordinateSystem)
				{
					coord = newPCoordsys.Name + "\n" + newPCoordsys.CoordinateUnit.Name;

					if(local)
						streamWriter.WriteLine(coord);
					else
						sasts.Write(coord);
				}
				else
				{
					// Used when the shape field's spatial reference is neither geographic nor
					// projected.
					coord = "Unknown Coordinate System\n Unknown Units";

					if(local)
						streamWriter.WriteLine(coord);
					else
						sasts.Write(coord);
				}

				coord = ";run;";

				if(local)
					streamWriter.WriteLine(coord);
				else
					sasts.Write(coord);
				
				// create SAS dataset
				if (featlayer.FeatureClass.ShapeType == esriGeometryType.esriGeometryPoint)
					coord = "data " +  (Append ? "newds" : DSname) + ";\ninfile datalines dsd;\ninput ObjectID X Y;\ndatalines;";
				else
					coord = "data " +  (Append ? "newds" : DSname) + ";\ninfile datalines dsd;\ninput ObjectID Segment X Y;\ndatalines;";

				if(local)
				{
					// With Append, the existing rows are copied to WORK.tempds and the data step
					// below writes WORK.newds; the two are joined into DSname after the datalines.
					if(Append)
						streamWriter.WriteLine("data tempds; set " + DSname + ";run;");

					streamWriter.WriteLine(coord);
				}
				else
				{
					if(Append)
						sasts.Write("data tempds; set " + DSname + ";run;");

					sasts.Write(coord);
				}


				StringBuilder coordsb = new StringBuilder();

				//loop through features
				feat = featcur.NextFeature();
				while (feat != null)
				{
					if (featlayer.FeatureClass.ShapeType == esriGeometryType.esriGeometryPoint)
					{
						pnt = (IPoint)feat.Shape;
						// A point whose X or Y cannot be read is still written, with 0,0
						// coordinates, so each feature keeps a row. Coordinates are written in the
						// invariant form, so a decimal comma never splits them.
						try
						{
							coord = string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", feat.OID, pnt.X, pnt.Y);
						}
						catch
						{
							coord = feat.OID + "," + 0 + "," + 0;
						}

						if(local)
							streamWriter.WriteLine(coord);
						else
							sasts.Write(coord);
					}
					else
					{
						Gcol = (IGeometryCollection)feat.Shape;

						for (int indFeat = 0; indFeat < Gcol.GeometryCount; indFeat++)
						{
							pcol = (IPointCollection)Gcol.get_Geometry(indFeat);

							for (int indPnt = 0; indPnt < pcol.PointCount; indPnt++)
							{
								// Segment is 1-based, one per part of the line or polygon, so rows
								// can be regrouped into parts after loading.
								coord = string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", feat.OID, indFeat + 1, pcol.get_Point(indPnt).X, pcol.get_Point(indPnt).Y);

								// The builder is reset at the start of every part, so each write
								// holds only the points of the current part.
								if (indPnt == 0)
									coordsb.Remove(0, coordsb.Length);
								// The final point gets no trailing newline; the local WriteLine or
								// the next datalines row ends the line.
								if (indPnt == pcol.PointCount - 1)
									coordsb.Append(coord);
								else
									coordsb.Append(coord + "\n");
							}

							if(local)
								streamWriter.WriteLine(coordsb.ToString());
							else
								sasts.Write(coordsb.ToString());
						}
					}

					feat = featcur.NextFeature();
				}

				if(local)
				{
					streamWriter.WriteLine(";run;");

					// Combine the previous rows with the new ones in the main data set
					if(Append)
						streamWriter.WriteLine("data " + DSname + "; set tempds newds ;run;");

					streamWriter.Close();	// File is created and what we just wrote is flushed
					fileStreamObj.Close();
				}
				else
				{
					sasts.Write(";run;");

					// Combine the previous rows with the new ones in the main data set
					if(Append)
						sasts.Write("data " + DSname + "; set tempds newds ;run;");

					sasts.Close();	// File is created and what we just wrote is flushed
					// The name here has a trailing space, unlike the "SASTemp" assigned above.
					sasfserv.DeassignFileref("SASTemp ");
				}

				// Execute the created SAS code stored as a program
				try
				{
					SASServer.Log = logFile;

					// The program runs only after the stream is closed, because the file has to be
					// complete first.
					if (!SASServer.ExecuteStoredProcess(SASServer.Workspace, filename))
					{
						ErrorMsg = "Coordinate export failed: " + SASServer.ErrorMsg;
						Error = true;
						return false;
					}
				}
				catch(Exception e)
				{
					ErrorMsg = "Coordinate export failed. " + e.Message;
					Error = true;
					return false;
				}
				//end sas code
			}
			catch(Exception e)
			{
				ErrorMsg = "Coordinate export failed. " + e.Message;
				Error = true;
				if (streamWriter != null) streamWriter.Close();
				if (sasts != null) sasts.Close();
				if (metaRef != null) sasfserv.DeassignFileref("SASTemp");
				return false;
			}

			return true;
		}

	}
}
