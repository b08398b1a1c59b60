// Stand-in for the host's localized strings: the ones the plug-in's pages read, in English.
namespace Pr0fileEditorForms
{
    public static class Localize
    {
        public static string Apply => "Apply";
        public static string ApplyYourSettings => "Apply your settings?";
        public static string ContactUs => "Contact us";
        public static string DownloadDriversAndSoftware => "Download drivers and software";
        public static string DownloadProfiles => "Download profiles";
        public static string DpiLevel => "DPI level";
        public static string Knowledgebase => "Knowledge base";
        public static string LedSleepTimer => "LED sleep timer";
        public static string PowerConsumption => "Power consumption";
        public static string PrecisionControl => "Precision aim";
        public static string Programming => "Programming";
        public static string QuickStartGuide => "Quick start guide";
        public static string ReadProgrammingManual => "Read the programming manual";
        public static string Reset => "Reset";
        public static string ResetToDefaults => "Reset to defaults";
        public static string Settings => "Settings";
        public static string SubmitATicket => "Submit a ticket";
        public static string Support => "Support";
        public static string TutorialVideo => "Tutorial video";
        public static string Update => "Update";
        public static string UpdateAvailable => "A newer package is available.";
        public static string WindowsMouseSettings => "Windows mouse settings";
    }
}
