/*
 * Declares a contract that returns a CultureInfo worked out from a supplied controller.
 */
using System.Globalization;

namespace Dorrevia.Framework
{
    public interface ICultureInfo
    {
        CultureInfo GetCultureKey(IController objController);
    }
}
