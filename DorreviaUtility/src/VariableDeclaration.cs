/*
 * Plain holder of mutable settings with no behaviour, shaped like Eke100VariableDeclaration. It
 * has no register properties, starts the device address at 100 instead of 1, and names the
 * negative response property differently. Numeric defaults come from the initializers, and every
 * string starts as null.
 */
namespace Dorrevia.Utility
{
    public class VariableDeclaration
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
        /// Starts at 100, while the EKE100 variant starts at 1.
        /// </summary>
        public uint mDeviceAddress { get; set; } = 100;
        //Firmware
        public int mONLPNU { get; set; } = 2011;
        public int mFWPNU { get; set; } = 2614;
        public int mApplicationId { get; set; } = 2077;
        /// <summary>
        /// Same -207 default as the EKE100 variant, under a different property name.
        /// </summary>
        public int mEETFirmareResponse { get; set; } = -207;
    }
}
