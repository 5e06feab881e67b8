/*
 * Wraps RPC payloads in DLE-framed DNIP messages and recovers them, using a 16-bit CRC over the
 * header and the unstuffed payload. AddDNIPtoRPC builds DLE SOF, type, frame number, two length
 * bytes, payload, CRC and DLE EOF, doubling data bytes equal to DLE so the receiver can tell them
 * from the closing pair. extractValidDNIPMessage finds the first frame in a received buffer,
 * undoes the doubling and checks length and CRC. On success it replaces the caller's array with
 * the bare payload. extractValidDNIPMessageNewProtocol first strips an outer DLE SOF wrapper and
 * passes its content to extractValidDNIPMessage; newBleWrapperProtocolUsed is the only state kept
 * between calls.
 */
using System;
using System.Linq;

namespace DNIPonRPC
{
    public class DNIPonRPC
    {
        public const byte DLE = 0x10;
        public const byte SOF = 0x1F;
        public const byte EOF = 0x17;
        public const byte RPC = 0x02;
        public const byte STA = 0x03;
        public const byte CMD = 0x04;
        public const byte ACK = 0x06;
        /// <summary>
        /// Frame-number byte: AddDNIPtoRPC always writes this value, and the receiver skips that
        /// byte unchecked but still includes it in the CRC.
        /// </summary>
        public const byte FF = 0x11;
        public const int FC = 0xFFFF;

        /// <summary>
        /// Fewest unstuffed payload bytes an RPC-type frame may carry; the length check in
        /// extractValidDNIPMessage applies this to RPC frames only.
        /// </summary>
        private const short minRpcLength = 6;
        /// <summary>
        /// Smallest input length either extract method will examine; shorter buffers return 0 at
        /// once.
        /// </summary>
        private short minDnipLength = 11;
        public short MinDnipLength { get => minDnipLength; private set => minDnipLength = value; }

        /// <summary>
        /// Set to true by extractValidDNIPMessageNewProtocol once a wrapped frame yields a message;
        /// nothing in this class sets it back to false.
        /// </summary>
        private bool newBleWrapperProtocolUsed = false;

        public Byte[] AddDNIPwrapperToRPC(Byte[] dnipRPCdata)
        {
            return dnipRPCdata;
        }

        /// <summary>
        /// Builds one whole frame around RPCdata. Example: payload {0x01, 0x10, 0x02} gives DLE SOF
        /// RPC FF 0x00 0x03 0x01 0x10 0x10 0x02, then two CRC bytes, then DLE EOF: 14 bytes when
        /// neither CRC byte is doubled.
        /// </summary>
        public Byte[] AddDNIPtoRPC(Byte[] RPCdata)
        {
            int i = 0;
            Byte[] crc = new Byte[2];
            Byte[] dnipRPCdata = new Byte[RPCdata.Length * 2 + 10];

            dnipRPCdata[i++] = DLE;
            dnipRPCdata[i++] = SOF;
            dnipRPCdata[i++] = RPC;
            dnipRPCdata[i++] = FF;
            // Only the low 16 bits of the length are sent, high byte first, and a length byte
            // equal to DLE is doubled like payload data.
            if ((byte)(RPCdata.Length >> 8) == DLE)
                dnipRPCdata[i++] = DLE;
            dnipRPCdata[i++] = (byte)(RPCdata.Length >> 8);
            if ((byte)(RPCdata.Length) == DLE)
                dnipRPCdata[i++] = DLE;
            dnipRPCdata[i++] = (byte)(RPCdata.Length);

            // Byte stuffing: each payload DLE is written twice, and extractValidDNIPMessage
            // collapses every DLE DLE pair back into one.
            for (int j = 0; j < RPCdata.Length; j++)
            {
                if (RPCdata[j] == DLE)
                {
                    dnipRPCdata[i++] = RPCdata[j];
                }
                dnipRPCdata[i++] = RPCdata[j];
            }
            // The CRC input is the four bytes written after DLE SOF followed by the payload
            // without stuffing, the same layout extractValidDNIPMessage rebuilds for its check.
            Byte[] crcData = new Byte[RPCdata.Length + 4];
            Array.Copy(dnipRPCdata, 2, crcData, 0, 4);
            Array.Copy(RPCdata, RPCdata.GetLowerBound(0), crcData, 4, RPCdata.Length);
            ushort tmpcrc = CalculateCRC(crcData);
            // The CRC goes out high byte first, with each byte equal to DLE doubled.
            crc[0] = (byte)(tmpcrc >> 8);
            crc[1] = (byte)(tmpcrc);
            for (int j = 0; j < crc.Length; j++)
            {
                if (crc[j] == DLE)
                {
                    dnipRPCdata[i++] = crc[j];
                }
                dnipRPCdata[i++] = crc[j];
            }

            dnipRPCdata[i++] = DLE;
            dnipRPCdata[i++] = EOF;
            // Cuts the working buffer to the bytes actually written, so the result's length
            // depends on how many bytes were doubled.
            Array.Resize(ref dnipRPCdata, i);
            return dnipRPCdata;
        }

