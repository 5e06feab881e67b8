using System;
namespace RPCCommunication
{
    /// <summary>
    /// End Basic EKC Authorize Response Object.
    /// After Basic EKC Access rights permission has expired.
    /// This object contains information about that.
    /// </summary>
    [Serializable]
    public class EndBasicEKCAuthorizationResponse
    {
        /// <summary>
        /// Gets/sets the reason why EKC Access Level has been revoked.
        /// 0 - Logout
        /// 1 - Timeout
        /// 2 - Request from another system
        /// </summary>
        public byte status;
        public long msec_elapsed;
        /// <summary>
        /// Stays -1 unless set; status holds the revoke reason.
        /// </summary>
        public sbyte generalErrorId = -1;
    }
}
