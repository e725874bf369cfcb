using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.Wizards.ServerAutoDiscovery
{
    /// <summary>
    /// A found server in the search grid; a server the configuration already holds is marked known
    /// and is not added again.
    /// </summary>
    public class FoundServerGridItem : PropertyChangedNotifier
    {
        private bool _isSelected;

        public FoundServerGridItem(IGarvanexFoundNetworkServer server, bool isKnown)
        {
            Server = server;
            IsKnown = isKnown;
            _isSelected = !isKnown;
        }

        public IGarvanexFoundNetworkServer Server { get; private set; }

        public string Host { get { return Server.Host; } }

        public int Port { get { return Server.Port; } }

        public bool IsKnown { get; private set; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value && !IsKnown); }
        }
    }
}
