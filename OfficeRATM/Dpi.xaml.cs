using Pr0fileEditorForms;
using Saitek.Devices;

namespace OfficeRATM
{
    /// <summary>
    /// Interaction logic for Dpi.xaml: the DPI level.
    /// </summary>
    public partial class Dpi : SettingPage
    {
        public Dpi()
        {
            InitializeComponent();
            Setup(w_value, FeatureIds.FeatureId.Dpi);
        }

        public override void ApplyLocalizationStrings()
        {
            w_caption.Content = Localize.DpiLevel;
        }
    }
}
