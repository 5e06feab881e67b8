using System.IO.Ports;

namespace Dorrevia.Framework
{
    /// <summary>
    /// IModbus RTU Master using RS232
    /// </summary>
     public interface IModbusRTUMaster
    {
        /// <summary>
        /// Frameses the 03 request.
        /// </summary>
        /// <param name="DeviceAddress">The device address.</param>
        /// <param name="RegisterNumber">The register number.</param>
        /// <param name="NoOfRegisters">The no of registers.</param>
        /// <param name="ParameterValue">The parameter value.</param>
        /// <returns></returns>
        int Frame03Request(uint DeviceAddress, int RegisterNumber, uint NoOfRegisters, out byte[] Request);
        /// <summary>
        /// Frames the 14 request.
        /// </summary>
        /// <param name="DeviceAddress">The device address.</param>
        /// <param name="RegisterNumber">The register number.</param>
        /// <param name="NoOfRegisters">The no of registers.</param>
        /// <param name="Request">The request.</param>
        /// <returns></returns>
        int Frame14Request(uint DeviceAddress, int RegisterNumber, uint NoOfRegisters, out byte[] Request);
        /// <summary>
        /// Frames the 15 request.
        /// </summary>
        /// <param name="DeviceAddress">The device address.</param>
        /// <param name="Data">The data.</param>
        /// <param name="ByteCount">The byte count.</param>
        /// <param name="RegisterNumber">The register number.</param>
        /// <param name="NoOfRegister">The no of register.</param>
        /// <param name="Index">The index.(zero based) - Should be zero for the first request.</param>
        /// <param name="Request">The request.</param>
        /// <returns></returns>
        int Frame15Request(uint DeviceAddress, byte[] Data, int BlockCount, int Index, out byte[] Request);
        /// <summary>
        /// Frame06s the request.
        /// </summary>
        /// <param name="DeviceAddress">The device address.</param>
        /// <param name="ParameterNumber">The parameter number.</param>
        /// <param name="RegisterValue">The register value.</param>
        /// <param name="Request">The request.</param>
        /// <returns></returns>
        int Frame06Request(uint DeviceAddress, int RegisterNumber, int RegisterValue, out byte[] Request);
        /// <summary>
        /// Frame16s the request.
        /// </summary>
        /// <param name="DeviceAddress">The device address.</param>
        /// <param name="RegisterNumber">The register number.</param>
        /// <param name="NoOfRegister">The no of register.</param>
        /// <param name="RegisterValues">The register values.</param>
        /// <param name="Request">The request.</param>
        /// <returns></returns>
        int Frame16Request(uint DeviceAddress, int RegisterNumber, uint NoOfRegister, int[] RegisterValues, out byte[] Request);

        /// <summary>
        /// Frames a function 6A request for one register; the value is unsigned here, unlike the 06
        /// and 2B framers, so callers must not pass negative values through a cast.
        /// </summary>
        int Frame6ARequest(uint DeviceAddress, int RegisterNumber, uint RegisterValue, out byte[] Request);

        /// <summary>
        /// Frames a function 6B request with the same shape as 6A: device address, register number
        /// and an unsigned value.
        /// </summary>
        int Frame6BRequest(uint DeviceAddress, int RegisterNumber, uint RegisterValue, out byte[] Request);

        /// <summary>
        /// Frames a 2B request that carries a register value; it shares its name with the overload
        /// below, which takes no value.
        /// </summary>
        int Frame2BRequest(uint DeviceAddress, int RegisterNumber, int RegisterValue, out byte[] Request);

        /// <summary>
        /// Overload of Frame2BRequest without a value, so only the device address and register
        /// number go into the frame.
        /// </summary>
        int Frame2BRequest(uint DeviceAddress, int RegisterNumber, out byte[] Request);

