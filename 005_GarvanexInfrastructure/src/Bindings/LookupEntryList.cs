/*
 * Holds one formatted lookup entry per item of another list. A synchronization manager started in
 * the constructor keeps the two in step.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Infrastructure.Bindings
{
    public class LookupEntryList<T> : BindingList<ILookupEntry>
    {
        public LookupEntryList(IList<T> list, System.ICustomFormatter formatter, string format = null)
        {
            // A plain list is wrapped in a BindingList that only this constructor sees, so edits
            // made directly to the plain list raise no events.
            var originalList = list as BindingList<T> ?? new BindingList<T>(list);
            var synchronizationManager = new BindingListSynchronizationManager<T, ILookupEntry>(originalList, this, x => new LookupEntry<T>(x, Conversion.FormatWith(x, formatter, format)), null);
            synchronizationManager.Start();
        }
    }
}
