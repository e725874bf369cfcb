using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Views.Grids
{
    /// <summary>
    /// View model of a grid or tree: its rows, the current and selected rows, the rows the search
    /// leaves visible, and validation of the rows.
    /// </summary>
    public class GridViewModel<T> : CommandViewModel, IGridViewModel
    {
        private readonly List<T> _selectedItems = new List<T>();
        private T _current;
        private string[] _searchItems = new string[0];
        private IList<Func<object, string>> _searchDelegates;
        private bool _isValid = true;

        public GridViewModel()
            : this(null)
        {
        }

        /// <summary>
        /// Without a list the view model keeps its own, empty one.
        /// </summary>
        public GridViewModel(BindingList<T> items)
        {
            Items = items ?? new BindingList<T>();
            ItemsSource = new BindingSource { DataSource = Items };
        }

        public BindingList<T> Items { get; private set; }

        public BindingSource ItemsSource { get; private set; }

        public virtual T Current
        {
            get { return _current; }
            set
            {
                if (EqualityComparer<T>.Default.Equals(_current, value))
                    return;

                _current = value;
                OnCurrentChanged();
                UpdateState();
            }
        }

        object ICurrent.Current
        {
            get { return Current; }
            set { Current = value is T ? (T)value : default(T); }
        }

        public bool IsValid
        {
            get { return _isValid; }
        }

        public event EventHandler CurrentChanged;

        public event EventHandler SelectedItemsChanged;

        public event EventHandler<SearchingEventArgs> Searching;

        public event EventHandler Refreshed;

        public event EventHandler GridError;

        public IEnumerable<T> GetSelectedItems()
        {
            return _selectedItems.ToList();
        }

        IEnumerable ISelectItems.GetSelectedItems()
        {
            return GetSelectedItems();
        }

        public void SetSelectedItems(IEnumerable items)
        {
            _selectedItems.Clear();
            if (items != null)
            {
                _selectedItems.AddRange(items.OfType<T>());
            }
            OnSelectedItemsChanged();
            UpdateState();
        }

        /// <summary>
        /// Every space-separated term must be found in one of the texts that the Searching handlers
        /// give for a row.
        /// </summary>
        public void Search(string criteria)
        {
            _searchItems = string.IsNullOrWhiteSpace(criteria) ? new string[0] : criteria.Trim().Split(' ');
            if (_searchItems.Length > 0)
            {
                var args = new SearchingEventArgs();
                OnSearching(args);
                _searchDelegates = args.SearchDelegates;
            }
            Refresh();
        }

        public bool GetIsItemVisible(int index)
        {
            if (_searchItems.Length == 0 || index < 0 || index >= Items.Count)
                return true;

            var item = Items[index];
            IList<string> columns = _searchDelegates == null ? null : _searchDelegates.Select(x => x(item)).ToList();
            return SearchHelpers.GetIsVisibleAll(columns, _searchItems);
        }

        /// <summary>
        /// A row that is not in the list counts as visible.
        /// </summary>
        public bool GetIsItemVisible(T item)
        {
            return GetIsItemVisible(Items.IndexOf(item));
        }

        public bool Validate()
        {
            _isValid = GetIsValid();
            return _isValid;
        }

        /// <summary>
        /// Raises GridError when the rows are not valid, so the grid shows their errors.
        /// </summary>
        public void ActivateError()
        {
            if (!Validate())
            {
                var handler = GridError;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
        }

        public void Refresh()
        {
            OnRefreshed();
            var handler = Refreshed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Rows that are IValidatableGridItem must all validate.
        /// </summary>
        protected virtual bool GetIsValid()
        {
            return Items.OfType<IValidatableGridItem>().All(x => x.Validate());
        }

        protected virtual void OnRefreshed()
        {
        }

        protected virtual void OnCurrentChanged()
        {
            var handler = CurrentChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        protected virtual void OnSelectedItemsChanged()
        {
            var handler = SelectedItemsChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        protected virtual void OnSearching(SearchingEventArgs e)
        {
            var handler = Searching;
            if (handler != null)
                handler(this, e);
        }
    }
}
