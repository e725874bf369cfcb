/*
 * A detail view model for device migrations, adding no members.
 */
using Garvanex.Migration.Migrations;

namespace Garvanex.Migration.Views.Devices
{
    public class DeviceDetailViewModel : MigrationDetailViewModel<DeviceMigration>
    {
    }
}
