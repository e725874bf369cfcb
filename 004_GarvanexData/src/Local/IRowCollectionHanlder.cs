/*
 * Pairs a collection-change action and a row collection with a delegate that takes one row.
 */
using System;
using System.Collections.Specialized;

namespace Garvanex.Data.Local;

public interface IRowCollectionHanlder
{
	NotifyCollectionChangedAction Action { get; }
	IRowCollection Collection { get; }
	Action<IRow> ActionDelegate { get; }
}
