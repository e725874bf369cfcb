/*
 * Carries the item about to be removed; setting Cancel stops the removal.
 */
using System.ComponentModel;

namespace Garvanex.Controls.Controls
{
    public class RemovingMRUItemEventArgs : CancelEventArgs
    {
        public RemovingMRUItemEventArgs(object item)
        {
            Item = item;
        }

        public object Item { get; private set; }
    }
}
