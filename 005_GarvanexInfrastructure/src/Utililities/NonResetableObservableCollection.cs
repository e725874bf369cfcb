using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Garvanex.Infrastructure.Utililities
{
    /// <summary>
    /// An observable collection whose Clear removes the items one by one, so that observers are
    /// told which items left instead of receiving a reset.
    /// </summary>
    public class NonResetableObservableCollection<T> : ObservableCollection<T>
    {
        public NonResetableObservableCollection()
        {
        }

        public NonResetableObservableCollection(IEnumerable<T> items)
            : base(items)
        {
        }

        protected override void ClearItems()
        {
            for (int i = Count - 1; i >= 0; i--)
            {
                RemoveItem(i);
            }
        }
    }
}
