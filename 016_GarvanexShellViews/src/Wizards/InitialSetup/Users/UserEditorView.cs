/*
 * Builds a two-column form with a caption column and an editor column, one 28-pixel row per field.
 * Each field is bound to the user editor view model and pushes every keystroke or check change
 * into it at once. Save and Cancel are bound to the view model's commands. A validation informer,
 * given the view model as its data source, is registered in the same binding collection that
 * UnbindViewModel clears.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Garvanex.Controls.Controls;

namespace Garvanex.Shell.Views.Wizards.InitialSetup.Users
{
    /// <summary>
    /// The login, full name, e-mail, state and password of the user being edited, with Apply and
    /// Cancel.
    /// </summary>
    public class UserEditorView : GarvanexXtraView
    {
        private TableLayoutPanel _layout;
        private TextEdit _login;
        private TextEdit _fullName;
        private TextEdit _email;
        private CheckEdit _isEnabled;
        private CheckEdit _isSetPassword;
        private TextEdit _password;
        private TextEdit _password2;
        private GarvanexSimpleButton _apply;
        private GarvanexSimpleButton _cancel;

        public UserEditorView()
        {
            InitializeComponent();
            ViewModelType = typeof(UserEditorViewModel);
        }

        private UserEditorViewModel EditorViewModel
        {
            get { return (UserEditorViewModel)ViewModel; }
        }

        protected override void BindViewModel()
        {
            var viewModel = EditorViewModel;
            ControlBindings.AddBinding(_login, x => x.Text, viewModel, x => x.Login, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_fullName, x => x.Text, viewModel, x => x.FullName, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_email, x => x.Text, viewModel, x => x.Email, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_isEnabled, x => x.Checked, viewModel, x => x.IsEnabled, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_isSetPassword, x => x.Checked, viewModel, x => x.IsSetPassword, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_password, x => x.Text, viewModel, x => x.Password, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_password2, x => x.Text, viewModel, x => x.Password2, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddCommandBinding(_apply, viewModel.ApplyCommand);
            ControlBindings.AddCommandBinding(_cancel, viewModel.CanceCommand);
            ControlBindings.Register(new Garvanex.Controls.Helpers.ValidationErrorUiInformer(this) { DataSource = viewModel });
        }

        protected override void UnbindViewModel()
        {
            ControlBindings.Clear();
        }

        private void AddRow(string caption, Control control)
        {
            // RowCount++ yields the old count, so the first call fills row 0 and raises the count
            // to 1; the eight calls fill rows 0 to 7.
            int row = _layout.RowCount++;
            _layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 28));
            _layout.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            // Setting Fill here makes every control span its cell, the button panel included.
            control.Dock = DockStyle.Fill;
            _layout.Controls.Add(control, 1, row);
        }

        /// <summary>
        /// Both password boxes mask input with '*'. The button panel flows right to left, so
        /// Cancel, added first, sits rightmost with Save to its left.
        /// </summary>
        private void InitializeComponent()
        {
            _layout = new TableLayoutPanel { Name = "_layout", Dock = DockStyle.Fill, ColumnCount = 2 };
            _layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110));
            _layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            _login = new TextEdit { Name = "_login" };
            _fullName = new TextEdit { Name = "_fullName" };
            _email = new TextEdit { Name = "_email" };
            _isEnabled = new CheckEdit { Name = "_isEnabled", Text = "Enabled" };
            _isSetPassword = new CheckEdit { Name = "_isSetPassword", Text = "Set password" };
            _password = new TextEdit { Name = "_password" };
            _password.Properties.PasswordChar = '*';
            _password2 = new TextEdit { Name = "_password2" };
            _password2.Properties.PasswordChar = '*';
            _apply = new GarvanexSimpleButton { Name = "_apply", Text = "Save", Width = 90 };
            _cancel = new GarvanexSimpleButton { Name = "_cancel", Text = "Cancel", Width = 90 };
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(_cancel);
            buttons.Controls.Add(_apply);
            AddRow("Login", _login);
            AddRow("Full name", _fullName);
            AddRow("E-mail", _email);
            AddRow(string.Empty, _isEnabled);
            AddRow(string.Empty, _isSetPassword);
            AddRow("Password", _password);
            AddRow("Confirm", _password2);
            AddRow(string.Empty, buttons);
            Controls.Add(_layout);
            Name = "UserEditorView";
            Size = new Size(420, 240);
        }
    }
}
