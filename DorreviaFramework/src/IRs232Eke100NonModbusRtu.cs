using System;

namespace Dorrevia.Framework
{
    /// <summary>
	/// EKE100 bootloader follows the non modbus communication.
	/// This interface class would call the modbus core and write hex requests
	/// whenever the controller is under bootloader mode.
	/// </summary>
    public interface IRs232Eke100NonModbusRtu
    {
        /// <summary>
        /// Gets the rs232 
        /// modbus core instance
        /// </summary>
        /// <param name="objrs232modbusRTU"></param>
        /// <returns></returns>
        int Init(IRS232ModbusRTU objrs232modbusRTU, ILogFile objILogFile);

        /// <summary>
        /// Frame 055a command to bootloader.
        /// If any commands follow modbus we can use the modbus single parameter write command.
        /// Else create a new function.
        /// </summary>
        /// <param name="registerNumber"></param>
        /// <param name="registerValue"></param>
        /// <returns></returns>
        int BootLoaderCommand(UInt32 deviceAddress, Int32 registerNumber, Int32 registerValue);

        /// <summary>
        /// Unlocks the controller command.
        /// </summary>
        /// <returns></returns>
        int UnlockControllerCommand();

        /// <summary>
        /// This command is not used right now.
        /// Like how it goes in ETC1h CheckApplicationStateCommand.
        /// </summary>
        /// /// <returns></returns>
        int CheckBootLoaderStateCommand();

        /// <summary>
        ///  Erase the chip and get into Bootloader mode to write data.
        /// </summary>
        /// <returns></returns>
        int EraseChipCommand();

        /// <summary>
        /// Writes a single command and its data along with CRC to the port
        /// /// </summary>
        /// <returns></returns>
        int WriteFWData(byte[] writeBuffer, int Length, int dataTypeSent);

        /// <summary>
        /// Starts the application after writing all the firmware buckets.
        /// </summary>
        /// <returns></returns>
        int StartApplicationCommand();

        /// <summary>
        /// Writes the whole firmware image given in dataBucketsFull.
        /// </summary>
        int WriteFWDataBuckets(byte[] dataBucketsFull);
        /// <summary>
        /// Sends the lead-in for one page of buckets; pageNumber is a byte, so there can be at most
        /// 256 pages.
        /// </summary>
        int PreCommandForDataBuckets(byte[] dataBuckets, byte pageNumber);
    }
}
