/*
 * Holds a server page's watchdog settings: Load copies them from a Server, the two properties
 * carry the user's edits, and Save writes them back. A rule added in the constructor limits the
 * timeout to 10–3600 while the watchdog is enabled.
 */
using CentralServer;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.DetailViews.Server
{
    /// <summary>
    /// The server's Watchdog page: whether the server's services are watched and restarted when
    /// they stop answering, and after how many seconds.
    /// </summary>
    public class WatchdogViewModel : GarvanexPageViewModel, ICSObjectPageViewModel
    {
        [TrackChanges]
        private bool _isEnabled;

        [TrackChanges]
        private int _timeout;

        public WatchdogViewModel()
        {
            // The rule passes whenever the watchdog is off, so any timeout is accepted then. When
            // it is on, 5 fails while 10 and 3600 both pass.
            AddValidationRule(() => Timeout, () => this, x => !x.IsEnabled || (x.Timeout >= 10 && x.Timeout <= 3600),
                x => string.Format(Resources.Validation_FieldValueMustBeInRangeFormat, 10, 3600));
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { SetProperty2(ref _isEnabled, value, "IsEnabled"); }
        }

        public int Timeout
        {
            get { return _timeout; }
            set { SetProperty2(ref _timeout, value, "Timeout"); }
        }

        public void Load(ICSObject resource, ObjectResult response)
        {
            var server = (CentralServer.Server)resource;
            // Load sets the fields directly rather than through the properties, so no change
            // notifications fire part-way through. ResetChanges and UpdateState then follow.
            _isEnabled = server.IsWatchdogEnabled;
            // A stored timeout of zero or less is shown as 60 (0 gives 60, 120 stays 120). Save
            // later writes that 60 back.
            _timeout = server.WatchdogTimeout > 0 ? server.WatchdogTimeout : 60;
            ResetChanges();
            UpdateState();
        }

        public void Save(ICSObject resource, UpdateRequest request)
        {
            // Both values are written every time, including a timeout kept while the watchdog is
            // disabled.
            var server = (CentralServer.Server)resource;
            server.IsWatchdogEnabled = IsEnabled;
            server.WatchdogTimeout = Timeout;
        }
    }
}
