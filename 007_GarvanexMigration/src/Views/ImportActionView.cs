using System;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;

namespace Garvanex.Migration.Views
{
    /// <summary>
    /// Editor of the import action (add or merge) of the migration current in a page's table; the
    /// choice is enabled only when more than one action is offered.
    /// </summary>
    public partial class ImportActionView : GarvanexXtraView
    {
        public ImportActionView()
        {
            InitializeComponent();
            ViewModelType = typeof(IMigrationDetailViewModel);
            _action.Properties.FormatForLookupEntry();
        }

        private IMigrationDetailViewModel DetailViewModel
        {
            get { return (IMigrationDetailViewModel)ViewModel; }
        }

        protected override void BindViewModel()
        {
            _action.Properties.DataSource = DetailViewModel.MigrationActions;
            ControlBindings.AddBinding(_action, x => x.EditValue, DetailViewModel, x => x.MigrationAction);
            DetailViewModel.StateChanged += DetailViewModel_StateChanged;
            UpdateInfo();
        }

        protected override void UnbindViewModel()
        {
            DetailViewModel.StateChanged -= DetailViewModel_StateChanged;
            ControlBindings.Clear();
            _action.Properties.DataSource = null;
        }

        private void DetailViewModel_StateChanged(object sender, EventArgs e)
        {
            UpdateInfo();
        }

        private void UpdateInfo()
        {
            _action.EditValue = DetailViewModel.MigrationAction;
            _action.Enabled = DetailViewModel.MigrationActions.Count > 1;
        }
    }
}
