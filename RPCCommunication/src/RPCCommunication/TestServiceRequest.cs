using System;
namespace RPCCommunication
{
    /// <summary>
    /// Contains the required fields to perform a TEST service.
    /// </summary>
    [Serializable]
    public class TestServiceRequest
    {
        /// <summary>
        /// Gets/sets the echo message.
        /// </summary>
        public byte[] echoMessage;

        /// <summary>
        /// Default class constructor.
        /// </summary>
        public TestServiceRequest()
        {
        }
    }
}
