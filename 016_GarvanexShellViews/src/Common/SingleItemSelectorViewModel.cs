/*
 * Fills the grid from a delegate, calling it on construction and again on every RefreshData.
 */
using System;
using System.Collections.Generic;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.Common
{
    public class SingleItemSelectorViewModel<T> : GridSelectorViewModelBase<T>
    {
        readonly Func<IEnumerable<T>> _getObjectsDelegate;

        public SingleItemSelectorViewModel(Func<IEnumerable<T>> getObjectsDelegate)
        {
            _getObjectsDelegate = getObjectsDelegate;

            RefreshData();
        }

        protected void RefreshData()
        {
            // List-change events are suspended while the list is rebuilt, so the clear and each
            // add do not each raise a notification.
            using (Items.SuspendListChangedEvents(true))
            {
                Items.Clear();

                foreach (var item in _getObjectsDelegate())
                {
                    Items.Add(item);
                }
            }
        }
    }
}
