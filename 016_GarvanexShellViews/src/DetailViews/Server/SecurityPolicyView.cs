/*
 * Builds the server's security policy page as eight captioned text boxes stacked one per row, then
 * binds each box to the matching property of a SecurityPolicyViewModel. The constructor creates
 * the rows through the base page's AddTextBox, so the order of its calls is the order on screen.
 * Binding is done separately, in OnBindViewModel, once the page has its view model.
 */
using Garvanex.Controls.UserControls;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.DetailViews.Shared;

namespace Garvanex.Shell.Views.DetailViews.Server
{
    /// <summary>
    /// The server's Security policy page: the password rules and the connection limit of users.
    /// </summary>
    public class SecurityPolicyView : SimpleDetailPageView
    {
        /// <summary>
        /// Each field keeps the row control returned by AddTextBox so OnBindViewModel can reach its
        /// TextEdit. None of these boxes is created read-only.
        /// </summary>
        private readonly GarvanexTextBox _minimumPasswordLength;
        private readonly GarvanexTextBox _minimumNumberOfSymbols;
        private readonly GarvanexTextBox _minimumNumberOfUppercaseLetters;
        private readonly GarvanexTextBox _minimumNumberOfLowercaseLetters;
        private readonly GarvanexTextBox _minimumNumberOfDigits;
        private readonly GarvanexTextBox _passwordExpirationPeriod;
        private readonly GarvanexTextBox _numberOfPreviousPasswordsToRemember;
        private readonly GarvanexTextBox _maximumNumberOfSimultanousConnectionsPerLogin;

        public SecurityPolicyView()
        {
            // Each call appends one auto-sized row to the base page's single-column table and
            // hides its description line. Moving a line here moves its field on the page. The
            // caption, prefixed with "_", also becomes the control's Name.
            _minimumPasswordLength = AddTextBox(Resources.SecurityPolicyView_MinimumPasswordLength_Caption);
            _minimumNumberOfSymbols = AddTextBox(Resources.SecurityPolicyView_MinimumNumberOfSymbols_Caption);
            _minimumNumberOfUppercaseLetters = AddTextBox(Resources.SecurityPolicyView_MinimumNumberOfUppercaseLetters_Caption);
            _minimumNumberOfLowercaseLetters = AddTextBox(Resources.SecurityPolicyView_MinimumNumberOfLowercaseLetters_Caption);
            _minimumNumberOfDigits = AddTextBox(Resources.SecurityPolicyView_MinimumNumberOfDigits_Caption);
            _passwordExpirationPeriod = AddTextBox(Resources.SecurityPolicyView_PasswordExpirationPeriod_Caption);
            _numberOfPreviousPasswordsToRemember = AddTextBox(Resources.SecurityPolicyView_NumberOfPreviousPasswordsToRemember_Caption);
            _maximumNumberOfSimultanousConnectionsPerLogin = AddTextBox(Resources.SecurityPolicyView_MaximumConnectionsPerLogin_Caption);
        }

        protected override void OnBindViewModel()
        {
            // The cast throws InvalidCastException for a view model of any other type, so this
            // page works only with SecurityPolicyViewModel.
            var vm = (SecurityPolicyViewModel)ViewModel;
            // Every box binds its EditValue with AddBinding, not AddOneWayBinding, so an edit can
            // reach the view model's property. Converting the entered text to that property's type
            // is left to the binding layer.
            ControlBindings.AddBinding(_minimumPasswordLength.TextEdit, x => x.EditValue, vm, x => x.MinimumPasswordLength);
            ControlBindings.AddBinding(_minimumNumberOfSymbols.TextEdit, x => x.EditValue, vm, x => x.MinimumNumberOfSymbols);
            ControlBindings.AddBinding(_minimumNumberOfUppercaseLetters.TextEdit, x => x.EditValue, vm, x => x.MinimumNumberOfUppercaseLetters);
            ControlBindings.AddBinding(_minimumNumberOfLowercaseLetters.TextEdit, x => x.EditValue, vm, x => x.MinimumNumberOfLowercaseLetters);
            ControlBindings.AddBinding(_minimumNumberOfDigits.TextEdit, x => x.EditValue, vm, x => x.MinimumNumberOfDigits);
            ControlBindings.AddBinding(_passwordExpirationPeriod.TextEdit, x => x.EditValue, vm, x => x.PasswordExpirationPeriod);
            ControlBindings.AddBinding(_numberOfPreviousPasswordsToRemember.TextEdit, x => x.EditValue, vm, x => x.NumberOfPreviousPasswordsToRemember);
            ControlBindings.AddBinding(_maximumNumberOfSimultanousConnectionsPerLogin.TextEdit, x => x.EditValue, vm, x => x.MaximumNumberOfSimultanousConnectionsPerLogin);
        }
    }
}
