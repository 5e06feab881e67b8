// Stand-in for the Windows Runtime Bluetooth LE API (Windows.Devices.Bluetooth, .Enumeration,
// .GenericAttributeProfile, Windows.Storage.Streams and the AsBuffer/ToArray buffer extensions),
// which exists only on Windows 10 and later. It carries only the members that DorreviaCore BluetoothLE,
// BleUuidMatching and Utilities call, and behaves as a machine with no Bluetooth adapter: a device
// opened by id is never reached, so every GATT query and read/write answers with the API's own
// failure form (GattCommunicationStatus.Unreachable and no services or characteristics).
// The buffers (IBuffer, DataReader, AsBuffer, ToArray) work for real over byte arrays.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Storage.Streams;

namespace Windows.Foundation
{
    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);
}

namespace Windows.Storage.Streams
{
    public interface IBuffer
    {
        uint Length { get; }
    }

    /// <summary>
    /// An IBuffer over a byte array, as AsBuffer gives it.
    /// </summary>
    internal sealed class ArrayBuffer : IBuffer
    {
        internal readonly byte[] Data;

        internal ArrayBuffer(byte[] data)
        {
            Data = data ?? throw new ArgumentNullException(nameof(data));
        }

        public uint Length => (uint)Data.Length;
    }

    /// <summary>
    /// Reads a buffer from its start; each ReadBytes consumes as many bytes as the target holds.
    /// </summary>
    public sealed class DataReader : IDisposable
    {
        private readonly byte[] mData;
        private int mPosition;

        private DataReader(byte[] data)
        {
            mData = data;
        }

        public static DataReader FromBuffer(IBuffer buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException(nameof(buffer));
            }
            return new DataReader(((ArrayBuffer)buffer).Data);
        }

        public uint UnconsumedBufferLength => (uint)(mData.Length - mPosition);

        public void ReadBytes(byte[] value)
        {
            if (value.Length > mData.Length - mPosition)
            {
                // The Windows reader fails the same way when asked for more than is left.
                throw new InvalidOperationException("The operation attempted to access data outside the valid range");
            }
            Array.Copy(mData, mPosition, value, 0, value.Length);
            mPosition += value.Length;
        }

        public void Dispose()
        {
        }
    }
}

namespace System.Runtime.InteropServices.WindowsRuntime
{
    public static class WindowsRuntimeBufferExtensions
    {
        public static IBuffer AsBuffer(this byte[] source)
        {
            return new ArrayBuffer(source);
        }

        public static byte[] ToArray(this IBuffer source)
        {
            return (byte[])((ArrayBuffer)source).Data.Clone();
        }
    }
}

namespace Windows.Devices.Enumeration
{
    /// <summary>
    /// Only enumeration creates these on Windows; with no adapter nothing is found, so none exist.
    /// </summary>
    public class DeviceInformation
    {
        internal DeviceInformation(string id)
        {
            Id = id;
            Pairing = new DeviceInformationPairing();
        }

        public string Id { get; }

        public DeviceInformationPairing Pairing { get; }
    }

    public class DeviceInformationPairing
    {
        public Task<DeviceUnpairingResult> UnpairAsync()
        {
            return Task.FromResult(new DeviceUnpairingResult());
        }
    }

    /// <summary>
    /// Result of UnpairAsync; the code awaits it and reads nothing from it.
    /// </summary>
    public class DeviceUnpairingResult
    {
    }
}

namespace Windows.Devices.Bluetooth
{
    public enum BluetoothCacheMode
    {
        Cached = 0,
        Uncached = 1
    }

    public class BluetoothLEDevice : IDisposable
    {
        private BluetoothLEDevice()
        {
        }

        /// <summary>
        /// Gives a device object for the id, as Windows does for a known device that is out of
        /// range; with no adapter it is never reached (see GetGattServicesAsync).
        /// </summary>
        public static Task<BluetoothLEDevice> FromIdAsync(string deviceId)
        {
            return Task.FromResult(new BluetoothLEDevice());
        }

        public Task<GattDeviceServicesResult> GetGattServicesAsync()
        {
            return GetGattServicesAsync(BluetoothCacheMode.Cached);
        }

