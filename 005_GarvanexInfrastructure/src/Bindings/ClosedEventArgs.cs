/*
 * Event data that reports whether a close was accepted. The flag is fixed at construction.
 */
using System;

namespace Garvanex.Infrastructure.Bindings
{
    public class ClosedEventArgs : EventArgs
    {
        public ClosedEventArgs(bool isAccepted)
        {
            IsAccepted = isAccepted;
        }

        public bool IsAccepted { get; private set; }
    }
}
