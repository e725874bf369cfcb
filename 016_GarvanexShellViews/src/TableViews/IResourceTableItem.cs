/*
 * Extends a versionable table item with the resource the item shows.
 */
using CentralServer;

namespace Garvanex.Shell.Views.TableViews
{
	public interface IResourceTableItem : IVersionableCsObjectTableItem
	{
		IResource Resource { get; }
	}
}
