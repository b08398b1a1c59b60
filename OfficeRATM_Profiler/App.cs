using System.Windows;

namespace OfficeRATM_Profiler
{
    public partial class App : Application
    {
        // Note: For application level resources please see "App.xaml".
    }
}
