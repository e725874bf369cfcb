namespace Garvanex.Shell.Views.Wizards.InitialSetup.UserGroups
{
    /// <summary>
    /// Dialog around the user group wizard pages.
    /// </summary>
    public class UserGroupWizardDialogViewModel : MultiPageDialogViewModel
    {
        public UserGroupWizardDialogViewModel()
        {
            Caption = Garvanex.Shell.Properties.Resources.EnterpriseWizardViewModel_User_Caption;
        }
    }
}
