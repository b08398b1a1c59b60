// Stand-in for the device library and for the mouse itself: one simulated mouse on one link. Its feature
// reports are kept in memory for the link, so that a report written through one handle is read through another.
using System;
using System.Collections.Generic;
using System.IO;

namespace Saitek.Devices
{
    /// <summary>
    /// The simulated mouse; the host plugs it in.
    /// </summary>
    public static class SimulatedMouse
    {
        public const string LinkName = @"\\?\hid#vid_0738&pid_1717#simulated";
        public const ushort Vid = 1848;
        public const ushort Pid = 5911;

        public static bool PluggedIn { get; set; }

        internal static readonly Version DriverVersion = new Version(1, 0, 0, 0);
        internal static string Profile;

        /// <summary>
        /// Each report's value (byte 1) by its id (byte 0).
        /// </summary>
        internal static readonly Dictionary<byte, byte> Reports = new Dictionary<byte, byte>
        {
            { (byte)FeatureIds.FeatureId.BatteryLevel, 80 }, { (byte)FeatureIds.FeatureId.Dpi, 2 }, { (byte)FeatureIds.FeatureId.PrecisionAim, 1 },
            { (byte)FeatureIds.FeatureId.LedSleepTimer, 5 }, { (byte)FeatureIds.FeatureId.PowerSaving, 2 },
        };

        internal static bool IsOn(string linkName)
        {
            return PluggedIn && string.Compare(linkName, LinkName, true) == 0;
        }
    }

    public static class FeatureIds
    {
        /// <summary>
        /// Report 1 is the save command that Settings sends after writing a value.
        /// </summary>
        public enum FeatureId : byte { BatteryLevel = 2, Dpi, PrecisionAim, LedSleepTimer, PowerSaving }
    }

    public class Device
    {
        public Device(string linkName)
        {
            LinkName = linkName;
        }

        public string LinkName { get; }
    }

    public class DeviceList
    {
        readonly Guid m_interfaceGuid;

        public DeviceList(Guid interfaceGuid)
        {
            m_interfaceGuid = interfaceGuid;
        }

        public List<Device> Devices { get; } = new List<Device>();

        public void EnumerateExistingDevices()
        {
            Devices.Clear();
            if (m_interfaceGuid == HidDevice.InterfaceGuid && SimulatedMouse.PluggedIn)
                Devices.Add(new Device(SimulatedMouse.LinkName));
        }
    }

    public class HidCapabilities
    {
        public int FeatureReportByteLength { get; internal set; }
    }

    public class HidDevice : Device, IDisposable
    {
        /// <summary>
        /// The HID device interface class.
        /// </summary>
        public static readonly Guid InterfaceGuid = new Guid("4d1e55b2-f16f-11cf-88cb-001111000030");

        bool m_open = true;

        public HidDevice(string linkName) : base(linkName)
        {
            CheckOpen();
        }

        public ushort Vid => SimulatedMouse.Vid;
        public ushort Pid => SimulatedMouse.Pid;
        public HidCapabilities Capabilities { get; } = new HidCapabilities { FeatureReportByteLength = 2 };

        public byte[] GetFeature(FeatureIds.FeatureId id)
        {
            CheckOpen();
            byte value;
            SimulatedMouse.Reports.TryGetValue((byte)id, out value);
            return new byte[] { (byte)id, value };
        }

        /// <summary>
        /// Returns the number of bytes written.
        /// </summary>
        public int SetFeature(byte[] data)
        {
            CheckOpen();
            SimulatedMouse.Reports[data[0]] = data[1];
            return data.Length;
        }

        public void Close()
        {
            m_open = false;
        }

        public void Dispose()
        {
            Close();
        }

        protected void CheckOpen()
        {
            if (!m_open || !SimulatedMouse.IsOn(LinkName))
                throw new IOException("No open device on " + LinkName);
        }
    }

    public class DpiDevice : HidDevice
    {
        public DpiDevice(string linkName) : base(linkName) { }
    }

    public class TorontoDevice : HidDevice
    {
        public TorontoDevice(string linkName) : base(linkName) { }

        /// <summary>
        /// Null when no device is on the link.
        /// </summary>
        public static VersionInfo GetDriverVersion(string linkName)
        {
            return SimulatedMouse.IsOn(linkName) ? new VersionInfo(SimulatedMouse.DriverVersion) : null;
        }

        public void SendProfile(string profile)
        {
            CheckOpen();
            SimulatedMouse.Profile = profile;
        }
    }

    public class VersionInfo
    {
        readonly Version m_version;

        public VersionInfo(Version version)
        {
            m_version = version;
        }

        public override string ToString()
        {
            return m_version.ToString();
        }
    }
}
