// Stand-in for the host's profile events: the plug-in registers handlers, the host raises them.
using Saitek.CustomArgs;
using System;

namespace Saitek.CustomArgs
{
    public class NoArgs { }

    public class DeviceChangedArgs { }
}

namespace Pr0fileEditorForms
{
    public class ProfileEvent<T>
    {
        Action<T> m_handlers;

        public void Register(Action<T> handler) { m_handlers += handler; }

        public void Unregister(Action<T> handler) { m_handlers -= handler; }

        public void Raise(T args) { m_handlers?.Invoke(args); }
    }

    public class ProfileEvents
    {
        public static ProfileEvents EventsInstance { get; } = new ProfileEvents();

        public EventList Events { get; } = new EventList();

        public class EventList
        {
            public ProfileEvent<NoArgs> LanguageChanged { get; } = new ProfileEvent<NoArgs>();
            public ProfileEvent<DeviceChangedArgs> DeviceChanged { get; } = new ProfileEvent<DeviceChangedArgs>();
        }
    }
}
