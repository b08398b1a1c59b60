// The host's part, and no more: it loads the controller plug-in, installs its seed and shows its application view,
// then plugs the simulated mouse in and tells the plug-in, as the host does when the device arrives.
using Pr0fileEditorForms;
using Saitek.CustomArgs;
using Saitek.DeviceSeeds;
using Saitek.Devices;
using System;
using System.Windows;

namespace OfficeRATM.Example
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            var application = new Application();
            var controller = new Controller();
            controller.InstallSeed();

            var window = new Window { Title = "Office R.A.T.M", Width = 800, Height = 600 };
            window.Content = controller.ApplicationView("Mainstream");
            window.ContentRendered += (s, e) =>
            {
                SimulatedMouse.PluggedIn = true;
                Seeds.Instance.UpdatePluggedInSeed();
                ProfileEvents.EventsInstance.Events.DeviceChanged.Raise(new DeviceChangedArgs());
            };
            application.Run(window);
        }
    }
}
