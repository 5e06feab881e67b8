using System.Collections.Generic;

namespace Dorrevia.Framework
{
    /// <summary>
    /// Manages the recent-projects list, keyed by path or name in the dictionaries it returns.
    /// </summary>
    public interface IProjectMgr
    {
        #region Public methods

        /// <summary>
        /// This function shall initialize this instance.
        /// </summary>
        /// <returns>
        /// 0 on success, non-zero value on failure
        /// </returns>
        int Init();

        /// <summary>
        /// This function shall update the recent project.
        /// </summary>
        /// <param name="projectPath">The project path.</param>
        /// <param name="projectName">Name of the project.</param>
        /// <param name="ProjectList">The project list.</param>
        /// <returns> ErrorID</returns>
        int UpdateRecentProjects(string projectPath, string projectName,
                                  out Dictionary<string, string> projectList);

        /// <summary>
        /// This function shall list the recent projects.
        /// </summary>
        /// <param name="projectList">The project list.</param>
        /// <returns>
        /// 0 on success, non-zero value on failure
        /// </returns>
        int GetRecentProjectList(out Dictionary<string, string> projectList);

        /// <summary>
        /// This function updates the recent projects CDF files in RecentCDF.txt at the application
        /// intilization if atleast one CDF exists
        /// </summary>
        /// <param name="projectPath"></param>
        /// <param name="projectName"></param>
        /// <param name="MaxProjects"></param>
        /// <returns></returns>
        int UpdateRecentProjects(string projectPath, string projectName, int MaxProjects);

        /// <summary>
        /// Builds the recent-project list from stored data; it takes no input and returns only a
        /// status code.
        /// </summary>
        int SetRecentprojectList();

        /// <summary>
        /// Writes the given project list back to the recent file, replacing what it held before.
        /// </summary>
        int UpdateRecentFile(Dictionary<string, string> projectList);
        #endregion Public methods
    }
}
