namespace Garvanex.Shell.Views.Wizards.InitialSetup.Organizations
{
    /// <summary>
    /// Dialog around the organization wizard page.
    /// </summary>
    public class OrganizationWizardDialogViewModel : MultiPageDialogViewModel
    {
        public OrganizationWizardDialogViewModel()
        {
            Caption = Garvanex.Shell.Properties.Resources.EnterpriseWizardViewModel_Organization_Caption;
        }
    }
}
