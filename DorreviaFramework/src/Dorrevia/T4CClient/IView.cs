/*
 * Contract for a device view that takes discovery status through IDiscoveryStatus and also
 * receives engine events: progress, results of parameter reads and writes, engine status, chart
 * open state and end of reading. Init receives the home page, the controller, the six product
 * names, the parameter collection, a config path and the function mode in one call, and UnInit is
 * its teardown. The Update methods re-run against a given home page and controller.
 */
using System.Collections.Generic;
using Dorrevia.Framework;

namespace Dorrevia.T4CClient
{
    public interface IView : IDiscoveryStatus
    {
        #region Public methods

        int UnInit();

        /// <summary>
        /// This function initializes this instance.
        /// </summary>
        /// <param name="parameterCollection">The parameter collection.</param>
        /// <returns>
        /// Returns 0 on success or return non-zero value
        /// </returns>
        int Init(IHomePage homeUI, IController controller, string name0, string name1, string name2,
                              string name3, string name4, string name5, Dictionary<string, IParameter> parameterCollection, string configFilePath,
                              FunctionMode Mode);

        /// <summary>
        /// The collection is passed by ref, so an implementation may replace the caller's
        /// dictionary itself and not only change its entries.
        /// </summary>
        int UpdateSetParameters(IHomePage homeUI, IController controller,
                                      ref Dictionary<string, IParameter> ParameterCollection);

        int UpdateCopyController(IHomePage homeUI, IController controller);

        int UpdateServicandTest(IHomePage homeUI, IController controller);

        #endregion Public methods

        #region Events

        /// <summary>
        /// This functions shall update the 
        /// Progress
        /// </summary>
        /// <param name="Progress">progress %</param>
        void UpdateProgress(int TotalWork, int Progress, string Message, string Operation);

        /// <summary>
        /// Each read result carries an int status, the parameter key, a message and a timestamp;
        /// the write event below adds the written float value.
        /// </summary>
        void ReadParameterUpdated(int Status, string ParameterKey, string Message, System.DateTime Now);

        void WriteParameterUpdated(int Status, string ParameterKey, float ParameterValue, string Message, System.DateTime Now);

        /// <summary>
        /// Reports two separate int codes: one for the engine and one for this operation.
        /// </summary>
        void UpdateStatus(int EngineStatus, int Status, string Message, System.DateTime Now);

        /// <summary>
        /// Close Device
        /// </summary>
        void CloseDevice();

        void UpdateChartOpenState(bool IsChartOpen);

        /// <summary>
        /// The only member in this events region that returns a value, an int status.
        /// </summary>
        int StopEngine();

        void UpdateTheEndOfReadingStatus(bool value);
        #endregion

    }
}
