/*
 * Serializable response bundling RPCFileRecords entries with error text, raw bytes and timing.
 */
using RPC;
using System;
using System.Collections.Generic;

namespace RPCCommunication
{
    [Serializable]
    public class ReadDirectoryContentResponse
    {
        public ReadDirectoryContentResponse()
        {
            // Created empty, so a new response never has a null files list.
            files = new List<RPCFileRecords>();
        }

        public List<RPCFileRecords> files;
        public string errorMsg;
        public byte[] data;
        public long msec_elapsed;
        public sbyte generalErrorId = -1;
    }
}
