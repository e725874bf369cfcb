/*
 * Holds the rows of one configurator grid in a BindingList, with a current row and a separate list
 * of selected rows that the view fills. Changes to the BindingList are raised again from
 * ListChanged with this view model as sender, so a listener can tell which grid changed. SetItems
 * and RemoveItems end by resetting the selection through SetSelectedItems, which refreshes
 * commands and raises SelectedItemsChanged; AddItems only refreshes commands.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.Wizards.EventActionRules
{
    /// <summary>
    /// The rows of one grid of the rule configurator, with the current row and the selected rows.
    /// Changes of the row list are passed on through ListChanged with this view model as sender.
    /// </summary>
    public class ItemSourceViewModel<T> : CommandViewModel, IItemList, ICurrent where T : class
    {
        /// <summary>
        /// Can still hold rows that were taken out of Items directly; GetSelectedItems filters
        /// those out.
        /// </summary>
        private readonly List<T> _selectedItems = new List<T>();
        private T _current;

        public ItemSourceViewModel()
        {
            Items = new BindingList<T>();
            Items.ListChanged += (sender, e) => OnListChanged(e);
        }

        public BindingList<T> Items { get; private set; }

        IList IItemList.Items
        {
            get { return Items; }
        }

        public T Current
        {
            get { return _current; }
            set
            {
                // The comparison is by reference, so an equal but distinct object still counts as
                // a change and raises both notices.
                if (!ReferenceEquals(_current, value))
                {
                    _current = value;
                    OnPropertyChanged("Current");
                    var handler = CurrentChanged;
                    if (handler != null)
                        handler(this, EventArgs.Empty);
                }
            }
        }

        object ICurrent.Current
        {
            get { return Current; }
            // A value of another type becomes null through the as cast, which clears the current
            // row.
            set { Current = value as T; }
        }

        public event EventHandler CurrentChanged;

        public event EventHandler SelectedItemsChanged;

        public event ListChangedEventHandler ListChanged;

        public IEnumerable<T> GetSelectedItems()
        {
            // Returns a filtered copy, so callers may change rows while going through the result.
            return _selectedItems.Where(x => Items.Contains(x)).ToList();
        }

        public void SetSelectedItems(IEnumerable<T> items)
        {
            _selectedItems.Clear();
            if (items != null)
            {
                // Null entries are dropped; passing null clears the selection and still notifies.
                _selectedItems.AddRange(items.Where(x => x != null));
            }
            NotifyCommands();
            var handler = SelectedItemsChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>Replaces all rows; the selection is cleared.</summary>
        public virtual void SetItems(IEnumerable<T> items)
        {
            // List events are off while rows are rebuilt, so listeners get one Reset from
            // ResetBindings instead of one event per row.
            Items.RaiseListChangedEvents = false;
            Items.Clear();
            foreach (var item in items)
            {
                Items.Add(item);
            }
            Items.RaiseListChangedEvents = true;
            Items.ResetBindings();
            Current = null;
            SetSelectedItems(null);
        }

        public virtual void AddItems(IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                Items.Add(item);
            }
            NotifyCommands();
        }

        public virtual void RemoveItems(IEnumerable<T> items)
        {
            // A copy is iterated, so the argument may be Items or the selection list itself while
            // they are being changed.
            foreach (var item in items.ToList())
            {
                Items.Remove(item);
                _selectedItems.Remove(item);
                if (ReferenceEquals(item, _current))
                {
                    Current = null;
                }
            }
            // A copy is passed because SetSelectedItems clears _selectedItems before it reads its
            // argument.
            SetSelectedItems(_selectedItems.ToList());
        }

        protected virtual void OnListChanged(ListChangedEventArgs e)
        {
            var handler = ListChanged;
            if (handler != null)
                handler(this, e);
        }
    }
}
