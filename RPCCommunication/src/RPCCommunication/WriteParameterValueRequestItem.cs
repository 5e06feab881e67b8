using System;

namespace RPCCommunication
{
    /// <summary>
    /// Contains the required fields to perform a WRITEPARAMETERVALUES service.
    /// </summary>
    [Serializable]
    public class WriteParameterValueRequestItem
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
        /// Gets/sets the current value of the parameter.
        /// </summary>
        public string value;
    }
}
