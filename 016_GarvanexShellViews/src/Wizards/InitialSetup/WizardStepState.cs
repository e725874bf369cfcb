/*
 * Lists the outcomes of an initial setup step, with Unknown at zero.
 */
namespace Garvanex.Shell.Views.Wizards.InitialSetup
{
	public enum WizardStepState
	{
		Unknown = 0,
		Completed,
		Cancelled,
		Skipped,
		Failed
	}
}
