using System;

namespace Dorrevia.Framework
{
    /// <summary>
    /// Interface for Progress Bar
    /// </summary>
    public interface IProgressBar
    {
        #region
        /// <summary>
        /// This function initiliazes the provider
        /// with the user control                    
        /// </summary>
        /// <param name="homePage">Home page</param>
        void SetUIControl(IHomePage homePage);

        /// <summary>
        /// Shows text on the progress display; SetUIControl has to be called first so there is a
        /// home page to draw on.
        /// </summary>
        void SetProgressText(string text);

        /// <summary>
        /// Hides the progress text without touching the attached home page.
        /// </summary>
        void HideProgressText();
        #endregion
    }
}
