/*
 * Exposes a table item's status as a single TableItemStatus value.
 */
namespace Garvanex.Shell.Views.TableViews
{
	public interface IStatusItem
	{
		TableItemStatus TableItemStatus { get; }
	}
}
