/*
 * Event data for a close in progress. IsAccepted is fixed at construction, while handlers may set
 * Cancel.
 */
using System;

namespace Garvanex.Infrastructure.Bindings
{
    public class ClosingEventArgs : EventArgs
    {
        public ClosingEventArgs(bool isAccepted)
        {
            IsAccepted = isAccepted;
        }

        public bool Cancel { get; set; }
        public bool IsAccepted { get; private set; }
    }
}
