using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Garvanex.Infrastructure.Utililities
{
    /// <summary>
    /// An observable collection whose content can be replaced at once, raising one reset.
    /// </summary>
    public class ResetableObservableCollection<T> : ObservableCollection<T>
    {
        public ResetableObservableCollection()
        {
        }

        public ResetableObservableCollection(IEnumerable<T> items)
            : base(items)
        {
        }

        /// <summary>
        /// Replaces the items with the given ones and raises one Reset change.
        /// </summary>
        public void Reset(IEnumerable<T> items)
        {
            CheckReentrancy();
            Items.Clear();
            if (items != null)
            {
                foreach (var item in items)
                {
                    Items.Add(item);
                }
            }

            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
