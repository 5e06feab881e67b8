using System;

namespace RPC
{
    /// <summary>
    /// Makes the value field for a parameter data type code (codes as listed in
    /// RPCCommunication.ReadParameterValuesResponseItem). The scaled types (U8Float ... S32Float)
    /// travel as their raw integer. Returns null for a code without a wire form here.
    /// </summary>
    public static class RPCDataTypeFactory
    {
        public static RPCField GetByDataType(Int16 dataType)
        {
            switch (dataType)
            {
                case 0:  // Boolean
                case 6:  // U8Float
                case 14: // U8
                    return new RPCUInt8();
                case 13: // S8
                    return new RPCInt8();
                case 7:  // U16Float
                case 16: // U16
                    return new RPCUInt16();
                case 8:  // S16Float
                case 15: // S16
                    return new RPCInt16();
                case 9:  // U32Float
                case 18: // U32
                    return new RPCUInt32();
                case 10: // S32Float
                case 17: // S32
                    return new RPCInt32();
                case 11: // FP32
                    return new RPCReal32();
                case 12: // Text
                    return new RPCUtf8();
                default:
                    return null;
            }
        }
    }
}
