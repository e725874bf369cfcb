/*
 * Backs a two-list picker: Resources holds every candidate row, while the sorted set _ids and the
 * SelectedResources collection hold the current selection. Load resets everything and records the
 * starting IDs in _oldIds, after which Add and Remove move rows using the positions last reported
 * through SelectRight and SelectLeft. _indexes tracks the Resources positions of selected rows for
 * GetIsSelected, and each change ends in UpdateState. Derived classes read the net difference
 * against the loaded IDs through GetChanges.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using CentralServer;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Views.DetailViews;

namespace Garvanex.Shell.Views.Common
{
    public abstract class ResourceSelectorViewModel : GarvanexPageViewModel, ISelector, IResourceSelectorViewModel
    {
        protected ResourceSelectorViewModel()
        {
            // Both sets are sorted, so an ordered comparison works as a set comparison: loaded
            // {3,7}, then add 5 and remove 5, gives {3,7} again and the page reports no change.
            RegisterGetIsChangedDelegate(() => !_oldIds.SequenceEqual(_ids));
            Updating += ResourceSelectorViewModelUpdating;

            ICommand addCommand;
            RegisterCommand(addCommand = AddCommand = new HardCommand(ExecuteAddCommand, CanExecuteAddCommand));
            ICommand removeCommand;
            RegisterCommand(removeCommand = RemoveCommand = new HardCommand(ExecuteRemoveCommand, CanExecuteRemoveCommand));
        }

        private void ResourceSelectorViewModelUpdating(object sender, EventArgs e)
        {
            // Refreshes any list bound to Resources whenever the base page raises Updating.
            _resources.ResetBindings();
        }

        public ICommand AddCommand { get; private set; }

        public ICommand RemoveCommand { get; private set; }

        public IList<int> SelectedIds
        {
            // Returns a read-only copy in ascending order, so callers cannot alter _ids through
            // it.
            get { return _ids.ToList().AsReadOnly(); }
        }

        public BindingList<IResource> Resources
        {
            get { return _resources; }
        }

        private readonly SortedSet<int> _oldIds = new SortedSet<int>();
        private readonly SortedSet<int> _ids = new SortedSet<int>();
        private readonly UiBindingList<IResource> _resources = new UiBindingList<IResource>();
        /// <summary>
        /// _leftIndexes and _rightIndexes hold the positions last passed to SelectLeft and
        /// SelectRight. Both are read as indexes into Resources, and both stay null until first
        /// set.
        /// </summary>
        private IList<int> _leftIndexes;
        private IList<int> _rightIndexes;
        /// <summary>
        /// Positions in Resources of rows whose ID is selected, queried by GetIsSelected.
        /// </summary>
        private readonly ISet<int> _indexes = new SortedSet<int>();
        private readonly ObservableCollection<IResource> _selectedResources = new ObservableCollection<IResource>();

        public ObservableCollection<IResource> SelectedResources
        {
            get { return _selectedResources; }
        }

        public void Select(object @object)
        {
            // The argument is unboxed to int, so anything other than a boxed int throws
            // InvalidCastException. An ID with no matching row changes nothing but still triggers
            // UpdateState.
            var e = Resources.FirstOrDefault(x => x.Id == (int)@object);

            if (e != null)
            {
                if (_ids.Add(e.Id))
                    _selectedResources.Add(e);
            }

            var index = _resources.IndexOfFirst(x => x.Id == (int)@object);

            if (index >= 0)
                _indexes.Add(index);
            UpdateState();
        }

        protected void Load(IList<Resource> resources, IList<int> selectedIds)
        {
            // Clearing every collection first makes a second Load replace the earlier state rather
            // than merge with it.
            _oldIds.Clear();
            _ids.Clear();
            _resources.Reset(resources);
            _selectedResources.Clear();
            _indexes.Clear();

            foreach (var selectedId in selectedIds)
            {
                // IDs go into both sets even when no row matches, so such an ID counts in
                // SelectedIds and GetChanges but never appears in SelectedResources.
                _oldIds.Add(selectedId);
                _ids.Add(selectedId);
                var resource = _resources.FirstOrDefault(x => x.Id == selectedId);

                if (resource != null)
                    _selectedResources.Add(resource);
                
                var temp = selectedId;
                var index = _resources.IndexOfFirst(x => x.Id == temp);

                if (index >= 0)
                    _indexes.Add(index);
            }

            UpdateState();
        }

        protected void GetChanges(out IList<int> addedIds, out IList<int> removedIds)
        {
            // The sorted sets are copied to ascending lists, and CollectionHelpers.Compare fills
            // the two out lists from the loaded and current IDs.
            CollectionHelpers.Compare(_oldIds.ToList(), _ids.ToList(), out addedIds, out removedIds);
        }

        public void ExecuteAddCommand(object item)
        {
            if (_rightIndexes == null)
                return;

            // Rows are resolved into a list before the loop, so every position is read against
            // Resources before any selection changes.
            var resources = _rightIndexes.Select(x => _resources[x]).ToList();

            foreach (var resource in resources)
            {
                // The sets ignore duplicates, but this collection does not, so a row that is
                // already selected is not listed again.
                if (_ids.Add(resource.Id))
                    _selectedResources.Add(resource);
                var id = resource.Id;
                // The position is looked up again by ID, so the first row carrying that ID is the
                // one recorded.
                var index = _resources.IndexOfFirst(x => x.Id == id);

                if (index >= 0)
                    _indexes.Add(index);
            }

            UpdateState();
        }

        public virtual bool CanExecuteAddCommand(object item)
        {
            // A null or empty highlight disables the command; SelectRight makes it re-evaluate
            // through NotifyCommands.
            return _rightIndexes != null && _rightIndexes.Count > 0;
        }

        public void ExecuteRemoveCommand(object item)
        {
            if (_leftIndexes == null)
                return;

            var resources = _leftIndexes.Select(x => _resources[x]).ToList();

            foreach (var resource in resources)
            {
                _selectedResources.Remove(resource);
                _ids.Remove(resource.Id);
                var id = resource.Id;
                var index = _resources.IndexOfFirst(x => x.Id == id);

                if (index >= 0)
                    _indexes.Remove(index);
            }

            UpdateState();
        }

        public virtual bool CanExecuteRemoveCommand(object item)
        {
            return _leftIndexes != null && _leftIndexes.Count > 0;
        }

        public void SelectRight(IList<int> indexes)
        {
            _rightIndexes = indexes;
            // Only the stored list changes here; re-evaluating the commands lets Add and Remove
            // follow the new highlight.
            this.NotifyCommands();
        }

        public void SelectLeft(IList<int> indexes)
        {
            _leftIndexes = indexes;
            this.NotifyCommands();
        }

        public bool GetIsSelected(int index)
        {
            return _indexes.Contains(index);
        }
    }
}
