/*
 * Reads and writes the ReadInterface reply: a count, that many interface records, then seven
 * RPCUInt32 identifiers and an RPCUtf8 identifier. The count comes first because SetPayloadList
 * takes it as the number of records to build. The fixed fields after the list are found at the
 * right place only when the count is right. GetPayload writes numberOfInterfaces as stored, so it
 * must equal interfacesList.Count.
 */
using System.Collections.Generic;
using System.Linq;

namespace RPC
{
    public class RPCReadInterfaceResponse : RPCBasic
    {
        public RPCUInt8 numberOfInterfaces = new RPCUInt8();
        public List<RPCInterfaceRecord> interfacesList = new List<RPCInterfaceRecord>();
        public RPCUInt32 hardwareId = new RPCUInt32();
        public RPCUInt32 commModuleId = new RPCUInt32();
        public RPCUInt32 bootloaderId = new RPCUInt32();
        public RPCUInt32 applicationId = new RPCUInt32();
        public RPCUInt32 cdfFormat = new RPCUInt32();
        public RPCUInt32 cdfVersion = new RPCUInt32();
        public RPCUInt32 swVersion = new RPCUInt32();
        public RPCUtf8 cdfIdentifier = new RPCUtf8();

        public override bool SetPayload(ref byte[] in_payload)
        {
            return SetPayloads(ref in_payload, numberOfInterfaces)
                && SetPayloadList(ref in_payload, numberOfInterfaces.GetValue(), interfacesList, () => new RPCInterfaceRecord())
                && SetPayloads(ref in_payload, hardwareId, commModuleId, bootloaderId, applicationId, cdfFormat, cdfVersion, swVersion, cdfIdentifier);
        }

        public override byte[] GetPayload()
        {
            return GetPayloads(numberOfInterfaces).Concat(GetPayloads(interfacesList.ToArray()))
                .Concat(GetPayloads(hardwareId, commModuleId, bootloaderId, applicationId, cdfFormat, cdfVersion, swVersion, cdfIdentifier)).ToArray();
        }

        /// <summary>
        /// One record of the list, made of an interface id and a version, read and written in that
        /// order.
        /// </summary>
        public class RPCInterfaceRecord : RPCBasic
        {
            public RPCUInt8 interfaceId = new RPCUInt8();
            public RPCUInt8 version = new RPCUInt8();

            public override bool SetPayload(ref byte[] in_payload)
            {
                return SetPayloads(ref in_payload, interfaceId, version);
            }

            public override byte[] GetPayload()
            {
                return GetPayloads(interfaceId, version);
            }
        }
    }
}
