/*
 * Channel group form of the migration table view model; it hands the given binding list straight
 * to the base class.
 */
using System.ComponentModel;
using Garvanex.Migration.Migrations;

namespace Garvanex.Migration.Views.ChannelGroups
{
    public class ChannelGroupTableViewModel : MigrationTableViewModel<ChannelGroupMigration>
    {
        public ChannelGroupTableViewModel(BindingList<ChannelGroupMigration> itemsSource)
            : base(itemsSource)
        {
        }
    }
}
