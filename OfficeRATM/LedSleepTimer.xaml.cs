using Pr0fileEditorForms;
using Saitek.Devices;

namespace OfficeRATM
{
    /// <summary>
    /// Interaction logic for LedSleepTimer.xaml: the LED sleep time, in minutes.
    /// </summary>
    public partial class LedSleepTimer : SettingPage
    {
        public LedSleepTimer()
        {
            InitializeComponent();
            Setup(w_value, FeatureIds.FeatureId.LedSleepTimer);
        }

        public override void ApplyLocalizationStrings()
        {
            w_caption.Content = Localize.LedSleepTimer;
        }
    }
}
