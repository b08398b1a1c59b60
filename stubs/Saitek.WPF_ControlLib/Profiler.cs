// Stand-in for the host's profiler (watching programs, switching profiles, tray icons): it keeps what it is
// given and starts and stops its plug-ins with the control.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Saitek.Profiler
{
    public class ProfilerControl
    {
        readonly List<Guid> m_aliases = new List<Guid>();
        readonly List<Plugins.ProfilerPlugin> m_plugins = new List<Plugins.ProfilerPlugin>();

        public void AddSupportedAlias(Guid alias) { m_aliases.Add(alias); }

        public void AddPlugin(Plugins.ProfilerPlugin plugin) { m_plugins.Add(plugin); }

        public void Start() { m_plugins.ForEach(p => p.IsRunning = true); }

        public void Close() { m_plugins.ForEach(p => p.IsRunning = false); }
    }
}

namespace Saitek.Profiler.Plugins
{
    public class ProfilerPlugin
    {
        public bool IsRunning { get; internal set; }
    }

    public class DeviceProfiler : ProfilerPlugin
    {
        public DeviceProfiler(string deviceName, Icon unprofiledIcon, Icon profiledIcon, string programPath, string profileDirectory)
        {
            DeviceName = deviceName;
            UnprofiledIcon = unprofiledIcon;
            ProfiledIcon = profiledIcon;
            ProgramPath = programPath;
            ProfileDirectory = profileDirectory;
        }

        public string DeviceName { get; }
        public Icon UnprofiledIcon { get; }
        public Icon ProfiledIcon { get; }
        public string ProgramPath { get; }
        public string ProfileDirectory { get; }
    }

    public class ProfileLinker : ProfilerPlugin
    {
        public ProfileLinker(string linksFilename) { LinksFilename = linksFilename; }

        public string LinksFilename { get; }
    }
}
