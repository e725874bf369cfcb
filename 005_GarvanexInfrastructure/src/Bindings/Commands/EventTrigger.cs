/*
 * Turns each firing of a wrapped event into a property-changed notification with an empty name.
 * Listeners usually read an empty name as all properties changed.
 */
using System;

namespace Garvanex.Infrastructure.Bindings.Commands
{
    public class EventTrigger : PropertyChangedNotifier, IDisposable
    {
        private readonly EventWrapper _eventWrapper;
        private bool _isDisposed;

        public EventTrigger(EventWrapper eventWrapper)
        {
            _eventWrapper = eventWrapper;
            _eventWrapper.Event += eventWrapper_Event;
        }

        private void eventWrapper_Event(object sender, EventArgs e)
        {
            OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Disposing only detaches this handler from the wrapper. The wrapper itself is not
        /// disposed.
        /// </summary>
        public void Dispose()
        {
            if (_isDisposed)
                return;

            _isDisposed = true;
            _eventWrapper.Event -= eventWrapper_Event;
        }
    }
}
