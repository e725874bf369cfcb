/*
 * A dialog result that adds an IsOpenConfigurator flag, passes false to its base constructor and
 * clears the flag on every reset.
 */
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.Wizards.InitialSetup.EventsActions
{
	public class EventActionsWizardViewDialogResult : ViewDialogResult
	{
		public EventActionsWizardViewDialogResult() : base(false)
		{
		}

		public bool IsOpenConfigurator { get; set; }

		protected override void OnReset()
		{
			base.OnReset();
			IsOpenConfigurator = false;
		}
	}
}
