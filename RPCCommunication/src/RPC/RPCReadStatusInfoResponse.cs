/*
 * Reads and writes the ReadStatus reply: five RPCUInt32 tags followed by an RPCUInt8 overall alarm
 * status. SetPayload and GetPayload must both list these fields in this same order.
 */
namespace RPC
{
    public class RPCReadStatusInfoResponse : RPCBasic
    {
        public RPCUInt32 configurationTag = new RPCUInt32();
        public RPCUInt32 settingTag = new RPCUInt32();
        public RPCUInt32 runtimeTag = new RPCUInt32();
        public RPCUInt32 alarmHistoryTag = new RPCUInt32();
        public RPCUInt32 eventHistoryTag = new RPCUInt32();
        public RPCUInt8 overallAlarmStatus = new RPCUInt8();

        public override bool SetPayload(ref byte[] in_payload)
        {
            return SetPayloads(ref in_payload, configurationTag, settingTag, runtimeTag, alarmHistoryTag, eventHistoryTag, overallAlarmStatus);
        }

        public override byte[] GetPayload()
        {
            return GetPayloads(configurationTag, settingTag, runtimeTag, alarmHistoryTag, eventHistoryTag, overallAlarmStatus);
        }
    }
}
