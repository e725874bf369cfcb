using Garvanex.Controls.Controls;

namespace Garvanex.Migration.Views.DeviceGroups
{
    /// <summary>
    /// Page of the import dialog: the table of migrations with the import action of the current
    /// one on the left, its details on the right.
    /// </summary>
    public partial class DeviceGroupPageView : GarvanexXtraView
    {
        public DeviceGroupPageView()
        {
            InitializeComponent();
            ViewModelType = typeof(DeviceGroupPageViewModel);
        }

        private DeviceGroupPageViewModel PageViewModel
        {
            get { return (DeviceGroupPageViewModel)ViewModel; }
        }

        protected override void BindViewModel()
        {
            _table.ViewModel = PageViewModel.TableViewModel;
            _detail.ViewModel = PageViewModel.DetailViewModel;
            // The import action edits the migration shown in the detail view.
            _importAction.ViewModel = PageViewModel.DetailViewModel;
            _members.ViewModel = PageViewModel.MembersTableViewModel;
        }

        protected override void UnbindViewModel()
        {
            _table.ViewModel = null;
            _detail.ViewModel = null;
            _members.ViewModel = null;
            _importAction.ViewModel = null;
        }
    }
}
