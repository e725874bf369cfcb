/*
 * Builds a three-column dialog of list boxes for events, rules and actions over a strip of command
 * buttons, and pairs it with a new configurator view model made in the constructor. A selection
 * change in any list is pushed into the matching child view model, but only while the view is
 * bound. Binding points each list at its child's Items and wires the seven buttons to the view
 * model's commands. Rows are shown as text built by the Format handlers rather than through a
 * display member.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.Wizards.EventActionRules
{
    /// <summary>
    /// The rule configurator of one server: its events on the left, its actions on the right and
    /// the rules in the middle, with the commands that add or remove events and actions of the
    /// chosen rules, and OK / Cancel.
    /// </summary>
    public class EventsActionRulesConfiguratorView : GarvanexXtraView, IDialogView
    {
        private ListBox _events;
        private ListBox _rules;
        private ListBox _actions;
        private FlowLayoutPanel _commands;
        private GarvanexSimpleButton _addEvent;
        private GarvanexSimpleButton _removeEvent;
        private GarvanexSimpleButton _addAction;
        private GarvanexSimpleButton _replaceAction;
        private GarvanexSimpleButton _removeAction;
        private GarvanexSimpleButton _ok;
        private GarvanexSimpleButton _cancel;

        public EventsActionRulesConfiguratorView()
        {
            InitializeComponent();
            ViewModelType = typeof(EventsActionRulesConfiguratorViewModel);
            ViewModel = new EventsActionRulesConfiguratorViewModel(new ActionsViewModel(), new EventsViewModel(), new RulesViewModel());
            // The whole current selection is sent each time, not just the change, and nothing
            // reaches the view model while the view is unbound.
            _events.SelectedIndexChanged += (sender, e) => { if (IsBound) ViewModel.EventsViewModel.SetSelectedItems(_events.SelectedItems.Cast<EventGridItem>().ToList()); };
            _actions.SelectedIndexChanged += (sender, e) => { if (IsBound) ViewModel.ActionsViewModel.SetSelectedItems(_actions.SelectedItems.Cast<ActionGridItem>().ToList()); };
            _rules.SelectedIndexChanged += (sender, e) => { if (IsBound) ViewModel.RulesViewModel.SetSelectedItems(_rules.SelectedItems.Cast<RuleGridItem>().ToList()); };
            // The casts hold as long as each list's DataSource is the Items list of the matching
            // child view model, as BindViewModel sets it.
            _events.Format += (sender, e) => e.Value = FormatEvent((EventGridItem)e.ListItem);
            _actions.Format += (sender, e) => e.Value = FormatAction((ActionGridItem)e.ListItem);
            _rules.Format += (sender, e) => e.Value = FormatRule((RuleGridItem)e.ListItem);
        }

        /// <summary>
        /// Hides the base ViewModel with a typed one; the getter casts the base value to the
        /// configurator type.
        /// </summary>
        public new EventsActionRulesConfiguratorViewModel ViewModel
        {
            get { return (EventsActionRulesConfiguratorViewModel)base.ViewModel; }
            set { base.ViewModel = value; }
        }

        public IDialogViewModel DialogViewModel
        {
            get { return ViewModel; }
        }

        public IButtonControl AcceptButton
        {
            get { return _ok; }
        }

        public IButtonControl CancelButton
        {
            get { return _cancel; }
        }

        /// <summary>
        /// With DataSource set to each BindingList, rows added or removed in the child view models
        /// show in the lists without more code here.
        /// </summary>
        protected override void BindViewModel()
        {
            var viewModel = ViewModel;
            _events.DataSource = viewModel.EventsViewModel.Items;
            _actions.DataSource = viewModel.ActionsViewModel.Items;
            _rules.DataSource = viewModel.RulesViewModel.Items;
            ControlBindings.AddCommandBinding(_addEvent, viewModel.AddEventCommand);
            ControlBindings.AddCommandBinding(_removeEvent, viewModel.RemoveEventCommand);
            ControlBindings.AddCommandBinding(_addAction, viewModel.AddActionCommand);
            ControlBindings.AddCommandBinding(_replaceAction, viewModel.ReplaceActionCommand);
            ControlBindings.AddCommandBinding(_removeAction, viewModel.RemoveActionCommand);
            ControlBindings.AddCommandBinding(_ok, viewModel.OkCommand);
            ControlBindings.AddCommandBinding(_cancel, viewModel.CancelCommand);
        }

        /// <summary>
        /// The lists are detached from the child view models' BindingLists before the command
        /// bindings are dropped.
        /// </summary>
        protected override void UnbindViewModel()
        {
            _events.DataSource = null;
            _actions.DataSource = null;
            _rules.DataSource = null;
            ControlBindings.Clear();
        }

        private static string FormatEvent(EventGridItem item)
        {
            // The resource comes first when one was resolved, e.g. resource "Door" and event
            // "Opened" give "Door: Opened"; with no resource title only the event title shows.
            return string.IsNullOrEmpty(item.ResourceTitle) ? item.Title : item.ResourceTitle + ": " + item.Title;
        }

        private static string FormatAction(ActionGridItem item)
        {
            // The resource goes in brackets after the action, e.g. action "Alarm" on "Siren" gives
            // "Alarm (Siren)".
            return string.IsNullOrEmpty(item.ResourceTitle) ? item.Title : item.Title + " (" + item.ResourceTitle + ")";
        }

        private static string FormatRule(RuleGridItem item)
        {
            // Each part falls back on its own: a missing event shows the raw EventId, a missing
            // action shows "-", and a missing source or target is left out, e.g. "Door: Opened ->
            // Alarm (Siren)", or "17 -> -" when nothing resolved.
            var source = item.Source != null ? item.Source.Title + ": " : string.Empty;
            var @event = item.Event != null ? item.Event.Title : item.Rule.EventId.ToString();
            var action = item.Action != null ? item.Action.Title : "-";
            var target = item.Target != null ? " (" + item.Target.Title + ")" : string.Empty;
            return source + @event + " -> " + action + target;
        }

        private static ListBox NewList(string name)
        {
            // MultiExtended lets the user pick several rows with Shift and Ctrl, which the
            // selection handlers pass on as a list; FormattingEnabled is needed for the Format
            // events to be raised.
            return new ListBox { Name = name, Dock = DockStyle.Fill, IntegralHeight = false, SelectionMode = SelectionMode.MultiExtended, FormattingEnabled = true };
        }

        /// <summary>
        /// A fixed 22-pixel header row sits above the three lists, which split the width 30/40/30
        /// with the rules in the middle. The bottom strip is added after the layout, so it docks
        /// first and the Fill layout takes the remaining space.
        /// </summary>
        private void InitializeComponent()
        {
            var layout = new TableLayoutPanel { Name = "_layout", Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 2 };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30));
            layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 22));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            layout.Controls.Add(new Label { Text = "Events", AutoSize = true }, 0, 0);
            layout.Controls.Add(new Label { Text = "Rules", AutoSize = true }, 1, 0);
            layout.Controls.Add(new Label { Text = "Actions", AutoSize = true }, 2, 0);
            _events = NewList("_events");
            _rules = NewList("_rules");
            _actions = NewList("_actions");
            layout.Controls.Add(_events, 0, 1);
            layout.Controls.Add(_rules, 1, 1);
            layout.Controls.Add(_actions, 2, 1);

            _addEvent = new GarvanexSimpleButton { Name = "_addEvent", Text = "Add event", Width = 100 };
            _removeEvent = new GarvanexSimpleButton { Name = "_removeEvent", Text = "Remove rule", Width = 100 };
            _addAction = new GarvanexSimpleButton { Name = "_addAction", Text = "Add action", Width = 100 };
            _replaceAction = new GarvanexSimpleButton { Name = "_replaceAction", Text = "Replace action", Width = 110 };
            _removeAction = new GarvanexSimpleButton { Name = "_removeAction", Text = "Remove action", Width = 110 };
            _ok = new GarvanexSimpleButton { Name = "_ok", Text = "OK", Width = 90 };
            _cancel = new GarvanexSimpleButton { Name = "_cancel", Text = "Cancel", Width = 90 };
            _commands = new FlowLayoutPanel { Name = "_commands", Dock = DockStyle.Bottom, Height = 36 };
            _commands.Controls.Add(_addEvent);
            _commands.Controls.Add(_removeEvent);
            _commands.Controls.Add(_addAction);
            _commands.Controls.Add(_replaceAction);
            _commands.Controls.Add(_removeAction);
            _commands.Controls.Add(_ok);
            _commands.Controls.Add(_cancel);

            Controls.Add(layout);
            Controls.Add(_commands);
            Name = "EventsActionRulesConfiguratorView";
            Size = new Size(900, 520);
        }
    }
}
