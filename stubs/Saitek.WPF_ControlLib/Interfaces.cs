// Stand-in for the host's interfaces: what the profile editor host calls on a controller plug-in.
using System.Collections.ObjectModel;

namespace Saitek.Interfaces
{
    public interface IProfileView { }

    public interface IApplicationView { }

    public interface IProfileDevice
    {
        ReadOnlyCollection<IProfileView> Views();
        ReadOnlyCollection<IProfileView> Views(string skinId);
        IApplicationView ApplicationView(string skinId);
    }

    public interface IControllerDllContainsSeed
    {
        void InstallSeed();
    }
}
