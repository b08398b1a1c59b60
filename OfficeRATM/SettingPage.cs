using Saitek.Devices;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace OfficeRATM
{
    /// <summary>
    /// What the four settings pages share: each shows one value of the device, kept in one feature report
    /// (report id in byte 0, value in byte 1). The value a page shows before a device is read is its default.
    /// </summary>
    public abstract class SettingPage : UserControl, ISetting
    {
        RangeBase m_value;
        FeatureIds.FeatureId m_featureId;
        byte m_default;
        byte m_applied;
        HidDevice m_device;

        /// <summary>
        /// Each page calls this after InitializeComponent with the control that shows its value.
        /// </summary>
        protected void Setup(RangeBase value, FeatureIds.FeatureId featureId)
        {
            m_value = value;
            m_featureId = featureId;
            m_default = m_applied = (byte)value.Value;
        }

        /// <summary>
        /// Reads the device's current value, which is then both shown and applied. A failed read keeps the
        /// shown value.
        /// </summary>
        public HidDevice Device
        {
            set
            {
                m_device = value;
                if (m_device == null)
                    return;

                try
                {
                    byte[] packet = m_device.GetFeature(m_featureId);
                    if (packet != null)
                    {
                        m_applied = packet[1];
                        m_value.Value = packet[1];
                    }
                }
                catch
                {
                }
            }
        }

        public bool IsApplyNeeded
        {
            get { return (byte)m_value.Value != m_applied; }
        }

        public abstract void ApplyLocalizationStrings();

        public void Apply()
        {
            byte value = (byte)m_value.Value;
            Settings.SendDataToDevice(m_device, new byte[] { (byte)m_featureId, value });
            Settings.SendSaveToDevice(m_device);
            m_applied = value;
        }

        public void Reset()
        {
            m_value.Value = m_default;
        }
    }
}
