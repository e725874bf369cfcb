/*
 * Table items backed by an ICSObject, with an integer id and flags for created and updated.
 */
using CentralServer;

namespace Garvanex.Shell.Views.TableViews
{
	public interface IVersionableCsObjectTableItem : ITableItem
	{
		bool IsCreated { get; }
		bool IsUpdated { get; }
		int Id { get; }
		ICSObject CsObject { get; }
	}
}
