/*
 * Connects to a Bluetooth LE device through the Windows GATT APIs and exchanges parameter values
 * with it, each parameter addressed by a 16-bit PNU. getServiceInfo must run first: it opens the
 * device, picks the device-information service and the read/write service, reads the model number
 * into nameZero, and selects the read and write characteristics. Reads flow from BleReadInstData
 * through requestRead and ReadPnuBle into SendCommand_singleRead, which reports its status through
 * the shared readResultValue field. Writes build a frame in getWriteFrame and block on
 * SendCommand_singleWrite. Read failures unpair the device and clear the connection flags.
 * GetInstance hands out one lazily created shared instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Text;
using System.Threading.Tasks;
using Dorrevia.Framework;
using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Devices.Enumeration;
using Windows.Storage.Streams;


namespace Dorrevia.Core
{
    public partial class BluetoothLE
    {
        /// <summary>
        /// Backing field for GetInstance; it stays null until the first call.
        /// </summary>
        private static BluetoothLE bluetoothLE;
        private DeviceInformation BLEDeviceInfo;
        public GattDeviceService selectedServiceDeviceInfo { get; set; }
        public GattDeviceService serviceReadWrite { get; set; }
        public GattCharacteristic selectedReadCharacteristic { get; set; }
        public GattCharacteristic selectedWriteCharacteristic { get; set; }
        /// <summary>
        /// Write retry count shared across calls; HandleRetry increments it and resets it after
        /// giving up.
        /// </summary>
        private int mWriteRetryCount;
        /// <summary>
        /// Logger stored by WritePnuBle and used later by HandleRetry, so a write must set it
        /// before any retry can log.
        /// </summary>
        private ILogFile mLogFile;
        /// <summary>
        /// Completed by selectedWriteCharacteristic_ValueChanged with the bytes of the next
        /// notification; it must be assigned before that handler fires.
        /// </summary>
        private TaskCompletionSource<byte[]> writeResponseTcs;
        /// <summary>
        /// Status of the most recent read. SendCommand_singleRead sets it and ReadPnuBle returns
        /// it, which is why reads depend on this shared field rather than on a return value.
        /// </summary>
        private int readResultValue = Constants.SUCCESS;
        /// <summary>
        /// Set true once GATT service enumeration succeeds and set false on the failure paths
        /// below.
        /// </summary>
        public virtual bool mIsBleConnected { get; set; }
        public string nameZero { get; set; }
        public BluetoothLEDevice device { get; set; }

        public bool mDeviceIdentificationServiceAvailable { get; set; } = false;
        public bool mReadWriteServiceAvailable { get; set; } = false;
        /// <summary>
        /// True only when getName1 runs after both the device-information service and the
        /// read/write service were found.
        /// </summary>
        public bool mServiceAvailable { get; set; } = false;

        /// <summary>
        /// Entry point for a connection. If FromIdAsync yields null it returns without touching any
        /// other state. Uncached queries make the services come from the device rather than from
        /// the system cache.
        /// </summary>
        public async Task getServiceInfo(DeviceInformation deviceInfo)
        {
            BLEDeviceInfo = deviceInfo;

            device = await BluetoothLEDevice.FromIdAsync(deviceInfo.Id);
            if (device == null)
            {
                return;
            }
            var result = await device.GetGattServicesAsync(BluetoothCacheMode.Uncached);
            if (result.Status == GattCommunicationStatus.Success)
            {
                mIsBleConnected = true;
                foreach (var service in result.Services)
                {
                    var serviceName = BleUuidMatching.GetServiceName(service);
                    // Services are checked one by one, so when several match, the last matching
                    // service is the one kept.
                    if (service.Uuid.Equals("{0000180a-0000-1000-8000-00805f9b34fb}") || serviceName.Equals("DeviceInformation"))
                    {
                        mDeviceIdentificationServiceAvailable = true;
                        selectedServiceDeviceInfo = service;
                    }
                    else if (service.Uuid.Equals("{d973f2e0-b19e-11e2-9e96-0800200c9a66}")
                        || serviceName.Equals("Custom Service: d973f2e0-b19e-11e2-9e96-0800200c9a66") || service.AttributeHandle.Equals("12"))
                    {
                        mReadWriteServiceAvailable = true;
                        serviceReadWrite = service;
                    }
                }
                // Order matters: getName1 needs selectedServiceDeviceInfo and sets
                // mServiceAvailable, and getCharacteristicInfo needs serviceReadWrite. Both are
                // skipped when enumeration fails.
                await getName1();
                await getCharacteristicInfo();
            }
        }
        private async Task getName1()
        {
            if (selectedServiceDeviceInfo != null)
            {
                var modelNumberCharacteristic = await GetCharacteristicAsync(selectedServiceDeviceInfo,
                GattCharacteristicUuids.ModelNumberString);
                // Becomes "N/A" when the model-number characteristic is missing or its read fails.
                nameZero = await ReadCharacteristicValue(modelNumberCharacteristic);
                if (mDeviceIdentificationServiceAvailable && mReadWriteServiceAvailable)
                {
                    mServiceAvailable = true;
                }
            }
        }
        private async Task getCharacteristicInfo()
        {
            if (serviceReadWrite != null)
            {
                // If no characteristic matches, selectedReadCharacteristic and
                // selectedWriteCharacteristic keep whatever they held before. When more than one
                // matches, the last match wins.
                var result = await serviceReadWrite.GetCharacteristicsAsync(BluetoothCacheMode.Uncached);
                if (result.Status == GattCommunicationStatus.Success)
                {
                    foreach (var characteristic in result.Characteristics)
                    {
                        var characteristicName = BleUuidMatching.GetCharacteristicName(characteristic);
                        if (characteristic.Uuid.Equals("{d973f2e1-b19e-11e2-9e96-0800200c9a66}") || characteristicName.Equals("Custom Characteristic: d973f2e1-b19e-11e2-9e96-0800200c9a66"))
                        {
                            selectedReadCharacteristic = characteristic;
                        }
                        else if (characteristic.Uuid.Equals("{d973f2e2-b19e-11e2-9e96-0800200c9a66}") || characteristicName.Equals("Custom Characteristic: d973f2e2-b19e-11e2-9e96-0800200c9a66"))
                        {
                            selectedWriteCharacteristic = characteristic;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns model, firmware and software revision joined as "model/firmware/software". Any
        /// part whose characteristic is missing or unreadable reads "N/A", for example
        /// "M1/N/A/2.0". A missing model-number characteristic is treated as a lost link: it clears
        /// mIsBleConnected, unpairs, and returns an empty string.
        /// </summary>
        public virtual async Task<String> GetDeviceInformationDetails(GattDeviceService deviceInformationService)
        {
            var deviceDetails = String.Empty;
            var modelNumberCharacteristic = await GetCharacteristicAsync(deviceInformationService, GattCharacteristicUuids.ModelNumberString);
            if (modelNumberCharacteristic != null)
            {
                var firmwareRevisionCharacteristic = await GetCharacteristicAsync(deviceInformationService, GattCharacteristicUuids.FirmwareRevisionString);
                var softwareRevisionCharacteristic = await GetCharacteristicAsync(deviceInformationService, GattCharacteristicUuids.SoftwareRevisionString);
                var controllerVariant = await ReadCharacteristicValue(modelNumberCharacteristic);
                var firmwareRevision = await ReadCharacteristicValue(firmwareRevisionCharacteristic);
                var softwareRevision = await ReadCharacteristicValue(softwareRevisionCharacteristic);

                deviceDetails += controllerVariant;
                deviceDetails += "/";
                deviceDetails += firmwareRevision;
                deviceDetails += "/";
                deviceDetails += softwareRevision;
            }
            else
            {
                mIsBleConnected = false;
                await unPair();
            }

            return deviceDetails;
        }

        /// <summary>
        /// Queries the device on every call because of Uncached. Returns null when the query fails
        /// or no characteristic has the requested UUID.
        /// </summary>
        public async Task<GattCharacteristic> GetCharacteristicAsync(GattDeviceService service, Guid characteristicUuid)
        {
            var result = await service.GetCharacteristicsAsync(BluetoothCacheMode.Uncached);
            if (result.Status == GattCommunicationStatus.Success)
            {
                return result.Characteristics.FirstOrDefault(c => c.Uuid == characteristicUuid);
            }
            return null;
        }

        public async Task<string> ReadCharacteristicValue(GattCharacteristic characteristic)
        {
            if (characteristic != null)
            {
                var result = await characteristic.ReadValueAsync();
                if (result.Status == GattCommunicationStatus.Success)
                {
                    // The characteristic's raw bytes are decoded as UTF-8 text.
                    return Encoding.UTF8.GetString(result.Value.ToArray());
                }
            }
            return "N/A";
        }

        /// <summary>
        /// Returns READ_TIMEOUT when the NAME, PNU or DECIMAL column cannot be read. ParameterValue
        /// is always left empty; the value read ends up in Parameter.Value through requestRead.
        /// </summary>
        public virtual int BleReadInstData(ref Dictionary<string, IParameter> ParameterCollection, ref IParameter Parameter, ILogFile mLogFile, out string ParameterValue)
        {
            var result = Constants.READ_TIMEOUT;
            ParameterValue = string.Empty;

            string Name = string.Empty;
            int PNUNumber = 0;
            float DecimalValue = 0;

            if (Constants.SUCCESS == getNameValuePNU(Parameter, out Name, out PNUNumber, out DecimalValue))
            {
                result = requestRead(ref ParameterCollection, ref Parameter, mLogFile, PNUNumber, Name, DecimalValue);
            }

            return result;
        }

        /// <summary>
        /// Reads the columns in order and stops at the first failure, returning that column's code.
        /// The outputs that were not reached keep their defaults.
        /// </summary>
        private int getNameValuePNU(IParameter Parameter, out string Name, out int PNUNumber, out float DecimalValue)
        {
            DecimalValue = 0;
            PNUNumber = 0;
            Name = string.Empty;

            int result = Parameter.GetColumnValue(Constants.NAME, out Name);

            if (result == Constants.SUCCESS)
            {
                result = Parameter.GetColumnValue(Constants.PNU, out PNUNumber);

                if (result == Constants.SUCCESS)
                {
                    result = Parameter.GetColumnValue(Constants.DECIMAL, out DecimalValue);
                }
            }

            return result;
        }

        public int requestRead(ref Dictionary<string, IParameter> ParameterCollection, ref IParameter Parameter, ILogFile mLogFile, int PNUNumber, string Name, float DecimalValue)
        {
            // Reloads the scale from the DECIMAL column, replacing the DecimalValue argument.
            Parameter.GetColumnValue(Constants.DECIMAL, out DecimalValue);
            var result = ReadPnuBle(PNUNumber, out short ParameterValue);

            if (result == Constants.SUCCESS)
            {
                // Scales the raw signed value by float division, for example raw 250 with DECIMAL
                // 10 gives 25. A DECIMAL of 0 yields infinity or NaN rather than an exception.
                Parameter.Value = ParameterValue / DecimalValue;
            }
            else
            {
                // Any read failure is reported to the caller as READ_TIMEOUT.
                result = Constants.READ_TIMEOUT;
                mLogFile.LogData(Constants.LOGFILE_PATH, " BluetoothLE read failed in " + nameZero + ", ReadInstData() Method" + Name);
            }

            return result;
        }

        public virtual int WritePnuBle(ILogFile LogFile, int PNU, int parameterValue)
        {
            mLogFile = LogFile;
            // A write to PNU 2329 reports SUCCESS without sending any frame.
            if (PNU == 2329)
            {
                return Constants.SUCCESS;
            }
            var result = Constants.WRITE_TIMEOUT;
            var writeRequest = getWriteFrame(PNU, parameterValue);

            // Blocks the caller until the asynchronous write finishes. Running the work on the
            // thread pool keeps its awaits from needing the caller's thread. An exception inside
            // surfaces from Wait as an AggregateException.
            Task.Run(async () => result = await SendCommand_singleWrite(PNU, parameterValue, writeRequest)).Wait();
            return result;
        }
        /// <summary>
        /// Used as a liveness probe: if the model-number characteristic cannot be found,
        /// GetDeviceInformationDetails marks the link down and unpairs.
        /// </summary>
        private async Task checkBLEAliveStatus()
        {
            await GetDeviceInformationDetails(selectedServiceDeviceInfo);
        }
        /// <summary>
        /// Copies every byte of the notification and completes the pending write response.
        /// TrySetResult ignores notifications that arrive after the task is already completed.
        /// </summary>
        private void selectedWriteCharacteristic_ValueChanged(GattCharacteristic sender, GattValueChangedEventArgs args)
        {
            var result = DataReader.FromBuffer(args.CharacteristicValue);
            var responseData = new byte[result.UnconsumedBufferLength];
            result.ReadBytes(responseData);

            writeResponseTcs.TrySetResult(responseData);
        }
        /// <summary>
        /// Because the counter is shared and incremented before the check, calls made at counts 0
        /// through 3 resend the frame, and the call at count 4 runs the liveness probe, resets the
        /// counter and returns WRITE_TIMEOUT.
        /// </summary>
        private async Task<int> HandleRetry(int PNU, int Value, byte[] writeRequest)
        {
            int result = Constants.WRITE_TIMEOUT;
            mLogFile.LogData(Constants.LOGFILE_PATH, "Retry for Write For param:" + PNU + " Value:" + Value + " RetryCount: " + mWriteRetryCount);
            mWriteRetryCount++;
            if (mWriteRetryCount < 5)
            {
                result = await SendCommand_singleWrite(PNU, Value, writeRequest);
            }
            else
            {
                await checkBLEAliveStatus();
                mWriteRetryCount = 0;
            }

            return result;
        }
        /// <summary>
        /// Builds a 4-byte frame: the PNU big-endian, then the value big-endian. For example, PNU
        /// 300 and value 5 give 01 2C 00 05.
        /// </summary>
        public byte[] getWriteFrame(int PNU, int parameterValue)
        {
            byte[] pnu = BitConverter.GetBytes((ushort)PNU);
            if (BitConverter.IsLittleEndian)
            { Array.Reverse(pnu); }
            byte[] valueFrame = new byte[2];

            // Negative values are stored as the low 16 bits in two's complement, so -2 becomes FF
            // FE. The ushort cast in the other branch also keeps only the low 16 bits.
            if (parameterValue < 0)
            {
                valueFrame[0] = (byte)((parameterValue & 0xff00) >> 8);
                valueFrame[1] = (byte)(parameterValue & 0x00ff);
            }
            else
            {
                valueFrame = BitConverter.GetBytes((ushort)parameterValue);
                if (BitConverter.IsLittleEndian)
                { Array.Reverse(valueFrame); }
            }
            return pnu.Concat(valueFrame).ToArray();
        }
        /// <summary>
        /// Sends the PNU as two big-endian bytes and parses the decimal string returned by
        /// SendCommand_singleRead. A failed read returns an empty string, so Int16.Parse throws;
        /// the catch then sets READ_TIMEOUT and a value of 0.
        /// </summary>
        public int ReadPnuBle(int PNUNumber, out Int16 ParameterValue)
        {
            string readPValue = string.Empty;
            byte[] pnuByteArray = BitConverter.GetBytes((ushort)PNUNumber);
            if (BitConverter.IsLittleEndian)
            { Array.Reverse(pnuByteArray); }
            try
            {
                Task.Run(async () => readPValue = await SendCommand_singleRead(pnuByteArray)).Wait();
                ParameterValue = Int16.Parse(readPValue);

            }
            catch (Exception)
            {
                readResultValue = Constants.READ_TIMEOUT;
                ParameterValue = 0;
            }
            return readResultValue;
        }
        /// <summary>
        /// Read protocol: enable indications on the read characteristic, write the 2-byte PNU, wait
        /// 50 ms, then read back. A good reply has at least 3 bytes with byte 0 equal to 0, and
        /// bytes 1 and 2 hold a big-endian signed value. If the indication or PNU write fails, it
        /// returns an empty string with READ_TIMEOUT and does not unpair.
        /// </summary>
        private async Task<string> SendCommand_singleRead(byte[] pnuByteArray)
        {
            string value = String.Empty;
            int exception_count = 0;
            try
            {
                // Resetting the status first keeps a success from an earlier read from leaking
                // into this one.
                readResultValue = Constants.READ_TIMEOUT;
                int loopCounter = 0;
                var resultData = await selectedReadCharacteristic.WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue.Indicate);
                if (resultData == GattCommunicationStatus.Success)
                {
                    resultData = await selectedReadCharacteristic.WriteValueAsync(pnuByteArray.AsBuffer());
                    if (resultData == GattCommunicationStatus.Success)
                    {
                        await Task.Delay(50);


                        var result_ = await selectedReadCharacteristic.ReadValueAsync();

                        if (result_.Status == GattCommunicationStatus.Success)
                        {
                            var response = result_.Value;
                            byte[] responseData;
                            using (var dataResult = DataReader.FromBuffer(response))
                            {
                                responseData = new byte[response.Length];
                                dataResult.ReadBytes(responseData);
                            }

                            // Up to five extra attempts, each re-enabling indications, rewriting
                            // the PNU and rereading, with 100 ms pauses around the write.
                            while (loopCounter < 5)
                            {
                                if (response.Length >= 3 && responseData[0] == 0)
                                {
                                    break;
                                }
                                else
                                {
                                    await Task.Delay(100);

                                    if (await selectedReadCharacteristic.WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue.Indicate) == GattCommunicationStatus.Success)
                                    {
                                        resultData = await selectedReadCharacteristic.WriteValueAsync(pnuByteArray.AsBuffer());
                                    }

                                    await Task.Delay(100);

                                    // If the rewrite failed, result_ still holds the previous
                                    // read, so the old bytes are checked again and the attempt
                                    // only counts toward the limit.
                                    if (resultData == GattCommunicationStatus.Success)
                                    {
                                        result_ = await selectedReadCharacteristic.ReadValueAsync();
                                    }
                                    if (result_.Status == GattCommunicationStatus.Success)
                                    {
                                        response = result_.Value;
                                        using (var dataResult = DataReader.FromBuffer(response))
                                        {
                                            responseData = new byte[response.Length];
                                            dataResult.ReadBytes(responseData);
                                        }
                                        if (response.Length >= 3 && responseData[0] == 0)
                                        {
                                            break;
                                        }
                                    }
                                    loopCounter++;
                                }
                            }
                            if (responseData.Length >= 3)
                            {
                                if (responseData[0] == 0)
                                {
                                    // Example: a reply of 00 FF 38 combines to 0xFF38, which the
                                    // Int16 cast turns into "-200".
                                    var valuesReceived = new byte[] { responseData[1], responseData[2] };
                                    value = ((Int16)((valuesReceived[0] << 8) | valuesReceived[1])).ToString();
                                    readResultValue = Constants.SUCCESS;
                                }
                                else
                                {
                                    // A reply whose first byte is not 0 after all attempts is
                                    // treated as a lost link, just like a reply that is too short.
                                    await unPair();
                                    mIsBleConnected = false;
                                    mServiceAvailable = false;
                                    readResultValue = Constants.READ_TIMEOUT;
                                }
                            }
                            else
                            {
                                await unPair();
                                mIsBleConnected = false;
                                mServiceAvailable = false;
                                readResultValue = Constants.READ_TIMEOUT;
                            }
                        }

                    }
                }
            }
            catch (Exception)
            {
                exception_count = 1;
            }
            // Any exception in the exchange gets the same teardown as a bad reply, and value stays
            // empty.
            if (exception_count == 1)
            {
                await unPair();
                mIsBleConnected = false;
                mServiceAvailable = false;
                readResultValue = Constants.READ_TIMEOUT;
            }


            return value;
        }

        /// <summary>
        /// Waits briefly, then for each service turns off MaintainConnection and disposes it,
        /// disposes the device, and unpairs through BLEDeviceInfo. Every exception is caught and
        /// printed to the console, so callers never see a failure. Nothing happens when device is
        /// null.
        /// </summary>
        public async Task unPair()
        {
            try
            {
                await Task.Delay(100);

                if (device != null)
                {
                    var services = await device.GetGattServicesAsync();
                    foreach (var service in services.Services)
                    {
                        // Explicitly set MaintainConnection to false on the service session
                        service.Session.MaintainConnection = false;

                        // Dispose of the services
                        service.Dispose();
                    }

                    device.Dispose();

                    // Relies on BLEDeviceInfo having been stored by getServiceInfo.
                    await BLEDeviceInfo.Pairing.UnpairAsync();

                    await Task.Delay(100);

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Failed to unpair the device: {ex.Message}");
            }


        }




        /// <summary>
        /// Creates the shared instance on the first call and returns that same object afterwards.
        /// </summary>
        public static BluetoothLE GetInstance()
        {
            if (bluetoothLE == null)
            {
                bluetoothLE = new BluetoothLE();
            }

            return bluetoothLE;
        }
    }
}
