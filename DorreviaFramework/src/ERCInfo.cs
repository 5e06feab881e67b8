using System;
using System.Linq;

namespace Dorrevia.Framework
{
    /// <summary>
    /// The "ERCInfo" class receives all the exception handling related data from the erc controllers. It includes function code, exception code, address, model number, Version number, Platform ID etc.
    /// <br />
    /// </summary>

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class ERCInfo
    {
        public byte functionCode;           //refers to the function of the code
        public byte exceptionCode;          //refers to the specific error number for exception handling
        public uint registerNumber;         //refers to the address of the ERC register
        public uint ModelNumber;            //refers to the model number of the controller
        public uint FWVersionNumber;        //refers to the version number of the firmware
        public uint HWPlatformID;           //refers to the ID of the platform on whicch the hardware was tested
        public uint HWPlatformMajorVersion; //refers to the Major version of the platform on which the hardware was tested
        public uint HWPlatformMinorVersion; //refers to the Minor version of the platform on which the hardware was tested

        /// <summary>
        /// These capability fields, like the identity fields above, default to zero. A zero cannot
        /// be told apart from an unset value.
        /// </summary>
        public uint NumberofRelays;      //refers to the number of relays available on the device
        public uint NumberofSensor;      //refers to the number of sensors available on the device
        public uint DisplayType;         //refers to the type of display available on the device
        public uint BuzzerType;          //refers to the type of buzzer on the device
        public uint I2CType;                //refers to the type of I2C available on the device
        public uint FWType;                 //refers to the firmware type
        /// <summary>
        /// isError starts true, so an instance counts as failed until a successful parse clears it.
        /// An instance that was never filled in reads as an error.
        /// </summary>
        public bool isError = true;      //boolean value indicating an error being encountered during transmission/reception of a frame of data
        /// <summary>
        /// Starts empty rather than null, so it can be appended to or shown without a null check.
        /// </summary>
        public string expectionDescription = string.Empty;  //refers to the description of all the errors encountered
    }

   
}
