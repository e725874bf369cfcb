/*
 * A secondary index from keys to values, countable by either side, that also finds the keys
 * holding a given value.
 */
using System.Collections;

namespace Garvanex.Data;

public interface IIndex
{
	void Remove(object key);
	void Add(object key, object value);
	void Update(object key, object value);
	void AddOrUpdate(object key, object value);
	int CountByValue(object value);
	int CountByKey(object key);
	IEnumerable GetKeys(object value);
}
