// Stand-ins for the outside control and internet library: a button, and opening an address.
using System.Diagnostics;
using System.Windows.Controls;

namespace Zalvazo.WPF_ControlLib
{
    public class ImageButton : Button { }
}

namespace Zalvazo.Internet
{
    public static class Url
    {
        /// <summary>
        /// Opens the address with the system's handler. The second argument is not used here.
        /// </summary>
        public static void Launch(string url, object context)
        {
            Process.Start(url);
        }
    }
}
