/*
 * Reads and writes the ReadParameterValues request: an RPCUInt16 count followed by that many
 * RPCUInt32 parameter ids. The count is read first and sizes the list. On writing it is written as
 * stored, so it must equal parameterIdList.Count.
 */
using System.Collections.Generic;
using System.Linq;

namespace RPC
{
    public class RPCReadParameterValuesRequest : RPCBasic
    {
        public RPCUInt16 numberOfItems = new RPCUInt16();
        public List<RPCUInt32> parameterIdList = new List<RPCUInt32>();

        public override bool SetPayload(ref byte[] in_payload)
        {
            return SetPayloads(ref in_payload, numberOfItems)
                && SetPayloadList(ref in_payload, numberOfItems.GetValue(), parameterIdList, () => new RPCUInt32());
        }

        public override byte[] GetPayload()
        {
            return GetPayloads(numberOfItems).Concat(GetPayloads(parameterIdList.ToArray())).ToArray();
        }
    }

    /// <summary>The reply to ReadParameterValues; it has the form of RPCReadParameterValuesResponse.</summary>
    public class RPCLTReadParameterValuesResponse : RPCReadParameterValuesResponse
    {
    }
}
