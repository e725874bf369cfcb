/*
 * Dispatches row-collection change events to registered handlers. Adding a handler through
 * AddHandler subscribes this set to that handler's collection once. Each later Add or Remove event
 * on a watched collection then invokes, for every affected row, each handler registered for that
 * collection and that action.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Data.Local
{
    public abstract class DataSet
    {
        private readonly ObservableCollection<IRowCollectionHanlder> _hanlders;
        private readonly IList<IRowCollection> _watchList = new List<IRowCollection>();

        protected DataSet()
        {
            _hanlders = new NonResetableObservableCollection<IRowCollectionHanlder>();
            _hanlders.CollectionChanged += DataCollectionChanged;
        }

        private void DataCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action != NotifyCollectionChangedAction.Add) return;
            // Only the first new item is read, which matches AddHandler adding one handler at a
            // time.
            var handler = (IRowCollectionHanlder )e.NewItems[0];
            Subscribe(handler.Collection);
        }

        protected void AddHandler(IRowCollectionHanlder hanlder)
        {
            _hanlders.Add(hanlder);
        }

        private void Subscribe(IRowCollection rowCollection)
        {
            // Several handlers may share a collection, such as one for Add and one for Remove. The
            // watch list stops the collection being subscribed twice, which would run each handler
            // twice per event.
            if (_watchList.Contains(rowCollection)) return;
            rowCollection.CollectionChanged += MasterCollectionChanged;
            _watchList.Add(rowCollection);
        }

        private void MasterCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // For example, three rows added to a collection with one Add handler and one
                    // Remove handler call the Add handler's delegate three times and the Remove
                    // handler's delegate not at all.
                    foreach (var hanlder in _hanlders.Where(x=>x.Collection == sender && x.Action == e.Action))
                    {
                        foreach (IRow item in e.NewItems)
                        {
                            hanlder.ActionDelegate(item);
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (var hanlder in _hanlders.Where(x=>x.Collection == sender && x.Action == e.Action))
                    {
                        foreach (IRow item in e.OldItems)
                        {
                            hanlder.ActionDelegate(item);
                        }
                    }
                    break;

                case NotifyCollectionChangedAction.Move:
                    //do nothing
                    break;
                // Replace and Reset events throw rather than being ignored.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
