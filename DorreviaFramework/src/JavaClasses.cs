/*
 * Base1 and Base2 hold protected service references and name strings for subclasses, and
 * ConnectedDeviceInfo describes a connected device by six names plus communication fields,
 * comparing devices by the names alone.
 */
using System;
using System.Data.Common;
using System.Security.Cryptography;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Dorrevia.Framework
{
    public class Base1
    {
        /// <summary>
        /// None of these has an initializer, so each is null until a subclass assigns it.
        /// </summary>
        protected IProductConfig mProductConfig;
        protected ISettings mSettings;
        protected IUserMgr mUserMgr;
        protected ILicenseMgr mLicenseMgr;
        protected ILogFile mLogFile;
        protected IMAPMgr mMapMgr;
        protected IHelpMgr mHelpMgr;
        protected IProjectMgr mProjectMgr;
        protected IFavouriteFileMgr mFavouriteFileMgr;

        protected string mName0 = string.Empty;
    }

    public class Base2 : Base1
    {
        protected string mName1 = string.Empty;
        protected string mName2 = string.Empty;
        protected string mName3 = string.Empty;
        protected string mName4 = string.Empty;
        protected string mName5 = string.Empty;
    }

    [ExcludeFromCodeCoverage]
    public class ConnectedDeviceInfo
    {
        public String Name0 = "";
        public String Name1 = "";
        public String Name2 = "";
        public String Name3 = "";
        public String Name4 = "";
        public String Name5 = "";
        public String CommName = "";
        public String CommPort = "";
        public String ProtocolName = "";
        public String CommKey = "";
        public String DeviceKey = "";
        public String Address = "";

        /// <summary>
        /// Returns true only when Name0 through Name5 all match by ordinal string value; the
        /// communication, protocol, key and address fields are never compared, so two entries
        /// differing only in CommPort still count as equal. A null argument throws
        /// NullReferenceException on the first field access.
        /// </summary>
        public bool checkEquals(ConnectedDeviceInfo connectedInfo)
        {

            if (this.Name0 != connectedInfo.Name0 ||
                this.Name1 != connectedInfo.Name1 ||
                this.Name2 != connectedInfo.Name2 ||
                this.Name3 != connectedInfo.Name3 ||
                this.Name4 != connectedInfo.Name4 ||
                this.Name5 != connectedInfo.Name5)
            {
                return false;
            }
            return true;
        }
    }
}
