using Microsoft.Win32;
using Saitek;
using Saitek.Profiler;
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;

namespace OfficeRATM_Profiler
{
    public partial class Window1 : Window
    {
        /// <summary>
        /// Changing this name moves both the profile folder and the APP.exe path.
        /// </summary>
        private static readonly string DeviceName = "Office R.A.T.M";
        /// <summary>
        /// For example, &lt;GalraZoRoot&gt;\Office R.A.T.M, with ProgramLinks.xml stored inside.
        /// </summary>
        private static readonly string ControllerProfileDirectory = Folders.GalraZoRoot + "\\" + DeviceName;
        private static readonly string ProfileLinksFilename = ControllerProfileDirectory + "\\ProgramLinks.xml";
        private static readonly string StFilename = Folders.GalraZoProgramsRoot + "\\" + DeviceName + "\\APP.exe";
        private ProfilerControl m_profilerControl;
        private Saitek.Profiler.Plugins.DeviceProfiler m_deviceProfiler;
        /// <summary>
        /// Passing true only grants ownership if this call creates the mutex; otherwise the WaitOne
        /// below decides which copy keeps running. The name has no "Global\" prefix, so it is
        /// unique per session.
        /// </summary>
        private Mutex m_singleInstanceMutex = new Mutex(true, "{29F4F79F-5165-4814-9216-B162EE899B64}");

        public Window1()
        {
            InitializeComponent();
            Visibility = Visibility.Hidden;
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            // Only allow one instance of the profiler to run at a time
            if (m_singleInstanceMutex.WaitOne(TimeSpan.Zero, true) == false)
            {
                // Closing here runs OnClosing before the profiler control exists, which is why
                // that handler checks for null.
                Close();
                return;
            }

            // Create the profiler control
            m_profilerControl = new ProfilerControl();

            // Guids for supported device aliases.
            m_profilerControl.AddSupportedAlias(new Guid("87526e81-670c-45a9-9b8f-c07fc9908a10"));

            // Create the device profiler plugin
            m_deviceProfiler = new Saitek.Profiler.Plugins.DeviceProfiler(
                DeviceName, 
                OfficeRATM_Profiler.Properties.Resources.Unprofiled, 
                OfficeRATM_Profiler.Properties.Resources.Profiled, 
                StFilename, 
                ControllerProfileDirectory);

            // Add the 2 default plugins to the profiler control.
            m_profilerControl.AddPlugin(new Saitek.Profiler.Plugins.ProfileLinker(ProfileLinksFilename));
            m_profilerControl.AddPlugin(m_deviceProfiler);

            // Start the profiler control.
            m_profilerControl.Start();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // Close the profiler control.
            if (m_profilerControl != null)
            {
                m_profilerControl.Close();
            }
        }
    }
}
