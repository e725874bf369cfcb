/*
 * Wraps a list of table items in a BindingSource for data binding and tracks one selected item,
 * raising CurrentChanged when that selection changes; the non-generic ICurrent.Current forwards to
 * the typed Current.
 */
using System;
using System.ComponentModel;
using Garvanex.Infrastructure.Bindings;
using System.Windows.Forms;

namespace Garvanex.Shell.Views.Wizards.InitialSetup
{
    public class ListViewModel<T> : ViewModel,IListViewModel, ICurrent where T : IResourceTableItem
    {
        private T _current;

        public ListViewModel(BindingList<T> itemsSource = null)
        {
            // A missing list is replaced by an empty BindingList, so ItemsSource is never null.
            if (itemsSource == null)
                itemsSource = new BindingList<T>();
            ItemsSource = new BindingSource(itemsSource, null);
        }

        public T Current
        {
            get { return _current; }
            set
            {
                // CurrentChanged fires only when SetField reports a change, so assigning the same
                // item again raises nothing.
                if (PropertyChangedNotifier.SetField(ref _current, value))
                {
                    OnCurrentChanged();
                }
            }
        }

        object ICurrent.Current
        {
            get
            {
                return Current;
            }
            set
            {
                // A value that is not a T fails this cast with an InvalidCastException.
                Current = (T)value;
            }
        }
        public event EventHandler CurrentChanged;

        public BindingSource ItemsSource { get; private set; }

        protected virtual void OnCurrentChanged()
        {
            var handler = CurrentChanged;
            handler?.Invoke(this, EventArgs.Empty);
        }
    }
}
