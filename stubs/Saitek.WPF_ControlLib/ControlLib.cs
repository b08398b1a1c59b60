// Stand-ins for the host's control library: the battery indicator and the package update page.
using Pr0fileEditorForms;
using System;
using System.Net;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace Saitek.WPF_ControlLib
{
    public class BatteryChargeIndicator : ProgressBar
    {
        public BatteryChargeIndicator()
        {
            Width = 40;
        }
    }

    public class UpdateInformationEventArgs : EventArgs
    {
        public UpdateInformationEventArgs(PackageUpdate.PackageType packageType, bool updateAvaiable)
        {
            PackageType = packageType;
            UpdateAvaiable = updateAvaiable;
        }

        public PackageUpdate.PackageType PackageType { get; }
        public bool UpdateAvaiable { get; }
    }

    public class PackageUpdate : UserControl
    {
        public enum PackageType { Software, Driver }

        readonly TextBlock m_text = new TextBlock { Margin = new Thickness(10) };
        bool m_initialized;

        public PackageUpdate()
        {
            Content = m_text;
        }

        public event EventHandler<UpdateInformationEventArgs> UpdateInformation;

        public void Initialize() { m_initialized = true; }

        public void Uninitialize() { m_initialized = false; }

        public void ApplyLocalizationStrings()
        {
            m_text.Text = Localize.UpdateAvailable;
        }

        /// <summary>
        /// Reads the package list at the url in the background, one package a line: vid, pid, type, version.
        /// Then raises UpdateInformation, while initialized, with whether the list holds a newer version for
        /// that vid, pid and type. A list that can't be read means no update.
        /// </summary>
        public void CheckForUpdatedPackage(string url, uint vid, uint pid, Version version, PackageType type)
        {
            Task.Run(() =>
            {
                bool found = false;
                try
                {
                    using (var client = new WebClient())
                        foreach (string line in client.DownloadString(url).Split('\n'))
                        {
                            string[] f = line.Split(new[] { ',', ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                            Version listed;
                            found |= f.Length == 4 && f[0] == vid.ToString() && f[1] == pid.ToString()
                                && string.Equals(f[2], type.ToString(), StringComparison.OrdinalIgnoreCase)
                                && Version.TryParse(f[3], out listed) && listed > version;
                        }
                }
                catch
                {
                }
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (m_initialized)
                        UpdateInformation?.Invoke(this, new UpdateInformationEventArgs(type, found));
                }));
            });
        }
    }
}
