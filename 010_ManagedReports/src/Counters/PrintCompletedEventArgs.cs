/*
 * Event arguments that carry a byte array in Data and an Exception, both settable by whoever
 * raises the event.
 */
using System;

namespace ManagedReports.Counters
{
    public class PrintCompletedEventArgs : EventArgs
    {
        public byte[] Data { get; set; }
        public Exception Exception { get; set; }
    }
}
