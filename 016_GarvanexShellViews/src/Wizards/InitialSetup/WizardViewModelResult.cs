using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.Wizards.InitialSetup
{
    /// <summary>
    /// The setup wizard's dialog result; it also tells whether the monitoring client was started
    /// from the wizard. Closing resets only the success flag, so the client flag set before
    /// closing survives.
    /// </summary>
    public class WizardViewModelResult : ViewDialogResult
    {
        public WizardViewModelResult() : base(false)
        {
        }

        public bool IsClientStarted { get; set; }
    }
}
