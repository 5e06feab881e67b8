using Dorrevia.Framework;

namespace Dorrevia.T4CClient 
{   
    /// <summary>
    /// Turns the controls on the home page on and off, and shows or hides them.
    /// </summary>
    public interface IMainUI
    {
        #region Methods

        /// <summary>
        /// Enable all controls shown by Home UI
        /// </summary>
        /// <returns></returns>
        int EnableControls(IHomePage IHOMEPAGE);

        /// <summary>
        /// Disable all controls shown by Home UI
        /// </summary>
        /// <returns></returns>
        int DisableControls(IHomePage IHOMEPAGE);

        /// <summary>
        /// Show all Control shown by Home UI.
        /// </summary>
        /// <returns></returns>
        int ShowControls(IHomePage IHOMEPAGE);

        /// <summary>
        /// Hide all controls shown by Home UI.
        /// </summary>
        /// <returns></returns>
        int HideControls(IHomePage IHOMEPAGE);

        #endregion
    }
}
