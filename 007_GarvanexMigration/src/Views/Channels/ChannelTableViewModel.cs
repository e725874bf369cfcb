/*
 * Table view model for channel migrations, adding nothing to MigrationTableViewModel.
 */
namespace Garvanex.Migration.Views.Channels
{
    using System.ComponentModel;
    using Garvanex.Migration.Migrations;

    public class ChannelTableViewModel : MigrationTableViewModel<ChannelMigration>
    {
        #region Initialization

        /// <summary>
        /// Passes the binding list unchanged to the base table view model.
        /// </summary>
        public ChannelTableViewModel(BindingList<ChannelMigration> itemsSource) : base(itemsSource)
        {
        }

        #endregion
    }
}
