/*
 * Serializable reply listing interface id and version pairs, plus several 32-bit identifiers and a
 * text cdfId.
 */
using System;
using System.Collections.Generic;

namespace RPCCommunication
{
    [Serializable]
    public class ReadInterfaceVersionResponse
    {
        public class InterfaceIdRecord
        {
            public byte interfaceId;
            public ushort version;
        }

        public ReadInterfaceVersionResponse()
        {
            interfaces = new List<InterfaceIdRecord>();
        }

        /// <summary>
        /// numInterfaces is a byte held apart from interfaces, which starts empty, and this class
        /// does not tie their counts together.
        /// </summary>
        public byte numInterfaces;
        public List<InterfaceIdRecord> interfaces;
        public uint hwId;
        public uint commModuleId;
        public uint bootloaderId;
        public uint applicationId;
        public uint cdfFormat;
        public uint cdfVersion;
        public uint swVersion;
        public string cdfId;
        public long msec_elapsed;
        public sbyte generalErrorId = -1;
    }
}
