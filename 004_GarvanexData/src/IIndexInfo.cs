/*
 * Describes one named index: it creates the index and reads the value an object is indexed by.
 */
namespace Garvanex.Data;

public interface IIndexInfo
{
	string Name { get; }
	IIndex CreateIndex();
	object GetValue(object @object);
}
