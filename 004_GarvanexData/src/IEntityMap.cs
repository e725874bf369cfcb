/*
 * A versioned store of objects by key, with named secondary indices that can be cleared and
 * rebuilt; it can be copied either with its entries or empty.
 */
using System.Collections;
using System.Collections.Generic;

namespace Garvanex.Data;

public interface IEntityMap
{
	int Version { get; set; }

	IDictionary<string, IIndex> Indices { get; }

	void AddObject(object key, object value);
	void RemoveObject(object key);
	void UpdateObject(object key, object value);
	void AddOrUpdateObject(object key, object value);

	ICollection Values { get; }

	IEntityMap Copy();

	void ClearIndices();
	void CreateIndices();

	IEntityMap EmptyCopy();

	object this[object key] { get; }

	bool TryGetValue(object key, out object value);
}
