/*
 * UTF-8 string field whose payload starts as 64 zero bytes; SetValue and SetPayload replace it
 * with the actual string's length.
 */
namespace RPC
{
    public class RPCString64 : RPCUtf8
    {
        public RPCString64() : base(64) { }
    }
}
