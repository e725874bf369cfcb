using Garvanex.Controls.Controls;

namespace Garvanex.Migration.Views.UserGroups
{
    /// <summary>
    /// Page of the import dialog: the table of migrations with the import action of the current
    /// one on the left, its details on the right.
    /// </summary>
    public partial class UserGroupPageView : GarvanexXtraView
    {
        public UserGroupPageView()
        {
            InitializeComponent();
            ViewModelType = typeof(UserGroupPageViewModel);
        }

        private UserGroupPageViewModel PageViewModel
        {
            get { return (UserGroupPageViewModel)ViewModel; }
        }

        protected override void BindViewModel()
        {
            _table.ViewModel = PageViewModel.TableViewModel;
            _detail.ViewModel = PageViewModel.DetailViewModel;
            // The import action edits the migration shown in the detail view.
            _importAction.ViewModel = PageViewModel.DetailViewModel;
            _members.ViewModel = PageViewModel.MembersTableViewModel;
            _permissions.ViewModel = PageViewModel.PermissionTableViewModel;
        }

        protected override void UnbindViewModel()
        {
            _table.ViewModel = null;
            _detail.ViewModel = null;
            _members.ViewModel = null;
            _permissions.ViewModel = null;
            _importAction.ViewModel = null;
        }
    }
}
