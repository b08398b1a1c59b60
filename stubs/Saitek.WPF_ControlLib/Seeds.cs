// Stand-in for the host's device seeds: a seed describes a device (name, vid, pid) so that the host recognises
// it when it is plugged in.
using Saitek.Devices;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Saitek.DeviceSeeds
{
    public class Seed
    {
        internal Seed(XElement seed)
        {
            Name = (string)seed.Attribute("Name");
            Vid = (int)seed.Attribute("Vid");
            Pid = (int)seed.Attribute("Pid");
        }

        public string Name { get; }
        public int Vid { get; }
        public int Pid { get; }
        public string LinkName { get; internal set; }
    }

    public class Seeds
    {
        readonly List<Seed> m_seeds = new List<Seed>();

        public static Seeds Instance { get; } = new Seeds();

        public Seed PluggedInSeed { get; private set; }

        public bool CurSeedPluggedIn => PluggedInSeed != null;

        /// <summary>
        /// Takes the seed's XML: &lt;Seed Name="…" Vid="…" Pid="…" /&gt;.
        /// </summary>
        public void AddSeed(string seed)
        {
            m_seeds.Add(new Seed(XElement.Parse(seed)));
        }

        /// <summary>
        /// The host calls this when a device arrives or leaves: the plugged-in seed is the first one whose
        /// device is on a HID link.
        /// </summary>
        public void UpdatePluggedInSeed()
        {
            PluggedInSeed = null;
            var devices = new DeviceList(HidDevice.InterfaceGuid);
            devices.EnumerateExistingDevices();
            foreach (Device d in devices.Devices)
                using (var h = new HidDevice(d.LinkName))
                    foreach (Seed s in m_seeds)
                        if (PluggedInSeed == null && s.Vid == h.Vid && s.Pid == h.Pid)
                        {
                            s.LinkName = d.LinkName;
                            PluggedInSeed = s;
                        }
        }
    }
}
