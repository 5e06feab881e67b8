/*
 * Holds the details of one connected device, parsed from a '/'-separated product string into a
 * single ConnectedDeviceInfo. SetConnectedDeviceInfo fills the fields and derives CommKey and
 * DeviceKey. GetConnectedDeviceInfo hands the object out only once a DeviceKey is present.
 * UpdateConnectedInfoAddress later overwrites Name4, and ResetConnectedDeviceInfo discards
 * everything by creating a fresh object.
 */
using Dorrevia.Framework;
using System.Linq;

namespace Dorrevia.Core
{
    class ConnectedControllerDetails
    {
        private ConnectedDeviceInfo mconnectedDeviceInfo;
        public ConnectedControllerDetails()
        {
            mconnectedDeviceInfo = new ConnectedDeviceInfo();
        }
        public void UpdateConnectedInfoAddress(string address)
        {
            if(mconnectedDeviceInfo != null)
            {
                mconnectedDeviceInfo.Name4 = address;
            }
        }

        /// <summary>
        /// Returns 1 after parsing and 0 for a null or empty string. Fields 0, 1, 5, 6 and 7 are
        /// always read, and at least 12 fields are needed (13 in the first branch) or indexing
        /// throws IndexOutOfRangeException.
        /// </summary>
        public int SetConnectedDeviceInfo(string productInfo)
        {
            int ret = 0;
            if (!string.IsNullOrEmpty(productInfo))
            {
                string[] objectName = productInfo.Split(new char[] { '/' });
                mconnectedDeviceInfo.Name0 = objectName[0].ToString();
                mconnectedDeviceInfo.Name1 = objectName[1].ToString();
                mconnectedDeviceInfo.Name2 = objectName[5].ToString();
                mconnectedDeviceInfo.Name3 = objectName[6].ToString();
                mconnectedDeviceInfo.Name4 = objectName[7].ToString();
                // For the two listed Name0 values with a non-empty field 8, that field is the
                // Address and the later fields shift by one, so CommPort comes from field 12
                // instead of 11.
                if ((mconnectedDeviceInfo.Name0 == "EKE-100" || mconnectedDeviceInfo.Name0 == "EKE-110") 
                    && !string.IsNullOrEmpty(objectName[8]?.ToString()))
                {
                    mconnectedDeviceInfo.Name5 = !string.IsNullOrEmpty(objectName[9].ToString()) ? objectName[9].ToString() : "Not Used";
                    mconnectedDeviceInfo.Address = objectName[8].ToString();
                    mconnectedDeviceInfo.CommName = objectName[10].ToString();
                    mconnectedDeviceInfo.ProtocolName = objectName[11].ToString();
                    mconnectedDeviceInfo.CommPort = objectName[12].ToString();
                }
                else
                {
                    mconnectedDeviceInfo.Name5 = !string.IsNullOrEmpty(objectName[8].ToString()) ? objectName[8].ToString() : "Not Used";
                    mconnectedDeviceInfo.CommName = objectName[9].ToString();
                    mconnectedDeviceInfo.ProtocolName = objectName[10].ToString();
                    mconnectedDeviceInfo.CommPort = objectName[11].ToString();
                }
                // Field 1 needs at least five characters or Substring throws. With Name0 "N" and
                // CommPort "a\b\P3", DeviceKey is "NP3"; a CommPort without a backslash is used
                // whole.
                mconnectedDeviceInfo.CommKey = objectName[1].Substring(0, 5).ToString() + "x" + mconnectedDeviceInfo.CommPort;
                mconnectedDeviceInfo.DeviceKey = (mconnectedDeviceInfo.Name0 + mconnectedDeviceInfo.CommPort.Split(new char[] { '\\' }).Last());
                ret = 1;
            }

             return ret;
        }

        /// <summary>
        /// Returns 0 and a null out value when no DeviceKey has been set.
        /// </summary>
        public int GetConnectedDeviceInfo(out ConnectedDeviceInfo objconnectedDeviceInfo)
        {
            int ret = 0;          
            objconnectedDeviceInfo = null;
            if (mconnectedDeviceInfo !=null && !string.IsNullOrEmpty(mconnectedDeviceInfo.DeviceKey))
            {
                objconnectedDeviceInfo = mconnectedDeviceInfo;
                ret = 1;
            }
            return ret;
        }

        public void ResetConnectedDeviceInfo()
        {
            mconnectedDeviceInfo = new ConnectedDeviceInfo();
        }
    }
}
