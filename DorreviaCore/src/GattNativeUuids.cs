namespace Dorrevia.Core
{
    /// <summary>
    /// Names of Bluetooth SIG assigned 16-bit service UUIDs, for BleUuidMatching.GetServiceName
    /// (Enum.TryParse of the short id). BluetoothLE picks the service whose name is
    /// "DeviceInformation"; other ids come back as their number.
    /// </summary>
    public enum GattNativeServiceUuid : ushort
    {
        DeviceInformation = 0x180A
    }

    /// <summary>
    /// Names of SIG assigned characteristic UUIDs, for BleUuidMatching.GetCharacteristicName. The
    /// characteristics BluetoothLE selects by name are custom ones (d973f2e1/d973f2e2), which are
    /// not SIG defined, so no name is needed here.
    /// </summary>
    public enum GattNativeCharacteristicUuid : ushort
    {
    }
}