        public Task<GattDeviceServicesResult> GetGattServicesAsync(BluetoothCacheMode cacheMode)
        {
            return Task.FromResult(new GattDeviceServicesResult(GattCommunicationStatus.Unreachable, new GattDeviceService[0]));
        }

        public void Dispose()
        {
        }
    }
}

namespace Windows.Devices.Bluetooth.GenericAttributeProfile
{
    public enum GattCommunicationStatus
    {
        Success = 0,
        Unreachable = 1,
        ProtocolError = 2,
        AccessDenied = 3
    }

    public enum GattClientCharacteristicConfigurationDescriptorValue
    {
        None = 0,
        Notify = 1,
        Indicate = 2
    }

    /// <summary>
    /// Bluetooth SIG assigned numbers of the Device Information characteristics the code reads.
    /// </summary>
    public static class GattCharacteristicUuids
    {
        public static Guid ModelNumberString { get; } = new Guid("00002a24-0000-1000-8000-00805f9b34fb");
        public static Guid FirmwareRevisionString { get; } = new Guid("00002a26-0000-1000-8000-00805f9b34fb");
        public static Guid SoftwareRevisionString { get; } = new Guid("00002a28-0000-1000-8000-00805f9b34fb");
    }

    public class GattDeviceServicesResult
    {
        internal GattDeviceServicesResult(GattCommunicationStatus status, IReadOnlyList<GattDeviceService> services)
        {
            Status = status;
            Services = services;
        }

        public GattCommunicationStatus Status { get; }
        public IReadOnlyList<GattDeviceService> Services { get; }
    }

    public class GattCharacteristicsResult
    {
        internal GattCharacteristicsResult(GattCommunicationStatus status, IReadOnlyList<GattCharacteristic> characteristics)
        {
            Status = status;
            Characteristics = characteristics;
        }

        public GattCommunicationStatus Status { get; }
        public IReadOnlyList<GattCharacteristic> Characteristics { get; }
    }

    public class GattReadResult
    {
        internal GattReadResult(GattCommunicationStatus status, IBuffer value)
        {
            Status = status;
            Value = value;
        }

        public GattCommunicationStatus Status { get; }
        public IBuffer Value { get; }
    }

    public class GattValueChangedEventArgs
    {
        internal GattValueChangedEventArgs(IBuffer characteristicValue)
        {
            CharacteristicValue = characteristicValue;
        }

        public IBuffer CharacteristicValue { get; }
    }

    public class GattSession
    {
        public bool MaintainConnection { get; set; }
    }

    /// <summary>
    /// A service of a device that is never reached: every query answers Unreachable.
    /// </summary>
    public class GattDeviceService : IDisposable
    {
        internal GattDeviceService(Guid uuid, ushort attributeHandle)
        {
            Uuid = uuid;
            AttributeHandle = attributeHandle;
            Session = new GattSession();
        }

        public Guid Uuid { get; }
        public ushort AttributeHandle { get; }
        public GattSession Session { get; }

        public Task<GattCharacteristicsResult> GetCharacteristicsAsync(BluetoothCacheMode cacheMode)
        {
            return Task.FromResult(new GattCharacteristicsResult(GattCommunicationStatus.Unreachable, new GattCharacteristic[0]));
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// A characteristic of a device that is never reached: reads and writes answer Unreachable and
    /// ValueChanged never fires.
    /// </summary>
    public class GattCharacteristic
    {
        internal GattCharacteristic(Guid uuid, string userDescription)
        {
            Uuid = uuid;
            UserDescription = userDescription;
        }

        public Guid Uuid { get; }
        public string UserDescription { get; }

        public event Windows.Foundation.TypedEventHandler<GattCharacteristic, GattValueChangedEventArgs> ValueChanged;

        public Task<GattReadResult> ReadValueAsync()
        {
            return Task.FromResult(new GattReadResult(GattCommunicationStatus.Unreachable, null));
        }

        public Task<GattCommunicationStatus> WriteValueAsync(IBuffer value)
        {
            return Task.FromResult(GattCommunicationStatus.Unreachable);
        }

        public Task<GattCommunicationStatus> WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue clientCharacteristicConfigurationDescriptorValue)
        {
            return Task.FromResult(GattCommunicationStatus.Unreachable);
        }
    }
}
