/*
 * Lays out the setup wizard's rule step as four lookup pickers over an Add rule button, a list of
 * rules, and a bottom strip with Remove rule, the configurator check box, OK and Cancel. Binding
 * fills each picker from the view model's lookup lists and ties the pickers' edit values and the
 * check box to the view model's ids and flag on every change. Add, OK and Cancel go through
 * command bindings. Remove rule is wired by hand in the constructor, since its command takes the
 * rule selected in the list as its parameter.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.Wizards.InitialSetup.EventsActions
{
    /// <summary>
    /// The event-action rules step: event, source, action and target pickers with Add, the rules
    /// so far, the choice to open the rule configurator afterwards, and OK / Cancel.
    /// </summary>
    public class EventsActionsWizardView : GarvanexXtraView, IDialogView
    {
        private TableLayoutPanel _layout;
        private LookUpEdit _event;
        private LookUpEdit _source;
        private LookUpEdit _action;
        private LookUpEdit _target;
        private GarvanexSimpleButton _addRule;
        private ListBox _rules;
        private GarvanexSimpleButton _removeRule;
        private CheckEdit _openConfigurator;
        private FlowLayoutPanel _buttons;
        private GarvanexSimpleButton _ok;
        private GarvanexSimpleButton _cancel;

        public EventsActionsWizardView()
        {
            InitializeComponent();
            ViewModelType = typeof(EventsActionsWizardViewModel);
            _removeRule.Click += (sender, e) =>
            {
                // CanExecute is checked with the same selected item before Execute, so the
                // command's own test (a non-null rule whose IsNew is true) decides; nothing
                // happens while the view is unbound.
                if (IsBound && WizardViewModel.RemoveRuleCommand.CanExecute(_rules.SelectedItem))
                    WizardViewModel.RemoveRuleCommand.Execute(_rules.SelectedItem);
            };
        }

        public new EventsActionsWizardViewModel ViewModel
        {
            get { return (EventsActionsWizardViewModel)base.ViewModel; }
            set { base.ViewModel = value; }
        }

        private EventsActionsWizardViewModel WizardViewModel
        {
            get { return ViewModel; }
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

        protected override void BindViewModel()
        {
            var viewModel = WizardViewModel;
            _event.Properties.BindLookupEditSource(viewModel.Events);
            _source.Properties.BindLookupEditSource(viewModel.Sources);
            _action.Properties.BindLookupEditSource(viewModel.Actions);
            _target.Properties.BindLookupEditSource(viewModel.Targets);
            // OnPropertyChanged writes each pick to the view model as soon as the edit value
            // changes, not when the editor is validated.
            ControlBindings.AddBinding(_event, x => x.EditValue, viewModel, x => x.EventId, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_source, x => x.EditValue, viewModel, x => x.SourceId, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_action, x => x.EditValue, viewModel, x => x.ActionId, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_target, x => x.EditValue, viewModel, x => x.TargetId, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_openConfigurator, x => x.Checked, viewModel, x => x.IsOpenConfigurator, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddCommandBinding(_addRule, viewModel.AddRuleCommand);
            ControlBindings.AddCommandBinding(_ok, viewModel.OkCommand);
            ControlBindings.AddCommandBinding(_cancel, viewModel.CancelCommand);
            // DisplayMember is set before DataSource, so the list shows rule titles from its first
            // fill.
            _rules.DisplayMember = "Title";
            _rules.DataSource = viewModel.Rules;
        }

        protected override void UnbindViewModel()
        {
            // The rules list is detached by hand; the edit-value and command bindings go with
            // ControlBindings.Clear.
            _rules.DataSource = null;
            ControlBindings.Clear();
        }

        private void AddRow(string caption, Control control)
        {
            // RowCount++ yields the old count, so each call fills the next free row and grows the
            // table, e.g. the fifth call uses row 4.
            int row = _layout.RowCount++;
            _layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 28));
            _layout.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            // Fill docking stretches the control across the 28-pixel row in the second column.
            control.Dock = DockStyle.Fill;
            _layout.Controls.Add(control, 1, row);
        }

        /// <summary>
        /// The 150-pixel top panel holds the five 28-pixel rows (140 pixels). The button strip
        /// flows right to left, so Cancel, added first, sits at the far right and Remove rule ends
        /// up leftmost. The rules list is added before the top and bottom panels, so those dock
        /// first and the Fill list takes the space between them.
        /// </summary>
        private void InitializeComponent()
        {
            _layout = new TableLayoutPanel { Name = "_layout", Dock = DockStyle.Top, Height = 150, ColumnCount = 2 };
            _layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90));
            _layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            _event = new LookUpEdit { Name = "_event" };
            _source = new LookUpEdit { Name = "_source" };
            _action = new LookUpEdit { Name = "_action" };
            _target = new LookUpEdit { Name = "_target" };
            _addRule = new GarvanexSimpleButton { Name = "_addRule", Text = "Add rule", Width = 100 };
            AddRow("Event", _event);
            AddRow("Source", _source);
            AddRow("Action", _action);
            AddRow("Target", _target);
            AddRow(string.Empty, _addRule);
            _rules = new ListBox { Name = "_rules", Dock = DockStyle.Fill, IntegralHeight = false };
            _removeRule = new GarvanexSimpleButton { Name = "_removeRule", Text = "Remove rule", Width = 110 };
            _openConfigurator = new CheckEdit { Name = "_openConfigurator", Text = "Open the rule configurator afterwards", Width = 280 };
            _ok = new GarvanexSimpleButton { Name = "_ok", Text = "OK", Width = 90 };
            _cancel = new GarvanexSimpleButton { Name = "_cancel", Text = "Cancel", Width = 90 };
            _buttons = new FlowLayoutPanel { Name = "_buttons", Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            _buttons.Controls.Add(_cancel);
            _buttons.Controls.Add(_ok);
            _buttons.Controls.Add(_openConfigurator);
            _buttons.Controls.Add(_removeRule);

            Controls.Add(_rules);
            Controls.Add(_layout);
            Controls.Add(_buttons);
            Name = "EventsActionsWizardView";
            Size = new Size(620, 420);
        }
    }
}
