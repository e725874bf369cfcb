using Garvanex.Infrastructure;
using Garvanex.Controls.Grids.Heplers;

namespace Garvanex.Shell.Views.TableViews
{
    /// <summary>
    /// Таблица с набором действий над записями
    /// </summary>
    public class TableView<T, TViewModel> : BaseTableView<T> where T : class, ITableItem where TViewModel : ITableViewModel
    {
        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public TableView()
        {
            // ViewModelType records the generic argument so code working only with the base type
            // can still tell which view model backs this table.
            ViewModelType = typeof(TViewModel);

            // The cast requires TViewModel to derive from TableViewModel<T> and have a public
            // parameterless constructor; otherwise construction throws at run time rather than
            // compile time.
            ViewModel = (TableViewModel<T>)System.Activator.CreateInstance(typeof(TViewModel));
        }
    }
}
