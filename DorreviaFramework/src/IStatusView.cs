using System;
using Dorrevia.T4CClient;


namespace Dorrevia.Framework
{   
    /// <summary>
    /// Common interface for BaseWork
    /// </summary>
    public interface IStatusView : IDiscoveryStatus
    {
        #region Public methods

        /// <summary>
        /// Initializes this instance.                    
        /// Init
        /// </summary>
        /// <returns> Returns 0 on success or return non-zero value
        /// </returns>
        int Init(IController ICONTROLLER, IView View);

        /// <summary>
        /// Releases what Init set up.
        /// </summary>
        void UnInit();

        /// <summary>
        /// Returns the view to its starting state without releasing it.
        /// </summary>
        void Reset();

        /// <summary>
        /// Shows the given text as the connected-controller status.
        /// </summary>
        void UpdateConnectedControllerStatus(string Status);

        #endregion Public methods

        #region Events

        ///<Summary>
        ///Status View
        ///</Summary>
        void UpdateStatus(string message);

        ///<Summary>
        ///Start ProgressBar
        ///</Summary>
        void StartProgress(String ProgressText);
        
        /// <summary>
        /// Starts a connection from the status view.
        /// </summary>
        void Connect();

        void EnableConnectedController();

        /// <summary>
        /// Reverses EnableConnectedController; the method name is spelled Disble.
        /// </summary>
        void DisbleConnectedController();

        /// <summary>
        /// Updates the connection panel from an int status code.
        /// </summary>
        void updateConnectedInfoUIPanel(int Status);

        void updateConnectedInfoDetails();

        /// <summary>
        /// Shows the device address as text.
        /// </summary>
        void updateAddress(string Address);
        #endregion

    }
}
