namespace Dorrevia.Framework
{
    /// <summary>
    /// The "ERCFWData" class has all the firmware data related properties. It includes address and data.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class ERCFWData
    {
        /// <summary>
        /// Both arrays are allocated on construction, with 5 bytes for Address and 1 for Data, so
        /// neither is null unless reassigned.
        /// </summary>
        public byte[] Address = new byte[5];   //byte array of address of object containing information needed to write firmware or the type of firmware. 
        public byte[] Data = new byte[1];      //byte array containing information about the type of data to be written in the device.
    } 
}
