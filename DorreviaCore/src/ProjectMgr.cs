using System;
using System.IO;
using System.Collections.Generic;
using Dorrevia.Framework;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using Dorrevia.Utility;
using System.Linq;
using System.Collections.Specialized;
using System.Collections;

namespace Dorrevia.Core
{
    [ExcludeFromCodeCoverage]
    public class ProjectMgr : IProjectMgr
    {
        #region VARIABLES
        private ILogFile mLogFile;
        private Dictionary<string, string> mProjectList = new Dictionary<string, string>();
        private OrderedDictionary mOrderedDictionary = new OrderedDictionary();
        #endregion

        #region CONSTRUCTOR
        public ProjectMgr()
        {
            mLogFile = new LogFile();
        }
        #endregion

        #region FUNCTIONS
        #region PUBLIC FUNCTIONS

        /*! ***************************************************************
         * \ingroup RecentProjectList
         * This funcationality is for removing project list if it's in old format. Init method will check if dll validates project list is in old format.
         * 
         * \note
         * \return ret returns 1 if sucess else returns negative error code.
         * ****************************************************************/
        public int Init()
        {
            // Starts at -105 and stays there when the legacy RecentProject.xml next to the
            // executable is missing or malformed, or when the conversion below throws.
            int ret = -105;
            string filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Appdata", "KoolProg") + "\\RecentProject.xml";
            Dictionary<string, string> projectList = new Dictionary<string, string>();
            // Conversion runs only when a well-formed list sits in the application base directory.
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\RecentProject.xml") && isValidXML(AppDomain.CurrentDomain.BaseDirectory + "\\RecentProject.xml"))
            {
                // A shared-folder file that already parses as XML is left untouched and counts as
                // success.
                if (!File.Exists(filePath) || !isValidXML(filePath))
                {
                    try
                    {
                        //Rename project file to txt
                        var file = new System.IO.FileInfo(filePath);
                        // MoveTo throws when the shared-folder file does not exist, so that case
                        // lands in the catch block and returns -105.
                        file.MoveTo(System.IO.Path.ChangeExtension(filePath, ".txt"));
                        string textFilePath = System.IO.Path.ChangeExtension(filePath, ".txt");


                        // FileShare.None keeps other processes out while the file is truncated and
                        // rewritten in place.
                        using (FileStream fs = new FileStream(textFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None))
                        {
                            //read the content directly from the file
                            StreamReader sr = new StreamReader(fs);
                            using (StreamWriter sw = new StreamWriter(fs))
                            {
                                // The whole content must be read before SetLength(0) truncates the
                                // stream, or the text is lost.
                                string json = sr.ReadToEnd();
                                fs.SetLength(0);
                                // Escaping every '&' also double-escapes entities that were
                                // already written as "&amp;" or "&#38;".
                                sw.Write(json.Replace("&", "&#38;"));
                            }
                        }
                        // The file goes back to its .xml name only after the writer has been
                        // disposed and the stream flushed.
                        System.IO.File.Move(textFilePath, System.IO.Path.ChangeExtension(textFilePath, ".xml"));
                        // If the escaped file still does not parse, it is overwritten with an
                        // empty project list.
                        if (!File.Exists(filePath) || !isValidXML(filePath))
                        {
                            ret = UpdateRecentFile(projectList);
                        }
                        else
                        {
                            ret = Constants.ERR_SUCCESS;
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception is swallowed and the method returns -105.
                        string temp = ex.Message.ToString();
                    }
                }
                else
                {
                    ret = Constants.ERR_SUCCESS;
                }
            }
            return ret;
        }
        /*! ***************************************************************
         * \ingroup RecentProjectList
         * This functionality is for getting project list values from recent projects file.
         * 
         * \param projectList has the list of projects(Key is the project path, value is project name).
         * 
         * \note
         * If the RecentProject.xml is not present then it returns an error.
         * \return ret returns 1 if sucess else returns negative error code.
         * ****************************************************************/
        public int GetRecentProjectList(out Dictionary<string, string> projectList)
        {
            // Return codes: -11 when the file is missing, -12 when it is empty, -15 when there is
            // no node list, -17 on any parse failure.
            int ret = 0;
            projectList = new Dictionary<string, string>();
            string filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Appdata", "KoolProg") + "\\RecentProject.xml";
            if (File.Exists(filePath))
            {
                FileInfo file = new FileInfo(filePath);
                if (file.Length > 0)
                {
                    try
                    {
                        XmlTextReader reader = new XmlTextReader(filePath);
                        // A null resolver stops external entities and DTD references from being
                        // fetched while loading.
                        reader.XmlResolver = null;
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.Load(reader);
                        reader.Close();

                        XmlElement root = xmlDoc.DocumentElement;
                        XmlNodeList nodes;
                        string selectStatement = "PROJECT";
                        nodes = root.SelectNodes(selectStatement);

                        if (nodes != null)
                        {
                            if (nodes.Count > 0)
                            {
                                string projectPath = string.Empty, projectName = string.Empty;
                                mOrderedDictionary.Clear();
                                for (int n = 0; n < nodes.Count; n++)
                                {
                                    XmlNode childNode = nodes[n];
                                    // A PROJECT element without a "name" or "value" attribute
                                    // throws here and the method returns -17.
                                    projectPath = childNode.Attributes["name"].Value;
                                    projectName = childNode.Attributes["value"].Value;
                                    // A duplicate path throws ArgumentException, which ends in -17
                                    // with the list only partly filled.
                                    projectList.Add(projectPath, projectName);
                                    // The ordered copy keeps file order, so most-recent-first is
                                    // preserved for the update methods.
                                    mOrderedDictionary.Insert(n, projectPath, projectName);
                                }
                                // mProjectList is replaced only when at least one node was read.
                                // With zero nodes the previous list stays in place.
                                mProjectList = projectList;
                            }
                            ret = Constants.ERR_SUCCESS;
                        }
                        else
                        {
                            ret = -15;
                        }
                    }
                    catch
                    {
                        ret = -17;
                    }
                }
                else
                {
                    ret = -12;
                }
            }
            else
            {
                ret = -11;
            }
            return ret;
        }
        /*! ***************************************************************
         * \ingroup RecentProjectList
         * This functionality is for updating values of project list when a new project is opened.
         * 
         * \param projectPath is file name of the project.
         * \param projectName is a parameter of the project.
         * \param projectList is a list of updated project lists.
         * 
         * \note
         * \return ret returns 1 if sucess else returns negative error code.
         * ****************************************************************/
        public int UpdateRecentProjects(String projectPath, String projectName, out Dictionary<string, string> projectList)
        {
            int ret = 0;
            projectList = new Dictionary<string, string>();
            // A null or empty path or name leaves the list unchanged and returns 0.
            if (!string.IsNullOrEmpty(projectName) && !string.IsNullOrEmpty(projectPath))
            {
                if (mProjectList.ContainsKey(projectPath))
                {
                    // The index into mProjectList is reused on mOrderedDictionary. This assumes
                    // both enumerate in the same order.
                    for (int i = 0; i < mProjectList.Count; i++)
                    {
                        if (projectPath == mProjectList.ElementAt(i).Key)
                        {
                            mOrderedDictionary.RemoveAt(i);
                            break;
                        }
                    }
                    // The field is nulled and then reassigned below, so the list is always
                    // non-null again on return.
                    mProjectList = null;
                }
                else if (mProjectList.Count >= 5)
                {
                    mOrderedDictionary.RemoveAt(mProjectList.Count - 1);
                    mProjectList = null;
                }
                // An existing entry moves to the front instead of being duplicated, because it was
                // removed above.
                mOrderedDictionary.Insert(0, projectPath, projectName);
                foreach (DictionaryEntry entry in mOrderedDictionary)
                {
                    projectList.Add(entry.Key as string, entry.Value as string);
                }
                mProjectList = null;
                mProjectList = projectList;
                ret = Constants.ERR_SUCCESS;
            }
            return ret;
        }
        public int SetRecentprojectList()
        {
            return Constants.ERR_SUCCESS;
        }
        /*! ***************************************************************
         * \ingroup RecentProjectList
         * This functionality update in Appdata folder the Recent project list when a new project is opened.
         * 
         * \param projectPath is file name of the project.
         * \param projectName is a parameter of the project.
         * \param maxProjects is maximum number of projects to be listed.
         * \note
         * If the RecentProject.xml is not present then it returns an error.
         * \return ret returns 1 if sucess else returns negative error code.
         * ****************************************************************/
        public int UpdateRecentProjects(String projectPath, String projectName, int MaxProjects)
        {
            int ret = 0;
            Dictionary<string, string> projectList = new Dictionary<string, string>();
            // The list is reloaded from disk first, so a missing or unreadable file makes this
            // return 0 without writing anything.
            if (!string.IsNullOrEmpty(projectName) && !string.IsNullOrEmpty(projectPath) && GetRecentProjectList(out projectList) == Constants.ERR_SUCCESS)
            {
                if (projectList.Count > 0)
                {

                    if (projectList.ContainsKey(projectPath))
                    {
                        for (int i = 0; i < projectList.Count; i++)
                        {
                            if (projectPath == projectList.ElementAt(i).Key)
                            {
                                mOrderedDictionary.RemoveAt(i);
                                break;
                            }
                        }
                    }
                    else if (projectList.Count >= MaxProjects)
                    {
                        mOrderedDictionary.RemoveAt(projectList.Count - 1);
                    }
                    // projectList is rebuilt from the ordered dictionary so that the new order,
                    // newest first, is what gets written.
                    projectList.Clear();
                    mOrderedDictionary.Insert(0, projectPath, projectName);

                    foreach (DictionaryEntry entry in mOrderedDictionary)
                    {
                        projectList.Add(entry.Key as string, entry.Value as string);
                    }

                    if (projectList.Count > 0)
                    {
                        ret = UpdateRecentFile(projectList);
                    }
                }
                else
                {
                    projectList.Add(projectPath, projectName);
                    ret = UpdateRecentFile(projectList);
                }
            }
            return ret;
        }
        /*! ***************************************************************
         * \ingroup RecentProjectList
         * This function writes updated project list to recent project list file.
         * 
         * \param projectList hold the project list (Key is path of the project file, value is project name).
         * \note
         * \return ret returns 1 if sucess else returns negative error code.
         * ****************************************************************/
        public int UpdateRecentFile(Dictionary<string, string> projectList)
        {
            int ret = -122;
            // The list is always written under the shared application data folder, and the
            // directory is created if it is missing.
            string filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Appdata", "KoolProg") + "\\RecentProject.xml";
            try
            {
                if (!string.IsNullOrEmpty(filePath))
                {
                    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(filePath));
                    using (StreamWriter outputFile = new StreamWriter(filePath))
                    {
                        string xmlString = "<?xml version='1.0' encoding='utf-8' ?>";
                        // An empty internal DOCTYPE is written. Readers set XmlResolver to null,
                        // so nothing external is fetched.
                        string documentType = "<!DOCTYPE PROJECTS[]>";
                        outputFile.WriteLine(xmlString);
                        outputFile.WriteLine(documentType);
                        outputFile.WriteLine("<PROJECTS>");
                        foreach (KeyValuePair<string, string> projs in projectList)
                        {
                            // Values are written into single-quoted attributes, so '&' and the
                            // apostrophe are turned into character references. Commas in the path
                            // are also escaped, the name (value) is not.
                            outputFile.WriteLine("<PROJECT name= '" + projs.Key.Replace("&", "&#38;").Replace(",", "&#44;").Replace("\'", "&#39;") + "' value ='" + (projs.Value ?? string.Empty).Replace("&", "&#38;").Replace("\'", "&#39;") + "'/>");
                        }
                        outputFile.WriteLine("</PROJECTS>");
                        outputFile.Close();
                        ret = Constants.ERR_SUCCESS;
                    }
                }
            }
            catch
            {
                ret = -122;
            }
            return ret;
        }
        private bool isValidXML(string filePath)
        {
            bool isValid = true;
            using (XmlTextReader XMLreader = new XmlTextReader(filePath))
            {
                XMLreader.XmlResolver = null;
                try
                {
                    // Reading every node to the end is the validity test. Any XmlException means
                    // the file is not well-formed.
                    while (XMLreader.Read()) { }
                }
                catch
                {
                    // This catch sits inside the using block, so the reader is still disposed when
                    // false is returned.
                    return false;
                }
            }
            return isValid;
        }
        #endregion
        #endregion
    }
}
