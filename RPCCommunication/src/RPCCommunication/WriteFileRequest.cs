/*
 * Serializable request naming a file along with its size, hash and creation date.
 */
using System;
namespace RPCCommunication
{
    [Serializable]
    public class WriteFileRequest
    {
        public string fileName;
        public uint fileSize;

        public string hashValue;

        public string creationDate;
    }
}
