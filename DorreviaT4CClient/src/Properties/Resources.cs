using System.Globalization;
using System.Resources;

namespace Dorrevia.T4CClient.Properties
{
    /// <summary>
    /// The program's texts (Resources.resx); the code reads most of them by key through
    /// ResourceManager("Dorrevia.T4CClient.Properties.Resources"). XAML binds Start through x:Static.
    /// </summary>
    public class Resources
    {
        private static readonly ResourceManager mResourceMgr = new ResourceManager("Dorrevia.T4CClient.Properties.Resources", typeof(Resources).Assembly);

        public static string Start
        {
            get { return mResourceMgr.GetString("Start", CultureInfo.CurrentUICulture); }
        }
    }
}
