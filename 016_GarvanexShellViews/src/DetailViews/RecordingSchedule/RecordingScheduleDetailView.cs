/*
 * Adds a title box, a grid of the schedule's week items, and Add, Edit and Remove buttons to the
 * simple detail page, and binds them to a RecordingScheduleDetailViewModel. The grid shows the
 * view model's Items and reports its selected rows back as SelectedIndexes, which the item
 * commands work on. A double-click runs the Edit command when it can run. The view creates a view
 * model of its own, and setting ViewModel replaces it.
 */
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Garvanex.Controls.Controls;
using Garvanex.Controls.UserControls;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.DetailViews.Shared;

namespace Garvanex.Shell.Views.DetailViews.RecordingSchedule
{
    /// <summary>
    /// The recording schedule's Details page: its title and its week items, which are added,
    /// edited and removed here. The page makes its own view model.
    /// </summary>
    public class RecordingScheduleDetailView : SimpleDetailPageView
    {
        private readonly GarvanexTextBox _title;
        private readonly GridControl _grid;
        private readonly GridView _gridView;
        private readonly GarvanexSimpleButton _add;
        private readonly GarvanexSimpleButton _edit;
        private readonly GarvanexSimpleButton _remove;
        /// <summary>
        /// Not null from construction until another value is set.
        /// </summary>
        private RecordingScheduleDetailViewModel _viewModel = new RecordingScheduleDetailViewModel();

        public RecordingScheduleDetailView()
        {
            _title = AddTextBox(Resources.TableView_TitleColumn_Caption);
            _grid = new GridControl { Name = "_grid", Dock = DockStyle.Top, Height = 200 };
            _gridView = new GridView(_grid);
            _grid.MainView = _gridView;
            _gridView.OptionsSelection.MultiSelect = true;
            // The week item's day, time of day and profile; its other members are not for show.
            foreach (var field in new[] { "Day", "Time", "ProfileId" })
                _gridView.Columns.AddField(field).Visible = true;
            // The format string "T" shows Time in the current culture's long time pattern.
            _gridView.Columns["Time"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            _gridView.Columns["Time"].DisplayFormat.FormatString = "T";
            Panel.Controls.Add(_grid);
            // BringToFront puts the grid at the front of the panel's z-order, which WinForms docks
            // last, so the grid sits inside any controls already docked to the top.
            _grid.BringToFront();
            _add = AddButton(Resources.RecordingScheduleDetailView_Add_Text);
            _edit = AddButton(Resources.RecordingScheduleDetailView_Edit_Text);
            _remove = AddButton(Resources.RecordingScheduleDetailView_Remove_Text);
        }

        public override object ViewModel
        {
            get { return _viewModel; }
            set { _viewModel = (RecordingScheduleDetailViewModel)value; }
        }

        protected override void OnBindViewModel()
        {
            ControlBindings.AddBinding(_title.TextEdit, x => x.Text, _viewModel, x => x.Title);
            ControlBindings.AddCommandBinding(_add, _viewModel.AddItemCommand);
            ControlBindings.AddCommandBinding(_edit, _viewModel.EditItemCommand);
            ControlBindings.AddCommandBinding(_remove, _viewModel.RemoveItemCommand);
            // GetSelectedRows returns grid row handles, which are passed on as indexes in a new
            // list on every selection change.
            _gridView.SelectionChanged += (sender, e) => _viewModel.SelectedIndexes = _gridView.GetSelectedRows().ToList();
            _grid.DataSource = _viewModel.Items;
            _gridView.DoubleClick += (sender, e) =>
            {
                // Uses the same check as the Edit button, so a double-click does nothing when Edit
                // cannot run.
                if (_viewModel.EditItemCommand.CanExecute(null))
                    _viewModel.EditItemCommand.Execute(null);
            };
        }
    }
}
