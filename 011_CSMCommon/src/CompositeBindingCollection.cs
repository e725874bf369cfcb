/*
 * Presents several source sequences as one enumerable that yields the items of each source, in the
 * order the sources were added. Change notifications are forwarded from sources that implement
 * INotifyCollectionChanged. Adding or removing a source raises a Reset, because the combined
 * contents change as a whole.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace CSM.Common
{
	public class CompositeBindingCollection<TItem>: IEnumerable<TItem>, INotifyCollectionChanged
	{
		readonly List<IEnumerable<TItem>> _sources = new List<IEnumerable<TItem>>();

		public void AddSource(IEnumerable<TItem> source)
		{
			if(source == null)
				throw new ArgumentNullException();

			// The same source instance may be added only once.
			if(_sources.Contains(source))
				throw new InvalidOperationException();

			_sources.Add(source);

			var sourceNotify = source as INotifyCollectionChanged;
			if(sourceNotify != null)
				sourceNotify.CollectionChanged += OnSourceCollectionChanged;

			OnCollectionChanged();
		}

		public void RemoveSource(IEnumerable<TItem> source)
		{
			if(source == null)
				throw new ArgumentNullException();

			if(!_sources.Remove(source))
				throw new ArgumentException();

			var sourceNotify = source as INotifyCollectionChanged;
			if(sourceNotify != null)
				sourceNotify.CollectionChanged -= OnSourceCollectionChanged;

			OnCollectionChanged();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return CreateEnumerator();
		}

		public IEnumerator<TItem> GetEnumerator()
		{
			return CreateEnumerator();
		}

		public event NotifyCollectionChangedEventHandler CollectionChanged;

		protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e = null)
		{
			if(CollectionChanged != null)
				CollectionChanged(this, e ?? new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		/// <summary>
		/// Add and Remove events are re-raised without the source's index, since an index within
		/// one source is not a position in the combined sequence. Reset becomes a plain Reset, and
		/// other actions such as Replace or Move are forwarded unchanged.
		/// </summary>
		void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			switch(e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					e = new NotifyCollectionChangedEventArgs(e.Action, e.NewItems);
					break;
				case NotifyCollectionChangedAction.Remove:
					e = new NotifyCollectionChangedEventArgs(e.Action, e.OldItems);
					break;
				case NotifyCollectionChangedAction.Reset:
					e = null;
					break;
			}
			OnCollectionChanged(e);
		}

		IEnumerator<TItem> CreateEnumerator()
		{
			foreach(var source in _sources)
				foreach(var item in source)
					yield return item;
		}
	}
}
