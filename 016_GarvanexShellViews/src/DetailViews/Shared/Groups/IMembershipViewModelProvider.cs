/*
 * Lets a view get a membership view model from any object that implements it.
 */
namespace Garvanex.Shell.Views.DetailViews.Shared.Groups
{
	public interface IMembershipViewModelProvider
	{
		MembershipViewModel MembershipViewModel { get; }
	}
}
