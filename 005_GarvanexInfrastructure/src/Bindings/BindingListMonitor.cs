/*
 * Switches off list-changed events on a binding list while a monitor scope is held. When the
 * outermost scope ends, it restores them and can force one reset notification.
 */
using System.ComponentModel;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Infrastructure.Bindings
{
    public class BindingListMonitor<T> : SimpleMonitor
    {
        private readonly BindingList<T> _bindingList;
        private readonly bool _shouldRaiseListChangedEvents;
        private readonly bool _shouldReset;

        /// <summary>
        /// Events are switched off here in the constructor, not on Enter. The earlier setting is
        /// remembered so events are turned back on only if they were on before.
        /// </summary>
        public BindingListMonitor(BindingList<T> bindingList, bool shouldReset = true)
        {
            _bindingList = bindingList;
            _shouldRaiseListChangedEvents = _bindingList.RaiseListChangedEvents;
            _bindingList.RaiseListChangedEvents = false;
            _shouldReset = shouldReset;
        }

        public BindingList<T> BindingList
        {
            get { return _bindingList; }
        }

        /// <summary>
        /// A nested exit returns early while the count is above zero. Only the last exit re-enables
        /// events and resets the bindings, so bound controls refresh once for the whole batch.
        /// </summary>
        public override void Exit()
        {
            base.Exit();

            if (IsBusy)
                return;

            if (_bindingList != null)
            {
                if (_shouldRaiseListChangedEvents)
                {
                    _bindingList.RaiseListChangedEvents = true;
                }

                // The check reads the restored flag, so no reset happens if events were already
                // off before the monitor took over.
                if (_shouldReset && _bindingList.RaiseListChangedEvents)
                {
                    _bindingList.ResetBindings();
                }
            }

            OnReleased();
        }
    }
}
