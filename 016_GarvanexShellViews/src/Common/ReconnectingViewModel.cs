/*
 * Drives the reconnecting dialog from the connection's StateChanged event. Once the connection
 * reports that it is connected, the dialog closes with true if an admin session exists; otherwise
 * it runs CancelCommand, which closes it with false. Both actions are posted to the
 * SynchronizationContext that was current when the model was built. The handler is detached in
 * OnClosed.
 */
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Properties;
using System;
using System.Threading;

namespace Garvanex.Views
{
    public class ReconnectingViewModel : DialogViewModel
    {
        private readonly GarvanexConnection _connection;
        private readonly SynchronizationContext _synchronizationContext;
        public ICommand CancelCommand { get; private set; }

        public ReconnectingViewModel(GarvanexConnection connection)
        {
            Caption = Resources.ReconnectingViewModel_Caption;
            // Captured here, so a model built where no context is current holds null.
            _synchronizationContext = SynchronizationContext.Current;
            _connection = connection;
            var cancelCommand = new HardCommand(ExecuteCancelCommand);
            CancelCommand = cancelCommand;
            RegisterCommand(cancelCommand);
            connection.StateChanged += connection_StateChanged;
        }

        private void connection_StateChanged(object sender, EventArgs e)
        {
            // A state change that leaves the connection disconnected does nothing, and the dialog
            // stays open.
            if (_connection.IsConnected)
            {
                if (_connection.DataManager.AdminSession != null)
                {
                    _synchronizationContext.Post(() => Close(true));
                }
                else
                {
                    // Connected without an admin session ends the same way as a user cancel,
                    // closing with false.
                    _synchronizationContext.Post(() => CancelCommand.Execute(null));
                }
            }
        }

        protected override void OnClosed(ClosedEventArgs e)
        {
            // Unsubscribes so that the connection no longer holds a reference to this closed
            // model.
            _connection.StateChanged -= connection_StateChanged;
            base.OnClosed(e);
        }

        private void ExecuteCancelCommand()
        {
            Close(false);
        }
    }
}
