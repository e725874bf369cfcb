/*
 * Base view model for a table view that loads rows of T in a background task, keeps them in a UI
 * binding list, and decides each row's visibility from a free-text search plus a set of toggleable
 * filters. RefreshDataAsync lets only one load run at a time through a one-slot semaphore, swaps
 * in the new rows, then runs RefreshFilters, which sets every item's IsVisible, recounts the
 * visible rows and rewrites the filter captions. Nested OnBeginUpdate/OnEndUpdate calls share one
 * counter, so BeginUpdate and EndUpdate fire only for the outermost pair. Selection is stored in
 * each item's IsSelected flag, and only SetSelectedItems assigns SelectedCount. Subclasses supply
 * GetData and may override SortData, OnData and the navigation command hooks.
 */
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Exceptions;
using Garvanex.Infrastructure.Utililities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Garvanex.Shell.Views.TableViews
{
    /// <summary>
    /// T must be a reference type implementing ITableItem, whose IsSelected and IsVisible flags
    /// hold the per-row selection and filter state that this class reads and writes.
    /// </summary>
    public abstract class BaseTableViewModel<T>: CommandViewModel, ITableViewModel, ICurrent, ISelectItems, ISearching where T: class, ITableItem
    {
        private readonly ObservableCollection<UserAction> _actions;
        private readonly UserAction _clearAllFiltersCommand;
        private readonly UserAction _clearSelectionCommand;
        private readonly ObservableCollection<TableFilter<T>> _filters;
        private readonly HardCommand _itemDefaultCommand;
        private readonly UiBindingList<T> _items;
        /// <summary>
        /// While this monitor is busy, RefreshFilters returns at once, so a batch of filter changes
        /// can be followed by a single refresh.
        /// </summary>
        private readonly SimpleMonitor _refreshMonitor;
        /// <summary>
        /// Initial and maximum count of one: a second RefreshDataAsync call waits until the running
        /// one releases.
        /// </summary>
        private readonly SemaphoreSlim _refreshSemaphoreSlim;
        private T _current;
        private bool _isEnabled;
        /// <summary>
        /// Written after awaits in RefreshDataAsync and read through IsError.
        /// </summary>
        private volatile bool _isError;
        private string _searchString;
        /// <summary>
        /// Nesting depth of OnBeginUpdate/OnEndUpdate pairs; zero means no update is open.
        /// </summary>
        private int _updateCounter;

        protected BaseTableViewModel()
        {
            _actions = new NonResetableObservableCollection<UserAction>();
            _filters = new NonResetableObservableCollection<TableFilter<T>>();
            _items = new UiBindingList<T>();
            _refreshMonitor = new SimpleMonitor();
            _refreshSemaphoreSlim = new SemaphoreSlim(1, 1);
            _isEnabled = true;

            RegisterProperty((BaseTableViewModel<T> x) => x.IsUpdating);

            _itemDefaultCommand = new HardCommand(ExecuteNavigateToItemCommand, CanExecuteNavigateToItemCommand);

            _clearAllFiltersCommand = new UserAction(ExecuteClearAllFiltersCommand, CanExecuteClearAllFiltersCommand)
            {
                Text = Properties.Resources.TableViewModel_ClearAllFilters_Text
            };

            _clearSelectionCommand = new UserAction(ExecuteClearSelectionCommand, CanExectuteClearSelectionCommand)
            {
                Text = Properties.Resources.TableViewModel_ClearSelection_Text,
                ActionType = UserActionType.ClearSelection,
                IsDefault = true
            };

            // Subscribing here, before any filter can be added, means every added filter gets its
            // PropertyChanged hooked by FiltersCollectionChanged.
            _filters.CollectionChanged += FiltersCollectionChanged;
            // Every state change re-queries the can-execute state of each action through
            // UpdateActions.
            StateChanged += TableViewModel_Updating;
            SelectedItemsChanged += TableViewModel_SelectedItemsChanged;

            // A null data member binds the BindingSource to the item list itself.
            ItemsSource = new BindingSource(_items, null);

            Context = new TableViewContext(new List<string>());
        }

        public ObservableCollection<UserAction> Actions
        {
            get { return _actions; }
        }

        public UiCommand ClearAllFiltersCommand
        {
            get { return _clearAllFiltersCommand; }
        }

        protected UserAction ClearSelectionCommand
        {
            get { return _clearSelectionCommand; }
        }

        public T Current
        {
            get { return _current; }
            set
            {
                // SetProperty returns false when the value is unchanged, so assigning the same
                // item again raises no events.
                if (!SetProperty(ref _current, value)) return;
                OnBeginUpdate();
                NotifyCommands();
                OnCurrentChanged();
                OnEndUpdate();
            }
        }

        public int FilteredCount { get; protected set; }

        public ObservableCollection<TableFilter<T>> Filters
        {
            get { return _filters; }
        }

        [NotifyPropertyChanged(false)]
        public bool IsUpdating { get; private set; }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { SetProperty2(ref _isEnabled, value); }
        }

        public bool IsError
        {
            get { return _isError; }
        }

        [NotifyPropertyChanged(false)]
        public string Notification { get; protected set; }

        public ICommand ItemDefaultCommand
        {
            get { return _itemDefaultCommand; }
        }

        public BindingList<T> Items
        {
            get { return _items; }
        }

        public BindingSource ItemsSource { get; private set; }

        [NotifyPropertyChanged(false)]
        public int SelectedCount { get; private set; }

        [NotifyPropertyChanged(false)]
        public bool SupportsNotification { get; protected set; }

        object ICurrent.Current
        {
            get { return Current; }
            // A value that is not a T throws InvalidCastException; null passes through and clears
            // Current.
            set { Current = (T)value; }
        }

        public event EventHandler CurrentChanged;

        IEnumerable ISelectItems.GetSelectedItems()
        {
            return GetSelectedItems();
        }

        /// <summary>
        /// Clears the flag on every loaded row, then flags the given items. SelectedCount is the
        /// length of the list passed in, not a recount of flagged rows.
        /// </summary>
        public void SetSelectedItems(IEnumerable items)
        {
            foreach (T item in _items)
            {
                item.IsSelected = false;
            }

            // A null argument clears the selection, which is how ExecuteClearSelectionCommand uses
            // it.
            var selectedItems = items != null ? items.Cast<T>().ToList() : new List<T>();

            foreach (var item in selectedItems)
            {
                item.IsSelected = true;
            }

            SelectedCount = selectedItems.Count;

            OnBeginUpdate();
            // The SelectedItemsChanged handler in this class rewrites the clear-selection caption
            // from SelectedCount, so the count must be set before this call.
            OnSelectedItemsChanged();
            UpdateState();
            OnEndUpdate();
        }

        public event EventHandler SelectedItemsChanged;

        /// <summary>
        /// Async void: callers cannot await the load or see its result. A disabled view skips the
        /// reload.
        /// </summary>
        public async void Refresh()
        {
            if (!IsEnabled) return;

            await RefreshDataAsync();
        }

        public void Reset()
        {
            // Removes rows only; FilteredCount and the filter captions keep their last values
            // until RefreshFilters runs again.
            _items.Clear();
        }

        public virtual IList<string> GetPath()
        {
            // A null context gives a new empty list instead of null.
            if (Context == null)
            {
                return new List<string>();
            }
            
            return Context.Path;
        }

        public TableViewContext Context { get; set; }

        public void Search(string criteria)
        {
            SetSearchString(criteria, true);
        }

        /// <summary>
        /// With shouldRefresh false the text is only stored, and it takes effect on the next
        /// RefreshFilters, for example the one at the end of RefreshDataAsync.
        /// </summary>
        public void SetSearchString(string search, bool shouldRefresh)
        {
            _searchString = search;
            if (shouldRefresh)
            {
                RefreshFilters();
            }
        }

        public event EventHandler BeginUpdate;

        public event EventHandler EndUpdate;

        public event EventHandler<ExportToCsvEventArgs> ExportToCsv;

        public event EventHandler FilterChanged;

        public IEnumerable<T> GetSelectedItems()
        {
            // Evaluated lazily, so the result reflects the IsSelected flags at the time it is
            // enumerated.
            return _items.Where(x => x.IsSelected);
        }

        public event EventHandler<SearchingEventArgs> Searching;

        protected bool CanExectuteClearSelectionCommand()
        {
            return SelectedCount > 0;
        }

        protected virtual bool CanExecuteNavigateToItemCommand(object item)
        {
            return false;
        }

        protected UserAction CreateExportToCsvAction()
        {
            return new UserAction(ExecuteExportToCsvCommand, CanExecuteExportToCsvCommand)
            {
                Text = Properties.Resources.AuditJournal_Export_to_CSV,
                ActionType = UserActionType.Other,
                Tag = "Export"
            };
        }

        /// <summary>
        /// Called inside the task started by GetDataCore. Returning null marks the view as in error
        /// and keeps the current rows.
        /// </summary>
        protected abstract IList<T> GetData();

        protected virtual void ExecuteNavigateToItemCommand(object item)
        {
        }

        protected void OnBeginUpdate()
        {
            // Example: the counter going from 0 to 1 raises BeginUpdate, and a nested call going
            // from 1 to 2 raises nothing. OnEndUpdate raises EndUpdate only when the counter falls
            // back to 0, so every begin needs a matching end.
            if (++_updateCounter != 1) return;
            var handler = BeginUpdate;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected virtual void OnCurrentChanged()
        {
            var handler = CurrentChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected virtual void OnData()
        {
        }

        protected void OnEndUpdate()
        {
            if (--_updateCounter != 0) return;

            var handler = EndUpdate;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected virtual void OnExportToCsv(ExportToCsvEventArgs eventArgs)
        {
            var handler = ExportToCsv;
            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        protected virtual void OnFilterChanged()
        {
            var handler = FilterChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected virtual void OnSearching(SearchingEventArgs e)
        {
            var handler = Searching;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnSelectedItemsChanged()
        {
            var handler = SelectedItemsChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected async Task<bool> RefreshDataAsync()
        {
            await _refreshSemaphoreSlim.WaitAsync();

            try
            {
                // Raising the updating state before the load lets actions re-query their
                // can-execute state while rows are being replaced.
                IsUpdating = true;
                UpdateState();

                // The suspension scope covers the load, OnData and RefreshFilters, so all of them
                // finish before it is disposed.
                using (_items.SuspendListChangedEvents(true))
                {
                    try
                    {
                        // Sorting happens inside GetDataCore, so the list handed to Reset is
                        // already ordered.
                        var data = await GetDataCore();
                        // A null result sets the error flag but leaves the previous rows in place.
                        if (data == null)
                        {
                            _isError = true;
                        }
                        else
                        {
                            _items.Reset(data);
                            _isError = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        while (ex.InnerException != null) ex = ex.InnerException;
                        DialogUtils.ShowError(ex.Message);

                        _items.Clear();
                        _isError = true;
                    }

                    // OnData runs after both success and failure, so an override must handle an
                    // empty list.
                    OnData();

                    RefreshFilters();
                }
            }
            finally
            {
                // In the finally block, so the flag is cleared and the semaphore released even if
                // OnData or RefreshFilters throws.
                IsUpdating = false;
                UpdateState();
                _refreshSemaphoreSlim.Release();
            }

            // True only when GetData returned a non-null list without throwing.
            return !_isError;
        }

        /// <summary>
        /// Passing by ref lets an override replace the list rather than sort it in place. It runs
        /// in the same task as GetData.
        /// </summary>
        protected virtual void SortData(ref IList<T> data)
        {
        }

        /// <summary>
        /// Counts only rows that are already visible, so each caption reflects the search and every
        /// other active filter. Example: three visible rows, two of which the filter counts, give
        /// ComposeText(2) and an enabled filter; zero disables it.
        /// </summary>
        protected void UpdateFilters()
        {
            foreach (var filter in Filters)
            {
                var count = _items.Count(x => x.IsVisible && filter.GetIsItemCounted(x));
                var text = filter.ComposeText(count);

                filter.Text = text;
                filter.IsEnabled = count > 0;
            }
        }

        private bool CanExecuteClearAllFiltersCommand()
        {
            return Filters.Any(filter => filter.IsActive);
        }

        private bool CanExecuteExportToCsvCommand()
        {
            return Items.Any(x => x.IsVisible);
        }

        private void ExecuteClearAllFiltersCommand()
        {
            // Each IsActive change would normally call RefreshFilters through
            // FilterPropertyChanged. The busy monitor turns those calls into no-ops, so one
            // refresh follows the loop.
            using (_refreshMonitor.Use())
            {
                foreach (var filter in Filters)
                {
                    filter.IsActive = false;
                }
            }
            RefreshFilters();
        }

        private void ExecuteClearSelectionCommand()
        {
            SetSelectedItems(null);
        }

        private void ExecuteExportToCsvCommand()
        {
            string fileName = null;

            var ok = SelectSaveAsCsvFilename(ref fileName);
            // A cancelled save dialog raises no ExportToCsv event.
            if (!ok) return;

            var eventArgs = new ExportToCsvEventArgs
            {
                Path = fileName
            };
            OnExportToCsv(eventArgs);
        }

        private void FilterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsActive changes trigger refiltering; other filter property changes are
            // ignored.
            if (e.PropertyName == ReflectionHelpers.GetPropertyName<TableFilter<T>, bool>(f => f.IsActive))
            {
                RefreshFilters();
            }
        }

        private void FiltersCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Added filters are hooked and removed ones unhooked, so each filter in the
                    // collection has exactly one handler.
                    foreach (var item in e.NewItems.Cast<TableFilter<T>>())
                    {
                        item.PropertyChanged += FilterPropertyChanged;
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (var item in e.OldItems.Cast<TableFilter<T>>())
                    {
                        item.PropertyChanged -= FilterPropertyChanged;
                    }
                    break;
                // These actions carry no item lists this handler can use to track subscriptions,
                // so they are rejected.
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:
                case NotifyCollectionChangedAction.Reset:
                    throw new GarvanexException("Unsupported operation");
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private async Task<IList<T>> GetDataCore()
        {
            // GetData and SortData run together inside a task from Task.Factory.StartNew, and the
            // result comes back through the await.
            var data = await Task.Factory.StartNew(() =>
            {
                var items = GetData();

                SortData(ref items);

                return items;
            });

            return data;
        }

        private void ProcessFilters()
        {
            // Blank or whitespace-only search text turns searching off, and every row starts out
            // visible.
            var searchingSupported = !string.IsNullOrWhiteSpace(_searchString);

            string[] searchItems = new string[0];
            IList<Func<object, string>> columnDelegates = null;
            if (searchingSupported)
            {
                // Splits on single spaces only, so "ab  cd" yields "ab", an empty term and "cd".
                searchItems = _searchString.Trim().Split(' ');

                // Searching handlers supply one text extractor per column. If none are set, null
                // columns go to SearchHelpers.
                var args = new SearchingEventArgs();
                OnSearching(args);

                columnDelegates = args.SearchDelegates;
            }

            foreach (var item in Items)
            {
                var visible = true;

                if (searchingSupported)
                {
                    // Each delegate maps the row to the text of one column, in delegate order.
                    IList<string> columns = columnDelegates == null ? null : columnDelegates.Select(x => x(item)).ToList();
                    visible = SearchHelpers.GetIsVisibleAll(columns, searchItems);
                }

                if (visible)
                {
                    // A row must pass every active filter; the loop stops at the first filter that
                    // rejects it.
                    foreach (var filter in Filters.Where(x => x.IsActive))
                    {
                        visible = filter.GetIsItemVisible(item);
                        if (!visible)
                        {
                            break;
                        }
                    }
                }

                item.IsVisible = visible;
            }
        }

        private void RefreshFilters()
        {
            // Returns early while ExecuteClearAllFiltersCommand is clearing filters in a batch.
            if (_refreshMonitor.IsBusy) return;

            OnBeginUpdate();

            ProcessFilters();

            // Computed after ProcessFilters has set every IsVisible flag.
            FilteredCount = Items.Count(x => x.IsVisible);

            UpdateFilters();
            // The clear-filters caption shows the new visible count, and its can-execute state is
            // re-queried because the active filters may have changed.
            _clearAllFiltersCommand.Text = string.Format(Properties.Resources.TableViewModel_RefreshFilters_Text_Format, FilteredCount);
            _clearAllFiltersCommand.RaiseCanExecuteChanged();

            OnFilterChanged();
            OnEndUpdate();
        }

        private static bool SelectSaveAsCsvFilename(ref string fileName)
        {
            var dialog = new SaveFileDialog
            {
                Filter = Properties.Resources.Csv_Filename_Filter,
                Title = Properties.Resources.Csv_Filename_SaveAs
            };

            // A modal dialog; any result other than OK leaves fileName null and returns false.
            var result = dialog.ShowDialog();
            if (result != DialogResult.OK)
            {
                return false;
            }

            fileName = dialog.FileName;

            return true;
        }

        private void TableViewModel_SelectedItemsChanged(object sender, EventArgs e)
        {
            // The count is formatted with the invariant culture before it goes into the resource
            // format string.
            _clearSelectionCommand.Text = string.Format(Properties.Resources.TableViewModel_SelectedCount_Format, SelectedCount.ToString(CultureInfo.InvariantCulture));
        }

        private void TableViewModel_Updating(object sender, EventArgs e)
        {
            UpdateActions();
        }

        /// <summary>
        /// Null entries in Actions are skipped; the begin/end pair groups the can-execute
        /// notifications into one update.
        /// </summary>
        private void UpdateActions()
        {
            OnBeginUpdate();
            foreach (var action in Actions)
            {
                if (action != null)
                action.RaiseCanExecuteChanged();
            }
            OnEndUpdate();
        }

        public event EventHandler ResetAutoFit;

        protected virtual void OnResetAutoFit()
        {
            var handler = ResetAutoFit;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
