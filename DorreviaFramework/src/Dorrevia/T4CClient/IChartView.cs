/*
 * Contract for a chart window that is handed its working context through setters: product names,
 * function mode, file and device key, map manager, home page, product config, controller, and
 * parameter and alarm lists. It is then opened from a file, toggled, reset and closed. Init and
 * UnInit report an int status, with 0 meaning success for Init.
 */
using System;
using System.Collections.Generic;

namespace Dorrevia.T4CClient
{
    public interface IChartView
    {

        #region Public methods

        void DisplayDialog();

        /// <summary>
        /// This function initializes this instance.
        /// </summary>
        /// <returns>Returns 0 on successfull initialization</returns>
        int Init();
        /// <summary>
        /// The parent is an IView, which declares UpdateChartOpenState for tracking whether a chart
        /// is open.
        /// </summary>
        void SetParentView(IView ParentView);
        void SetName0(string Name);
        void SetName1(string Name);
        void SetName2(string Name);

        void SetName3(string Name);
        // Product Version SW_Version
        void SetName4(string Name);
        // PV Version
        void SetName5(string Name);
        void SetMode(Dorrevia.Framework.FunctionMode Mode);
        void SetFilePath(string FilePath);
        void SetDeviceKey(string DeviceKey);
        void SetIMAPMGR(Dorrevia.Framework.IMAPMgr IMAPMGR);
        void SetHomePage(Dorrevia.Framework.IHomePage HOMEPAGE);
        void SetIPRODUCTCONFIG(Dorrevia.Framework.IProductConfig IPRODUCTCONFIG);
        void SetICONROLLER(Dorrevia.Framework.IController ICONTROLLER);

        //user list function for chart
        void SetParameterList(List<string> ParameterList);
        void SetParameterCollection(Dictionary<string, Dorrevia.Framework.IParameter> ParameterCollection);
        /// <summary>
        /// Takes its own file name and returns an int status, separate from the path given to
        /// SetFilePath.
        /// </summary>
        int OpenGraph(string FileName);

        void ToggleChart();

        List<string> GetParameterList();

        void ResetView();

        void CloseView();

        void SetAlarmList(List<string> AlarmParameterList);

        int UnInit();

        bool getchartstatus();

        /// <summary>
        /// Only Name0, Name1 and Name3 can be read back; Name2, Name4 and Name5 have setters but no
        /// getters.
        /// </summary>
        string GetName1();
        string GetName3();
        string GetName0();
        #endregion

    }
}
