using System;
using System.Collections.Generic;

namespace Dorrevia.Framework
{
    /// <summary>
    /// Data access for parameter and enum data. Init must be called with the product names and
    /// helper objects before any lookup.
    /// </summary>
    public interface IDAMgr
    {
        /// <summary>
        /// The six names select the product that is used for all later lookups; the SetName methods
        /// change them afterwards.
        /// </summary>
        int Init(string Name0, string Name1, string Name2, string Name3, string Name4, string Name5, ILogFile ObjILogFile, IProductConfig ObjIProductConfig, ISettings ObjISettings,IMAPMgr ObjIMapMgr, string UserName, IHelpMgr objIHelpMgr, IProjectMgr objIProjectMgr);

        /// <summary>
        /// Fills the parameter collection in place.
        /// </summary>
        int GetParameterList( ref Dictionary<string, IParameter> ParameterCollection);

        /// <summary>
        /// Same as the overload above, with the set of parameters chosen by UserName.
        /// </summary>
        int GetParameterList(string UserName, ref Dictionary<string, IParameter> ParameterCollection);

        /// <summary>
        /// To get quicksetting string for grouping quick setting class
        /// </summary>
        /// <param name="quickSetupParameterStrings"></param>
        /// <returns></returns>
        int GetQuickParameterStrings(out Dictionary<string, List<string>> quickSetupParameterStrings);

        /// <summary>
        /// Maps a numeric value to its name within an enum.
        /// </summary>
        int GetEnumName(string Enum , int Value, out string EnumName);

        /// <summary>
        /// Maps a name back to its value; it is the reverse of GetEnumName.
        /// </summary>
        int GetEnumValue(string Enumstring, string Enum, out int Value);

        /// <summary>
        /// Returns all names defined in the enum.
        /// </summary>
        int GetEnumNames(string Enumstring, out string[] EnumNames);

        /// <summary>
        /// Returns the image name linked to an enum entry.
        /// </summary>
        int GetImageName(string Enumstring, string Enum, out string ImageName);

        /// <summary>
        /// Releases what Init set up.
        /// </summary>
        int UnInit();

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

        /// <summary>
        /// To get New Conversion collectiion is NEw SW/HW selected
        /// </summary>
        /// <param name="Name0"></param>
        /// <param name="Name1"></param>
        /// <param name="Name2"></param>
        /// <param name="Name3"></param>
        /// <param name="Name4"></param>
        /// <param name="NewConvSetCollection"></param>
        /// <returns></returns>
        int GetParameterListForConvertSetting(string Name0, string Name1, string Name2, string Name3, string Name4, ref Dictionary<string, IParameter> NewConvSetCollection);
    }
}
