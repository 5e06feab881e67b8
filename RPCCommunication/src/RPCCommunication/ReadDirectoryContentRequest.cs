/*
 * Serializable request whose only field is a path name as text.
 */
using System;
namespace RPCCommunication
{
    [Serializable]
    public class ReadDirectoryContentRequest
    {
        public string pathName;
    }
}
