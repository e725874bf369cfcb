/*
 * Abstract base that adds the clear-selection command to every derived table's actions.
 */
namespace Garvanex.Shell.Views.TableViews
{
    public abstract class TableViewModel<T> : BaseTableViewModel<T> where T : class, ITableItem
    {
        protected TableViewModel()
        {
            Actions.Add(ClearSelectionCommand);
        }
    }
}
