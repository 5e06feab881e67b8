/*
 * UTF-8 string field whose payload starts as 8 zero bytes; SetValue and SetPayload replace it with
 * the actual string's length.
 */
namespace RPC
{
    public class RPCString8 : RPCUtf8
    {
        public RPCString8() : base(8) { }
    }
}
