namespace Dorrevia.Framework
{
    /// <summary>
    /// The "Controllers" class provides a powerful interface to quickly gather AEK and EKC Controllers to the Device Identification.
    /// It contains data such as the ControllerName which indicates various AEK controllers and EKC controllers. The IsSelected property is completed
    /// immediately if the user selects an AEK controller or an EKC controller.
    /// </summary>

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] public class Controllers
    {
        /// <summary>
        /// IsSelected starts false, so a controller counts as unselected until a caller sets it.
        /// </summary>
        public string ControllerName { set; get; }
        public bool IsSelected { set; get; }
        
    }
}
