/*
 * Edits an AutomatedBackupConfigurationPageViewModel. The constructor lays out one row per setting
 * in a three-column table of caption, editor and an optional extra control. BindViewModel fills
 * the two look-up lists from the model and binds each editor so that edits reach the model as they
 * happen. The folder is the exception: only the model writes it, and the "..." button runs the
 * model's SelectFolderCommand. UnbindViewModel clears every binding at once.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;

namespace Garvanex.Shell.Views.MainView.AutomatedBackupConfiguration
{
    /// <summary>
    /// The automatic backup settings: on or off, how often and when, how many copies are kept,
    /// the folder and what the backup holds.
    /// </summary>
    public class AutomatedBackupConfigurationPageView : DetailPageView
    {
        private TableLayoutPanel _layout;
        private LookUpEdit _backupState;
        private SpinEdit _interval;
        private LookUpEdit _dateInterval;
        private DateEdit _preferredDateTime;
        private SpinEdit _histryDepth;
        private TextEdit _directory;
        private GarvanexSimpleButton _selectFolder;
        private CheckEdit _includeConfiguration;
        private CheckEdit _includeEvents;
        private CheckEdit _includeAudit;
        private CheckEdit _includeVca;

        public AutomatedBackupConfigurationPageView()
        {
            InitializeComponent();
            ViewModelType = typeof(AutomatedBackupConfigurationPageViewModel);
        }

        private AutomatedBackupConfigurationPageViewModel PageViewModel
        {
            get { return (AutomatedBackupConfigurationPageViewModel)ViewModel; }
        }

        protected override void BindViewModel()
        {
            var viewModel = PageViewModel;
            _backupState.Properties.BindLookupEditSource(viewModel.BackupStates);
            _dateInterval.Properties.BindLookupEditSource(viewModel.DateIntervals);
            ControlBindings.AddBinding(_backupState, x => x.EditValue, viewModel, x => x.BackupState, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_interval, x => x.EditValue, viewModel, x => x.Interval, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_dateInterval, x => x.EditValue, viewModel, x => x.DateInterval, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_preferredDateTime, x => x.EditValue, viewModel, x => x.PreferredDateTime, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_histryDepth, x => x.EditValue, viewModel, x => x.HistryDepth, DataSourceUpdateMode.OnPropertyChanged);
            // Never stops the read-only text box from writing back, so the folder changes only
            // through SelectFolderCommand while the box still displays the model's value.
            ControlBindings.AddBinding(_directory, x => x.EditValue, viewModel, x => x.Directory, DataSourceUpdateMode.Never);
            ControlBindings.AddBinding(_includeConfiguration, x => x.Checked, viewModel, x => x.IncludeConfiguration, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_includeEvents, x => x.Checked, viewModel, x => x.IncludeEvents, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_includeAudit, x => x.Checked, viewModel, x => x.IncludeAudit, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_includeVca, x => x.Checked, viewModel, x => x.IncludeVca, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddCommandBinding(_selectFolder, viewModel.SelectFolderCommand);
        }

        protected override void UnbindViewModel()
        {
            ControlBindings.Clear();
        }

        /// <summary>
        /// RowCount++ returns the old count as this row's index, so the first call fills row 0 and
        /// leaves RowCount at 1. Each row is 28 pixels high, with the caption label in column 0,
        /// the editor filling column 1 and the extra control, if given, in column 2. A row with an
        /// empty caption still gets an empty label.
        /// </summary>
        private void AddRow(string caption, Control control, Control extra = null)
        {
            int row = _layout.RowCount++;
            _layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 28));
            _layout.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            control.Dock = DockStyle.Fill;
            _layout.Controls.Add(control, 1, row);
            if (extra != null)
            {
                _layout.Controls.Add(extra, 2, row);
            }
        }

        /// <summary>
        /// The columns are 150 pixels for captions, 40 for the folder button and the rest for
        /// editors. The ten rows of 28 pixels take 280 of the table's 320 pixels.
        /// </summary>
        private void InitializeComponent()
        {
            _layout = new TableLayoutPanel();
            _backupState = new LookUpEdit { Name = "_backupState" };
            _interval = new SpinEdit { Name = "_interval" };
            _dateInterval = new LookUpEdit { Name = "_dateInterval" };
            _preferredDateTime = new DateEdit { Name = "_preferredDateTime" };
            _histryDepth = new SpinEdit { Name = "_histryDepth" };
            _directory = new TextEdit { Name = "_directory" };
            _directory.Properties.ReadOnly = true;
            _selectFolder = new GarvanexSimpleButton { Name = "_selectFolder", Text = "...", Width = 30 };
            _includeConfiguration = new CheckEdit { Name = "_includeConfiguration", Text = "Configuration" };
            _includeEvents = new CheckEdit { Name = "_includeEvents", Text = "Events" };
            _includeAudit = new CheckEdit { Name = "_includeAudit", Text = "Audit" };
            _includeVca = new CheckEdit { Name = "_includeVca", Text = "Video analytics" };

            _layout.ColumnCount = 3;
            _layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150));
            _layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            _layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 40));
            _layout.Dock = DockStyle.Top;
            _layout.Height = 320;
            _layout.Name = "_layout";
            AddRow("Automatic backup", _backupState);
            AddRow("Every", _interval);
            AddRow("Interval", _dateInterval);
            AddRow("Preferred time", _preferredDateTime);
            AddRow("Copies kept", _histryDepth);
            AddRow("Folder", _directory, _selectFolder);
            AddRow(string.Empty, _includeConfiguration);
            AddRow(string.Empty, _includeEvents);
            AddRow(string.Empty, _includeAudit);
            AddRow(string.Empty, _includeVca);

            Panel.Controls.Add(_layout);
            Name = "AutomatedBackupConfigurationPageView";
            Size = new Size(520, 360);
        }
    }
}
