/*
 * Settings page that finds the mouse's HID feature interface and shares it with the dpi, LED sleep
 * and power saving pages, while precision aim gets the dpi device directly. Assigning Device
 * disables the controls, then searches the HID interfaces for one whose vendor and product ids
 * match and which has feature reports; the first such interface enables the page. A global
 * low-level mouse hook, installed by Initialize and removed by Uninitialize, drives battery
 * polling: each mouse event calls UpdateBatteryData, which reads the level at most once per 60
 * seconds and raises BatteryUpdate. When the tab unloads with unsent changes, a dialog offers to
 * apply them.
 */
using Pr0fileEditorForms;
using Saitek.Branding.Mainstream;
using Saitek.Devices;
using Saitek.WindowsHook;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using Saitek.Helpers;

using Application = System.Windows.Application;
using MessageBox = Saitek.Branding.Mainstream.MessageBox;

namespace OfficeRATM
{
    public partial class Settings : UserControl
    {
        internal const int ERROR_BACKOFF_PERIOD = 1000;
        /// <summary>
        /// Minimum number of seconds between two battery reads.
        /// </summary>
        const int BATTEY_UPDATE_INTERVAL_SECONDS = 60;

        public event EventHandler BatteryUpdate;
        private int m_batteryLevel;

        /// <summary>
        /// HID handle owned by this page; SetDataDevice disposes it when it is replaced, and a null
        /// value stops battery reads.
        /// </summary>
        HidDevice m_dataDevice;        
        DpiDevice m_dpiDevice;
        Threading m_threadHelper = new Threading();
        Hook m_mouseHook;
        

        /// <summary>
        /// Null means no reads. A default DateTime is set when a device is attached, which forces a
        /// read at once; after that it holds the time of the last successful read.
        /// </summary>
        DateTime? m_lastBatteryUpdate = null;
        object m_updateBatteryLock = new object();

        public int BatteryLevel
        {
            get { return m_batteryLevel; }

            // Private: only SetDataDevice and UpdateBatteryData assign it, and each assignment
            // raises BatteryUpdate with null arguments, even when the value is unchanged.
            private set 
            { 
                m_batteryLevel = value;
                if (BatteryUpdate != null)
                    BatteryUpdate(this, null);
            }
        }            

        public Settings()
        {
            InitializeComponent();
            // Created here but installed only in Initialize; every global mouse event then leads
            // to a throttled battery read.
            m_mouseHook = new Hook(HookType.MouseLowLevel, HookScope.Global);
            m_mouseHook.HookInvoked += new EventHandler<HookEventArgs>(Event_MouseHook_HookInvoked);

            // Starts with no device: the controls are disabled and the pages get a null handle
            // with the battery level at 0.
            Device = null;
        }

        public DpiDevice Device
        {
            set
            {
                // Controls stay disabled unless a matching interface is found below.
                SetEnabledState(false);

                // No device?
                if (value == null)
                {
                    SetDataDevice(value);
                    return;
                }                

                // Set the DpiDevice
                m_dpiDevice = value;
                // Precision aim works through the dpi device itself; the other pages get the HID
                // handle through SetDataDevice.
                w_precisionAim.Device = value;

                // Enumerate the devices and find the right matching interface
                DeviceList devices = new DeviceList(HidDevice.InterfaceGuid);
                devices.EnumerateExistingDevices();

                // Takes the first interface whose ids match the dpi device and whose feature
                // report length is above 0; an interface of the same mouse with no feature reports
                // is skipped.
                foreach (Device d in devices.Devices)
                {
                    try
                    {
                        HidDevice h;

                        h = new HidDevice(d.LinkName);
                        if ((h.Vid == value.Vid) && (h.Pid == value.Pid) && (h.Capabilities.FeatureReportByteLength > 0))
                        {
                            SetEnabledState(true);
                            SetDataDevice(h);
                            break;
                        }

                        // Non-matching handles are disposed at once. Exceptions from an interface
                        // that cannot be opened are swallowed, so the search goes on with the next
                        // one.
                        h.Dispose();
                    }
                    catch
                    { }
                }
            }
        }

        public void ApplyLocalizationStrings()
        {
            w_dpiTab.Header = Localize.DpiLevel.ToUpper();
            w_ledSleepTimerTab.Header = Localize.LedSleepTimer.ToUpper();
            w_precisionAimTab.Header = Localize.PrecisionControl.ToUpper();
            w_powerSavingTab.Header = Localize.PowerConsumption.ToUpper();

            w_ledSleepTimer.ApplyLocalizationStrings();
            w_powerSaving.ApplyLocalizationStrings();
            w_precisionAim.ApplyLocalizationStrings();
            w_dpi.ApplyLocalizationStrings();

            w_reset.Content = Localize.ResetToDefaults.ToUpper();
            w_mouseSettings.Content = Localize.WindowsMouseSettings.ToUpper();
        }

        public void Initialize()
        {
            InstallMouseHook();
        }

        public void Uninitialize()
        {
            UninstallMouseHook();
        }

