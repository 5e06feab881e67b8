using System;

namespace RPCCommunication
{
    /// <summary>
    /// Basic EKC Authorize Request Object
    /// </summary>
    [Serializable]
    public class BasicEKCAuthorizationRequest
    {
        /// <summary>
        /// Gets/sets the authorization passcode.
        /// </summary>
        public string passcode;

        /// <summary>
        /// Gets/sets the authorization device identification string. This is
        /// used as an identification in the logging system, e.g. the IP address
        /// or device Name. The maximum length of the identification is 8 ASCII
        /// characters.
        /// </summary>
        public string identification;
    }
}
