/*
 * Plain holder of mutable settings with no behaviour of its own. Numeric defaults come from
 * property initializers, and every string starts as null. Compared with VariableDeclaration it
 * adds the two register properties, starts the device address at 1 rather than 100, and names the
 * response property differently.
 */
namespace Dorrevia.Utility
{
    public class Eke100VariableDeclaration
    {
        public string mName0 { get; set; }
        public string mName1 { get; set; }
        public string mName2 { get; set; }
        public string mName3 { get; set; }
        public string mName4 { get; set; }
        public string mName5 { get; set; }
        public string mUserName { get; set; }
        public string mConfigName { get; set; }
        public string mDeviceKey { get; set; }
        public string mCommKey { get; set; }
        public string mCommName { get; set; }
        public string mProtocolName { get; set; }
        public string mCommPort { get; set; }
        public string mDescription { get; set; }
        public int mFWSeconds { get; set; }
        public int mFWprogress { get; set; }
        /// <summary>
        /// Starts at 1, while the matching property in VariableDeclaration starts at 100.
        /// </summary>
        public uint mDeviceAddress { get; set; } = 1;
        /// <summary>
        /// The register number and value defaults exist only in this class, not in
        /// VariableDeclaration.
        /// </summary>
        public int mRegisterNumber { get; set; } = 5086;
        public int mRegisterValue { get; set; } = 29231;
        //Firmware
        public int mONLPNU { get; set; } = 2011;
        public int mFWPNU { get; set; } = 2614;
        public int mApplicationId { get; set; } = 2077;
        /// <summary>
        /// Starts negative, so a reader sees -207 until something assigns it.
        /// </summary>
        public int mEKE100FirmareResponse { get; set; } = -207;
    }
}
