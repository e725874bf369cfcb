using Garvanex.Controls.Controls;

namespace Garvanex.Migration.Views.Users
{
    /// <summary>
    /// Page of the import dialog: the table of migrations with the import action of the current
    /// one on the left, its details on the right.
    /// </summary>
    public partial class UserPageView : GarvanexXtraView
    {
        public UserPageView()
        {
            InitializeComponent();
            ViewModelType = typeof(UserPageViewModel);
        }

        private UserPageViewModel PageViewModel
        {
            get { return (UserPageViewModel)ViewModel; }
        }

        protected override void BindViewModel()
        {
            _table.ViewModel = PageViewModel.TableViewModel;
            _detail.ViewModel = PageViewModel.DetailViewModel;
            // The import action edits the migration shown in the detail view.
            _importAction.ViewModel = PageViewModel.DetailViewModel;
            _permissions.ViewModel = PageViewModel.PermissionTableViewModel;
        }

        protected override void UnbindViewModel()
        {
            _table.ViewModel = null;
            _detail.ViewModel = null;
            _permissions.ViewModel = null;
            _importAction.ViewModel = null;
        }
    }
}
