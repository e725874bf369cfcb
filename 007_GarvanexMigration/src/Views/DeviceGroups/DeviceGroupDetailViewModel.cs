/*
 * Detail view model for a single device-group migration; it adds nothing to the generic migration
 * detail base.
 */
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using static Garvanex.Controls.UiGlobals;
using Garvanex.Infrastructure;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Migration.Migrations;
using Garvanex.Migration.Properties;
using Garvanex.Views;

namespace Garvanex.Migration.Views.DeviceGroups
{
    public class DeviceGroupDetailViewModel : MigrationDetailViewModel<DeviceGroupMigration>
    {
        #region Construction

        public DeviceGroupDetailViewModel() { }

        #endregion
    }
}