        /// <summary>
        /// Looks for an outer frame of DLE SOF, index byte, one length byte, content with DLE DLE
        /// read as one DLE, then any bytes up to DLE EOF. Content from a frame whose index byte is
        /// 1 is parsed by extractValidDNIPMessage. On success DNIPdata becomes the RPC payload, the
        /// flag is set and the type byte is returned. Otherwise 0 is returned and DNIPdata is not
        /// changed.
        /// </summary>
        public byte extractValidDNIPMessageNewProtocol(ref Byte[] DNIPdata)
        {
            byte msgPropId = 0;
            int length = 0;
            int datalength = 0;
            int i;
            int DNIPdataLength = DNIPdata.Length;
            byte[] crcData = new byte[DNIPdataLength];
            Byte[] dnipWrapperStrippedData = new Byte[0];
            int dataindex = 0;
            if (DNIPdataLength >= minDnipLength)
            {
                int isDataFound = 0;

                // isDataFound steps through 0 DLE, 1 SOF, 2 index, 3 length, 4 content, 5 wait for
                // DLE, 6 expect EOF; a byte that fits no state falls to the default branch and
                // restarts at 0.
                for (i = 0; i < DNIPdata.Length; i++)
                {
                    switch (isDataFound)
                    {
                        case 0 when (DNIPdata[i] == DLE):
                            isDataFound = 1;
                            break;
                        case 1 when (DNIPdata[i] == SOF):
                            isDataFound = 2;
                            break;
                        case 2:
                            dataindex = DNIPdata[i];
                            isDataFound = 3;
                            break;
                        case 3:
                            // The length is one byte, so one wrapper carries at most 255 content
                            // bytes.
                            length = DNIPdata[i];
                            datalength = 0;
                            isDataFound = 4;
                            break;
                        case 4:
                            // Stops the whole search with 0 when the rest of the input cannot hold
                            // the remaining content plus two more bytes, rather than looking for a
                            // later frame.
                            if (i + length + 2 > DNIPdata.Length)
                            {
                                return 0;
                            }
                            // A doubled DLE counts as one content byte, and both bytes are
                            // consumed.
                            if (DNIPdata[i] == DLE && DNIPdata[i + 1] == DLE)
                            {
                                i++;
                            }

                            crcData[datalength] = DNIPdata[i];
                            datalength++;
                            length--;
                            if (length == 0)
                            {
                                isDataFound = 5;
                            }

                            break;
                        case 5:
                            // Bytes between the content and the next DLE are skipped without any
                            // check.
                            if (DNIPdata[i] == DLE)
                            {
                                isDataFound = 6;
                            }
                            break;
                        case 6:
                            {
                                if (DNIPdata[i] == EOF)
                                {
                                    // Only a closing EOF on a frame with index byte 1 leads to a
                                    // parse; every other case returns to state 0 and the search
                                    // goes on from the next byte.
                                    if (dataindex == 1)
                                    {
                                        Array.Resize<byte>(ref crcData, datalength);

                                        // Content is appended to dnipWrapperStrippedData, which is
                                        // cleared only after a successful parse. If the parse
                                        // fails, content from a later index-1 frame in the same
                                        // input is appended after it, and the two are parsed
                                        // together.
                                        dnipWrapperStrippedData = dnipWrapperStrippedData.Concat(crcData).ToArray();
                                        // crcData goes back to full input size so the next frame's
                                        // content still fits.
                                        Array.Resize<byte>(ref crcData, DNIPdataLength);
                                        // On success this call replaces dnipWrapperStrippedData
                                        // with the bare RPC payload.
                                        msgPropId = extractValidDNIPMessage(ref dnipWrapperStrippedData);

                                        if (msgPropId > 0)
                                        {
                                            DNIPdata = dnipWrapperStrippedData;
                                            newBleWrapperProtocolUsed = true;
                                            dnipWrapperStrippedData = new byte[0];

                                            return msgPropId;
                                        }
                                    }
                                }
                                isDataFound = 0;
                                break;
                            }

                        default:
                            isDataFound = 0;
                            break;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Finds the first DLE SOF and reads the type, frame number and 16-bit length. It collects
        /// the payload, collapsing DLE DLE pairs, until DLE EOF. Then it checks the length and, for
        /// RPC frames only, the CRC. On success DNIPdata is replaced by the unstuffed payload and
        /// RPC is returned. CMD and STA frames, length or CRC mismatches, and inputs with no
        /// complete frame return 0 and leave DNIPdata unchanged.
        /// </summary>
        public Byte extractValidDNIPMessage(ref Byte[] DNIPdata)
        {
            byte msgPropId = 0;
            byte msgId = 0;
            int origIndex = 0;
            int DNIPdataLength = DNIPdata.Length;
            // Sized to the whole input, which the unstuffed payload plus CRC bytes cannot exceed.
            Byte[] RPCdata = new Byte[DNIPdataLength];
            int rpcIndex = 0;
            int declaredLength = 0;
            if (DNIPdataLength >= MinDnipLength)
            {
                int isDataFound = 0;
                for (int i = 0; i < DNIPdata.Length - 1; i++)
                {
                    switch (isDataFound)
                    {
                        case 0:
                            {
                                if (DNIPdata[i] == DLE && DNIPdata[i + 1] == SOF && i + 5 < DNIPdata.Length)
                                {
                                    if (DNIPdata[(i + 2)] == RPC || DNIPdata[(i + 2)] == CMD
                                        || DNIPdata[(i + 2)] == STA)
                                    {
                                        origIndex = i;
                                        isDataFound = 1;
                                        msgId = DNIPdata[(i + 2)];
                                        // i now points at the high length byte; the frame-number
                                        // byte at i+3 is skipped here but still enters the CRC in
                                        // state 3.
                                        i += 4;
                                        // A length byte equal to DLE arrives doubled, so the first
                                        // copy is stepped over.
                                        if (DNIPdata[i] == DLE && i + 2 < DNIPdata.Length)
                                            i++;
                                        declaredLength = DNIPdata[i++] << 8;
                                        if (DNIPdata[i] == DLE && i + 1 < DNIPdata.Length)
                                            i++;
                                        // After this break the loop's i++ lands on the first
                                        // payload byte.
                                        declaredLength += DNIPdata[i];
                                    }
                                    else
                                    {
                                        // Only the first DLE SOF counts: if its type byte is not
                                        // RPC, CMD or STA, i is pushed past the end, the loop
                                        // stops and 0 is returned.
                                        isDataFound = -1;
                                        i = DNIPdata.Length;
                                    }
                                }

                                break;
                            }

                        case 1:
                            {

                                // DLE DLE stores one DLE; continue skips only the break, so the
                                // loop's i++ then steps past the second DLE.
                                if (DNIPdata[i] == DLE && DNIPdata[i + 1] == DLE)
                                {
                                    i++;
                                    RPCdata[rpcIndex++] = DNIPdata[i];
                                    continue;
                                }
                                else if (DNIPdata[i] == DLE && DNIPdata[i + 1] == EOF)
                                {
                                    DNIPdataLength = i;
                                    isDataFound = 2;
                                    i--;
                                    rpcIndex -= 2;
                                    continue;
                                }
                                else
                                    RPCdata[rpcIndex++] = DNIPdata[i];
                                break;
                            }
                        case 2:
                            {
                                // Example: a declared length of 6 with six payload bytes and two
                                // CRC bytes leaves rpcIndex at 6 and passes; any difference
                                // rejects the frame.
                                if (declaredLength == rpcIndex)
                                {
                                    if (msgId == RPC && rpcIndex < minRpcLength)//an rpc must to long enough for at least frame counter + payload or atr leastframe counter + ack
                                    {
                                        isDataFound = -1;
                                    }
                                    else
                                    {
                                        isDataFound = 3;// length checked ok
                                        // Steps back again so state 3 runs on the next pass. When
                                        // DLE EOF are the last two input bytes, this keeps i
                                        // inside the loop bound; without it state 3 would never
                                        // run.
                                        i--;
                                    }
                                }
                                else
                                {
                                    isDataFound = -1;
                                }
                                break;
                            }
                        case 3:
                            {
                                if (msgId == RPC)  //this check is not valid for CMD messages since they have CRC at the end. nad ofcourse these must be handled by a separate msg by an external CMD task
                                {
                                    Array.Resize(ref RPCdata, rpcIndex);
                                    // Rebuilds what the sender hashed: type, frame number and both
                                    // length bytes from just after DLE SOF, then the payload.
                                    Byte[] crcData = new Byte[rpcIndex + 4];
                                    Array.Copy(DNIPdata, origIndex + 2, crcData, 0, 4);
                                    Array.Copy(RPCdata, RPCdata.GetLowerBound(0), crcData, 4, rpcIndex);
                                    ushort rxCRC = 0;
                                    // The CRC is read backwards from the byte before the closing
                                    // DLE: low byte first, then high byte, each time stepping over
                                    // one extra DLE when that byte was doubled.
                                    int posCRC = DNIPdataLength - 1;

                                    if (DNIPdata[posCRC] == DLE)
                                        posCRC--;
                                    rxCRC = (ushort)(rxCRC + DNIPdata[posCRC]);
                                    posCRC--;
                                    if (DNIPdata[posCRC] == DLE)
                                        posCRC--;
                                    rxCRC = (ushort)(rxCRC + (DNIPdata[posCRC] << 8));
                                    if (CalculateCRC(crcData) == rxCRC)
                                    {
                                        msgPropId = msgId;
                                        // The payload goes to the front of the caller's array,
                                        // which is then cut to that length, so the caller's
                                        // variable holds only the RPC payload.
                                        Array.Copy(RPCdata, 0, DNIPdata, 0, rpcIndex);
                                        Array.Resize(ref DNIPdata, rpcIndex);
                                    }
                                    else
                                    {
                                        msgPropId = 0;
                                    }
                                }
                                else
                                {
                                    msgPropId = 0;
                                }

                                break;
                            }
                        default:
                            {
                                // Reached with isDataFound at -1 after a rejected frame.
                                msgPropId = 0;

                                break;
                            }
                    }
                }
            }
            return msgPropId;
        }

        /// <summary>
        /// Feeds every byte through UpdateCRC, starting from 0; an empty message gives 0.
        /// </summary>
        public ushort CalculateCRC(Byte[] message)
        {
            ushort crc = 0;
            for (int i = 0; i < message.Length; i++)
            {
                crc = UpdateCRC(message[i], crc);
            }
            return crc;
        }

        /// <summary>
        /// One byte step of the CCITT CRC with polynomial 0x1021, most significant bit first: swap
        /// the two halves, mix in the data byte, then XOR in the shifted copies that stand for the
        /// polynomial's terms. The shifts run in int and are cast back, so (wCRC &lt;&lt; 8)
        /// &lt;&lt; 4 keeps only the low 16 bits, the same as wCRC &lt;&lt; 12.
        /// </summary>
        static private UInt16 UpdateCRC(Byte cData, UInt16 wCRC)
        {
            wCRC = (UInt16)((UInt16)(wCRC >> 8) | (wCRC << 8));
            wCRC ^= cData;
            wCRC ^= (UInt16)((wCRC & 0xff) >> 4);
            wCRC ^= (UInt16)((wCRC << 8) << 4);
            wCRC ^= (UInt16)(((wCRC & 0xff) << 4) << 1);
            return wCRC;
        }
    }
}
