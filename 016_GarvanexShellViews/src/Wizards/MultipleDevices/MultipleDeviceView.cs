/*
 * Shows the multiple IP devices dialog. The left split panel takes an AddDevicesView, made in
 * OnViewModelChanged only once, for the first non-null view model. The right panel lists the view
 * model's Devices above a grid of address, port and login editors. BindViewModel binds the list
 * directly to Devices, binds the editors two way and ties the three buttons to the view model's
 * commands. UnbindViewModel detaches the list and clears the bindings.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Views.Wizards.MultipleDevices.Pages.AddDevices;

namespace Garvanex.Shell.Views.Wizards.MultipleDevices
{
    /// <summary>
    /// The multiple IP devices dialog: the model list to add devices from, the devices added so
    /// far, the address range and login they get, and Save / Cancel.
    /// </summary>
    public class MultipleDeviceView : GarvanexXtraView, IDialogView
    {
        private SplitContainer _split;
        private AddDevicesView _addDevicesView;
        private ListBox _devices;
        private TableLayoutPanel _parameters;
        private TextEdit _startAddress;
        private SpinEdit _port;
        private TextEdit _username;
        private TextEdit _password;
        private FlowLayoutPanel _buttons;
        private GarvanexSimpleButton _removeAllButton;
        private GarvanexSimpleButton _saveButton;
        private GarvanexSimpleButton _cancelButton;

        public MultipleDeviceView()
        {
            InitializeComponent();
            ViewModelType = typeof(MultipleDeviceViewModel);
            // The view makes its own view model, so a caller need not supply one.
            ViewModel = new MultipleDeviceViewModel();
        }

        /// <summary>
        /// Hides the base property with a typed one; the setter hands the value to the base.
        /// </summary>
        public new MultipleDeviceViewModel ViewModel
        {
            get { return (MultipleDeviceViewModel)base.ViewModel; }
            set { base.ViewModel = value; }
        }

        public IDialogViewModel DialogViewModel
        {
            get { return ViewModel; }
        }

        public IButtonControl AcceptButton
        {
            get { return _saveButton; }
        }

        public IButtonControl CancelButton
        {
            get { return _cancelButton; }
        }

        protected override void OnViewModelChanged()
        {
            base.OnViewModelChanged();
            if (_addDevicesView == null && ViewModel != null)
            {
                _addDevicesView = new AddDevicesView(ViewModel.AddDevicesViewModel) { Dock = DockStyle.Fill, Name = "_addDevicesView" };
                _split.Panel1.Controls.Add(_addDevicesView);
            }
        }

        protected override void BindViewModel()
        {
            var viewModel = ViewModel;
            // The list shows each device's Title and follows Devices directly, without the
            // ControlBindings helper.
            _devices.DisplayMember = "Title";
            _devices.DataSource = viewModel.Devices;
            // OnPropertyChanged sends each edit to the view model as it is made, not when the
            // field is left.
            ControlBindings.AddBinding(_startAddress, x => x.EditValue, viewModel, x => x.StartAddress, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_port, x => x.EditValue, viewModel, x => x.Port, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_username, x => x.EditValue, viewModel, x => x.Username, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_password, x => x.EditValue, viewModel, x => x.Password, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddCommandBinding(_removeAllButton, viewModel.RemoveAllCommand);
            ControlBindings.AddCommandBinding(_saveButton, viewModel.SaveCommand);
            ControlBindings.AddCommandBinding(_cancelButton, viewModel.CancelCommand);
        }

        protected override void UnbindViewModel()
        {
            // The list is detached by hand because ControlBindings.Clear does not cover it.
            _devices.DataSource = null;
            ControlBindings.Clear();
        }

        private void AddRow(string caption, Control control)
        {
            // The post-increment hands back the old count as the new row's index: the first call
            // gets row 0 and the fourth row 3, leaving RowCount at 4. Four 28-pixel rows take 112
            // of the panel's 124 pixels.
            int row = _parameters.RowCount++;
            _parameters.RowStyles.Add(new RowStyle(SizeType.Absolute, 28));
            _parameters.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            control.Dock = DockStyle.Fill;
            _parameters.Controls.Add(control, 1, row);
        }

        /// <summary>
        /// In each container the Fill control is added before the Bottom one, so the bottom control
        /// is docked first and the Fill control takes the rest. Panel1 stays empty here until
        /// OnViewModelChanged fills it. The right-to-left button bar puts Cancel rightmost, then
        /// Save, then Remove all.
        /// </summary>
        private void InitializeComponent()
        {
            _split = new SplitContainer();
            _devices = new ListBox { Name = "_devices", Dock = DockStyle.Fill };
            _parameters = new TableLayoutPanel { Name = "_parameters", Dock = DockStyle.Bottom, Height = 124, ColumnCount = 2 };
            _parameters.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110));
            _parameters.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            _startAddress = new TextEdit { Name = "_startAddress" };
            _port = new SpinEdit { Name = "_port" };
            _username = new TextEdit { Name = "_username" };
            _password = new TextEdit { Name = "_password" };
            _password.Properties.PasswordChar = '*';
            AddRow("First address", _startAddress);
            AddRow("Port", _port);
            AddRow("User", _username);
            AddRow("Password", _password);
            _buttons = new FlowLayoutPanel();
            _removeAllButton = new GarvanexSimpleButton { Name = "_removeAllButton", Text = "Remove all", Width = 100 };
            _saveButton = new GarvanexSimpleButton { Name = "_saveButton", Text = "Save", Width = 90 };
            _cancelButton = new GarvanexSimpleButton { Name = "_cancelButton", Text = "Cancel", Width = 90 };
            _buttons.Controls.Add(_cancelButton);
            _buttons.Controls.Add(_saveButton);
            _buttons.Controls.Add(_removeAllButton);
            _buttons.Dock = DockStyle.Bottom;
            _buttons.FlowDirection = FlowDirection.RightToLeft;
            _buttons.Height = 36;
            _buttons.Name = "_buttons";

            _split.Dock = DockStyle.Fill;
            _split.Name = "_split";
            _split.Panel2.Controls.Add(_devices);
            _split.Panel2.Controls.Add(_parameters);

            Controls.Add(_split);
            Controls.Add(_buttons);
            Name = "MultipleDeviceView";
            Size = new Size(820, 480);
        }
    }
}
