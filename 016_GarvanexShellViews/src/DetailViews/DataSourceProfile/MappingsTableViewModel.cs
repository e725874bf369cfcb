using System;
using System.Collections;
using System.Linq;
using System.ComponentModel;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Views.DetailViews.Storage;
using System.Linq.Expressions;

namespace Garvanex.Shell.Views.DetailViews.DataSourceProfile
{
    /// <summary>Provides a view model for the <see cref="MappingsTableView" /> user control.</summary>
    public class MappingsTableViewModel : ChangeableViewModel, ISearchable, ISelectItems, ICurrent
    {
        #region Fields

        private readonly UiBindingList<MappingsTableItem> _items;
        private MappingsTableItem _current;
        [UsedImplicitly]
        [TrackChanges]
        private bool _isChanged;
        private IEnumerable _selectedItems;

        #endregion

        /// <summary>Instantiates a new instance of the 
        /// <see cref="MappingsTableViewModel" /> class.</summary>
        /// <param name="parent">The parent view model.</param>
        public MappingsTableViewModel(MappingsViewModel parent)
        {
            _items = new UiBindingList<MappingsTableItem>();
            Parent = parent;

            CommandViewModel.SetCommand(
                this,
                x => x.DeleteCommand,
                new HardCommand(ExecuteDeleteCommnd, CanExecuteDeleteCommnd));

            // Resetting changes clears the tracked flag, so a later add, edit or delete marks the
            // table as changed again.
            RegisterResetChangesDelegate(() => _isChanged = false);

            Items.ListChanged += Items_ListChanged;
        }

        #region Properties

        /// <summary>Gets the 'Create' command.</summary>
        public ICommand CreateCommand { get; private set; }

        /// <summary>Gets or sets the current item of the binding list of items.</summary>
        public MappingsTableItem Current
        {
            get
            {
                return _current;
            }
            set
            {
                // The event is raised only when the stored item differs from the new value;
                // assigning the same item raises nothing.
                if (!SetField2(ref _current, value))
                    return;
                OnCurrentChanged();
            }
        }

        /// <summary>Gets or sets the 'Delete' command.</summary>
        public ICommand DeleteCommand { get; private set; }

        /// <summary>Gets the binding list of items.</summary>
        public BindingList<MappingsTableItem> Items => _items;

        /// <summary>Gets the parent view model.</summary>
        public MappingsViewModel Parent { get; private set; }

        object ICurrent.Current
        {
            get
            {
                return Current;
            }
            set
            {
                // The cast throws if the value is neither null nor a MappingsTableItem.
                Current = (MappingsTableItem)value;
            }
        }

        #endregion

        #region Events

        /// <summary>Occurs when the current item has changed.</summary>
        public event EventHandler CurrentChanged;

        #endregion

        #region Methods

        /// <summary>Searches the binding list according to a specified criteria.</summary>
        /// <param name="criteria">The criteria.</param>
        public void Search(string criteria)
        {
        }

        /// <summary>Returns an enumeration of the selected items.</summary>
        public IEnumerable GetSelectedItems() =>
            _selectedItems ?? Enumerable.Empty<DirectoriesTableItem>();

        /// <summary>Sets the enumeration of selected items.</summary>
        /// <param name="items">An enumeration of items.</param>
        public void SetSelectedItems(IEnumerable items)
        {
            // The enumeration is stored as given; a null value is later read back as an empty
            // enumeration.
            _selectedItems = items;
            OnSelectedItemsChanged();
        }

        /// <summary>Occurs when the selected items are changed.</summary>
        public event EventHandler SelectedItemsChanged;

        public void Change()
        {
            // The flag is set directly, without going through the list, for edits the list itself
            // does not report.
            _isChanged = true;
        }

        #endregion

        #region Utility methods

        /// <summary>Raises the <see cref="CurrentChanged" /> event.</summary>
        protected virtual void OnCurrentChanged()
        {
            // The handler is copied to a local first so that a handler unsubscribed on another
            // thread between the check and the call does not cause a null dereference.
            var eventHandler = CurrentChanged;
            if (eventHandler != null)
                eventHandler(this, EventArgs.Empty);
        }

        /// <summary>Raises the <see cref="SelectedItemsChanged" /> event.</summary>
        protected virtual void OnSelectedItemsChanged()
        {
            var eventHandler = SelectedItemsChanged;
            if (eventHandler != null)
                eventHandler(this, EventArgs.Empty);
        }

        #endregion

        #region Command methods

        /// <summary>
        /// Delete is offered only when a current row exists and its rule is user-defined; every
        /// other rule type leaves the command disabled.
        /// </summary>
        private bool CanExecuteDeleteCommnd() => _current != null && _current.RuleEditor.Type == CentralServer.PosConfigRuleFlags.User;

        private void ExecuteDeleteCommnd()
        {
            // The row is removed through the binding list, so Items_ListChanged also fires with
            // ItemDeleted and marks the table as changed.
            Items.Remove(_current);
            // The current row has just left the list, so the command state is refreshed to match.
            UpdateState();
        }

        #endregion

        #region Event handling

        private void Items_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Only additions, edits and deletions count as changes; resets, moves and
            // property-descriptor events leave the flag as it is.
            if (e.ListChangedType == ListChangedType.ItemAdded ||
                e.ListChangedType == ListChangedType.ItemChanged ||
                e.ListChangedType == ListChangedType.ItemDeleted)
                _isChanged = true;
            // State is refreshed for every list change, including those that do not set the flag.
            UpdateState();
        }

        #endregion
    }
}
