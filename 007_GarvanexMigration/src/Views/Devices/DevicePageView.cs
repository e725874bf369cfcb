using Garvanex.Controls.Controls;

namespace Garvanex.Migration.Views.Devices
{
    /// <summary>
    /// Page of the import dialog: the table of migrations with the import action of the current
    /// one on the left, its details on the right.
    /// </summary>
    public partial class DevicePageView : GarvanexXtraView
    {
        public DevicePageView()
        {
            InitializeComponent();
            ViewModelType = typeof(DevicePageViewModel);
        }

        private DevicePageViewModel PageViewModel
        {
            get { return (DevicePageViewModel)ViewModel; }
        }

        protected override void BindViewModel()
        {
            _table.ViewModel = PageViewModel.TableViewModel;
            _detail.ViewModel = PageViewModel.DetailViewModel;
            // The import action edits the migration shown in the detail view.
            _importAction.ViewModel = PageViewModel.DetailViewModel;
        }

        protected override void UnbindViewModel()
        {
            _table.ViewModel = null;
            _detail.ViewModel = null;
            _importAction.ViewModel = null;
        }
    }
}