        /// <summary>
        /// Frames a 07 request over a run of registers; like the other framers it returns an int
        /// status and hands back the bytes through Request.
        /// </summary>
        int Frame07Request(uint DeviceAddress, int RegisterNumber, uint NoofRegisters, out byte[] Request);

        #region Parser
        /// <summary>
        /// Parses the response.
        /// </summary>
        /// <param name="Response">The response.</param>
        /// <param name="ResponseLength">Length of the response.</param>
        /// <param name="ResponseInfo">The response info.</param>
        /// <returns></returns>
        int ParseResponse(byte[] Response, int ResponseLength, out ResponseInfo ResponseInfo);
        
        /// <summary>
        /// Determines whether [is full03 response] [the specified response].
        /// </summary>
        /// <param name="Response">The response.</param>
        /// <param name="Length">The length.</param>
        /// <returns>
        ///   <c>true</c> if [is full03 response] [the specified response]; otherwise, <c>false</c>.
        /// </returns>
        bool IsFull03Response(byte[] Response, int Length);

        /// <summary>
        /// Determines whether [is full06 response] [the specified response].
        /// </summary>
        /// <param name="Response">The response.</param>
        /// <param name="Length">The length.</param>
        /// <returns>
        ///   <c>true</c> if [is full06 response] [the specified response]; otherwise, <c>false</c>.
        /// </returns>
        bool IsFull06Response(byte[] Response, int Length);

        /// <summary>
        /// Determines whether [is full16 response] [the specified response].
        /// </summary>
        /// <param name="Response">The response.</param>
        /// <param name="Length">The length.</param>
        /// <returns>
        ///   <c>true</c> if [is full16 response] [the specified response]; otherwise, <c>false</c>.
        /// </returns>
        bool IsFull16Response(byte[] Response, int Length);

        /// <summary>
        /// Each IsFull check takes the byte count actually received as Length, so a partly filled
        /// receive buffer can be tested before parsing.
        /// </summary>
        bool IsFull6AResponse(byte[] Response, int Length);

        /// <summary>
        /// Reports whether the first Length bytes hold a complete 6B response.
        /// </summary>
        bool IsFull6BResponse(byte[] Response, int Length);

        /// <summary>
        /// Reports whether the first Length bytes hold a complete 2B response; one check serves
        /// both Frame2BRequest overloads.
        /// </summary>
        bool IsFull2BResponse(byte[] Response, int Length);

        /// <summary>
        /// Reports whether the first Length bytes hold a complete 14 response.
        /// </summary>
        bool IsFull14Response(byte[] Response, int Length);

        /// <summary>
        /// Reports whether the first Length bytes hold a complete 15 response, matching the
        /// block-indexed Frame15Request.
        /// </summary>
        bool IsFull15Response(byte[] Response, int Length);

        /// <summary>
        /// Reports whether the first Length bytes hold a complete 07 response.
        /// </summary>
        bool IsFull07Response(byte[] Response, int Length);

        /// <summary>
        /// Framesync command
        /// </summary>
        /// <param name="Request">The request.</param>
        /// <returns></returns>
        int FrameSyncRequest(out byte[] Request);

        /// <summary>
        /// FrameFWWrite Command
        /// </summary>
        /// <param name="Request">The request.</param>
        /// <returns></returns>
        int FrameFWWriteCommand(out byte[] Request);

        /// <summary>
        /// Determines whether [is ack received] [the specified response].
        /// </summary>
        /// <param name="Response">The response.</param>
        /// <param name="Length">The length.</param>
        /// <returns>
        ///   <c>true</c> if [is ack received] [the specified response]; otherwise, <c>false</c>.
        /// </returns>
        bool IsAckReceived(byte[] Response, int Length);

        /// <summary>
        /// Checks the acknowledge.
        /// </summary>
        /// <param name="Response">The response.</param>
        /// <param name="ResponseLength">Length of the response.</param>
        /// <returns></returns>
        int CheckAcknowledge(byte[] Response, int ResponseLength);
        #endregion
    }
}
