/*
 * Serializable reply with five 32-bit tag values, an overall alarm status byte, and timing and
 * error fields.
 */
using System;
namespace RPCCommunication
{
    [Serializable]
    public class ReadStatusInfoResponse
    {
        public uint configurationTag;
        public uint settingTag;
        public uint runtimeTag;
        public uint alarmHistoryTag;
        public uint eventHistoryTag;
        public byte overallAlarmStatus;
        public long msec_elapsed;
        public sbyte generalErrorId = -1;
    }
}
