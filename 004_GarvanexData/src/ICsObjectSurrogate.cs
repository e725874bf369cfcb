/*
 * Exposes two read-only boolean flags on an object, IsDefault and ShowIcon.
 */
namespace Garvanex.Data;

public interface ICsObjectSurrogate
{
	bool IsDefault { get; }
	bool ShowIcon { get; }
}
