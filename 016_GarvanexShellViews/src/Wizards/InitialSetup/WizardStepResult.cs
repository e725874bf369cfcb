namespace Garvanex.Shell.Views.Wizards.InitialSetup
{
    /// <summary>
    /// The outcome of one wizard step: its state and, when given, the text that describes it.
    /// A null description lets the step compose its own text from the state.
    /// </summary>
    public class WizardStepResult
    {
        private WizardStepResult(WizardStepState state, string description)
        {
            State = state;
            Description = description;
        }

        public WizardStepState State { get; private set; }

        public string Description { get; private set; }

        public static WizardStepResult Default()
        {
            return new WizardStepResult(WizardStepState.Unknown, null);
        }

        public static WizardStepResult Completed(string description = null)
        {
            return new WizardStepResult(WizardStepState.Completed, description);
        }

        public static WizardStepResult Cancelled(string description = null)
        {
            return new WizardStepResult(WizardStepState.Cancelled, description);
        }

        public static WizardStepResult Skipped(string description = null)
        {
            return new WizardStepResult(WizardStepState.Skipped, description);
        }

        public static WizardStepResult Failed(string description = null)
        {
            return new WizardStepResult(WizardStepState.Failed, description);
        }
    }
}
