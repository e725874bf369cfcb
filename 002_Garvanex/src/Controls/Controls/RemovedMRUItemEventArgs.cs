/*
 * Carries the item whose action click has been handled, for RemovedMRUItem.
 */
using System;

namespace Garvanex.Controls.Controls
{
    public class RemovedMRUItemEventArgs : EventArgs
    {
        public RemovedMRUItemEventArgs(object item)
        {
            Item = item;
        }

        public object Item { get; private set; }
    }
}
