using System;

namespace Dorrevia.Framework
{
    /// <summary>
    /// Port Detect Status Interface
    /// </summary>
    public interface IPortDetectStatus
    {
        /// <summary>
        /// Updates the auto connect port detect status.
        /// </summary>
        /// <param name="Status">The status.</param>
        /// <param name="Result">The result.</param>
        void UpdateAutoConnectPortDetectStatus(String Status, int Result);
    }
}
