/*
 * Message bodies for logging in and out. The log-in request carries an authorization type, a
 * passcode and an identification, and its reply carries an access level and a session id. The
 * log-out request is empty and its reply carries an error field. Each class reads its fields in
 * declaration order through SetPayloads and writes them in the same order through GetPayloads, so
 * the two lists must stay in step.
 */
namespace RPC
{
    /// <summary>Log-in: authorization type, passcode and a NUL-terminated identification.</summary>
    public class RPCBasicEKCAuthorizationRequest : RPCBasic
    {
        public RPCUInt8 authorizationType = new RPCUInt8();
        public RPCUInt32 passcode = new RPCUInt32();
        /// <summary>
        /// SetPayload replaces this block with one as long as the remaining payload. When sending,
        /// build a block of the wanted length, because SetValue copies only as much as fits and
        /// does not grow it.
        /// </summary>
        public RPCByteArray indentification = new RPCByteArray(1);

        public override bool SetPayload(ref byte[] in_payload)
        {
            if (!SetPayloads(ref in_payload, authorizationType, passcode))
                return false;
            // The identification is the last field and takes the rest of the payload.
            indentification = new RPCByteArray((short)in_payload.Length);
            // With nothing left, the block is empty and the read still succeeds, since
            // RPCByteArray.SetPayload takes whatever is there and never returns false.
            return indentification.SetPayload(ref in_payload);
        }

        public override byte[] GetPayload()
        {
            return GetPayloads(authorizationType, passcode, indentification);
        }
    }

    public class RPCLTBasicEKCAuthorizationResponse : RPCBasic
    {
        public RPCUInt8 accessLevel = new RPCUInt8();
        public RPCUInt16 sessionId = new RPCUInt16();

        public override bool SetPayload(ref byte[] in_payload)
        {
            return SetPayloads(ref in_payload, accessLevel, sessionId);
        }

        public override byte[] GetPayload()
        {
            return GetPayloads(accessLevel, sessionId);
        }
    }

    /// <summary>Log-out; it carries no fields.</summary>
    public class RPCEndBasicEKCAuthorizationRequest : RPCBasic
    {
        /// <summary>
        /// Consumes no bytes and accepts any input, so anything that follows stays in in_payload
        /// for the caller.
        /// </summary>
        public override bool SetPayload(ref byte[] in_payload)
        {
            return true;
        }

        public override byte[] GetPayload()
        {
            return new byte[0];
        }
    }

    public class RPCEndBasicEKCAuthorizationResponse : RPCBasic
    {
        public RPCUInt8 error = new RPCUInt8();

        public override bool SetPayload(ref byte[] in_payload)
        {
            return SetPayloads(ref in_payload, error);
        }

        public override byte[] GetPayload()
        {
            return GetPayloads(error);
        }
    }
}
