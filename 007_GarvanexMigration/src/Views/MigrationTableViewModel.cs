/*
 * Base table view model for migrations that refuses a current item the grid does not show and
 * resets the item source's bindings after each refresh.
 */
using System.ComponentModel;
using Garvanex.Views.Grids;

namespace Garvanex.Migration.Views
{
    public abstract class MigrationTableViewModel<T> : GridViewModel<T> where T : IValidatableGridItem
    {
        protected MigrationTableViewModel(BindingList<T> itemsSource)
            : base(itemsSource)
        {
        }

        public override T Current
        {
            get
            {
                return base.Current;
            }
            set
            {
                // Assigning an item for which GetIsItemVisible is false leaves no current item
                // instead of a hidden one.
                if (value != null && GetIsItemVisible(value) == false)
                {
                    value = default(T);
                }

                base.Current = value;
            }
        }

        protected override void OnRefreshed()
        {
            // Bound controls are told to reread the rows after a refresh.
            this.ItemsSource.ResetBindings(false);
        }
    }
}
