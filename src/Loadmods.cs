using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;
using Autodesk.Windows;


namespace AceLoader
{
    /// <summary>
    /// Helper class to load desired ARX modules.
    /// </summary>
    public class Loadmods
    {
        /// <summary>
        /// This method loads all the ARX and .NET modules listed in the
        /// Acade.RX load file. Modules that could not be loaded are reported
        /// on the command line.
        /// </summary>
        public static bool LoadWDARXModules()
        {
            // This is taken before the try block, so it needs an active document. The catch below
            // does not cover this line.
            Editor edAcede = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            try
            {
                string fName = string.Empty;
                string fPath = APP_LOAD_FILE;

             
                // First look in the root directory
                try
                {
                    // FindFile reports a miss by throwing with ErrorStatus.FileNotFound, not by
                    // returning null. bAcade records that the load file was found.
                    fName = HostApplicationServices.Current.FindFile(fPath, null, FindFileHint.Default);
                    bAcade = true;
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {
                    //if the load file was not found in the search path
                    if (ex.ErrorStatus == ErrorStatus.FileNotFound)
                    {
                        // Check the Acade folder
                        {
                            try
                            {
                                // This is the fallback path. If it fails too, nothing is loaded,
                                // bAcade is false and the caller skips the rebranding.
                                fName = HostApplicationServices.Current.FindFile(@"..\Acade\" + fPath, null, FindFileHint.Default);
                                bAcade = true;

                            }
                            catch
                            {
                                edAcede.WriteMessage(AceLoaderRes.IDS_MODFILE_ERR + "\n");
                                bAcade = false;
                                return false;
                            }

                        }
                    }
                    else
                    {
                        // Any other lookup error goes to the outer catch, which reports a general
                        // failure and returns false.
                        throw;
                    }

                }

                // This holds only entries without the '?' prefix. A failed path lookup or
                // extension check stores the raw line; a failed load stores the resolved path.
                List<string> unloadedModules = new List<string>();
                // Read the Acade.rx file
                FileStream fs = new FileStream(fName, FileMode.Open, FileAccess.Read);
                // Disposing the FileStream closes the file. The StreamReader on it is not disposed
                // separately.
                using (fs)
                {
                    edAcede.WriteMessage(AceLoaderRes.IDS_ARXLOAD_LAPP + "\n");
                    StreamReader sr = new StreamReader(fs);
                    string sLine = string.Empty;
                    string sTmp = string.Empty;
                    while ((sLine = sr.ReadLine()) != null)
                    {
                        // Skip if blank
                        if (sLine.Length > 0)
                        {  // See if comment
                            sTmp = sLine.Trim();
                            // Lines starting with ';' or '\0', and below with "//", are comments
                            // and are skipped.
                            if (sTmp.Length > 0 && sTmp[0] != ';' && sTmp[0] != '\0')
                            {
                                if (sTmp[0] != '/' || sTmp.Length < 2 || sTmp[1] != '/')
                                {
                                    //See if it is optional (?-prefix); failures of optional modules are not reported
                                    short iCounter = 0;
                                    // Counts the leading '?' marks and any whitespace after them.
                                    // Example: "? foo.arx" gives iCounter 2, so "foo.arx" is
                                    // looked up as an optional entry.
                                    while (iCounter < sTmp.Length && (sTmp[iCounter] == '?' || iCounter > 0 && char.IsWhiteSpace(sTmp[iCounter])))
                                        iCounter++;
                                    // This is true for required entries (no '?' prefix). Only
                                    // those are reported when they fail.
                                    bool justLoad = iCounter == 0;
                                    // Find name of file using standard search path
                                    string fileName = string.Empty;
                                    try
                                    {
                                        if (iCounter > 0)
                                        {
                                            fileName = HostApplicationServices.Current.FindFile(sTmp.Substring(iCounter), null, FindFileHint.Default);

                                        }
                                        else
                                        {
                                            fileName = HostApplicationServices.Current.FindFile(sTmp, null, FindFileHint.Default);
                                        }
                                    }
                                    catch (Autodesk.AutoCAD.Runtime.Exception)
                                    {
                                        // Add
                                        if (justLoad)
                                        {
                                            unloadedModules.Add(sTmp);
                                        }
                                        continue;
                                    }
                                    string sFullName = sTmp.ToLower();
                                    // The extension is lower-cased, so ".ARX" and ".DLL" are
                                    // loaded like ".arx" and ".dll".
                                    string fileExt = Path.GetExtension(fileName).TrimStart('.').ToLower();  // 'TrimStart' method removes any occurrences of '.' from the beginning of the returned string
                                    if (fileExt == "arx")
                                    {
                                        //These modules are loaded only if their dependent modules can be found

                                        if (fileName.ToLower().Contains("aceaddin.arx") || fileName.ToLower().Contains("aceetransmit.arx"))
                                        {
                                            // If any of the four dependencies is missing or its
                                            // lookup throws, the module is skipped without being
                                            // reported, even when it is required.
                                            try
                                            {
                                                sFullName = HostApplicationServices.Current.FindFile("vaac_addin.arx", null, FindFileHint.ARXApplication);
                                                if (sFullName == null
                                                   || sFullName == string.Empty)
                                                {
                                                    continue;
                                                }
                                                sFullName = HostApplicationServices.Current.FindFile("vaac_service.arx", null, FindFileHint.ARXApplication);
                                                if (sFullName == null
                                                   || sFullName == string.Empty)
                                                {
                                                    continue;
                                                }
                                                sFullName = HostApplicationServices.Current.FindFile("VaAc_startupUI.arx", null, FindFileHint.ARXApplication);
                                                if (sFullName == null
                                                   || sFullName == string.Empty)
                                                {
                                                    continue;
                                                }
                                                sFullName = HostApplicationServices.Current.FindFile("VaAc_Verticals.arx", null, FindFileHint.ARXApplication);
                                                if (sFullName == null
                                                   || sFullName == string.Empty)
                                                {
                                                    continue;
                                                }
                                            }
                                            catch (Autodesk.AutoCAD.Runtime.Exception)
                                            {
                                                continue;
                                            }
                                        }
                                        try
                                        {
                                            // Load failures are recorded with the resolved full
                                            // path, while lookup failures keep the raw line.
                                            SystemObjects.DynamicLinker.LoadModule(fileName, false, false);
                                        }
                                        catch
                                        {
                                            // Add
                                            if (justLoad)
                                            {
                                                unloadedModules.Add(fileName);
                                            }
                                            continue;
                                        }
                                        // Loading without an exception is not enough. The module
                                        // must also be registered under its file name, or it is
                                        // reported.
                                        string sName = Path.GetFileName(fileName);
                                        // Bad if no entry
                                        if (SystemObjects.DynamicLinker.IsModuleLoaded(sName) == false)
                                        {
                                            // Add
                                            if (justLoad)
                                            {
                                                unloadedModules.Add(fileName);
                                            }
                                        }
                                    }
                                    else if (fileExt == "dll")
                                    {
                                        try
                                        {
                                            // .NET assemblies go through ExtensionLoader, with the
                                            // same two-step check as ARX modules.
                                            ExtensionLoader.Load(fileName);
                                        }
                                        catch
                                        {
                                            // Add
                                            if (justLoad)
                                            {
                                                unloadedModules.Add(fileName);
                                            }
                                            continue;
                                        }
                                        string sName = Path.GetFileName(fileName);
                                        // Bad if no entry
                                        if (ExtensionLoader.IsLoaded(sName) == false)
                                        {
                                            // Add
                                            if (justLoad)
                                            {
                                                unloadedModules.Add(fileName);
                                            }
                                        }
                                    }
                                    //Not a valid arx or dll file, add it to the list of faulty modules
                                    else if (justLoad)
                                    {
                                        // An entry whose extension is neither arx nor dll is never
                                        // loaded.
                                        unloadedModules.Add(sTmp);
                                    }
                                }
                            }
                        }
                    }
                }
                // All problems modules
                if (unloadedModules.Count > 0)
                {
                    // Prints a header message, then one failed entry per line.
                    edAcede.WriteMessage(AceLoaderRes.IDS_ARXLOAD_ULM + "\n");
                    foreach (string sbad in unloadedModules)
                        edAcede.WriteMessage(sbad + "\n");

                }
            //finished
            edAcede.WriteMessage(AceLoaderRes.IDS_ARXLOAD_LAC + "\n");

                // Returns true even when some modules failed. It returns false only when the load
                // file was not found or an exception reached the outer catch.
                return true;
            }

            catch
            {
                // This covers read errors, rethrown lookup errors and anything thrown while
                // parsing a line. The rest of the file is then not processed.
                edAcede.WriteMessage(AceLoaderRes.IDS_ARXLOAD_UOA + "\n");
                edAcede.WriteMessage(AceLoaderRes.IDS_ARXLOAD_AENTLOADED + "\n");
                return false;
            }
        }

        /// <summary>
        /// This method loads the Express ARX modules, provided all of them
        /// can be found and none of them is loaded yet.
        /// </summary>
        public static bool LoadAcetARXModules()
        {

            //Strings related to ACE .arx modules
            string[] sSearchARX = new string[] { @"..\Express\ctextapp.arx", @"..\Express\dimsio.arx", 
            @"..\Express\leaderex.arx", @"..\Express\mocoro.arx", @"..\Express\sysvdlg.arx" };
            // Scan the search path for all the .arx files which are specified above

            IList<string> fileModules = new List<string>();

            // All or nothing: if any module cannot be located, none is loaded and false is
            // returned.
            foreach (string sArx in sSearchARX)
            {
                try
                {
                    fileModules.Add(HostApplicationServices.Current.FindFile(sArx, null, FindFileHint.ARXApplication));
                }
                catch (System.Exception)
                {
                    return false;
                }
            }


            if (sSearchARX.Length != fileModules.Count)

            {
                return false;
            }

            // Now, make sure none of the specified file paths are null or empty
            foreach (string fname in fileModules)
            {

                // A null or empty path from FindFile also aborts the whole load.
                if (string.IsNullOrEmpty(fname))
                {
                    return false;
                }
            }
            // Check that the modules exist;
            foreach (string fname in fileModules)
            {
                if (!System.IO.File.Exists(fname))
                {
                    return false;
                }
            }

            // Also, we want to make sure none of the current modules are already
            // loaded
            foreach (string fname in fileModules)
            {
                // If even one module is already loaded, none is loaded again. The set is either
                // loaded together here or left as it is.
                if (SystemObjects.DynamicLinker.IsModuleLoaded(Path.GetFileName(fname)))
                {
                    return false;
                }
            }

            // All requirements met, load the modules;
            // Wrap each attempt in a try-catch because we want to attempt to load
            // as many as we can.
            foreach (string fname in fileModules)
            {
                // Once past the checks, a module that fails to load is ignored and the method
                // still returns true.
                try
                {
                    SystemObjects.DynamicLinker.LoadModule(fname, false, false);
                }
                catch (System.Exception )
                { }
            }

            // Return Success or failure
            return true;
        }


       // This property holds the name of the ACADE.rx file
       public static string APP_LOAD_FILE = @"acade.rx";

       /// <summary>
       /// LoadWDARXModules sets this to true when the load file was found on the search path or
       /// under ..\Acade, and to false when both lookups failed. It is passed to the InfoCenter
       /// search.
       /// </summary>
       public static bool bAcade = false;

    }

}
