using Pr0fileEditorForms;
using Saitek.Devices;

namespace OfficeRATM
{
    /// <summary>
    /// Interaction logic for PrecisionAim.xaml: the precision aim level.
    /// </summary>
    public partial class PrecisionAim : SettingPage
    {
        public PrecisionAim()
        {
            InitializeComponent();
            Setup(w_value, FeatureIds.FeatureId.PrecisionAim);
        }

        public override void ApplyLocalizationStrings()
        {
            w_caption.Content = Localize.PrecisionControl;
        }
    }
}
