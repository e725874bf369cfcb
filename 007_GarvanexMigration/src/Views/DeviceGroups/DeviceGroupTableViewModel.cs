/*
 * Table view model for device-group migrations; the given BindingList goes straight to the generic
 * migration table base.
 */
using System.ComponentModel;
using static Garvanex.Controls.UiGlobals;
using Garvanex.Migration.Migrations;
using Garvanex.Views;
using Garvanex.Views.Grids;

namespace Garvanex.Migration.Views.DeviceGroups
{
    public class DeviceGroupTableViewModel : MigrationTableViewModel<DeviceGroupMigration>
    {
        #region Construction

        public DeviceGroupTableViewModel(BindingList<DeviceGroupMigration> itemsSource) : base(itemsSource) { }

        #endregion
    }
}
