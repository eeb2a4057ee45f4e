/*
 * Reads function help from an XML rules guide and queries a TM1 server for cube and dimension
 * names. TM1HelpRuleTransform.GetRules walks the guide's top-level nodes in document order and
 * folds them into TM1Function objects, one per run of nodes with the same function name.
 * Tm1ApiFuncs wraps Tm1ApiDef calls: each query creates one or two value pools from the user
 * handle, fetches list counts and items into them, copies the names out as strings, then destroys
 * the pools. It writes progress and errors to the Windows Application event log through Logger.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;
using System.Reflection;

namespace Lanrovan.Controls
{
	// --- rule transforms ---
	//
	public class TM1HelpRuleTransform
	{
        public TM1HelpRuleTransform() { }

        public ArrayList rules(XmlDocument helpDoc)
        {
            ArrayList funcs = new ArrayList();
            return funcs;
        }

        // Read new rules guide XML file
        public ArrayList GetRules()
        {
            ArrayList funcs = new ArrayList();
            string Path;
            // Strips the file name from the calling assembly's path, leaving its directory without
            // a trailing separator.
            Path = System.Reflection.Assembly.GetCallingAssembly().Location;
            int i = Path.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
            Path = Path.Substring(0, i);
            
            // The guide is looked up per UI language in a Manuals folder beside the assembly's
            // folder. For a culture whose three-letter name is "eng" and an assembly in ...\bin,
            // this gives ...\bin\..\Manuals\eng\TM1 Rules Guide.xml.
            string lang = System.Globalization.CultureInfo.CurrentCulture.ThreeLetterISOLanguageName;
            Path = Path + "\\..\\Manuals\\" + lang + "\\TM1 Rules Guide.xml";
            if (!System.IO.File.Exists(Path))
            {
                return funcs;
            }

            XmlDocument xmlDoc = new XmlDocument();
            try
            {
                xmlDoc.Load(Path);
            }
            catch
            {
                return funcs;
            }


            ArrayList argument_strs = new ArrayList();

			// These accumulate the current function's fields across sibling nodes until a
			// different function name is seen. Params and HelpId are never filled from the XML and
			// stay empty.
			string Name, PopHelp, Params, HelpId, Type, Help;
			string Arg_name, Arg_help, Arg_id, Arg_TM1type;

            Name = "";
            PopHelp = "";
            Params = "";
            HelpId = "";
            Type = "";
            Help ="";
			Arg_name = "";
			Arg_help = "";
			Arg_id = "";
			Arg_TM1type = "";

			string cur_func = "";
			string syntax = "";
			string examples = "";

			XmlNode root = xmlDoc.SelectSingleNode("/XML");
			XmlNodeList Tables;
			XmlNode Table;
			// RowNum tracks which table of ConsolidateChildren is being read. It is 1 for its
			// argument table, and 2 afterwards, when further tables feed the examples instead.
			int RowNum = 1;
			int TableRowNum = 0;

            try
            {
                // If the document has no /XML element, root is null and the exception is swallowed
                // below, giving an empty list.
                foreach (XmlNode node in root.ChildNodes)
			    {
				    switch (node.Name)
				    {
					    case "FM-FunctionName":
						    Name = node.InnerText.Trim();
						    if (cur_func == "") // initial function name
						    {
							    cur_func = Name;
						    }
						    else if (cur_func != Name) // end of prior function
						    {
							    // A name change closes the previous function, so repeated nodes
							    // with the same name keep adding to one function. RowNum is reset
							    // here so ConsolidateChildren handling starts fresh.
							    funcs.Add(new TM1Function(cur_func, PopHelp, Params, HelpId, Type, Help, syntax, examples, argument_strs));
							    cur_func = Name;
							    PopHelp = "";
							    Params = "";
							    HelpId = "";
							    syntax = "";
							    examples = "";
							    Type = "";
							    Help = "";
							    RowNum = 1;
							    argument_strs.Clear();
						    }
						    break;
					    case "FM-FunctionDescription":
						    Help = node.InnerText.Trim();
						    PopHelp = node.InnerText.Trim();
						    break;
					    case "FM-SyntaxText":
						    syntax = node.InnerText.Trim();
						    break;
					    case "FM-ExampleText":
						    // Several example nodes are joined with newlines.
						    if (examples != "") examples += "\n";
							    examples += node.InnerText.Trim();
						    break;
					    case "TABLE":
						    // Trace for ConsolidateChildren: its first TABLE has RowNum 1, so it
						    // goes to the else branch, sets RowNum to 2 and is parsed as
						    // arguments. Each later TABLE for it appends every FM-TableText to the
						    // examples on new lines.
						    if (cur_func == "ConsolidateChildren" && RowNum == 2)
						    {
							    Tables = node.SelectNodes("./ROW/CELL/FM-TableText");
							    foreach (XmlNode TableData in Tables)
							    {
								    examples = examples + "\n" + TableData.InnerText.Trim();
							    }
						    }
						    else
						    {
							    if (cur_func == "ConsolidateChildren")
							    {
								    RowNum = 2;
							    }
							    if (cur_func == "DAY") // the syntax and the other params are in the same location so recognize this function
							    {
							       Tables = node.SelectNodes("./ROW/CELL/FM-TableText");
							       Arg_name = Tables[0].InnerText.Trim();
							       Table = node.SelectSingleNode("./ROW/CELL/FM-ArgumentDescription");
							       Arg_help = Table.InnerText.Trim();
							    }
							    else if (cur_func != "")
							    {
								    // Each child of the table is taken as one argument row. Its
								    // name comes from the FM-ArgumentName cell, and its help from
								    // all FM-ArgumentDescription cells joined without separators.
								    // A row lacking FM-ArgumentName leaves Table null, and the
								    // resulting exception ends parsing.
								    foreach (XmlNode TableData in node.ChildNodes)
								    {
									    Arg_help = "";
									    Table = TableData.SelectSingleNode("./CELL/FM-ArgumentName");
									    Arg_name= Table.InnerText.Trim();
									    Tables = TableData.SelectNodes("./CELL/FM-ArgumentDescription");
									    for (TableRowNum = 0; TableRowNum < Tables.Count; TableRowNum++)
									    {
										    Arg_help += Tables[TableRowNum].InnerText.Trim();
									    }
									    Arg_id = "";
									    Arg_TM1type = "";
									
									    // The description fills both PopHelp and Help; the id,
									    // type, TM1 type and lookup rule are all empty strings.
									    argument_strs.Add(new TM1FunctionArgument(Arg_name, Arg_help, Arg_id, "", "", Arg_help, Arg_TM1type));
								    }
							    }
						    }
						    break;
				    }
			    }
        
                // Adds the last function, since no following name change closes it. If no
                // FM-FunctionName appeared, this entry has an empty name.
                funcs.Add(new TM1Function(cur_func, PopHelp, Params, HelpId, Type, Help, syntax, examples, argument_strs));
                argument_strs.Clear();
            }
            catch (Exception)
            {
            }

			return funcs;
		}
    }

    public class Tm1ApiFuncs
    {
        private string logName = "Application";
        private string logSource = "TM1RuleEdit";
        /// <summary>
        /// Levels passed to Logger, which maps 4 to Information, 2 to Warning and any other value
        /// to Error.
        /// </summary>
        public const int LOG_TRACE = 4;
        public const int LOG_WARN  = 2;
        public const int LOG_ERROR = 1;

        System.Diagnostics.EventLog evt;

        public void Logger(String st, Int32 level)
        {
            System.Diagnostics.EventLogEntryType evtType = System.Diagnostics.EventLogEntryType.Error;
            switch (level)
            {
                case LOG_TRACE:
                    evtType = System.Diagnostics.EventLogEntryType.Information;
                    break;
                case LOG_WARN:
                    evtType = System.Diagnostics.EventLogEntryType.Warning;
                    break;
                default: break;
            }
            // LOG_LEVEL is LOG_WARN (2) and the test is against LOG_ERROR (1), so every call
            // writes an entry whatever its level, trace messages included.
            if (LOG_LEVEL > LOG_ERROR)
            {
                evt.WriteEntry(st, evtType);
            }
        }

		private  Int32 LOG_LEVEL = LOG_WARN;
	
		public Tm1ApiFuncs() 
		{	
            // Entries go to the Application log under the TM1RuleEdit source. The log object is
            // created once and reused by every Logger call.
            evt = new System.Diagnostics.EventLog(logName);
            evt.Source = logSource;
        }

		// -- get member names --
		
        public StringCollection GetCubeNames(Int32 hServer, Int32 hUser)
        {
            StringCollection cubeNames = new StringCollection();

            try
            {
                Logger("GetCubeNames hServer: " + hServer, LOG_TRACE);
                Int32 Mbr;
                Int32 i;
                Int32 cubeCount = 0;
                Int32 hObjList;
                Int32 cubeProp;
                Int32 hPool1 = 0;		//1st pool
                Int32 hPool2 = 0;		//2nd pool

                if (hServer <= 0)
                {
                    return cubeNames;
                }
                hPool1 = Tm1ApiDef.TM1ValPoolCreate(hUser);
                if (hPool1 <= 0)
                {
                    return cubeNames;
                }
                Logger("GetCubeNames First Pool Created", LOG_TRACE);
                // The count comes back as a value handle, and it is read as the number of cubes
                // only when it isn't an error value.
                hObjList = Tm1ApiDef.TM1ObjectListCountGet(hPool1, hServer, Tm1ApiDef.TM1ServerCubes());
                if (Tm1ApiDef.TM1ValType(hUser, hObjList) != Tm1ApiDef.TM1ValTypeError())
                {
                    //get all cube names
                    cubeCount = Tm1ApiDef.TM1ValIndexGet(hUser, hObjList);
                    Logger("GetCubeNames Total cubes" + cubeCount, LOG_TRACE);
                    // A second pool receives only the name values, so its positions line up with
                    // the cube order. The list indexes and cube handles stay in the first pool.
                    hPool2 = Tm1ApiDef.TM1ValPoolCreate(hUser);
                    if (hPool2 <= 0)
                    {
                        Tm1ApiDef.TM1ValPoolDestroy(hPool1);
                        return cubeNames;
                    }
                    Logger("GetCubeNames past pool2", LOG_TRACE);
                    cubeProp = 0;
                    // List indexes run from 1 to cubeCount, while the pool is read from position 0
                    // below. With 3 cubes, indexes 1, 2, 3 are expected to fill pool positions 0,
                    // 1, 2.
                    for (i = 1; i <= cubeCount; ++i)
                    {
                        cubeProp = Tm1ApiDef.TM1ObjectListHandleByIndexGet(hPool1, hServer, Tm1ApiDef.TM1ServerCubes(), Tm1ApiDef.TM1ValIndex(hPool1, i));
                        Mbr = Tm1ApiDef.TM1ObjectPropertyGet(hPool2, cubeProp, Tm1ApiDef.TM1ObjectName()); // get names as strings
                        Logger("GetCubeNames first loop: " + Mbr, LOG_TRACE);
                    }

                    string n = "";
                    for (i = 0; i < cubeCount; ++i)
                    {
                        // Reuses hObjList for the name value at position i; values that are not
                        // strings are skipped.
                        hObjList = Tm1ApiDef.TM1ValPoolGet(hPool2, i);
                        Logger("GetCubeNames 2nd loop, retval:" + hObjList, LOG_TRACE);
                        if (Tm1ApiDef.TM1ValTypeIsString(hUser, hObjList))
                        {
                            n = Tm1ApiDef.TM1ValStringGetW(hUser, hObjList);
                            if (n != null)
                            {
                                n = n.Trim();
                                if (n != ")")		// weird NULL_CUBE thing
                                    cubeNames.Add(n);
                            }
                        }
                    }
                }

                // hPool2 stays 0 when the count was an error value, so the check below skips
                // destroying it.
                if (hPool1 > 0)
                {
                    Tm1ApiDef.TM1ValPoolDestroy(hPool1);
                }
                if (hPool2 > 0)
                {
                    Tm1ApiDef.TM1ValPoolDestroy(hPool2);
                }
                Logger("returning names", LOG_TRACE);

            }
            catch (Exception)
            {
                Logger("debug handler: getCubeNames() exception", LOG_ERROR);
            }

            return cubeNames;
        }

        #region dimensions

        /// <summary>
        /// Returns an empty collection for non-positive handles, an empty cube name, a pool that
        /// can't be created, or a name that doesn't resolve to an object. One pool holds every
        /// value, the cube name included, and is destroyed at the end.
        /// </summary>
        public StringCollection GetDims(String cubeName, Int32 hUser, Int32 hServer)
        {
            Int32 hDimName;
            Int32 hColl;
            Int32 hPool = 0;
            Int32 i, t;
            Int32 hDims;
            Int32 hDim;
            Int32 hDimProp;
            String dim_name = "";

            Logger("Tm1ApiFuncs.GetCubeDims: Enter", LOG_TRACE);

            StringCollection dimNames = new StringCollection();

            if (hUser <= 0 || hServer <= 0 || cubeName.Length == 0)
            {
                return dimNames;
            }

            hPool = Tm1ApiDef.TM1ValPoolCreate(hUser);
            if (hPool <= 0)
            {
                return dimNames;
            }
            // The cube is looked up by name, so the name must first be wrapped as a string value
            // in the pool.
            hDimName = Tm1ApiDef.TM1ValStringW(hPool, cubeName, 0);
            hColl = Tm1ApiDef.TM1ObjectListHandleByNameGet(hPool, hServer, Tm1ApiDef.TM1ServerCubes(), hDimName);
            if (Tm1ApiDef.TM1ValTypeObject() == Tm1ApiDef.TM1ValType(hUser, hColl))
            {
                Logger("Tm1ApiFuncs.GetCubeDims: have cube handle", LOG_TRACE);
                hDims = Tm1ApiDef.TM1ObjectListCountGet(hPool, hColl, Tm1ApiDef.TM1CubeDimensions());
                if (Tm1ApiDef.TM1ValTypeIndex() == Tm1ApiDef.TM1ValType(hUser, hDims))
                {
                    Int32 dimCount = Tm1ApiDef.TM1ValIndexGet(hUser, hDims);
                    try
                    {
                        // Dimensions are indexed from 1. An error handle for one index is logged
                        // and that dimension skipped, and the loop goes on to the next.
                        for (i = 1; i <= dimCount; ++i)
                        {
                            t = Tm1ApiDef.TM1ValIndex(hPool, i);
                            hDim = Tm1ApiDef.TM1ObjectListHandleByIndexGet(hPool, hColl, Tm1ApiDef.TM1CubeDimensions(), t);
                            if (Tm1ApiDef.TM1ValType(hUser, hDim) == Tm1ApiDef.TM1ValTypeError())
                            {
                                Tm1ApiDef.Logger("Tm1ApiFuncs.GetCubeDims.hDim:", LOG_ERROR);
                            }
                            else
                            {
                                hDimProp = Tm1ApiDef.TM1ObjectPropertyGet(hPool, hDim, Tm1ApiDef.TM1ObjectName()); // get names as strings
                                if (Tm1ApiDef.TM1ValTypeIsString(hUser, hDimProp))
                                {
                                    // The name is copied into a 255-space buffer passed by
                                    // reference. TrimEnd with an empty char array trims trailing
                                    // white space, which removes any leftover padding.
                                    dim_name = new String(' ', 255);
                                    Tm1ApiDef.TM1ValStringGet_CSHW(hUser, hDimProp, ref dim_name);
                                    dim_name = dim_name.TrimEnd(new char[] { });
                                    dimNames.Add(dim_name);
                                }
                            }
                        }
                    }
                    catch( Exception exc )
                    {
                        Tm1ApiDef.Logger("Tm1ApiFuncs.GetCubeDims: " + exc.Message, LOG_ERROR);
                    }
                }
            }

            if (hPool > 0)
            {
                Tm1ApiDef.TM1ValPoolDestroy(hPool);
            }
            Logger("Tm1ApiFuncs.GetCubeDims: returning dims", LOG_TRACE);
            return dimNames;
        }

        /// <summary>
        /// Takes the same steps as the cube overload, but over the server's dimension list, so it
        /// returns the names of all dimensions on the server. Here the whole loop sits inside the
        /// try, and errors go to this class's Logger.
        /// </summary>
        public StringCollection GetDims(Int32 hUser, Int32 hServer)
        {
            StringCollection dimNames = new StringCollection();

            String dim_name = "";

            Int32 hPool = 0;
            Int32 hColl;
            Int32 hDims;
            Int32 hDimProp;
            Int32 i;
            Int32 t;

            Logger("Tm1ApiFuncs.GetServerDims: enter", LOG_TRACE);

            if (hUser <= 0 || hServer <= 0)
            {
                return dimNames;
            }

            hPool = Tm1ApiDef.TM1ValPoolCreate(hUser);
            if (hPool <= 0)
            {
                return dimNames;
            }
            try
            {
                hDims = Tm1ApiDef.TM1ObjectListCountGet(hPool, hServer, Tm1ApiDef.TM1ServerDimensions());
                if (Tm1ApiDef.TM1ValTypeIndex() == Tm1ApiDef.TM1ValType(hUser, hDims))
                {
                    Int32 dimCount = Tm1ApiDef.TM1ValIndexGet(hUser, hDims);
                    for (i = 1; i <= dimCount; ++i)
                    {
                        t = Tm1ApiDef.TM1ValIndex(hPool, i);
                        hColl = Tm1ApiDef.TM1ObjectListHandleByIndexGet(hPool, hServer, Tm1ApiDef.TM1ServerDimensions(), t);
                        if (Tm1ApiDef.TM1ValType(hUser, hColl) == Tm1ApiDef.TM1ValTypeError())
                        {
                            Tm1ApiDef.Logger("Tm1ApiFuncs.GetServerDims.hDim:", LOG_ERROR);
                        }
                        else
                        {
                            hDimProp = Tm1ApiDef.TM1ObjectPropertyGet(hPool, hColl, Tm1ApiDef.TM1ObjectName());
                            if (Tm1ApiDef.TM1ValTypeIsString(hUser, hDimProp))
                            {
                                dim_name = new String(' ', 255);
                                Tm1ApiDef.TM1ValStringGet_CSHW(hUser, hDimProp, ref dim_name);
                                dim_name = dim_name.TrimEnd(new char[] { });
                                dimNames.Add(dim_name);
                            }
                        }
                    }
                }
            }
            catch( Exception exc )
            {
                Logger("Tm1ApiFuncs.GetServerDims: tm1 exception - "+exc.Message, LOG_ERROR);
            }

            if (hPool > 0)
            {
                Tm1ApiDef.TM1ValPoolDestroy(hPool);
            }
            Logger("Tm1ApiFuncs.GetServerDims: returning dims", LOG_TRACE);
            return dimNames;
        }


        #endregion dimensions

    }
}
