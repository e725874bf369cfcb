/*
 * Describes a table filter by its active flag, its enabled flag and its text.
 */
namespace Garvanex.Shell.Views.TableViews
{
	public interface IFilter
	{
		bool IsActive { get; }
		bool IsEnabled { get; }
		string Text { get; }
	}
}