        public void UpdateBatteryData()
        {
            // Three things can prevent getting battery data: 
            //      1) The device is unplugged, 
            //      2) The last call to UpdateBatteryData hasn't returned yet, or 
            //      3) Its too soon since the last since the last 

            // If the device is not avaiable, do nothing
            if (m_dataDevice == null)
                return;

            // Check preventions
            if ( !m_lastBatteryUpdate.HasValue)
                return;

            // The elapsed-time check and the read run under one lock, so hook callbacks cannot
            // read at the same time; a caller that waited sees the new timestamp and returns.
            lock (m_updateBatteryLock)
            {
                TimeSpan span = DateTime.Now - m_lastBatteryUpdate.Value;
                // Example: with a last read at 10:00:00, a mouse event at 10:00:59 gives 59
                // seconds and returns; one at 10:01:00 reads.
                if (span.TotalSeconds < BATTEY_UPDATE_INTERVAL_SECONDS)
                    return;

                // Ask the device for its battery level
                try
                {
                    byte[] packet = m_dataDevice.GetFeature(FeatureIds.FeatureId.BatteryLevel);

                    if (packet != null)
                    {
                        // The second byte of the feature report is taken as the level. The
                        // timestamp moves only when a packet arrives, so a null packet or an
                        // exception makes the next mouse event try again.
                        this.BatteryLevel = packet[1];
                        m_lastBatteryUpdate = DateTime.Now;
                    }
                }
                catch
                {
                }
            }
        }

        internal static int SendDataToDevice(HidDevice device, byte[] data)
        {
            // Returns -1 when there is no device; otherwise it returns whatever SetFeature
            // returns.
            if (device == null)
                return -1;

            return device.SetFeature(data);
        }

        internal static void SendSaveToDevice(HidDevice device)
        {
            // Sends a fixed two-byte feature report through SendDataToDevice, so nothing is
            // written without a device.
            SendDataToDevice(device, new byte[] { 1, 1 });
        }

        void InstallMouseHook()
        {
            m_mouseHook.Install();
        }

        void UninstallMouseHook()
        {
            // Safe to call when nothing is installed, so Uninitialize does no harm without an
            // earlier Initialize.
            if (m_mouseHook == null)
                return;

            if (m_mouseHook.IsInstalled)
                m_mouseHook.Uninstall();
        }
        
        /// <summary>
        /// Hands the same handle to the dpi, LED sleep and power saving pages. A null handle also
        /// stops battery reads and resets the level to 0. The handle it replaces is disposed.
        /// </summary>
        void SetDataDevice(HidDevice device)
        {
            // The old handle is disposed only if it differs, so passing the current handle again
            // keeps it open.
            if (m_dataDevice != null && m_dataDevice != device)
                m_dataDevice.Dispose();

            m_dataDevice = device;
            w_dpi.Device = m_dataDevice;
            w_ledSleepTimer.Device = m_dataDevice;
            w_powerSaving.Device = m_dataDevice;

            // Stop?
            if (device == null)
            {
                // Null stops UpdateBatteryData early. The non-null path below sets a default
                // DateTime instead, whose elapsed time is far beyond 60 seconds, so the first read
                // happens at once.
                m_lastBatteryUpdate = null;
                this.BatteryLevel = 0;
                return;
            }
            
            // Not until new data is retreived
            m_lastBatteryUpdate = new DateTime();

            // Update the battery data
            UpdateBatteryData();
        }

        void ResetToDefaults()
        {
            // Every page is reset and then applied at once, so the defaults reach the device
            // without the apply prompt.
            w_ledSleepTimer.Reset();
            w_powerSaving.Reset();
            w_precisionAim.Reset();
            w_dpi.Reset();
            Apply();
        }

        void Apply()
        {
            w_ledSleepTimer.Apply();
            w_powerSaving.Apply();
            w_precisionAim.Apply();
            w_dpi.Apply();
        }

        void CheckForApply()
        {
            // No prompt without a device, since nothing could be sent.
            if (m_dataDevice == null)
                return;

            if (w_ledSleepTimer.IsApplyNeeded || w_powerSaving.IsApplyNeeded || w_precisionAim.IsApplyNeeded || w_dpi.IsApplyNeeded)
            {
                MessageBox messageBox = new MessageBox();
                messageBox.Title = Localize.Apply.ToUpper();
                // The dialog is modal, owned by the application's first window and centered on it.
                messageBox.Owner = Application.Current.Windows[0];
                messageBox.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                messageBox.Text = Localize.ApplyYourSettings.ToUpper();
                messageBox.OkClick += Event_OK_Click;
                messageBox.ShowDialog();
                // The handler is removed after the dialog closes, so repeated tab unloads do not
                // stack OK handlers.
                messageBox.OkClick -= Event_OK_Click;
            }
        }
        
        void SetEnabledState(bool enabled)
        {
            w_reset.IsEnabled = enabled;
            w_powerSaving.IsEnabled = enabled;
            w_dpi.IsEnabled = enabled;
            w_precisionAim.IsEnabled = enabled;
            w_ledSleepTimer.IsEnabled = enabled;
        }

        private void Event_MouseSettings_Click(object sender, RoutedEventArgs e)
        {
            // main.cpl opens the Windows mouse control panel.
            Process.Start("main.cpl");
        }

        private void Event_Reset_Click(object sender, RoutedEventArgs e)
        {
            ResetToDefaults();
        }
        private void Event_Tab_Unloaded(object sender, RoutedEventArgs e)
        {
            // Leaving the tab is the point where unsent changes are offered for applying.
            CheckForApply();
        }

        private void Event_OK_Click(object sender, RoutedEventArgs e)
        {
            Apply();
        }

        void Event_MouseHook_HookInvoked(object sender, HookEventArgs e)
        {
            UpdateBatteryData();
        }
    }
}
