/*
 * Builds the event schedule page from a title field, a row of add, edit and remove buttons and a
 * list of the schedule's periods. The constructor makes its own EventScheduleDetailViewModel, and
 * binding then ties the list and buttons to that model. Picking a period in the list sets the
 * model's selection, which decides whether edit and remove can run.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.DetailViews.EventSchedule
{
    /// <summary>The details page of an event schedule: its title, the list of its periods and their commands.</summary>
    public class EventScheduleDetailPageView : FieldsDetailPageView
    {
        private readonly ListBox _items;
        private readonly SimpleButton _add;
        private readonly SimpleButton _edit;
        private readonly SimpleButton _remove;

        public EventScheduleDetailPageView()
        {
            Name = "EventScheduleDetailPageView";
            // The page creates its own model, so the page's activator only has to make the view.
            ViewModel = new EventScheduleDetailViewModel();
            Fields.AddText(Resources.EventSchedulesTableView_TitleColumn_Caption, "Title");

            _items = new ListBox { Name = "_items", Dock = DockStyle.Fill, SelectionMode = SelectionMode.One, Height = 200 };
            _add = new SimpleButton { Name = "_add", Text = "+", Width = 30 };
            _edit = new SimpleButton { Name = "_edit", Text = "...", Width = 30 };
            _remove = new SimpleButton { Name = "_remove", Text = "-", Width = 30 };
            var buttons = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Top };
            buttons.Controls.Add(_add);
            buttons.Controls.Add(_edit);
            buttons.Controls.Add(_remove);
            // Each add uses the current RowCount as its row and then raises it, so the buttons and
            // then the list go in new rows below the title field, in the second column.
            Fields.Table.Controls.Add(buttons, 1, Fields.Table.RowCount++);
            Fields.Table.Controls.Add(_items, 1, Fields.Table.RowCount++);
        }

        protected override void OnBindViewModel()
        {
            base.OnBindViewModel();
            var viewModel = (EventScheduleDetailViewModel)ViewModel;
            // The list shows the model's binding list directly, so adds and removes in the model
            // appear without extra code, each period drawn by its Text.
            _items.DataSource = viewModel.Items;
            _items.DisplayMember = "Text";
            // With single selection this gives one index, or -1 when nothing is picked, which
            // clears the model's selection.
            _items.SelectedIndexChanged += (s, e) => viewModel.SelectedIndex = _items.SelectedIndex;
            ControlBindings.AddCommandBinding(_add, viewModel.AddItemCommand);
            ControlBindings.AddCommandBinding(_edit, viewModel.EditItemCommand);
            ControlBindings.AddCommandBinding(_remove, viewModel.RemoveItemCommand);
        }
    }
}
