/*
 * Delegate that takes an update request and returns an update result.
 */
using CentralServer;

namespace Garvanex.Data
{
	public delegate UpdateResult UpdateObjects(UpdateRequest request);
}
