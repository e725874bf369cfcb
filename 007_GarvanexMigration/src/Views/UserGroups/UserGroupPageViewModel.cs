/*
 * Builds the user group page. A table lists every user group migration, and detail, members and
 * permissions view models sit beside it. When the table's current item changes, the page passes it
 * to the detail view model. It also refills the two lists it owns and shares with the members and
 * permissions tables.
 */
using System.ComponentModel;
using System.Linq;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Migration.Migrations;
using Garvanex.Views;
using CentralServer;

namespace Garvanex.Migration.Views.UserGroups
{
    [View(typeof (UserGroupPageView))]
    public class UserGroupPageViewModel : PageViewModel
    {
        private readonly MigrationContext _context;
        private readonly UiBindingList<RelationMigration> _relations;
        private readonly UiBindingList<PermissionMigration> _permissions;

        public UserGroupPageViewModel(MigrationContext context)
        {
            _context = context;
            _relations = new UiBindingList<RelationMigration>();
            _permissions = new UiBindingList<PermissionMigration>();

            // ToList takes a snapshot, so migrations added to the context afterwards do not show
            // in the table.
            TableViewModel = new UserGroupTableViewModel(new BindingList<UserGroupMigration>(context.MigrationData.GetMigrations<UserGroupMigration>().ToList()));
            DetailViewModel = new UserGroupDetailViewModel();
            MembersTableViewModel = new RelationTableViewModel(_relations);
            PermissionTableViewModel = new PermissionTableViewModel(_permissions);

            // Subscribed last, because the handler uses every child view model and the shared
            // lists.
            TableViewModel.CurrentChanged += TableViewModel_CurrentChanged;
        }

        private void TableViewModel_CurrentChanged(object sender, System.EventArgs e)
        {
            var current = TableViewModel.Current;
            DetailViewModel.Current = current;


            // With no current group both lists become empty, which clears the members and
            // permissions tables. Otherwise current.Source is cast to UserGroup, and the relations
            // kept are those whose ParentId equals the group's Id. The query is lazy and runs
            // again over all relation migrations on each change, when Reset reads it.
            var source = current == null
                ? Enumerable.Empty<RelationMigration>()
                : _context.MigrationData.GetMigrations<RelationMigration>().Where(x => x.Source.ParentId == ((UserGroup) current.Source).Id);
            _relations.Reset(source);

            // Same pattern as above, matching permissions on RecipientId against the group's Id.
            var sourcePermissions = current == null
                ? Enumerable.Empty<PermissionMigration>()
                : _context.MigrationData.GetMigrations<PermissionMigration>().Where(x => x.Source.RecipientId == ((UserGroup) current.Source).Id);
            _permissions.Reset(sourcePermissions);
        }

        public UserGroupTableViewModel TableViewModel { get; private set; }
        public UserGroupDetailViewModel DetailViewModel { get; private set; }
        public RelationTableViewModel MembersTableViewModel { get; private set; }
        public PermissionTableViewModel PermissionTableViewModel { get; private set; }
    }
}
