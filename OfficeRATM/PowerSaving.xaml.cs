using Pr0fileEditorForms;
using Saitek.Devices;

namespace OfficeRATM
{
    /// <summary>
    /// Interaction logic for PowerSaving.xaml: the power consumption level.
    /// </summary>
    public partial class PowerSaving : SettingPage
    {
        public PowerSaving()
        {
            InitializeComponent();
            Setup(w_value, FeatureIds.FeatureId.PowerSaving);
        }

        public override void ApplyLocalizationStrings()
        {
            w_caption.Content = Localize.PowerConsumption;
        }
    }
}
