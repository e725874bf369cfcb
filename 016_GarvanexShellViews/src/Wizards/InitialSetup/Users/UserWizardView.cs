namespace Garvanex.Shell.Views.Wizards.InitialSetup.Users
{
    /// <summary>
    /// The user wizard dialog: its pages with OK, Cancel and Apply.
    /// </summary>
    public class UserWizardView : MultiDetailPageView
    {
        public UserWizardView()
        {
            ViewModelType = typeof(UserWizardDialogViewModel);
            Size = new System.Drawing.Size(860, 540);
        }
    }
}
