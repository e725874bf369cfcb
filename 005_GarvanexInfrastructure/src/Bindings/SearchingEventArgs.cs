/*
 * Event data carrying a settable list of functions, each mapping an object to a string.
 */
using System;
using System.Collections.Generic;

namespace Garvanex.Infrastructure.Bindings
{
    public class SearchingEventArgs : EventArgs
    {
        public IList<Func<object, string>> SearchDelegates { get; set; }
    }
}
