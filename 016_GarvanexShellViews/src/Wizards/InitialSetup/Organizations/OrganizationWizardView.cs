namespace Garvanex.Shell.Views.Wizards.InitialSetup.Organizations
{
    /// <summary>
    /// The organization wizard dialog: its page with OK, Cancel and Apply.
    /// </summary>
    public class OrganizationWizardView : MultiDetailPageView
    {
        public OrganizationWizardView()
        {
            ViewModelType = typeof(OrganizationWizardDialogViewModel);
            Size = new System.Drawing.Size(860, 540);
        }
    }
}
