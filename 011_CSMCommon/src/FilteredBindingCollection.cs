/*
 * Keeps a filtered copy of an ObservableCollection in step with it: the constructor fills it with
 * the source items passing the predicate, and each source change event is mirrored into the base
 * collection's range operations.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace CSM.Common
{
    public class FilteredBindingCollection<TElement> : BindingCollection<TElement>
    {
        private readonly Func<TElement, bool> _predicate;
        private readonly ObservableCollection<TElement> _source;

        public FilteredBindingCollection(ObservableCollection<TElement> source,
            Func<TElement, bool> predicate)
        {
            _source = source;
            _source.CollectionChanged += source_CollectionChanged;

            _predicate = predicate;
            Reset(_source.Where(_predicate));
        }

        private void source_CollectionChanged(object sender,
            NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Only added items are filtered; removals pass every old item, and a replace
                    // passes all old items while adding only the new ones that pass.
                    AddRange(e.NewItems.Cast<TElement>().Where(_predicate));
                    break;
                case NotifyCollectionChangedAction.Remove:
                    RemoveRange(e.OldItems.Cast<TElement>());
                    break;
                case NotifyCollectionChangedAction.Replace:
                    ReplaceRange(e.OldItems.Cast<TElement>(), e.NewItems.Cast<TElement>().Where(_predicate));
                    break;
                case NotifyCollectionChangedAction.Reset:
                    Reset(_source.Where(_predicate));
                    break;
                // A move changes order but not which items exist, so nothing is passed on.
                case NotifyCollectionChangedAction.Move:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
