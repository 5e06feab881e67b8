using System;
namespace RPCCommunication
{

    /// <summary>
    /// Contains the fields received from a TEST service.
    /// </summary>
    [Serializable]
    public class TestServiceResponse
    {
        /// <summary>
        /// Gets/sets the echoed message.
        /// </summary>
        public byte[] echoedMessage;

        /// <summary>
        /// Milliseconds the call took; generalErrorId stays -1 unless it is set.
        /// </summary>
        public long msec_elapsed;

        public sbyte generalErrorId = -1;
    }
}
