/*
 * Two plain holders of public fields: an address and a count that start at zero and a data string
 * that starts empty; lineFormat adds a Processed flag that starts false.
 */
using System;
using System.Diagnostics.CodeAnalysis;


namespace Dorrevia.Core
{
    [ExcludeFromCodeCoverage]
    public class lineFormat
    {
        public int Address = 0;
        public int Count = 0;
        public String Data = String.Empty;
        public Boolean Processed = false;
    }

    [ExcludeFromCodeCoverage]
    public class FWData
    {
        public int Address = 0;
        public int Count = 0;
        public String Data = String.Empty;
    }
}
