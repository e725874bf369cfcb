/*
 * Builds the users page from the migration context: a table of every user migration, a detail pane
 * and a table of permissions. When the table's current row changes, the detail pane is pointed at
 * that row. The permissions list is then refilled with the permission migrations whose source
 * recipient is the selected user's source.
 */
using System.ComponentModel;
using System.Linq;
using Garvanex.Infrastructure;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Migration.Migrations;
using Garvanex.Views;

namespace Garvanex.Migration.Views.Users
{
    [View(typeof(UserPageView))]
    public class UserPageViewModel : PageViewModel
    {
        private readonly MigrationContext _context;
        private readonly UiBindingList<PermissionMigration> _permissions;

        public UserPageViewModel(MigrationContext context)
        {
            _context = context;

            // The permissions list is created once and refilled in place, so the permission table
            // keeps the same list instance.
            _permissions = new UiBindingList<PermissionMigration>();

            // ToList takes the user migrations once, at construction, and the binding list wraps
            // that snapshot.
            TableViewModel = new UserTableViewModel(new BindingList<UserMigration>(_context.MigrationData.GetMigrations<UserMigration>().ToList()));
            DetailViewModel = new UserDetailViewModel();
            PermissionTableViewModel = new PermissionTableViewModel(_permissions);

            TableViewModel.CurrentChanged += TableViewModel_CurrentChanged;
        }

        private void TableViewModel_CurrentChanged(object sender, System.EventArgs e)
        {
            var current = TableViewModel.Current;
            DetailViewModel.Current = current;
            // With no current row the list is emptied. Otherwise the filter runs again over all
            // permission migrations: a user whose source Id is 7 gets every permission whose
            // source RecipientId is 7.
            var result = current == null 
                ? Enumerable.Empty<PermissionMigration>() 
                : _context.MigrationData.GetMigrations<PermissionMigration>()
                    .Where(x => x.Source.RecipientId == current.Source.Id);
            
            _permissions.Reset(result);
        }

        public UserTableViewModel TableViewModel { get; private set; }
        
        public UserDetailViewModel DetailViewModel { get; private set; }
        
        public PermissionTableViewModel PermissionTableViewModel { get; private set; }
    }
}
