using System;

namespace RPCCommunication
{
    /// <summary>
    /// Contains the fields received from a READPARAMETERVALUES service.
    /// </summary>
    [Serializable]
    public class ReadParameterValuesResponseItem
    {
        /// <summary>
        /// Gets/sets the parameter id.
        /// </summary>
        public uint id;

        /// <summary>
        /// Gets/sets the parameter data type.
        ///Unknown = -1,
        ///Boolean = 0,
        ///Date = 1,
        ///DateTime = 2,
        ///SDate = 3,
        ///SDateTime = 4,
        ///Time = 5,
        ///U8Float = 6,
        ///U16Float = 7,
        ///S16Float = 8,
        ///U32Float = 9,
        ///S32Float = 10,
        ///FP32 = 11,
        ///Text = 12,
        ///S8 = 13,
        ///U8 = 14,
        ///S16 = 15,
        ///U16 = 16,
        ///S32 = 17,
        ///U32 = 18,
        ///Password = 101
        /// </summary>
        public short dataType;

        /// <summary>
        /// Gets/sets the the status of the value.
        /// When creating a response, this should be <c>0</c>.
        /// </summary>
        public byte status;

        /// <summary>
        /// Gets/sets the current value of the parameter.
        /// </summary>
        public string value;

        /// <summary>
        /// Each item carries its own elapsed time and error id, defaulting to -1.
        /// </summary>
        public long msec_elapsed;
        /// <summary>
        /// The value field is text whatever dataType says.
        /// </summary>
        public sbyte generalErrorId = -1;
    }
}
