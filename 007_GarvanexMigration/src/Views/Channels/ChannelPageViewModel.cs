/*
 * Builds the channel migration page from a MigrationContext. The constructor pairs a table view
 * model, which lists the context's channel migrations, with a detail view model. It then keeps the
 * detail in step with the row the table marks as current.
 */
namespace Garvanex.Migration.Views.Channels
{
    using System.ComponentModel;
    using System.Linq;
    using Garvanex.Infrastructure.Bindings;
    using Garvanex.Migration.Migrations;
    using Garvanex.Views;

    [View(typeof(ChannelPageView))]
    public class ChannelPageViewModel : PageViewModel
    {
        #region Initialization

        public ChannelPageViewModel(MigrationContext context)
        {
            // ToList copies the migrations into a new list, so the binding list does not track
            // later changes to the context's collection.
            this.TableViewModel =
                new ChannelTableViewModel(
                    new BindingList<ChannelMigration>(context.MigrationData.GetMigrations<ChannelMigration>().ToList()));

            this.DetailViewModel = new ChannelDetailViewModel();

            // Without this handler, the detail panel would never follow the table's selection.
            this.TableViewModel.CurrentChanged += this.TableViewModel_CurrentChanged;
        }

        #endregion

        #region Event handlers

        private void TableViewModel_CurrentChanged(object sender, System.EventArgs e)
        {
            // Passes the table's current migration, which may be null, to the detail panel.
            this.DetailViewModel.Current = this.TableViewModel.Current;
        }

        #endregion

        #region Properties

        public ChannelTableViewModel TableViewModel { get; private set; }
        public ChannelDetailViewModel DetailViewModel { get; private set; }

        #endregion
    }
}
