/*
 * Wraps CSObjects in rows, gathers the rows in an observable collection, and pairs a collection
 * with a callback for one kind of collection change. A row holds its object for its whole life and
 * returns the same instance through both the typed and the non-generic interface. The handler
 * converts the typed callback to one that accepts IRow, so non-generic code can invoke it.
 */
using System;
using Garvanex.Data.Properties;
using Garvanex.Infrastructure.Utililities;
using CentralServer;

namespace Garvanex.Data.Local
{
    public class CsObjectRow<T> : ICsObjectRow<T> where T : ICSObject
    {
        /// <summary>
        /// Set once in the constructor and never replaced.
        /// </summary>
        readonly T _object;

        #region ctor
        public CsObjectRow(T @object)
        {
            _object = @object;
        }
        #endregion

        #region functions
        #endregion

        #region properties
        public T CsObject
        {
            get { return _object; }
        }

        /// <summary>
        /// Explicit implementation, so callers that hold only the non-generic ICsObjectRow get the
        /// same instance.
        /// </summary>
        ICSObject ICsObjectRow.CsObject
        {
            get { return _object; }
        }
        
        #endregion
    }

    public class CsObjectRowCollection<TRow> : NonResetableObservableCollection<TRow>, IRowCollection where TRow : ICsObjectRow
    {
        #region ctor
        public CsObjectRowCollection()
        {
        }
        #endregion

        #region functions
        #endregion

        #region properties
        #endregion

    }

    public class CsObjectRowCollectionHandler<TRow> : IRowCollectionHanlder where TRow : ICsObjectRow<ICSObject>
    {
        readonly CsObjectRowCollection<TRow> _master;
        readonly System.Collections.Specialized.NotifyCollectionChangedAction _changedAction;
        readonly Action<IRow> _actionDelegate; 

        public CsObjectRowCollectionHandler(CsObjectRowCollection<TRow> master, 
            System.Collections.Specialized.NotifyCollectionChangedAction changedAction, 
            Action<TRow> action)
        {
            _master = master;
            _changedAction = changedAction;
            // The cast throws InvalidCastException when the handler is invoked with a row that is
            // not a TRow.
            _actionDelegate = x => action((TRow)x);
        }

        public System.Collections.Specialized.NotifyCollectionChangedAction Action
        {
            get { return _changedAction; }
        }

        IRowCollection IRowCollectionHanlder.Collection
        {
            get { return _master; }
        }

        Action<IRow> IRowCollectionHanlder.ActionDelegate
        {
            get { return _actionDelegate; }
        }
    }
}
