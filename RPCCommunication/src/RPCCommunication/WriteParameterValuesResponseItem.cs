using System;
namespace RPCCommunication
{
    /// <summary>
    /// Contains the fields received from a WRITEPARAMETERVALUES service.
    /// </summary>
    [Serializable]
    public class WriteParameterValuesResponseItem
    {
        /// <summary>
        /// Gets/sets the parameter id.
        /// </summary>
        public uint id;

        /// <summary>
        /// Gets/sets the the status of the parameter when writing to it.
        /// </summary>
        public byte status;

        /// <summary>
        /// Elapsed milliseconds of the call; generalErrorId defaults to -1.
        /// </summary>
        public long msec_elapsed;
        public sbyte generalErrorId = -1;
    }
}
