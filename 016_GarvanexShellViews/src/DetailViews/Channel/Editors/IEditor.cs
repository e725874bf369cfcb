/*
 * Declares an editor contract with one step that refreshes it and one that accepts it.
 */
namespace Garvanex.Shell.Views.DetailViews.Channel.Editors
{
	public interface IEditor
	{
		void Refresh();
		void Accept();
	}
}
