/*
 * Keeps the items a multi-select grid reports as selected and makes OK depend on them. The grid
 * pushes its selection in through SetSelectedItems, which replaces the stored list, raises
 * SelectedItemsChanged and then calls UpdateState. Readers get a copy of the list through
 * GetSelectedItems.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.Common
{
    /// <summary>
    /// Grid selector that picks several items: the grid reports its selected rows, and OK needs at
    /// least one of them.
    /// </summary>
    public class MultipleGridSelectorViewModel<T> : GridSelectorViewModelBase<T>, ISelectItems
    {
        private readonly List<T> _selectedItems = new List<T>();

        public override Boolean IsMultiSelect
        {
            get { return true; }
        }

        public event EventHandler SelectedItemsChanged;

        public IEnumerable<T> GetSelectedItems()
        {
            // ToList makes a new list, so a later SetSelectedItems call does not change what a
            // caller already holds.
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
                // OfType drops nulls and items that are not a T, so passing [a, "x", b] with T a
                // resource type keeps two items.
                _selectedItems.AddRange(items.OfType<T>());
            }

            var handler = SelectedItemsChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
            // UpdateState runs after the list is replaced, so whatever it recomputes sees the new
            // count.
            UpdateState();
        }

        protected override Boolean CanExecuteOkCommand()
        {
            // A null or empty input to SetSelectedItems leaves the count at zero, and OK is then
            // unavailable.
            return _selectedItems.Count > 0;
        }
    }
}
