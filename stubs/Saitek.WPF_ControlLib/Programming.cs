// Stand-in for the host's programming page: it shows the device's programming section and keeps the current
// profile, which Apply sends to the device and Reset sets back to the default profile.
using Saitek.Devices;
using System.Windows;
using System.Windows.Controls;

namespace Pr0fileEditorForms
{
    public class Programming : ContentControl
    {
        string m_profile;

        public string ProfileRootDirectory { get; private set; }
        public string DefaultProfile { get; set; }
        public string ProfileLinksFilename { get; set; }
        public TorontoDevice Device { get; set; }

        public UIElement DeviceProgrammingSection
        {
            set { Content = value; }
        }

        public void SetTheProfileRootDirectory(string directory)
        {
            ProfileRootDirectory = directory;
        }

        public void Initialize()
        {
            if (m_profile == null)
                m_profile = DefaultProfile;
        }

        public void Uninitialize() { }

        public void Apply()
        {
            if (Device != null)
                Device.SendProfile(m_profile);
        }

        public void Reset()
        {
            m_profile = DefaultProfile;
        }
    }
}
