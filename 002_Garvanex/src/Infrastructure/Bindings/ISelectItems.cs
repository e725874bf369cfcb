using System;
using System.Collections;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// A data source whose selected items a grid shows and sets.
    /// </summary>
    public interface ISelectItems
    {
        IEnumerable GetSelectedItems();

        void SetSelectedItems(IEnumerable items);

        event EventHandler SelectedItemsChanged;
    }
}
