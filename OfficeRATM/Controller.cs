/*
 * Builds and runs the device's application window and keeps it in step with the connected mouse.
 * ApplicationView makes the profile folder, creates the Mainstream window with a battery indicator
 * and four tabs (programming, settings, support, update), wires the pages together and applies
 * localized headers. All page fields are assigned there, so ApplicationView must run before the
 * view, language, device or battery events arrive. When the view initializes, the controller
 * registers for language and device changes, initializes every page and checks for updates. Device
 * changes go through UpdateDevice, which hands the current device to the settings and programming
 * pages and repeats the update check. Update results decide whether the update tab is shown.
 */
using Pr0fileEditorForms;
using Saitek;
using Saitek.Branding.Mainstream;
using Saitek.CustomArgs;
using Saitek.DeviceSeeds;
using Saitek.Devices;
using Saitek.Interfaces;
using OfficeRATM.Properties;
using Saitek.WPF_ControlLib;
using System;
using System.Globalization;
using System.IO;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace OfficeRATM
{
    public class Controller : IProfileDevice, IControllerDllContainsSeed
    {
        /// <summary>
        /// Device matching the plugged-in seed, or null when there is none; UpdateDevice opens and
        /// closes it, and the same instance is handed to the settings and device programming pages.
        /// </summary>
        private DpiDevice m_device;
        /// <summary>
        /// Added to the window in ApplicationView; its value is copied from Settings.BatteryLevel
        /// whenever Settings raises BatteryUpdate.
        /// </summary>
        private BatteryChargeIndicator m_battery = new BatteryChargeIndicator();

        /// <summary>
        /// Profile root for this device under the shared root folder; ApplicationView creates it if
        /// it is absent before Programming is pointed at it.
        /// </summary>
        static readonly string ControllerProfileDirectory = Folders.GalraZoRoot + "\\" + @"Office R.A.T.M";
        static readonly string ProfileLinksFilename = ControllerProfileDirectory + @"\ProgramLinks.xml";
        static readonly string PackageUpdateUrl = @"http://www.updates.example/downloads/updates/Packages.txt ";

        TabItem m_programmingTab;
        TabItem m_settingsTab;
        TabItem m_supportTab;
        TabItem m_updateTab;

        Programming m_programming;
        OfficeRatmProgramming m_ratProgramming;
        Settings m_settings;
        Support m_support;
        PackageUpdate m_update;

        /// <summary>
        /// Each UpdateInformation event reports only one package type, so the last answer for each
        /// type is kept here and the update tab is shown while either is true.
        /// </summary>
        bool m_driverUpdateFound = false;
        bool m_softwareUpdateFound = false;

        public Controller()
        {
        }

        public void InstallSeed()
        {
            // Registers the seed stored in the resources with the shared Seeds instance.
            Seeds.Instance.AddSeed(Resources.Seed);
        }

        public ReadOnlyCollection<IProfileView> Views()
        {
            return null;
        }

        public ReadOnlyCollection<IProfileView> Views(string skinId)
        {
            return null;
        }

        public IApplicationView ApplicationView(string skinId)
        {
            // The directory must exist before it is given to Programming as its profile root.
            CheckAndCreateControlerProfileDirectory();

            var mainstream = new Mainstream();

            mainstream.ViewInitialized += Event_ViewInitialized;
            mainstream.ViewUninitialized += Event_ViewUninitialized;

            // The indicator sits at the top right with a fixed height and starts at 0 until
            // Settings reports a level.
            m_battery.HorizontalAlignment = HorizontalAlignment.Right;
            m_battery.VerticalAlignment = VerticalAlignment.Top;
            m_battery.Height = 14;
            m_battery.Margin = new Thickness(0, 5, 46, 0);
            m_battery.Value = 0;
            m_battery.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);

            mainstream.AddUIElement(m_battery);

            m_programmingTab = mainstream.AddPage(MainstreamTab.Programming);

            m_programming = new Programming();
            m_programming.SetTheProfileRootDirectory(ControllerProfileDirectory);

            // The device section knows both the window and the Programming host, and is installed
            // as the host's device section before the host becomes the tab content.
            m_ratProgramming = new OfficeRatmProgramming();
            m_ratProgramming.BrandingParent = mainstream;
            m_ratProgramming.ProgrammingParent = m_programming;

            m_programming.DeviceProgrammingSection = m_ratProgramming;
            m_programming.DefaultProfile = Resources.Default_Profile;
            m_programming.ProfileLinksFilename = ProfileLinksFilename;
            m_programmingTab.Content = m_programming;

            m_settingsTab = mainstream.AddPage(MainstreamTab.Settings);
            m_settings = new Settings();
            m_settingsTab.Content = m_settings;
            m_settings.BatteryUpdate += Event_Settings_BatteryUpdate;

            m_supportTab = mainstream.AddPage(MainstreamTab.Support);
            m_support = new Support();
            m_supportTab.Content = m_support;

            m_updateTab = mainstream.AddPage(MainstreamTab.Update);
            m_update = new PackageUpdate();
            m_updateTab.Content = m_update;
            // Starts hidden; Event_UpdateInformation shows it once either update check finds
            // something.
            m_updateTab.Visibility = Visibility.Collapsed;
            m_update.UpdateInformation += new EventHandler<UpdateInformationEventArgs>(Event_UpdateInformation);

            // Runs last because it sets the header of every tab and calls into every page, all of
            // which are assigned above.
            ApplyLocalizationStrings();

            return mainstream;
        }

        private void ApplyLocalizationStrings()
        {
            // Headers are upper-cased localized strings; this runs again on each language change
            // through Event_LanguagedChanged.
            m_programmingTab.Header = Localize.Programming.ToUpper();
            m_settingsTab.Header = Localize.Settings.ToUpper();
            m_supportTab.Header = Localize.Support.ToUpper();
            m_updateTab.Header = Localize.Update.ToUpper();

            m_settings.ApplyLocalizationStrings();
            m_ratProgramming.ApplyLocalizationStrings();
            m_support.ApplyLocalizationStrings();
            m_update.ApplyLocalizationStrings();
        }

        void CheckAndCreateControlerProfileDirectory()
        {
            if (!Directory.Exists(ControllerProfileDirectory))
                Directory.CreateDirectory(ControllerProfileDirectory);
        }

        void CheckForUpdates()
        {
            // The calling assembly's version is sent as the software package version; both checks
            // use the same URL and numeric identifiers, and their answers come back through
            // UpdateInformation.
            Version softwareVerion = Assembly.GetCallingAssembly().GetName().Version;
            m_update.CheckForUpdatedPackage(PackageUpdateUrl, 1848u, 5911u, softwareVerion, PackageUpdate.PackageType.Software);

            Version driverVersion = new Version(0, 0, 0, 0);
            if (m_device != null)
            {
                VersionInfo info = TorontoDevice.GetDriverVersion(m_device.LinkName);
                if (info != null)
                    driverVersion = new Version(info.ToString());
            }
            m_update.CheckForUpdatedPackage(PackageUpdateUrl, 1848u, 5911u, driverVersion, PackageUpdate.PackageType.Driver);
        }

        private void Event_ViewInitialized(object sender, EventArgs e)
        {
            // The same handlers are removed in Event_ViewUninitialized, so initialize and
            // uninitialize calls must pair up to avoid duplicate registrations.
            ProfileEvents.EventsInstance.Events.LanguageChanged.Register(Event_LanguagedChanged);
            ProfileEvents.EventsInstance.Events.DeviceChanged.Register(Event_DeviceChanged);

            m_programming.Initialize();
            m_ratProgramming.Initialize();
            m_settings.Initialize();
            m_support.Initialize();
            m_update.Initialize();

            // Runs after m_update.Initialize so the update page is ready before results arrive.
            CheckForUpdates();
        }

        private void Event_ViewUninitialized(object sender, EventArgs e)
        {
            ProfileEvents.EventsInstance.Events.LanguageChanged.Unregister(Event_LanguagedChanged);
            ProfileEvents.EventsInstance.Events.DeviceChanged.Unregister(Event_DeviceChanged);

            m_programming.Uninitialize();
            m_ratProgramming.Uninitialize();
            m_settings.Uninitialize();
            m_support.Uninitialize();
            m_update.Uninitialize();
        }

        /// <summary>
        /// Brings m_device in line with the plugged-in seed. With no device, a new one is opened.
        /// With a device whose link name differs (compared case-insensitively, so "ABC" and "abc"
        /// count as the same), the old one is closed, disposed and replaced. With the same name,
        /// nothing happens and the pages are not touched.
        /// </summary>
        void UpdateDevice()
        {
            // Assume no change
            bool deviceChanged = false;

            // Are the seeds plugged in
            if (Seeds.Instance.CurSeedPluggedIn)
            {
                // Connect to a new device?
                try
                {
                    // No device?
                    if (m_device == null)
                    {
                        m_device = new DpiDevice(Seeds.Instance.PluggedInSeed.LinkName);
                        deviceChanged = true;
                    }
                    else if (string.Compare(m_device.LinkName, Seeds.Instance.PluggedInSeed.LinkName, true, CultureInfo.InvariantCulture) != 0)
                    {
                        m_device.Close();
                        m_device.Dispose();
                        m_device = new DpiDevice(Seeds.Instance.PluggedInSeed.LinkName);
                        deviceChanged = true;
                    }
                }
                catch
                {
                    // A failure to open or close the device leaves none, and the change flag is
                    // still set so the pages are cleared.
                    m_device = null;
                    deviceChanged = true;
                }
            }
            else
            {
                if (m_device != null)
                {
                    // The seed is no longer plugged in: the device is closed and a change is
                    // reported, but only if there was a device.
                    m_device.Close();
                    m_device = null;
                    deviceChanged = true;
                }
            }

            if (deviceChanged)
            {
                // Settings and the device section share the same instance, while Programming gets
                // its own TorontoDevice on the same link name; if that fails, only Programming is
                // given null.
                m_settings.Device = m_device;
                m_ratProgramming.Device = m_device;
                try
                {
                    if (m_device == null)
                        m_programming.Device = null;
                    else
                        m_programming.Device = new TorontoDevice(m_device.LinkName);
                }
                catch
                {
                    m_programming.Device = null;
                }

                CheckForUpdates();
            }
        }

        private void Event_LanguagedChanged(NoArgs args)
        {
            ApplyLocalizationStrings();
        }

        private void Event_DeviceChanged(DeviceChangedArgs args)
        {
            UpdateDevice();
        }

        void Event_Settings_BatteryUpdate(object sender, EventArgs e)
        {
            // Settings raises this after every BatteryLevel assignment, including the 0 it sets
            // when the device goes away.
            m_battery.Value = m_settings.BatteryLevel;
        }

        private void Event_UpdateInformation(object sender, UpdateInformationEventArgs e)
        {
            // Example: software true and then driver false keeps the tab visible, because the
            // software flag is still set.
            switch (e.PackageType)
            {
                case PackageUpdate.PackageType.Driver:
                    m_driverUpdateFound = e.UpdateAvaiable;
                    break;
                case PackageUpdate.PackageType.Software:
                    m_softwareUpdateFound = e.UpdateAvaiable;
                    break;
            }

            if (m_driverUpdateFound || m_softwareUpdateFound)
            {
                m_updateTab.Visibility = Visibility.Visible;
            }
            else
            {
                m_updateTab.Visibility = Visibility.Collapsed;
            }
        }
    }
}
