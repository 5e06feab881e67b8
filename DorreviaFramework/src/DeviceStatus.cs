namespace Dorrevia.Framework
{
    /// <summary>
    /// The DeviceStatus defines how to control the docking panel and the controller frames based on the device availability. The Bool “DockpanelNoDevice” indicates whether the docking panel is hidden or visible when a device is connected. The Bool “DckControllerFrame” indicates whether the controller frame is hidden or visible when there is no device connected. The Bool "ConnectedDeviceInfoFrame" indicates whether the Information about the connected device should be shown or hidden when device is connected.
    /// </summary>
    public class DeviceStatus
    {
        /// <summary>
        /// All three flags start false, and none is derived from another, so callers must set each
        /// one explicitly.
        /// </summary>
        public bool DockpanelNoDevice { get; set; }
        public bool DckControllerFrame { get; set; }
        public bool ConnectedDeviceInfoFrame { get; set; }
    }
}
