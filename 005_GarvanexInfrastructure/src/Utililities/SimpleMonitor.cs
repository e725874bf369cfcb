/*
 * Reentrancy counter. Enter and Exit adjust a count, raising Locked when it goes from zero to one
 * and Released when it returns to zero. Use and Dispose let a using block pair the two calls.
 */
using System;
using Garvanex.Infrastructure.Annotations;

namespace Garvanex.Infrastructure.Utililities
{
    public class SimpleMonitor : IDisposable
    {
        /// <summary>
        /// An unmatched Exit takes the count to -1. IsBusy is then true, and Released is not
        /// raised.
        /// </summary>
        private int _counter;

        public bool IsBusy 
        {
            get { return _counter == 0 ? false : true; }
        }

        public bool IsFree 
        {
            get { return _counter == 0; }
        }

        public void Dispose()
        {
            Exit();
        }

        /// <summary>
        /// Returns the monitor itself, so disposing the result calls Exit. Each nested using block
        /// adds one to the count.
        /// </summary>
        public IDisposable Use()
        {
            Enter();
            return this;
        }

        public void Enter()
        {
            _counter++;

            if (_counter == 1)
            {
                OnLocked();
            }
        }

        public virtual void Exit()
        {
            _counter--;

            if (_counter == 0)
            {
                OnReleased();
            }
        }

        public event EventHandler Locked;

        protected virtual void OnLocked()
        {
            var handler = Locked;

            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public event EventHandler Released;

        protected virtual void OnReleased()
        {
            var handler = Released;

            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
