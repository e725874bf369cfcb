using Garvanex.Views.Wizards;
using Install.Bootstrapper.SetupWizard;

namespace Install.Bootstrapper
{
    /// <summary>
    /// A page of the setup wizard. The last pages of a flow (a result or the error page) offer
    /// only Finish; the others offer Back, Next, Cancel and Help.
    /// </summary>
    public class SetupWizardStep : WizardStep
    {
        public SetupWizardStep(SetupWizardStepViewKind kind)
        {
            ViewKind = kind;
            Commands = IsFinal(kind)
                           ? WizardViewModelBase.Commands.Exit
                           : WizardViewModelBase.Commands.Next | WizardViewModelBase.Commands.Previous | WizardViewModelBase.Commands.Cancel | WizardViewModelBase.Commands.Help;
        }

        public SetupWizardStepViewKind Kind
        {
            get { return (SetupWizardStepViewKind)ViewKind; }
        }

        private static bool IsFinal(SetupWizardStepViewKind kind)
        {
            switch (kind)
            {
                case SetupWizardStepViewKind.Completed:
                case SetupWizardStepViewKind.ExistingDataCompleted:
                case SetupWizardStepViewKind.UpgradeCompleted:
                case SetupWizardStepViewKind.ModifyCompleted:
                case SetupWizardStepViewKind.UninstallCompleted:
                case SetupWizardStepViewKind.AnotherVersionDetected:
                    return true;
                default:
                    return false;
            }
        }
    }
}
