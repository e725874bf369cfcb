using System.Collections.Generic;
using CSM.Common.Extensions;

namespace CSM.Common
{
	/// <summary>
	/// A binding collection that keeps its items in comparer order: an added item goes to its
	/// sorted place, after the items the comparer calls equal. Reset keeps the order it is given.
	/// </summary>
	public class SortedBindingCollection<T>: BindingCollection<T>
	{
		readonly IComparer<T> _comparer;

		public SortedBindingCollection(IComparer<T> comparer)
		{
			_comparer = comparer ?? Comparer<T>.Default;
		}

		/// <summary>
		/// Takes the item out and adds it again, so that it moves to the place its changed sort key
		/// gives. An item that is not in the collection is ignored.
		/// </summary>
		public void UpdateItem(T item)
		{
			var index = IndexOf(item);
			if(index < 0)
				return;

			RemoveItem(index);
			Add(item);
		}

		protected override void InsertItem(int index, T item)
		{
			var position = Items.BinarySearch(item, _comparer);
			if(position < 0)
				position = ~position;

			base.InsertItem(position, item);
		}
	}
}
