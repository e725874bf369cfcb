/*
 * The constructor builds the layout once. Bind then attaches a table view model and one command
 * per button. UnbindViewModel detaches the table and clears every command binding, so the view can
 * be bound again.
 */
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Views.Grids;

namespace Garvanex.Shell.Views.Wizards
{
    /// <summary>
    /// A search dialog: the table of what was found, and the buttons that search again, add the
    /// chosen items or close. Subclasses give the table and bind their view model with Bind.
    /// </summary>
    public abstract class AutoDiscoveryView : GarvanexXtraView, IDialogView
    {
        private TableView _table;
        private FlowLayoutPanel _buttons;
        private GarvanexSimpleButton _searchButton;
        private GarvanexSimpleButton _addButton;
        private GarvanexSimpleButton _cancelButton;

        protected AutoDiscoveryView(TableView table, string name, Size size)
        {
            InitializeComponent(table, name, size);
        }

        public IDialogViewModel DialogViewModel
        {
            get { return (IDialogViewModel)base.ViewModel; }
        }

        /// <summary>
        /// The Add button is the dialog's accept button and Close its cancel button.
        /// </summary>
        public IButtonControl AcceptButton
        {
            get { return _addButton; }
        }

        public IButtonControl CancelButton
        {
            get { return _cancelButton; }
        }

        protected void Bind(object tableViewModel, ICommand searchCommand, ICommand addCommand, ICommand cancelCommand)
        {
            _table.ViewModel = tableViewModel;
            ControlBindings.AddCommandBinding(_searchButton, searchCommand);
            ControlBindings.AddCommandBinding(_addButton, addCommand);
            ControlBindings.AddCommandBinding(_cancelButton, cancelCommand);
        }

        protected override void UnbindViewModel()
        {
            _table.ViewModel = null;
            ControlBindings.Clear();
        }

        /// <summary>
        /// Buttons are added as Close, Add, Search again in a right-to-left flow, so Close sits at
        /// the right edge and Search again at the left. The panel is added after the table, and
        /// WinForms docks later controls first. The bottom panel therefore takes its 36 pixels and
        /// the table fills the rest.
        /// </summary>
        private void InitializeComponent(TableView table, string name, Size size)
        {
            _table = table;
            _buttons = new FlowLayoutPanel();
            _searchButton = new GarvanexSimpleButton { Name = "_searchButton", Text = "Search again", Width = 110 };
            _addButton = new GarvanexSimpleButton { Name = "_addButton", Text = "Add", Width = 90 };
            _cancelButton = new GarvanexSimpleButton { Name = "_cancelButton", Text = "Close", Width = 90 };
            _buttons.SuspendLayout();
            SuspendLayout();

            _table.Dock = DockStyle.Fill;
            _table.Name = "_table";
            _buttons.Controls.Add(_cancelButton);
            _buttons.Controls.Add(_addButton);
            _buttons.Controls.Add(_searchButton);
            _buttons.Dock = DockStyle.Bottom;
            _buttons.FlowDirection = FlowDirection.RightToLeft;
            _buttons.Height = 36;
            _buttons.Name = "_buttons";

            Controls.Add(_table);
            Controls.Add(_buttons);
            Name = name;
            Size = size;

            _buttons.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
