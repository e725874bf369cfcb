/*
 * Event data carrying the list of items involved in a delete.
 */
using System;
using System.Collections;


namespace Garvanex.Infrastructure.Bindings
{
    public class DeleteEventArgs : EventArgs
    {
        public DeleteEventArgs(IList items)
        {
            Items = items;
        }

        public IList Items { get; private set; }
    }
}
