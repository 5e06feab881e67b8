/*
 * Command builders that each output a request byte array and return an int status; only
 * BootLoaderCommand takes an address, register and value.
 */
namespace Dorrevia.Framework
{
    public interface IEke100NonModbusRtuMaster
    {
        int BootLoaderCommand(uint deviceAddress, int registerNumber, int registerValue, out byte[] request);
        int UnlockControllerCommand(out byte[] request);
        int CheckBootLoaderStateCommand(out byte[] request);
        int EraseChipCommand(out byte[] request);
        int PreCommandForDataBuckets(byte[] dataBuckets, byte pageNumber, out byte[] request);
        int StartApplicationCommand(out byte[] request);
    }
}
