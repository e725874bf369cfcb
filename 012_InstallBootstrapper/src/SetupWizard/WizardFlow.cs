namespace Install.Bootstrapper.SetupWizard
{
    /// <summary>
    /// The sequences of pages the setup wizard can go through; None until the wizard has chosen
    /// one.
    /// </summary>
    public enum WizardFlow
    {
        None,
        Install,
        ExistingDataInstall,
        Upgrade,
        Modify,
        Uninstall,
        UnableToInstall
    }
}
