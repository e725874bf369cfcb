/*
 * Shows a checkbox that switches a storage duration limit on or off, next to a numeric duration
 * and a unit lookup. The checkbox decides whether the duration label, value and unit are enabled,
 * both at construction and on every later change. Binding fills the unit lookup from the view
 * model's DateIntervals. It then ties the three editors two-way to IsQuotaManagementEnabled,
 * Duration and DateInterval, pushing each edit as the property changes. Unbinding drops those
 * bindings and the lookup's data source.
 */
using System.Windows.Forms;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Extensions;

namespace Garvanex.Shell.Views.DetailViews.Storage
{
    public partial class DurationQuotaPageView
    {
        private LookupHelpers.RepositoryItemLookUpEditManager _manager;

        public DurationQuotaPageView()
        {
            InitializeComponent();

            // Lookup formatting and the manager are set up once, on the editor's Properties,
            // before BindViewModel assigns any data source.
            _storageDurationUnit.Properties.FormatForLookupEntry();
            _manager = new LookupHelpers.RepositoryItemLookUpEditManager(_storageDurationUnit.Properties);

            // This first enabled state comes from the designed checkbox value. Once bound, a
            // change to IsQuotaManagementEnabled updates Checked, and the handler below keeps the
            // editors in step.
            _storageDurationLabel.Enabled = _enableDurationQuota.Checked;
            _storageDurationLabel.Enabled = _enableDurationQuota.Checked;
            _storageDuration.Enabled = _enableDurationQuota.Checked;
            _storageDurationUnit.Enabled = _enableDurationQuota.Checked;

            _enableDurationQuota.CheckStateChanged += (o, e) =>
            {
                _storageDurationLabel.Enabled = _enableDurationQuota.Checked;
                _storageDurationLabel.Enabled = _enableDurationQuota.Checked;
                _storageDuration.Enabled = _enableDurationQuota.Checked;
                _storageDurationUnit.Enabled = _enableDurationQuota.Checked;
            };
        }

        public DurationQuotaPageViewModel DurationQuotaPageViewModel
        {
            get { return (DurationQuotaPageViewModel) ViewModel; }
        }

        protected override void BindViewModel()
        {
            _storageDurationUnit.Properties.DataSource = DurationQuotaPageViewModel.DateIntervals;
            _storageDurationUnit.Properties.UpdateRowCount();

            ControlBindings.AddBinding(_enableDurationQuota, x => x.Checked, DurationQuotaPageViewModel,
                x => x.IsQuotaManagementEnabled, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_storageDuration, x => x.EditValue, DurationQuotaPageViewModel,
                x => x.Duration, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_storageDurationUnit, x => x.EditValue, DurationQuotaPageViewModel,
                x => x.DateInterval, DataSourceUpdateMode.OnPropertyChanged);
        }

        protected override void UnbindViewModel()
        {
            // Bindings are cleared before the list is removed, so the unit editor is no longer
            // tied to DateInterval when its data source goes away.
            ControlBindings.Clear();

            _storageDurationUnit.Properties.DataSource = null;
        }
    }
}
