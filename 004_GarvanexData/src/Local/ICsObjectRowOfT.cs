/*
 * Narrows CsObject to T; the out modifier lets a row of a derived type be used where a row of its
 * base type is expected.
 */
using CentralServer;

namespace Garvanex.Data.Local
{
	public interface ICsObjectRow<out T> : ICsObjectRow, IRow where T : ICSObject
	{
		T CsObject { get; }
	}
}
