/*
 * Channel group form of the generic migration detail view model; all current-item and action
 * handling is inherited.
 */
using System.Windows.Forms;
using Garvanex.Infrastructure;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Data.Localization;
using Garvanex.Controls.Grids;
using Garvanex.Migration.Migrations;

namespace Garvanex.Migration.Views.ChannelGroups
{
    public class ChannelGroupDetailViewModel : MigrationDetailViewModel<ChannelGroupMigration>
    {
        public ChannelGroupDetailViewModel()
        {
        }
    }
}
