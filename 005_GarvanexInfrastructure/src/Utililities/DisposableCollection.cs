/*
 * Gathers IDisposable objects so they can be disposed together, in reverse order of adding, as
 * nested using blocks would dispose them. Null items are skipped on Add. Dispose runs only once,
 * while DisposeObjects and DisposeAndClear can be called at any time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Garvanex.Infrastructure.Utililities
{
    public class DisposableCollection : IDisposable, IEnumerable<IDisposable>
    {
        #region Fields

        private readonly IList<IDisposable> _list;
        private bool _isDisposed;

        #endregion

        #region Class Methods

        public DisposableCollection()
        {
            _list = new List<IDisposable>();
        }

        public bool IsDisposed
        {
            get { return _isDisposed; }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Later calls do nothing, and the items stay in the list after disposal.
        /// </summary>
        public void Dispose()
        {
            if (_isDisposed)
                return;

            DisposeObjects();

            _isDisposed = true;
        }

        #endregion

        #region IEnumerable<IDisposable> Members

        public IEnumerator<IDisposable> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region Class Methods

        public void Add(IDisposable item)
        {
            if (item == null)
                return;
            _list.Add(item);
        }

        public void Add(IEnumerable<IDisposable> items)
        {
            if (items == null)
                return;
            foreach (IDisposable item in items)
                Add(item);
        }

        public void Clear()
        {
            _list.Clear();
        }

        /// <summary>
        /// Disposes and then empties the list, so the collection can be refilled and reused.
        /// </summary>
        public void DisposeAndClear()
        {
            DisposeObjects();
            Clear();
        }

        /// <summary>
        /// LINQ's Reverse iterates a copy, so the stored order is unchanged. Items are not removed,
        /// so calling this again disposes them again.
        /// </summary>
        public void DisposeObjects()
        {
            foreach (IDisposable obj in _list.Reverse())
                obj.Dispose();
        }

        #endregion
    }
}
