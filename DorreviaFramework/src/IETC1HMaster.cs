/*
 * Builds request frames from a device address and PNU number into byte arrays, and reads response
 * buffers, using a separate length, into ETCResponseInfo or acknowledgement results.
 */
namespace Dorrevia.Framework
{
    public interface IETC1HMaster
    {
        int Frame40Request(int DeviceAddress, int PNUNumber, out byte[] Request);

        int Frame41Request(int DeviceAddress, int PNUNumber, int ParameterValue, out byte[] request);

        int ParseResponse(byte[] Response, int ResponseLength, out ETCResponseInfo ResponseInfo);

        int ParseWriteResponse(byte[] Response, int ResponseLength, out ETCResponseInfo ResponseInfo);

        bool IsAckReceived(byte[] Response, int Length);
        int CheckAcknowledge(byte[] Response, int ResponseLength);
    }
}
