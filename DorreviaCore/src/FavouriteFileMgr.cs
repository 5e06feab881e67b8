/*
 * Keeps a list of favourite projects in memory and stores it as an XML file under the machine-wide
 * application-data folder. Init makes sure that file exists and parses. GetFavouriteFileList loads
 * the file into the in-memory list. SetFavouriteFileList and RemoveFavouriteFile change that list
 * and then call SetFavouriteFile, which rewrites the whole file. Each entry is matched by its
 * project path, so the list should be loaded before it is changed, or the next write replaces the
 * stored entries with only what is held in memory.
 */
using Dorrevia.Framework;
using Dorrevia.Utility;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Security;
using System.Xml;

namespace Dorrevia.Core
{
    /// <summary>
    /// Favourite file
    /// </summary>
    [ExcludeFromCodeCoverage]
    class FavouriteFileMgr : IFavouriteFileMgr
    {
        #region Private attributes
        /// <summary>
        /// The M log file
        /// </summary>
        private ILogFile mLogFile;

        /// <summary>
        /// List of favorite files
        /// </summary>
        private ObservableCollection<FavouriteFileInfo> mFavoriteFileList = new ObservableCollection<FavouriteFileInfo>();

        /// <summary>
        /// Dictionary to store added favorite projects
        /// </summary>
        private OrderedDictionary mOrderedDictionary = new OrderedDictionary();
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="FavouriteFileMgr" /> class.
        /// </summary>
        public FavouriteFileMgr()
        {
            mLogFile = new LogFile();
        }

        /// <summary>
        /// Inits this instance.
        /// </summary>
        /// <returns>
        ///   &gt; 0 - success, &lt; 0 - errors
        /// </returns>
        public int Init()
        {
            // Keeps this starting value when the bundled FavouriteFiles.xml next to the executable
            // is missing or does not parse; in that case the shared file is never checked.
            int result = -105;
            string favFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Appdata", @"KoolProg") + "\\FavouriteFiles.xml";
            ObservableCollection<FavouriteFileInfo> projectList = new ObservableCollection<FavouriteFileInfo>();
            string initialFavPath = AppDomain.CurrentDomain.BaseDirectory + "\\FavouriteFiles.xml";
            // The shared file is created only when the bundled file is present and well formed.
            if (File.Exists(initialFavPath) && isValidXML(initialFavPath))
            {
                if (!File.Exists(favFilePath) || !isValidXML(favFilePath))
                {
                    // The list passed here is empty, so the file written holds a PROJECTS root
                    // with no PROJECT entries.
                    result = SetFavouriteFile(projectList);
                }
                else
                {
                    result = (int)ErrorCode.Success;
                }
            }
            return result;
        }

