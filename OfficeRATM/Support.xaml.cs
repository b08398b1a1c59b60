/*
 * A support panel control whose buttons each open one fixed web address. When its template is
 * applied it fills the button and label text from Localize properties. The click handlers read no
 * state from the control and each passes its own address to Url.Launch with a null second
 * argument.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Zalvazo.Internet;
using Pr0fileEditorForms;

namespace OfficeRATM
{
    /// <summary>
    /// Interaction logic for Support.xaml
    /// </summary>
    public partial class Support : UserControl, IComponentConnector
    {
        public Support()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs the base template logic first and then sets the localized text, so the captions are
        /// refreshed each time the template is applied.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            ApplyLocalizationStrings();
        }

        /// <summary>
        /// Button captions are upper-cased with ToUpper, which uses the current culture, while the
        /// three link labels keep the casing of their localized strings.
        /// </summary>
        public void ApplyLocalizationStrings()
        {
            w_contactUsButton.Content = Localize.ContactUs.ToUpper();
            w_driversAndSoftwareButton.Content = Localize.DownloadDriversAndSoftware.ToUpper();
            w_downloadCommandPacksButton.Content = Localize.DownloadProfiles.ToUpper();
            w_knowledgeBaseButton.Content = Localize.Knowledgebase.ToUpper();
            w_submitTicketButton.Content = Localize.SubmitATicket.ToUpper();
            w_videoLabel.Content = Localize.TutorialVideo;
            w_manualLabel.Content = Localize.ReadProgrammingManual;
            w_qsgLabel.Content = Localize.QuickStartGuide;
        }

        /// <summary>
        /// Both lifecycle methods have empty bodies, so calling them in any order has no effect.
        /// </summary>
        public void Initialize()
        {
        }

        public void Uninitialize()
        {
        }

        /// <summary>
        /// Each click handler ignores its sender and event data and opens one constant address; the
        /// second Url.Launch argument is null in every handler.
        /// </summary>
        void Event_DownloadCommandPacksButton_Click(object sender, RoutedEventArgs e)
        {
            Url.Launch("http://www.vendor.example/downloads/full/office-rat-m/profiles", null);
        }

        void Event_KnowledgeBaseButton_Click(object sender, RoutedEventArgs e)
        {
            Url.Launch("http://www.vendor.example/downloads/full/office-rat-m/knowledgebase", null);
        }

        void Event_SubmitTicketButton_Click(object sender, RoutedEventArgs e)
        {
            Url.Launch("http://www.vendor.example/downloads/full/office-rat-m/ticket", null);
        }

        void Event_ContactUsButton_Click(object sender, RoutedEventArgs e)
        {
            Url.Launch("http://www.vendor.example/downloads/full/office-rat-m/contact", null);
        }

        void Event_DriversAndSoftwareButton_Click(object sender, RoutedEventArgs e)
        {
            Url.Launch("http://www.vendor.example/downloads/full/office-rat-m/software", null);
        }

        void Event_TutorialVideoButton_Click(object sender, RoutedEventArgs e)
        {
            Url.Launch("http://www.vendor.example/downloads/full/office-rat-m/video", null);
        }

        void Event_ProgrammingManualButton_Click(object sender, RoutedEventArgs e)
        {
            Url.Launch("http://www.vendor.example/downloads/full/office-rat-m/progmanual", null);
        }

        void Event_QuickStartGuideButton_Click(object sender, RoutedEventArgs e)
        {
            Url.Launch("http://www.vendor.example/downloads/full/office-rat-m/qsg", null);
        }
    }
}
