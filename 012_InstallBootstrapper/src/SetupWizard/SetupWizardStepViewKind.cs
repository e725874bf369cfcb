using Garvanex.Infrastructure.Bindings;
using Install.Bootstrapper.Views;

namespace Install.Bootstrapper.SetupWizard
{
    /// <summary>
    /// The pages of the setup wizard, each bound to its view by the View attribute. Pages that only
    /// show text share one view, which picks the text by the page's kind.
    /// </summary>
    public enum SetupWizardStepViewKind
    {
        [View(typeof(MessagePageView))]
        InstallWelcome,

        [View(typeof(MessagePageView))]
        UpgradeWelcome,

        [View(typeof(MessagePageView))]
        ModifyWelcome,

        [View(typeof(LicenseAgreementPageView), Cache = true)]
        LicenseAgreement,

        [View(typeof(ExistingLicensePageView), Cache = true)]
        ExistingLicenseDetected,

        [View(typeof(ExistingConfigurationPageView), Cache = true)]
        ExistingConfigurationaDetected,

        [View(typeof(DestinationFolderPageView), Cache = true)]
        DestinationFolder,

        [View(typeof(ComponentSelectionPageView), Cache = true)]
        ComponentSelection,

        [View(typeof(UninstallOptionsPageView))]
        UninstallOptions,

        [View(typeof(ProgressPageView))]
        Installing,

        [View(typeof(ProgressPageView))]
        Uninstalling,

        [View(typeof(MessagePageView))]
        Completed,

        [View(typeof(MessagePageView))]
        ExistingDataCompleted,

        [View(typeof(MessagePageView))]
        UpgradeCompleted,

        [View(typeof(MessagePageView))]
        ModifyCompleted,

        [View(typeof(MessagePageView))]
        UninstallCompleted,

        [View(typeof(ErrorPageView))]
        AnotherVersionDetected
    }
}
