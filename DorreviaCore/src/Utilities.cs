/*
 * Small Bluetooth helpers: extracting a UUID's 16-bit short id and copying a WinRT buffer into a
 * byte array.
 */
using Windows.Storage.Streams;

namespace Dorrevia.Core
{
    public static class Utilities
    {
        public static ushort ConvertUuidToShortId(System.Guid uuid)
        {
            // Get the short Uuid
            var bytes = uuid.ToByteArray();
            // Byte 1 is the high byte: 00002A19-… gives bytes 19 2A, so the result is 0x2A19.
            return (ushort)((bytes[1] << 8) | (bytes[0]));
        }

        public static byte[] ReadBufferToBytes(IBuffer buffer)
        {
            byte[] data = new byte[buffer.Length];
            using (var dataReader = DataReader.FromBuffer(buffer))
            {
                dataReader.ReadBytes(data);
            }
            return data;
        }
    }
}
