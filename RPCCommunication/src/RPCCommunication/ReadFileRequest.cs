/*
 * Serializable request whose only field is a file name as text.
 */
using System;
namespace RPCCommunication
{
    [Serializable]
    public class ReadFileRequest
    {
        public string fileName;
    }
}
