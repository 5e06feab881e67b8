/*
 * UTF-8 string field whose payload starts as 32 zero bytes; SetValue and SetPayload replace it
 * with the actual string's length.
 */
namespace RPC
{
    public class RPCString32 : RPCUtf8
    {
        public RPCString32() : base(32) { }
    }
}
