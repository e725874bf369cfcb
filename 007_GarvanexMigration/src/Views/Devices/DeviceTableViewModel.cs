/*
 * Device-specific MigrationTableViewModel that passes the bound DeviceMigration list straight to
 * its base.
 */
using Garvanex.Migration.Migrations;
using System.ComponentModel;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Migration.Views.Devices
{
    public class DeviceTableViewModel : MigrationTableViewModel<DeviceMigration>
    {
        public DeviceTableViewModel(BindingList<DeviceMigration> itemsSource)
            : base(itemsSource)
        {
        }
    }
}
