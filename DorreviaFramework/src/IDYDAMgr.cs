using System.Collections.Generic;
namespace Dorrevia.Framework
{
    /// <summary>
    /// Data access for the dynamic configuration. Init must be called before GetParameterList or
    /// GetQuery.
    /// </summary>
    public interface IDYDAMgr
    {
        /// <summary>
        /// To Init
        /// </summary>
        /// <param name="Name0"></param>
        /// <param name="Name1"></param>
        /// <param name="Name2"></param>
        /// <param name="Name3"></param>
        /// <param name="Name4"></param>
        /// <param name="Name5"></param>
        /// <param name="ObjILogFile"></param>
        /// <param name="ObjIProductConfig"></param>
        /// <param name="ObjISettings"></param>
        /// <param name="ObjIMapMgr"></param>
        /// <param name="LicenseKey"></param>
        /// <param name="objHelpMgr"></param>
        /// <param name="objIProjectMgr"></param>
        /// <returns></returns>
        int Init(string Name0, string Name1, string Name2, string Name3, string Name4, string Name5, ILogFile ObjILogFile, IProductConfig ObjIProductConfig, ISettings ObjISettings, IMAPMgr ObjIMapMgr,string LicenseKey,IHelpMgr objHelpMgr,IProjectMgr objIProjectMgr);

        /// <summary>
        /// To get paramter List
        /// </summary>
        /// <param name="LicenseKey"></param>
        /// <param name="ParameterCollection"></param>
        /// <returns></returns>
        int GetParameterList(string LicenseKey,ref Dictionary<string, IParameter> ParameterCollection);

        /// <summary>
        /// TO uninit
        /// </summary>
        /// <returns></returns>
        int UnInit();

        /// <summary>
        /// To get a Query
        /// </summary>
        /// <param name="Name1"></param>
        /// <param name="Query"></param>
        /// <returns></returns>
        int GetQuery(string Name1, out string Query);

        /// <summary>
        /// The SetName0 to SetName5 methods each replace one of the names that Init received.
        /// </summary>
        void SetName0(string Name);

        /// <summary>
        /// Replaces Name1.
        /// </summary>
        void SetName1(string Name);

        /// <summary>
        /// Replaces Name2.
        /// </summary>
        void SetName2(string Name);

        /// <summary>
        /// Replaces Name3.
        /// </summary>
        void SetName3(string Name);

        /// <summary>
        /// Replaces Name4.
        /// </summary>
        void SetName4(string Name);

        /// <summary>
        /// Replaces Name5.
        /// </summary>
        void SetName5(string Name);
    }
}
