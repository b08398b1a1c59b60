/*
 * Hosts six button command sections for a device programming panel and forwards Apply and Reset
 * clicks to the owning Programming object. BrandingParent must be set before Initialize is called.
 * Initialize localizes the button labels, sets the Apply state, has branding set up the sections
 * and then initializes each one. Uninitialize tears the sections down. Apply is enabled only while
 * a device is assigned.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Saitek.ProfileControl;
using Saitek.Devices;
using Saitek.Branding.Mainstream;
using Pr0fileEditorForms;

namespace OfficeRATM
{
    /// <summary>
    /// Interaction logic for OfficeRatmProgramming.xaml
    /// </summary>
    public partial class OfficeRatmProgramming : UserControl
    {
        /// <summary>
        /// Filled only by Initialize, so Uninitialize depends on Initialize having run first.
        /// </summary>
        private CommandSection[] m_sectionList;
        private HidDevice m_device;
        private Programming m_programmingParent;

        public OfficeRatmProgramming()
        {
            InitializeComponent();
        }

        public Mainstream BrandingParent { get; set; }

        public HidDevice Device
        {
            set
            {
                m_device = value;
                // Assigning null disables Apply, and any other device enables it.
                UpdateApplyStatus();
            }
        }

        public Programming ProgrammingParent
        {
            set
            {
                m_programmingParent = value;
            }
        }

        public void Initialize()
        {
            m_sectionList = new CommandSection[] { w_button1, w_button2, w_button3, w_button4, w_button5, w_button6 };

            ApplyLocalizationStrings();
            UpdateApplyStatus();
            // Branding setup runs on all sections before any section's own Initialize.
            BrandingParent.SetupCommandSection(m_sectionList);

            foreach (var s in m_sectionList)
            {
                s.Initialize();
            }
        }

        public void Uninitialize()
        {
            foreach (var s in m_sectionList)
            {
                s.Uninitialize();
            }
        }

        public void ApplyLocalizationStrings()
        {
            w_apply.Content = Localize.Apply.ToUpper();
            w_reset.Content = Localize.Reset.ToUpper();
        }

        //
        // Private methods
        //

        private void UpdateApplyStatus()
        {
            if (m_device == null)
            {
                w_apply.IsEnabled = false;
                return;
            }

            w_apply.IsEnabled = true;
        }

        //
        // Events
        //

        private void Event_Apply_Click(object sender, RoutedEventArgs e)
        {
            // Clicks before ProgrammingParent is assigned are ignored.
            if (m_programmingParent == null)
                return;
            m_programmingParent.Apply();
        }

        private void Event_Reset_Click(object sender, RoutedEventArgs e)
        {
            if (m_programmingParent == null)
                return;
            m_programmingParent.Reset();
        }
    }
}
