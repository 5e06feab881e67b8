using System;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Dorrevia.Framework;
using Windows.Devices.Bluetooth.GenericAttributeProfile;

namespace Dorrevia.Core
{
    /// <summary>
    /// The write half of BluetoothLE: one parameter write on the write characteristic, answered
    /// by an indication that selectedWriteCharacteristic_ValueChanged hands over.
    /// </summary>
    public partial class BluetoothLE
    {
        /// <summary>
        /// How long a write waits for the controller's indication before it is retried.
        /// </summary>
        private const int WRITE_RESPONSE_TIMEOUT_MS = 2000;

        /// <summary>
        /// The write characteristic whose ValueChanged is subscribed, so that each one is
        /// subscribed once, also after a reconnection selects a new one.
        /// </summary>
        private GattCharacteristic mSubscribedWriteCharacteristic;

        /// <summary>
        /// Sends the frame from getWriteFrame with indications on and waits for the reply. As with
        /// reads, a reply is good when its first byte is 0; it gives SUCCESS and clears the retry
        /// count. No reply, a bad reply or a failed send goes to HandleRetry, which resends up to
        /// five times and then gives WRITE_TIMEOUT.
        /// </summary>
        private async Task<int> SendCommand_singleWrite(int PNU, int Value, byte[] writeRequest)
        {
            try
            {
                writeResponseTcs = new TaskCompletionSource<byte[]>();
                if (mSubscribedWriteCharacteristic != selectedWriteCharacteristic)
                {
                    selectedWriteCharacteristic.ValueChanged += selectedWriteCharacteristic_ValueChanged;
                    mSubscribedWriteCharacteristic = selectedWriteCharacteristic;
                }
                var status = await selectedWriteCharacteristic.WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue.Indicate);
                if (status == GattCommunicationStatus.Success)
                {
                    status = await selectedWriteCharacteristic.WriteValueAsync(writeRequest.AsBuffer());
                }
                if (status == GattCommunicationStatus.Success
                    && await Task.WhenAny(writeResponseTcs.Task, Task.Delay(WRITE_RESPONSE_TIMEOUT_MS)) == writeResponseTcs.Task
                    && writeResponseTcs.Task.Result.Length > 0 && writeResponseTcs.Task.Result[0] == 0)
                {
                    mWriteRetryCount = 0;
                    return Constants.SUCCESS;
                }
            }
            catch (Exception ex)
            {
                mLogFile.LogData(Constants.LOGFILE_PATH, "BluetoothLE write failed for param:" + PNU + " " + ex.Message);
            }
            return await HandleRetry(PNU, Value, writeRequest);
        }
    }
}
