/*
 * UTF-8 string field whose payload starts as 20 zero bytes; SetValue and SetPayload replace it
 * with the actual string's length.
 */
namespace RPC
{
    public class RPCString20 : RPCUtf8
    {
        public RPCString20() : base(20) { }
    }
}
