/*
 * Detail view model for channel migrations, adding nothing to MigrationDetailViewModel.
 */
namespace Garvanex.Migration.Views.Channels
{
    using Garvanex.Migration.Migrations;

    public class ChannelDetailViewModel : MigrationDetailViewModel<ChannelMigration>
    {
        #region Initialization

        public ChannelDetailViewModel()
        {
        }

        #endregion
    }
}
