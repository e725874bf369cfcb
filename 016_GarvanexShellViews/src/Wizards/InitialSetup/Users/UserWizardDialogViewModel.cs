namespace Garvanex.Shell.Views.Wizards.InitialSetup.Users
{
    /// <summary>
    /// Dialog around the user wizard pages.
    /// </summary>
    public class UserWizardDialogViewModel : MultiPageDialogViewModel
    {
        public UserWizardDialogViewModel()
        {
            Caption = Garvanex.Shell.Properties.Resources.EnterpriseWizardViewModel_User_Caption;
        }
    }
}
