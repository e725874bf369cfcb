/*
 * Extends ObservableCollection with bulk add, remove, replace and reset operations that raise one
 * Reset notification instead of one event per item. Each SupressNotifications scope increments the
 * counter _supressNotifications, and while it is above zero the overridden OnCollectionChanged and
 * OnPropertyChanged drop every event. Disposing the last scope brings the counter to zero and
 * calls RaiseReset, which announces Count, Item[] and a Reset. The bulk methods edit the inner
 * Items list directly.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace CSM.Common
{
	public class BindingCollection<T>: ObservableCollection<T>
	{
		public BindingCollection() { }

		public BindingCollection(IEnumerable<T> collection): base(collection) { }

		public void RaiseReset()
		{
			// Inside a scope this does nothing; the outermost scope's Dispose calls it once the
			// counter reaches zero.
			if(_supressNotifications > 0)
				return;

			OnPropertyChanged("Count");
			OnPropertyChanged("Item[]");
			OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
		}

		public IDisposable SuppressNotifications()
		{
			return new SupressNotifications(this);
		}

		public virtual void RemoveRange(IEnumerable<T> collection)
		{
			CheckReentrancy();

			using(new SupressNotifications(this))
			{
				foreach(var item in collection)
				{
					// Removes only the first occurrence of each item and silently skips missing
					// ones; e.g. removing [a] from [a, b, a] leaves [b, a].
					var index = Items.IndexOf(item);
					if(index >= 0)
						Items.RemoveAt(index);
				}
			}
		}

		public void AddRange(IEnumerable<T> collection)
		{
			CheckReentrancy();

			using(new SupressNotifications(this))
			{
				foreach(var item in collection)
					Items.Add(item);
			}
		}

		public void ReplaceRange(IEnumerable<T> remove, IEnumerable<T> add)
		{
			// The outer scope keeps the counter above zero across both inner scopes, so removal
			// and addition together produce one Reset.
			using(new SupressNotifications(this))
			{
				RemoveRange(remove);
				AddRange(add);
			}
		}

		public void Reset(IEnumerable<T> collection = null)
		{
			CheckReentrancy();

			using(new SupressNotifications(this))
			{
				Items.Clear();

				if(collection == null)
					return;

				foreach(var item in collection)
					Items.Add(item);
			}
		}

		public T Find(Predicate<T> match)
		{
			if(match == null)
				throw new ArgumentNullException();

			for(var i = 0; i < Count; ++i)
				if(match(Items[i]))
					return Items[i];

			return default(T);
		}


		public sealed class SupressNotifications: IDisposable
		{
			public SupressNotifications(BindingCollection<T> collection)
			{
				this._collection = collection;
				++_collection._supressNotifications;
			}

			public void Dispose()
			{
				// A second Dispose returns here, so the counter is decremented only once per
				// scope.
				if(_disposed)
					return;

				if(--_collection._supressNotifications == 0)
					_collection.RaiseReset();

				_disposed = true;
			}

			readonly BindingCollection<T> _collection;
			bool _disposed;
		}

		protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			if(_supressNotifications > 0)
				return;

			base.OnCollectionChanged(e);
		}

		protected override void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			if(_supressNotifications > 0)
				return;

			base.OnPropertyChanged(e);
		}

		protected void OnPropertyChanged(string propertyName)
		{
			OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
		}

		protected override void ClearItems()
		{
			CheckReentrancy();

			if(Count > 0)
			{
				Items.Clear();
				RaiseReset();
			}
		}

		int _supressNotifications = 0;
	}
}
