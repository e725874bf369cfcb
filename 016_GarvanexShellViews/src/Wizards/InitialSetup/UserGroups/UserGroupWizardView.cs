namespace Garvanex.Shell.Views.Wizards.InitialSetup.UserGroups
{
    /// <summary>
    /// The user group wizard dialog: its pages with OK, Cancel and Apply.
    /// </summary>
    public class UserGroupWizardView : MultiDetailPageView
    {
        public UserGroupWizardView()
        {
            ViewModelType = typeof(UserGroupWizardDialogViewModel);
            Size = new System.Drawing.Size(860, 540);
        }
    }
}
