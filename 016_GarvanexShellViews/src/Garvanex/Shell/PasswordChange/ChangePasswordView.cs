/*
 * Lays out a two-column password form with masked boxes, a red error label and OK and Cancel
 * buttons, and binds them to a ChangePasswordDialogViewModel. The boxes and the label bind to the
 * view model's properties, the buttons run its commands, and unbinding clears every binding at
 * once.
 */
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.PasswordChange
{
    /// <summary>
    /// Shows a ChangePasswordDialogViewModel: old password, new password twice, the reason of a
    /// refused change, OK and Cancel.
    /// </summary>
    public class ChangePasswordView : GarvanexXtraView, IDialogView
    {
        private TableLayoutPanel _table;
        private Label _oldPasswordLabel;
        private Label _newPassword1Label;
        private Label _newPassword2Label;
        private TextBox _oldPassword;
        private TextBox _newPassword1;
        private TextBox _newPassword2;
        private Label _error;
        private FlowLayoutPanel _buttons;
        private GarvanexSimpleButton _ok;
        private GarvanexSimpleButton _cancel;

        public ChangePasswordView()
        {
            InitializeComponent();
            ViewModelType = typeof(ChangePasswordDialogViewModel);
        }

        private ChangePasswordDialogViewModel ChangePasswordDialogViewModel
        {
            // ViewModel must be a ChangePasswordDialogViewModel, the type the constructor declares
            // through ViewModelType; any other type throws InvalidCastException.
            get { return (ChangePasswordDialogViewModel)ViewModel; }
        }

        public IDialogViewModel DialogViewModel
        {
            get { return ChangePasswordDialogViewModel; }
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
            var viewModel = ChangePasswordDialogViewModel;
            ControlBindings.AddBinding(_oldPassword, x => x.Text, viewModel, x => x.OldPassword);
            ControlBindings.AddBinding(_newPassword1, x => x.Text, viewModel, x => x.NewPassword1);
            ControlBindings.AddBinding(_newPassword2, x => x.Text, viewModel, x => x.NewPassword2);
            // The label cannot be edited, so in practice this binding only shows ErrorText.
            ControlBindings.AddBinding(_error, x => x.Text, viewModel, x => x.ErrorText);
            ControlBindings.AddCommandBinding(_ok, viewModel.OkCommand);
            ControlBindings.AddCommandBinding(_cancel, viewModel.CancelCommand);
        }

        protected override void UnbindViewModel()
        {
            ControlBindings.Clear();
        }

        /// <summary>
        /// Buttons flow right to left, so Cancel, added first, sits at the right edge with OK to
        /// its left. Row 3 holds the error and row 4 the buttons, both in the stretching second
        /// column.
        /// </summary>
        private void InitializeComponent()
        {
            _table = new TableLayoutPanel();
            _oldPasswordLabel = new Label();
            _newPassword1Label = new Label();
            _newPassword2Label = new Label();
            _oldPassword = new TextBox();
            _newPassword1 = new TextBox();
            _newPassword2 = new TextBox();
            _error = new Label();
            _buttons = new FlowLayoutPanel();
            _ok = new GarvanexSimpleButton();
            _cancel = new GarvanexSimpleButton();
            _table.SuspendLayout();
            _buttons.SuspendLayout();
            SuspendLayout();

            _oldPasswordLabel.AutoSize = true;
            _oldPasswordLabel.Name = "_oldPasswordLabel";
            _oldPasswordLabel.Text = "Old password:";
            _newPassword1Label.AutoSize = true;
            _newPassword1Label.Name = "_newPassword1Label";
            _newPassword1Label.Text = "New password:";
            _newPassword2Label.AutoSize = true;
            _newPassword2Label.Name = "_newPassword2Label";
            _newPassword2Label.Text = "Confirm new password:";

            _oldPassword.Name = "_oldPassword";
            _oldPassword.UseSystemPasswordChar = true;
            _oldPassword.Dock = DockStyle.Fill;
            _newPassword1.Name = "_newPassword1";
            _newPassword1.UseSystemPasswordChar = true;
            _newPassword1.Dock = DockStyle.Fill;
            _newPassword2.Name = "_newPassword2";
            _newPassword2.UseSystemPasswordChar = true;
            _newPassword2.Dock = DockStyle.Fill;

            _error.AutoSize = true;
            _error.ForeColor = System.Drawing.Color.Firebrick;
            _error.Name = "_error";

            _ok.Name = "_ok";
            _ok.Text = "OK";
            _cancel.Name = "_cancel";
            _cancel.Text = "Cancel";
            _buttons.AutoSize = true;
            _buttons.Dock = DockStyle.Fill;
            _buttons.FlowDirection = FlowDirection.RightToLeft;
            _buttons.Name = "_buttons";
            _buttons.Controls.Add(_cancel);
            _buttons.Controls.Add(_ok);

            _table.ColumnCount = 2;
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            _table.RowCount = 5;
            _table.Controls.Add(_oldPasswordLabel, 0, 0);
            _table.Controls.Add(_oldPassword, 1, 0);
            _table.Controls.Add(_newPassword1Label, 0, 1);
            _table.Controls.Add(_newPassword1, 1, 1);
            _table.Controls.Add(_newPassword2Label, 0, 2);
            _table.Controls.Add(_newPassword2, 1, 2);
            _table.Controls.Add(_error, 1, 3);
            _table.Controls.Add(_buttons, 1, 4);
            _table.Dock = DockStyle.Fill;
            _table.Name = "_table";
            _table.Padding = new Padding(8);

            Controls.Add(_table);
            Name = "ChangePasswordView";
            Size = new System.Drawing.Size(400, 190);

            _buttons.ResumeLayout(false);
            _buttons.PerformLayout();
            _table.ResumeLayout(false);
            _table.PerformLayout();
            ResumeLayout(false);
        }
    }
}
