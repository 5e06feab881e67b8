using System.Collections.Generic;

namespace RPCCommunication
{
    /// <summary>
    /// RPC Request class
    /// Used to help with a RPC request
    /// </summary>
    public class RPCRequest
    {
        /// <summary>
        /// Copy of the sent RPC message
        /// </summary>
        public RPC.RPCMessage sent;

        /// <summary>
        /// List of RPC Messages received
        /// </summary>
        public List<RPC.RPCMessage> receive;

        /// <summary>
        /// Locker object used in the lock statement to make sure thread is safe
        /// </summary>
        public object locker;

        /// <summary>
        /// Constructor used to create an instance of the RPCRequest class
        /// </summary>
        public RPCRequest()
        {
            // Replies to one sent message collect here; lock on locker when touching the list from
            // more than one thread.
            receive = new List<RPC.RPCMessage>();
            locker = new object();
        }
    }
}
