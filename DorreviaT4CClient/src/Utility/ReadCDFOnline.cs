using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Dorrevia.Framework;

namespace Dorrevia.T4CClient.Utility
{
    /// <summary>
    /// First source of the controller definition (DEVICE.CDF) of an AK-CC55/AK-CC25 whose
    /// software version has no parameter database yet. The callers read the file from the
    /// controller itself when this does not return 1.
    /// </summary>
    internal class ReadCDFOnline
    {
        public bool IsNetworkAvailable()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }

        /// <summary>
        /// Would place DEVICE.CDF in DestinationFolder. The download address of the definitions
        /// is not in the code, so nothing is fetched and 0 is returned.
        /// </summary>
        public Task<int> DownloadCDFFile(string DestinationFolder, ConnectedDeviceInfo DeviceInfo)
        {
            return Task.FromResult(0);
        }
    }
}
