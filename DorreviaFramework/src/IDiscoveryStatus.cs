/*
 * Callback for reporting discovery progress: two numeric statuses, a message and per-device string
 * arrays, plus a separate port status string.
 */
using System;

namespace Dorrevia.Framework
{
    public interface IDiscoveryStatus
    {
        void UpdateDiscoveryStatus(int EngineStatus, int Status, String Message, String[] Name0, String[] Name1, String[] Name2, String[] Name3, String[] Name4, String[] Name5, String[] CommName, String[] ProtocolName, String[] PortNumber, String[] DeviceKey);

        void UpdatePortStatus(String Status);
    }
}
