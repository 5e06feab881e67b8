using System;

namespace RPCCommunication
{
    /// <summary>
    /// Basic EKC Authorize Response Object
    /// </summary>
    [Serializable]
    public class BasicEKCAuthorizationResponse
    {
        /// <summary>
        /// Gets/sets the authorization level. Valid values are 0 for login
        /// failed, 1 for operator level, 2 for installer level, 3 for
        /// manufacturer level, 4 for service level.
        /// </summary>
        public uint level = 0;

        /// <summary>
        /// Gets/sets the session number. This number can then be used to get
        /// the login log and match the log with your identification. Valid
        /// values are 0 (login failed) and 1 - 10, where 1 is the current
        /// session, 2 the previous, and so on.
        /// </summary>
        public uint session = 0;

        /// <summary>
        /// Level and session default to 0, the login failed value.
        /// </summary>
        public long msec_elapsed = 0;
        public sbyte generalErrorId = -1;
    }
}
