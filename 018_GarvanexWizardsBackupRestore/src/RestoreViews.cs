/*
 * Defines the pages of the restore flow on top of the shared page base. The restore point page
 * mirrors the Restore view model into radio buttons, text boxes and a list view by hand. It
 * refills the list whenever the restore point list changes and updates the rest through an action
 * binding. It writes the user's choices back and calls Restore.UpdateState after each one. A
 * _filling flag keeps its own writes from being read as user input. The options page binds four
 * check boxes two-way, the progress page maps Percent onto its bar, and the completed page offers
 * only Exit.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Wizards.BackupRestore
{
    /// <summary>
    /// First restore page: a restore point from the folder's list, or a backup file picked on its
    /// own.
    /// </summary>
    public class RestorePointView : BackupRestorePageView
    {
        /// <summary>
        /// Row 2, which holds the restore point list, takes the spare height.
        /// </summary>
        private readonly TableLayoutPanel _table = PageLayout.CreateTable(2);
        private readonly GarvanexLabel _caption = PageLayout.CreateLabel("Choose the restore point.");
        /// <summary>
        /// Both radio buttons sit in the same table, so WinForms unchecks one when the other is
        /// checked, and CheckedChanged fires on both.
        /// </summary>
        private readonly RadioButton _fromFolder = new RadioButton { Name = "_fromFolder", Text = "From the folder:", AutoSize = true };
        private readonly TextBox _folder = new TextBox { Name = "_folder", Dock = DockStyle.Fill, ReadOnly = true };
        private readonly GarvanexSimpleButton _selectFolder = new GarvanexSimpleButton { Name = "_selectFolder", Text = "Browse...", Size = new System.Drawing.Size(90, 24) };
        /// <summary>
        /// At most one row can be selected, and with HideSelection false the selected row stays
        /// highlighted when the list loses focus.
        /// </summary>
        private readonly ListView _points = new ListView { Name = "_points", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false };
        private readonly RadioButton _fromFile = new RadioButton { Name = "_fromFile", Text = "From the file:", AutoSize = true };
        private readonly TextBox _file = new TextBox { Name = "_file", Dock = DockStyle.Fill, ReadOnly = true };
        private readonly GarvanexSimpleButton _selectFile = new GarvanexSimpleButton { Name = "_selectFile", Text = "Browse...", Size = new System.Drawing.Size(90, 24) };
        private readonly GarvanexLabel _description = PageLayout.CreateLabel(string.Empty);
        /// <summary>
        /// This is true while the view writes to its own controls, and the event handlers return
        /// early then, so setting Checked or selecting a row in code does not change the view
        /// model.
        /// </summary>
        private bool _filling;

        public RestorePointView()
        {
            // Back is hidden because this is the first restore page.
            IsPreviousVisible = false;
            _header.Text = "Restore";

            _points.Columns.Add("Name", 220);
            _points.Columns.Add("Created", 140);
            _points.Columns.Add("Status", 110);
            _points.Columns.Add("Description", 200);

            _table.Controls.Add(_caption, 0, 0);
            _table.SetColumnSpan(_caption, 3);
            _table.Controls.Add(_fromFolder, 0, 1);
            _table.Controls.Add(_folder, 1, 1);
            _table.Controls.Add(_selectFolder, 2, 1);
            // The list spans all three columns in the stretching row.
            _table.Controls.Add(_points, 0, 2);
            _table.SetColumnSpan(_points, 3);
            _table.Controls.Add(_fromFile, 0, 3);
            _table.Controls.Add(_file, 1, 3);
            _table.Controls.Add(_selectFile, 2, 3);
            _table.Controls.Add(_description, 0, 4);
            _table.SetColumnSpan(_description, 3);
            _panel.Controls.Add(_table);

            _fromFolder.CheckedChanged += SelectionKind_CheckedChanged;
            _fromFile.CheckedChanged += SelectionKind_CheckedChanged;
            // These handlers can fire before binding, so each checks IsBound.
            _points.SelectedIndexChanged += _points_SelectedIndexChanged;
        }

        private RestoreViewModel Restore
        {
            get { return BackupRestoreViewModel.Restore; }
        }

        protected override void BindViewModel()
        {
            base.BindViewModel();

            ControlBindings.AddCommandBinding(_exit, BackupRestoreViewModel, x => x.ExitCommand);
            ControlBindings.AddCommandBinding(_selectFolder, Restore.SelectFolderCommand);
            ControlBindings.AddCommandBinding(_selectFile, Restore.SelectFileCommand);
            // The action binding calls UpdateControls; the list is refilled separately, through
            // ListChanged.
            ControlBindings.AddActionBinding(this, Restore, (control, model) => control.UpdateControls());
            // This handler is added to the view model's list directly, outside ControlBindings, so
            // the base page's Clear does not remove it. UnbindViewModel removes it, which also
            // keeps a second binding from adding it twice.
            Restore.RestorePointsViewModel.Items.ListChanged += Items_ListChanged;
            // Fills the list once now, for the points already loaded.
            FillPoints();
        }

        protected override void UnbindViewModel()
        {
            Restore.RestorePointsViewModel.Items.ListChanged -= Items_ListChanged;
            base.UnbindViewModel();
        }

        private void Items_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            FillPoints();
        }

        private void UpdateControls()
        {
            // Setting a radio button's Checked raises CheckedChanged, which must be ignored here.
            _filling = true;
            try
            {
                // Both buttons are set from the one kind, so exactly one is checked for either of
                // the two values.
                _fromFolder.Checked = Restore.RestorePointSelectionKind == RestorePointSelectionKind.Folder;
                _fromFile.Checked = Restore.RestorePointSelectionKind == RestorePointSelectionKind.File;
                _folder.Text = Restore.FolderName;
                _file.Text = Restore.Filename;
                _description.Text = Restore.Description;
            }
            finally
            {
                // The finally block resets the flag even if a read throws, so later user input is
                // not ignored.
                _filling = false;
            }
        }

        private void FillPoints()
        {
            _filling = true;
            try
            {
                // BeginUpdate stops redrawing while the list is rebuilt row by row.
                _points.BeginUpdate();
                _points.Items.Clear();
                foreach (var point in Restore.RestorePointsViewModel.Items)
                {
                    // The cells follow the headers: the name, the timestamp in the culture's
                    // general short format, the RestorePointStatus name such as NotCompatible, and
                    // the description with null shown as empty. The grid item rides in Tag, so a
                    // selected row maps back to it.
                    var item = new ListViewItem(new[]
                    {
                        point.Name,
                        point.Timestamp.ToString("g"),
                        point.Status.ToString(),
                        point.Description ?? string.Empty
                    }) { Tag = point };
                    _points.Items.Add(item);
                }
                _points.EndUpdate();

                // Rows are reselected by reference to Restore's Current, so with no current point
                // no row ends up selected. The SelectedIndexChanged this raises is ignored under
                // _filling, so the kind is not switched to Folder.
                var current = Restore.RestorePointsViewModel.Current;
                foreach (ListViewItem item in _points.Items)
                    item.Selected = item.Tag == current;
            }
            finally
            {
                _filling = false;
            }
        }

        private void _points_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Moving the selection first deselects the old row and raises the event with nothing
            // selected. That event is skipped, as are events raised while filling or while
            // unbound.
            if (_filling || !IsBound || _points.SelectedItems.Count == 0)
                return;

            Restore.RestorePointsViewModel.Current = (RestorePointGridItem)_points.SelectedItems[0].Tag;
            // Picking a row also switches the source to Folder, even when From the file was
            // checked.
            Restore.RestorePointSelectionKind = RestorePointSelectionKind.Folder;
            // UpdateState runs after both writes, so it sees the new point and the new kind
            // together.
            Restore.UpdateState();
        }

        private void SelectionKind_CheckedChanged(object sender, EventArgs e)
        {
            // The button being unchecked raises the event too, but only the one turning checked
            // acts.
            if (_filling || !IsBound || !((RadioButton)sender).Checked)
                return;

            // Any sender other than _fromFile means Folder.
            Restore.RestorePointSelectionKind = sender == _fromFile ? RestorePointSelectionKind.File : RestorePointSelectionKind.Folder;
            Restore.UpdateState();
        }
    }

    /// <summary>
    /// Second restore page: the groups of data to restore, of those the restore point holds.
    /// </summary>
    public class RestoreOptionsView : BackupRestorePageView
    {
        private readonly TableLayoutPanel _table = PageLayout.CreateTable();
        private readonly GarvanexLabel _caption = PageLayout.CreateLabel("Choose the data to restore. The current data is backed up first, and the server's services are stopped while the data is replaced.");
        private readonly CheckBox _configuration = PageLayout.CreateCheckBox("_configuration", "Configuration");
        private readonly CheckBox _events = PageLayout.CreateCheckBox("_events", "Events");
        private readonly CheckBox _audit = PageLayout.CreateCheckBox("_audit", "Audit");
        private readonly CheckBox _vca = PageLayout.CreateCheckBox("_vca", "VCA data");

        public RestoreOptionsView()
        {
            // Back stays visible: this is the only restore page that keeps it, which matches the
            // Previous command of its step.
            _header.Text = "Restore";

            // A maximum width of 560 with height 0 lets the auto-sized caption wrap at 560 pixels
            // and grow downward as needed.
            _caption.MaximumSize = new System.Drawing.Size(560, 0);
            _table.Controls.Add(_caption, 0, 0);
            _table.SetColumnSpan(_caption, 3);
            // Unlike the backup page, the boxes sit in the first column because no labels stand
            // beside them.
            _table.Controls.Add(_configuration, 0, 1);
            _table.Controls.Add(_events, 0, 2);
            _table.Controls.Add(_audit, 0, 3);
            _table.Controls.Add(_vca, 0, 4);
            _panel.Controls.Add(_table);
        }

        protected override void BindViewModel()
        {
            base.BindViewModel();

            var restore = BackupRestoreViewModel.Restore;
            ControlBindings.AddCommandBinding(_exit, BackupRestoreViewModel, x => x.ExitCommand);
            // These are the same two-way and Enabled bindings as on the backup options page, but
            // against Restore.
            ControlBindings.AddBinding(_configuration, x => x.Checked, restore, x => x.IncludeConfiguration, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_events, x => x.Checked, restore, x => x.IncludeEvents, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_audit, x => x.Checked, restore, x => x.IncludeAudit, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_vca, x => x.Checked, restore, x => x.IncludeVca, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddOneWayBinding(_configuration, x => x.Enabled, restore, x => x.AllowChangeConfiguration);
            ControlBindings.AddOneWayBinding(_events, x => x.Enabled, restore, x => x.AllowChangeEvents);
            ControlBindings.AddOneWayBinding(_audit, x => x.Enabled, restore, x => x.AllowChangeAudit);
            ControlBindings.AddOneWayBinding(_vca, x => x.Enabled, restore, x => x.AllowChangeVca);
        }
    }

    /// <summary>
    /// The restore running: the safety backup fills the first half of the bar, the restore the
    /// second.
    /// </summary>
    public class RestoreProgressView : BackupRestorePageView
    {
        private readonly TableLayoutPanel _table = PageLayout.CreateTable();
        private readonly GarvanexLabel _caption = PageLayout.CreateLabel("Restoring the server's data...");
        private readonly ProgressBar _progress = new ProgressBar { Name = "_progress", Dock = DockStyle.Fill, Minimum = 0, Maximum = 100 };

        public RestoreProgressView()
        {
            IsPreviousVisible = false;
            IsNextVisible = false;
            _header.Text = "Restore";

            _table.Controls.Add(_caption, 0, 0);
            _table.SetColumnSpan(_caption, 3);
            _table.Controls.Add(_progress, 0, 1);
            _table.SetColumnSpan(_progress, 3);
            _panel.Controls.Add(_table);
        }

        protected override void BindViewModel()
        {
            base.BindViewModel();
            ControlBindings.AddCommandBinding(_exit, BackupRestoreViewModel, x => x.ExitCommand);
            // The bar is clamped like the backup bar, and its single 0..100 range covers both
            // halves of the restore.
            ControlBindings.AddActionBinding(_progress, BackupRestoreViewModel.Restore, (control, model) => control.Value = Math.Max(0, Math.Min(100, model.Percent)));
        }
    }

    /// <summary>
    /// The restore is done and the services run again.
    /// </summary>
    public class RestoreCompletedView : BackupRestorePageView
    {
        private readonly TableLayoutPanel _table = PageLayout.CreateTable();
        private readonly GarvanexLabel _caption = PageLayout.CreateLabel("The data was restored successfully.");

        public RestoreCompletedView()
        {
            IsPreviousVisible = false;
            IsNextVisible = false;
            // Only Exit remains.
            IsCancelVisible = false;
            _header.Text = "Restore";

            _table.Controls.Add(_caption, 0, 0);
            _table.SetColumnSpan(_caption, 3);
            _panel.Controls.Add(_table);
        }

        protected override void BindViewModel()
        {
            base.BindViewModel();
            // Exit is the only command this page binds.
            ControlBindings.AddCommandBinding(_exit, BackupRestoreViewModel, x => x.ExitCommand);
        }
    }
}
