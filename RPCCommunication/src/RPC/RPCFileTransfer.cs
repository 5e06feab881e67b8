/*
 * Message bodies for file services. They cover requests that name a file or a path, the
 * announcement of a write with its size and hash, file properties, data blocks, acknowledgements
 * and a read error. Data blocks (RPCDataRWFile) and acknowledgements (RPCAckRWFile) each carry a
 * block number. Each body reads and writes its fields in the order listed.
 */
using System;

namespace RPC
{
    public class RPCReadFileRequest : RPCBasic
    {
        public RPCUtf8 fileName = new RPCUtf8();

        public override bool SetPayload(ref byte[] in_payload)
        {
            return SetPayloads(ref in_payload, fileName);
        }

        public override byte[] GetPayload()
        {
            return GetPayloads(fileName);
        }
    }

    public class RPCReadDirectoryContentRequest : RPCBasic
    {
        public RPCUtf8 pathName = new RPCUtf8();

        public override bool SetPayload(ref byte[] in_payload)
        {
            return SetPayloads(ref in_payload, pathName);
        }

        public override byte[] GetPayload()
        {
            return GetPayloads(pathName);
        }
    }

    /// <summary>Announces a file to write; hashValue is its SHA-256 (32 bytes).</summary>
    public class RPCLTWriteFileRequest : RPCBasic
    {
        public RPCUtf8 fileName = new RPCUtf8();
        public RPCUInt32 fileSize = new RPCUInt32();
        /// <summary>
        /// This is fixed at 32 bytes for sending. On receive, a payload shorter than that yields a
        /// shorter array rather than a failure, since RPCByteArray.SetPayload takes what is there.
        /// </summary>
        public RPCByteArray hashValue = new RPCByteArray(32);

        public override bool SetPayload(ref byte[] in_payload)
        {
            return SetPayloads(ref in_payload, fileName, fileSize, hashValue);
        }

        public override byte[] GetPayload()
        {
            return GetPayloads(fileName, fileSize, hashValue);
        }
    }

    /// <summary>Properties of a file: size, SHA-256 and creation date.</summary>
    public class RPCFileProperties : RPCBasic
    {
        public RPCUInt32 fileSize = new RPCUInt32();
        public RPCByteArray hashValue = new RPCByteArray(32);
        public RPCUtf8 creationDate = new RPCUtf8();

        public override bool SetPayload(ref byte[] in_payload)
        {
            return SetPayloads(ref in_payload, fileSize, hashValue, creationDate);
        }

        public override byte[] GetPayload()
        {
            return GetPayloads(fileSize, hashValue, creationDate);
        }
    }

    /// <summary>
    /// One block of a file transfer. Bit 31 of blockNumber marks the last block; the data takes
    /// the rest of the message, at most len bytes.
    /// </summary>
    public class RPCDataRWFile : RPCBasic
    {
        public RPCUInt32 blockNumber = new RPCUInt32();
        /// <summary>
        /// Built in the constructor so its length can be chosen. On receive it takes up to that
        /// many of the remaining bytes, so a final short block reads without error.
        /// </summary>
        public RPCByteArray dataArray;

        /// <summary>
        /// The default is 508 bytes of data. When fewer bytes remain after the block number, only
        /// those are kept: 100 remaining bytes give a 100-byte dataArray.
        /// </summary>
        public RPCDataRWFile(Int16 len = 508)
        {
            dataArray = new RPCByteArray(len);
        }

        public override bool SetPayload(ref byte[] in_payload)
        {
            // Bytes beyond len stay in in_payload after the read.
            return SetPayloads(ref in_payload, blockNumber, dataArray);
        }

        public override byte[] GetPayload()
        {
            // The whole dataArray goes out, including any zero tail left by SetValue with shorter
            // data. To send fewer bytes, construct the block with the real length.
            return GetPayloads(blockNumber, dataArray);
        }
    }

    public class RPCAckRWFile : RPCBasic
    {
        public RPCUInt32 blockNumber = new RPCUInt32();

        public override bool SetPayload(ref byte[] in_payload)
        {
            return SetPayloads(ref in_payload, blockNumber);
        }

        public override byte[] GetPayload()
        {
            return GetPayloads(blockNumber);
        }
    }

    public class RPCErrorReadFile : RPCBasic
    {
        public RPCUInt32 errorCode = new RPCUInt32();
        public RPCUtf8 errorMessage = new RPCUtf8();

        public override bool SetPayload(ref byte[] in_payload)
        {
            return SetPayloads(ref in_payload, errorCode, errorMessage);
        }

        public override byte[] GetPayload()
        {
            return GetPayloads(errorCode, errorMessage);
        }
    }

    /// <summary>One entry of a directory listing. Nothing in the code fills it or reads its fields.</summary>
    public class RPCFileRecords
    {
    }
}
