/*
 * Builds the device-group page from the migration context as three parts: a table of group
 * migrations, a detail for the selected group and a table of its member relations. When the
 * table's current row changes, the detail is pointed at the same item, and the shared relation
 * list is refilled with the relations whose parent is the selected group.
 */
using System;
using Garvanex.Views;
using Garvanex.Infrastructure;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Migration.Migrations;
using System.Linq;
using System.ComponentModel;

namespace Garvanex.Migration.Views.DeviceGroups
{
    [Infrastructure.Bindings.View(typeof(DeviceGroupPageView))]
    public class DeviceGroupPageViewModel : PageViewModel
    {
        #region Construction

        public DeviceGroupPageViewModel(MigrationContext context)
        {
            _context  = context;
            _relations = new UiBindingList<RelationMigration>();
            // The group migrations are copied with ToList into a new BindingList, so the table
            // gets its own list.
            TableViewModel = new DeviceGroupTableViewModel(new BindingList<DeviceGroupMigration>(context.MigrationData.GetMigrations<DeviceGroupMigration>().ToList()));
            DetailViewModel  = new DeviceGroupDetailViewModel();
            // The members table is bound to _relations, so every Reset of that list changes what
            // the members table shows.
            MembersTableViewModel = new RelationTableViewModel(_relations);

            // Subscribed last, after all three child view models exist, because the handler uses
            // both DetailViewModel and _relations.
            TableViewModel.CurrentChanged += TableViewModel_CurrentChanged;
        }

        void TableViewModel_CurrentChanged(object sender, EventArgs e)
        {
            var current = TableViewModel.Current;
            DetailViewModel.Current = current;

            // When no group is selected, the members list is emptied. Otherwise it keeps relations
            // whose Source.ParentId equals the group's Source.Id; for example, group Id 5 keeps
            // relations with ParentId 5.
            var ms = (current == null) ? Enumerable.Empty<RelationMigration>() :
              _context.MigrationData.GetMigrations<RelationMigration>().Where(x => x.Source.ParentId == current.Source.Id);
            _relations.Reset(ms);
        }

        #endregion

        #region Properties

        public DeviceGroupTableViewModel TableViewModel { get; private set; }
        public DeviceGroupDetailViewModel DetailViewModel { get; private set; }
        public RelationTableViewModel MembersTableViewModel { get; private set; }

        #endregion

        #region Private Fields

        readonly UiBindingList<RelationMigration> _relations;
        readonly MigrationContext _context;

        #endregion 
    }
}
