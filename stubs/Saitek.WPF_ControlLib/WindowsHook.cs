// Stand-in for the host's operating system helpers. There is no global hook here: the mouse hook raises
// HookInvoked on mouse input that the application itself receives.
using System;
using System.Windows.Input;

namespace Saitek.WindowsHook
{
    public enum HookType { MouseLowLevel }

    public enum HookScope { Global }

    public class HookEventArgs : EventArgs { }

    public class Hook
    {
        public Hook(HookType type, HookScope scope) { }

        public event EventHandler<HookEventArgs> HookInvoked;

        public bool IsInstalled { get; private set; }

        public void Install()
        {
            InputManager.Current.PostProcessInput += Event_PostProcessInput;
            IsInstalled = true;
        }

        public void Uninstall()
        {
            InputManager.Current.PostProcessInput -= Event_PostProcessInput;
            IsInstalled = false;
        }

        void Event_PostProcessInput(object sender, ProcessInputEventArgs e)
        {
            if (e.StagingItem.Input is MouseEventArgs)
                HookInvoked?.Invoke(this, new HookEventArgs());
        }
    }
}

namespace Saitek.Helpers
{
    public class Threading { }
}
