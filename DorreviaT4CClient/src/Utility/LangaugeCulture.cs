/*
 * Supplies the resource manager for the client's string table. When a controller is given and its
 * default-language call returns RetCode.OK, it also supplies the culture that the controller maps
 * that language to. Otherwise CultureKey stays null, and ResourceManager.GetString treats null as
 * the current UI culture.
 */
using Dorrevia.Framework;
using System.Globalization;
using System.Resources;
using System.Reflection;

namespace Dorrevia.T4CClient.Utility
{
    public class LangaugeCulture
    {
        public void GetLanuageCulture(IController Controller, out ResourceManager ResourceMgr, out CultureInfo CultureKey)
        {
            string defaultSelectedLanguage = string.Empty;
            CultureKey = null;
            ResourceMgr = new ResourceManager("Dorrevia.T4CClient.Properties.Resources", Assembly.GetExecutingAssembly());
            if (Controller != null)
            {
                int mGetDefLang = Controller.GetDefaultLanguage(out defaultSelectedLanguage);
                if (mGetDefLang == RetCode.OK)
                {
                    Controller.GetLanguageCulture(defaultSelectedLanguage, out CultureKey);
                }
            }
        }
    }
}
