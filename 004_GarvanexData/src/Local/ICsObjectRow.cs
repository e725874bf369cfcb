/*
 * A row that exposes the ICSObject behind it, typed as the base interface.
 */
namespace Garvanex.Data.Local;

using CentralServer;

public interface ICsObjectRow : IRow
{
	ICSObject CsObject { get; }
}
