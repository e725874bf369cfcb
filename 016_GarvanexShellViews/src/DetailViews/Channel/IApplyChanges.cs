/*
 * Declares one change-applying method that returns a bool.
 */
namespace Garvanex.Shell.Views.DetailViews.Channel
{
	public interface IApplyChanges
	{
		bool ApplyChanges();
	}
}
