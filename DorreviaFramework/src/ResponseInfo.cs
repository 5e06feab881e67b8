using System;
using System.Linq;

namespace Dorrevia.Framework
{
    /// <summary>
    /// The "ResponseInfo" class receives all the data responses from the erc controllers. It inculdes address of register, model number, Version number, Platform ID etc.
    /// </summary>

    public class ResponseInfo
    {
        public byte functionCode;           //refers to the function of the code
        public byte exceptionCode;          //refers to the specific error number for exception handling
        public uint registerNumber;         //refers to the address of the ERC register
        /// <summary>
        /// Starts null, so whoever fills it must allocate the array, and readers must check its
        /// length before indexing.
        /// </summary>
        public int[] registerValue;         //data holder for 32 registers, because in some cases in instance methods additional 30 register values are stored along with the current register value

        public uint ModelNumber;            //refers to the model number of the controller
        public uint DBVersionNumber;   //refers to the database number which has been updated
        public uint HWPlatformID;           //refers to the ID of the platform on whicch the hardware was tested
        public uint HWPlatformMajorVersion; //refers to the Major version of the platform on which the hardware was tested
        public uint HWPlatformMinorVersion; //refers to the Minor version of the platform on which the hardware was tested

        public uint NumberofRelays;       //refers to the number of relays available on the device
        public uint NumberofSensor;       //refers to the number of sensors available on the device
        public uint DisplayType;          //refers to the type of display available on the device
        public uint BuzzerType;           //refers to the type of buzzer on the device
        public uint I2CType;              //refers to the type of I2C available on the device
        public uint FWType;               //refers to the firmware type
        public byte VSCType;   //refers to the type of Vsc
        /// <summary>
        /// Stored as a float, so a version such as 1.1 is not held exactly. Compare versions with a
        /// tolerance rather than exact equality.
        /// </summary>
        public float FWVersion;   // Firmware version
        /// <summary>
        /// isError starts true, so a response counts as failed until a successful parse clears it.
        /// </summary>
        public bool isError = true;      //boolean value indicating an error being encountered during transmission/reception of a frame of data
        public string expectionDescription = string.Empty;    //refers to the description of all the errors encountered
        /// <summary>
        /// Each response allocates its own AutoReadProperties, so the field is never null unless
        /// reassigned and is never shared between instances.
        /// </summary>
        public AutoReadProperties objAutoReadProperties = new AutoReadProperties();//necessary for auto read feature implementation
        //For EET
        public string SWVersion = string.Empty;
        /// <summary>
        /// These strings start empty rather than null, so they can be concatenated or displayed
        /// without a check.
        /// </summary>
        public string Variant = string.Empty;
        public string ProductType = string.Empty;
        public string OrderNumberLow = string.Empty;
        public string OrderNumberHigh = string.Empty;
    }



    /// <summary>
    /// One parameter's auto-read record. MnuCode and DataType start null, and the numeric fields
    /// start at zero.
    /// </summary>
    public class AutoReadProperties
    {
        public int PNUNumber;      //refers to the PNU number of the parameter
        public int Value;          //value of the parameter
        public int MinValue;       //minimum range of the parameter
        /// <summary>
        /// Nothing here enforces MinValue &lt;= Value &lt;= MaxValue. The range is only stored.
        /// </summary>
        public int MaxValue;       //maximum value that can be written for that parameter
        public byte Scale;         //Scale value of the parameter
        public byte Grp;           //refers to the group to which the parameter belongs to
        public uint NextPNUNumber;   //refers to the PNU number of the next parameter
        public byte Reserved;      //reserved value of the parameter
        public string MnuCode;     //refers to the code which holds the menu value of the parameter
        public byte Reserved1;     //refers to other reserved value of the parameter
        public int DefValue;       //refers to the default value of the parameter
        public byte Unit;          //stores all unit like KPa, C,F, 
        public string DataType;    //refers to the datatype of the parameter i.e) binary,float,integer , etc.
    }
}
