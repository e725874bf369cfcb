/*
 * Pairs a table of device migrations with a detail view model, and copies the table's current row
 * into the detail model whenever the selection changes. The constructor loads every device
 * migration from the context into a BindingList for the table.
 */
using System;
using System.Linq;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Migration.Migrations;
using System.ComponentModel;
using Garvanex.Views;

namespace Garvanex.Migration.Views.Devices
{
    [ViewAttribute(typeof(DevicePageView))]
    public class DevicePageViewModel : PageViewModel
    {
        public DevicePageViewModel(MigrationContext context)
        {
            TableViewModel = new DeviceTableViewModel(new BindingList<DeviceMigration>(context.MigrationData.GetMigrations<DeviceMigration>().ToList()));
            DetailViewModel = new DeviceDetailViewModel();
            // The handler is attached only after both models exist, because it writes to
            // DetailViewModel.
            TableViewModel.CurrentChanged += TableViewModel_CurrentChanged;
        }

        void TableViewModel_CurrentChanged(object sender, EventArgs e)
        {
            DetailViewModel.Current = TableViewModel.Current;
        }

        public DeviceTableViewModel TableViewModel { get; private set; }
        public DeviceDetailViewModel DetailViewModel { get; private set; }
    }}
