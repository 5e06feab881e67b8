/*
 * Produces a readable name for a GATT service or characteristic. A UUID built on the Bluetooth
 * base UUID has its 16-bit short id parsed into the matching GattNative enum, and that member's
 * name is returned. Characteristics otherwise fall back to their user description. Anything else
 * gets a "Custom" label carrying the full UUID.
 */
using Windows.Devices.Bluetooth.GenericAttributeProfile;

namespace Dorrevia.Core
{
    public static class BleUuidMatching
    {
        /// <summary>
        /// Used only as out targets for Enum.TryParse in the two name lookups; each lookup
        /// overwrites them.
        /// </summary>
        private static GattNativeCharacteristicUuid characteristicName;
        private static GattNativeServiceUuid serviceName;

        public static string GetServiceName(GattDeviceService service)
        {
            if (IsSigDefinedUuid(service.Uuid))
            {
                if (System.Enum.TryParse(Utilities.ConvertUuidToShortId(service.Uuid).ToString(), out serviceName))
                {
                    return serviceName.ToString();
                }
            }
            return "Custom Service: " + service.Uuid.ToString();
        }

        public static string GetCharacteristicName(GattCharacteristic characteristic)
        {
            if (IsSigDefinedUuid(characteristic.Uuid))
            {
                if (System.Enum.TryParse(Utilities.ConvertUuidToShortId(characteristic.Uuid).ToString(), out characteristicName))
                {
                    return characteristicName.ToString();
                }
            }
            if (!string.IsNullOrEmpty(characteristic.UserDescription))
            {
                return characteristic.UserDescription;
            }
            return "Custom Characteristic: " + characteristic.Uuid.ToString();
        }

        private static bool IsSigDefinedUuid(System.Guid uuid)
        {
            var sigDefinedPostfixGuid = new System.Guid("00000000-0000-1000-8000-00805F9B34FB");
            // Only the low 16 bits of the first GUID field are cleared, so a 32-bit SIG UUID such
            // as 12345678-0000-1000-8000-00805F9B34FB fails the match.
            // 0000180F-0000-1000-8000-00805F9B34FB, with bytes 0F 18 zeroed, equals the base and
            // passes.
            var temp = uuid.ToByteArray();
            // Byte 0 and 1 (little endian) carry the 16-bit short UUID
            temp[0] = 0;
            temp[1] = 0;
            return (new System.Guid(temp) == sigDefinedPostfixGuid);
        }
    }
}