        /// <summary>
        /// Sets the favorite file list.
        /// </summary>
        /// <param name="projectName">Name of the project.</param>
        /// <param name="projectPath">The project path.</param>
        /// <param name="name1">Controller name.</param>
        /// <param name="projectList">The project list.</param>
        /// <returns>
        /// &gt; 0 - success, &lt; 0 - errors
        /// </returns>
        public int SetFavouriteFileList(string projectName, string projectPath, string name1, out ObservableCollection<FavouriteFileInfo> projectList)
        {
            int result = (int)ErrorCode.NotExecuted;
            projectList = new ObservableCollection<FavouriteFileInfo>();

            // A null or empty name or path leaves the list and file untouched, and the result
            // stays NotExecuted.
            if (!string.IsNullOrEmpty(projectName) && !string.IsNullOrEmpty(projectPath))
            {
                // Removes the first entry with the same path, so re-adding an existing favourite
                // moves it rather than duplicating it.
                for (int i = 0; i < this.mFavoriteFileList.Count; i++)
                {
                    if (projectPath == this.mFavoriteFileList.ElementAt(i).ProjectPath)
                    {
                        this.mFavoriteFileList.RemoveAt(i);
                        break;
                    }
                }

                if (this.mFavoriteFileList.Count == 0)
                {
                    this.mFavoriteFileList.Add(new FavouriteFileInfo() { ProjectName = projectName, ProjectPath = projectPath, Name1 = name1 });
                }

                else if (this.mFavoriteFileList.Any(p => p.ProjectPath != projectPath))
                {
                    this.mFavoriteFileList.Add(new FavouriteFileInfo() { ProjectName = projectName, ProjectPath = projectPath, Name1 = name1 });
                }

                if (this.mFavoriteFileList.Count > 0)
                {
                    // The whole list is rewritten to disk, and the write result becomes the method
                    // result.
                    result = SetFavouriteFile(this.mFavoriteFileList);
                }

                // The caller gets the same collection instance this manager holds, not a copy, so
                // later changes here are visible to the caller.
                projectList = this.mFavoriteFileList;
                // The result of SetFavouriteFile is kept; success is reported only when no write
                // was attempted.
                if (result == (int)ErrorCode.NotExecuted)
                {
                    result = (int)ErrorCode.Success;
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the favorite file list.
        /// </summary>
        /// <param name="projectList">The project list.</param>
        /// <returns>
        ///   &gt; 0 - success, &lt; 0 - errors
        /// </returns>
        public int GetFavouriteFileList(out ObservableCollection<FavouriteFileInfo> projectList)
        {
            int result = (int)ErrorCode.Success;
            projectList = new ObservableCollection<FavouriteFileInfo>();
            XmlNodeList xmlListPrgFav;
            string commonAppDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Appdata", @"KoolProg");
            string xmlFileNameFav = commonAppDataPath + "\\FavouriteFiles.xml";

            if (File.Exists(xmlFileNameFav))
            {
                FileInfo fileinfo = new FileInfo(xmlFileNameFav);
                // A zero-length file is reported as InvalidFileLength and is not parsed.
                if (fileinfo.Length > 0)
                {
                    try
                    {
                        XmlTextReader reader = new XmlTextReader(xmlFileNameFav);
                        // Clearing the resolver stops the reader from fetching external entities
                        // or DTDs referenced by the file.
                        reader.XmlResolver = null;
                        XmlDocument doc = new XmlDocument();
                        doc.Load(reader);
                        reader.Close();
                        XmlElement root = doc.DocumentElement;
                        string tagName = "PROJECT";
                        // Only PROJECT elements that are direct children of the root are read.
                        xmlListPrgFav = root.SelectNodes(tagName);
                        if (xmlListPrgFav != null)
                        {
                            if (xmlListPrgFav.Count > 0)
                            {
                                string xmlProjPath = string.Empty;
                                string xmlProjName = string.Empty;
                                string xmlName1 = string.Empty;
                                this.mOrderedDictionary.Clear();

                                for (Int32 j = 0; j < xmlListPrgFav.Count; j++)
                                {
                                    XmlNode node = xmlListPrgFav[j];
                                    // A missing name1, name or value attribute throws here, and
                                    // the catch below turns that into XmlInvalidException. The
                                    // name attribute holds the path and value holds the project
                                    // name, as SetFavouriteFile writes them.
                                    xmlName1 = node.Attributes["name1"].Value;
                                    xmlProjPath = node.Attributes["name"].Value;
                                    xmlProjName = node.Attributes["value"].Value;

                                    projectList.Add(new Dorrevia.Framework.FavouriteFileInfo() { ProjectName = xmlProjName, ProjectPath = xmlProjPath, Name1 = xmlName1 });
                                }

                                // The cached list is replaced only when at least one PROJECT was
                                // found. A root with no entries still returns Success but leaves
                                // the earlier in-memory list in place.
                                this.mFavoriteFileList = projectList;
                            }
                            result = (int)ErrorCode.Success;
                        }
                        else
                        {
                            result = (int)ErrorCode.XmlNodeNotFound;
                        }
                    }
                    catch
                    {
                        result = (int)ErrorCode.XmlInvalidException;
                    }
                }
                else
                {
                    result = (int)ErrorCode.InvalidFileLength;
                }
            }
            else
            {
                result = (int)ErrorCode.FileNotFound;
            }
            return result;
        }

        /// <summary>
        /// The is valid XML
        /// </summary>
        /// <param name="filePath"> file path</param>
        /// <returns>boolean</returns>
        private bool isValidXML(string filePath)
        {
            bool result = true;
            using (XmlTextReader reader = new XmlTextReader(filePath))
            {
                reader.XmlResolver = null;
                try
                {
                    // Reads every node to the end, so any malformed part of the file raises an
                    // exception and gives false.
                    while (reader.Read()) { }
                }
                catch
                {
                    return false;
                }
            }
            return result;
        }

        /// <summary>
        /// Sets the favorite file.
        /// </summary>
        /// <param name="projectList">The project list.</param>
        /// <returns>
        /// &gt; 0 - success, &lt; 0 - errors
        /// </returns>
        public int SetFavouriteFile(ObservableCollection<Dorrevia.Framework.FavouriteFileInfo> projectList)
        {
            int result = (int)ErrorCode.ApsFileNotFound;
            string commonAppDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Appdata", @"KoolProg");
            string favFilePath = commonAppDataPath + "\\FavouriteFiles.xml";
            try
            {
                if (!string.IsNullOrEmpty(favFilePath))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(favFilePath));
                    // Opening with a path overwrites any existing file, so each call replaces the
                    // stored list completely.
                    using (StreamWriter writer = new StreamWriter(favFilePath))
                    {
                        string xmlVersion = "<?xml version='1.0' encoding='utf-8' ?>";
                        // The empty internal DTD subset matches the reader, which loads the file
                        // with no resolver.
                        string dtd = "<!DOCTYPE PROJECTS[]>";
                        writer.WriteLine(xmlVersion);
                        writer.WriteLine(dtd);
                        writer.WriteLine("<PROJECTS>");

                        foreach (FavouriteFileInfo project in projectList)
                        {
                            // Name1 and ProjectName go through SecurityElement.Escape. In the
                            // path, only ampersand, comma and apostrophe become numeric character
                            // references, and the XML parser decodes these back when reading.
                            // Example: C:\a&b is stored as C:\a&#38;b and read back as C:\a&b. A
                            // null ProjectPath throws, which the catch below reports.
                            writer.WriteLine("<PROJECT name1 ='" + SecurityElement.Escape(project.Name1) + "'" + "  name ='" + project.ProjectPath.Replace("&", "&#38;").Replace(",", "&#44;").Replace("'", "&#39;") + "'" + " value ='" + SecurityElement.Escape(project.ProjectName) + "'" + "   />");
                        }

                        writer.WriteLine("</PROJECTS>");

                        writer.Close();
                        result = (int)ErrorCode.Success;
                    }
                }
            }
            catch
            {
                // Any failure to create the folder or write the file is reported with this single
                // code.
                result = (int)ErrorCode.ApsFileNotFound;
            }

            return result;
        }

        /// <summary>
        /// Removes the favorite file.
        /// </summary>
        /// <param name="projectName">Name of the project.</param>
        /// <param name="projectPath">The project path.</param>
        /// <param name="name1">Controller name.</param>
        /// <returns>
        /// &gt; 0 - success, &lt; 0 - errors
        /// </returns>
        public int RemoveFavouriteFile(string projectName, string projectPath, string name1)
        {
            // Matching uses only projectPath; projectName and name1 do not affect which entry is
            // removed.
            if (this.mFavoriteFileList.Count > 0)
            {
                // Single throws InvalidOperationException when no entry or more than one entry has
                // this path. That exception is not caught here and passes to the caller.
                this.mFavoriteFileList.Remove(this.mFavoriteFileList.Where(p => p.ProjectPath == projectPath).Single());
            }
            // The file is rewritten even when the list was already empty, leaving a PROJECTS root
            // with no entries.
            return SetFavouriteFile(this.mFavoriteFileList);
        }
    }
}
