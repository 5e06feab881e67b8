/*
 * UTF-8 string field whose payload starts as 16 zero bytes; SetValue and SetPayload replace it
 * with the actual string's length.
 */
namespace RPC
{
    public class RPCString16 : RPCUtf8
    {
        public RPCString16() : base(16) { }
    }
}
