namespace Garvanex.Shell.Views.Wizards.InitialSetup
{
    /// <summary>
    /// Setup wizard for a server with the free licence: the same steps as the small-business
    /// wizard (devices and channels, user groups and users, event-action rules).
    /// </summary>
    public class FreeFullHdWizardViewModel : SmallBusinessWizardViewModel
    {
    }
}
