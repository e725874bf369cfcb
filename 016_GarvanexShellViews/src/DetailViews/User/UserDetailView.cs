/*
 * Builds a user's detail page from captioned text, password, check and picker boxes, then binds
 * each to the matching UserDetailViewModel property. Most fields bind two-way. The login's enabled
 * state, the organization's name and image, and the connection limit bind one-way, and the
 * organization button runs the view model's change command. The connection limit is written back
 * through the box's Modified event, and the whole field table follows the view model's IsEditable.
 */
using Garvanex.Controls.UserControls;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.DetailViews.Shared;

namespace Garvanex.Shell.Views.DetailViews.User
{
    /// <summary>
    /// The user's Details page: login, name, e-mail, whether the account is enabled, the password
    /// and its rules, the organization and the connection limit.
    /// </summary>
    public class UserDetailView : SimpleDetailPageView
    {
        private readonly GarvanexTextBox _login;
        private readonly GarvanexTextBox _fullname;
        private readonly GarvanexTextBox _email;
        private readonly GarvanexCheckBox _isEnabled;
        private readonly GarvanexTextBox _password;
        private readonly GarvanexTextBox _password2;
        private readonly GarvanexCheckBox _userCannotChangePassword;
        private readonly GarvanexCheckBox _userMustChangePassword;
        private readonly GarvanexCheckBox _passwordNeverExpires;
        private readonly GarvanexIconEditBox _organization;
        private readonly GarvanexCheckBox _overrideConnectionLimit;
        private readonly GarvanexTextBox _connectionLimit;

        /// <summary>
        /// Each Add call creates a captioned control and returns it; the fields keep these controls
        /// for the bindings made in OnBindViewModel.
        /// </summary>
        public UserDetailView()
        {
            _login = AddTextBox(Resources.UserDetailView_Login_Caption);
            _fullname = AddTextBox(Resources.UserDetailView_Fullname_Caption);
            _email = AddTextBox(Resources.UserDetailView_Email_Caption);
            _isEnabled = AddCheckBox(Resources.UserDetailView_IsEnabled_Caption);
            // The first password box takes its caption from the shared channel page's resources.
            _password = AddPasswordBox(Resources.SharedChannelDetailPageView_Password_Caption);
            _password2 = AddPasswordBox(Resources.UserDetailView_Password2_Caption);
            _userCannotChangePassword = AddCheckBox(Resources.UserDetailView_UserCannotChangePassword_Caption);
            _userMustChangePassword = AddCheckBox(Resources.UserDetailView_UserMustChangePassword_Caption);
            _passwordNeverExpires = AddCheckBox(Resources.UserDetailView_PasswordNeverExpires_Caption);
            _organization = AddPickerBox(Resources.UserDetailView_Organization_Caption);
            _overrideConnectionLimit = AddCheckBox(Resources.UserDetailView_OverrideConnectionLimit_Caption);
            _connectionLimit = AddTextBox(Resources.UserDetailView_ConnectionLimit_Caption);
        }

        protected override void OnBindViewModel()
        {
            // The view model must be a UserDetailViewModel, otherwise this cast throws
            // InvalidCastException.
            var vm = (UserDetailViewModel)ViewModel;
            ControlBindings.AddBinding(_login.TextEdit, x => x.Text, vm, x => x.Login);
            // The login box is enabled only while IsLoginEditable is true; the view never writes
            // this value back.
            ControlBindings.AddOneWayBinding(_login, x => x.Enabled, vm, x => x.IsLoginEditable);
            ControlBindings.AddBinding(_fullname.TextEdit, x => x.Text, vm, x => x.Fullname);
            ControlBindings.AddBinding(_email.TextEdit, x => x.Text, vm, x => x.Email);
            ControlBindings.AddBinding(_isEnabled.CheckEdit, x => x.Checked, vm, x => x.IsEnabled);
            ControlBindings.AddBinding(_password.TextEdit, x => x.Text, vm, x => x.Password);
            ControlBindings.AddBinding(_password2.TextEdit, x => x.Text, vm, x => x.Password2);
            ControlBindings.AddBinding(_userCannotChangePassword.CheckEdit, x => x.Checked, vm, x => x.UserCannotChangePassword);
            ControlBindings.AddBinding(_userMustChangePassword.CheckEdit, x => x.Checked, vm, x => x.UserMustChangePassword);
            ControlBindings.AddBinding(_passwordNeverExpires.CheckEdit, x => x.Checked, vm, x => x.PasswordNeverExpires);
            // The organization is shown, not typed: its name and image flow one-way from the view
            // model, and it can only be changed through ChangeOrganizationCommand on the box's
            // button.
            ControlBindings.AddOneWayBinding(_organization.GarvanexIconTextEditButton.IconTextEdit, x => x.Text, vm, x => x.OrganizationName);
            ControlBindings.AddOneWayBinding(_organization.GarvanexIconTextEditButton.IconTextEdit, x => x.Image, vm, x => x.OrganizationImage);
            ControlBindings.AddCommandBinding(_organization.GarvanexIconTextEditButton.SimpleButton, vm.ChangeOrganizationCommand);
            // The override check box binds two-way, apart from the limit box's one-way binding
            // below.
            ControlBindings.AddBinding(_overrideConnectionLimit.CheckEdit, x => x.Checked, vm, x => x.OverrideDefaultConnectionLimit);
            // The limit reads 0 while no override is set, and storing a value switches the override on:
            // so it is written back on the user's own edit only, not when the binding fills the box.
            ControlBindings.AddOneWayBinding(_connectionLimit.TextEdit, x => x.EditValue, vm, x => x.MaximumNumberOfSimultanousConnections);
            _connectionLimit.TextEdit.Modified += (s, e) =>
            {
                // Only an int edit value is stored: typing 25 sets the limit to 25, while any
                // value the as-cast turns into null leaves the view model unchanged.
                var limit = _connectionLimit.TextEdit.EditValue as int?;
                if (limit.HasValue)
                    vm.MaximumNumberOfSimultanousConnections = limit.Value;
            };
            // The fields' table is greyed, not the page, so that the page still scrolls.
            ControlBindings.AddOneWayBinding(_login.Parent, x => x.Enabled, vm, x => x.IsEditable);
        }
    }
}
