/*
 * Keeps a reference count for each object in a dictionary guarded by a lock. AddRef and ReleaseRef
 * adjust it, UseRef pairs them through a disposable, and the release that drops a count from one
 * removes the entry and raises ObjectRefReleased.
 */
using System;
using System.Collections.Generic;

namespace Garvanex.Infrastructure.Utililities
{
    /// <summary>Counts references to objects; raises ObjectRefReleased when the last one is released.</summary>
    public class RefCounter<T> where T : class
    {
        /// <summary>
        /// Holds only objects with a count of one or more; objects are keys, so two objects count
        /// as one when T's Equals and GetHashCode say they are equal.
        /// </summary>
        private readonly Dictionary<T, int> _counts = new Dictionary<T, int>();

        public class RefEventArgs : EventArgs
        {
            public RefEventArgs(T @object)
            {
                Object = @object;
            }

            public T Object { get; private set; }
        }

        public event EventHandler<RefEventArgs> ObjectRefReleased;

        public void AddRef(T @object)
        {
            lock (_counts)
            {
                int count;
                _counts.TryGetValue(@object, out count);
                _counts[@object] = count + 1;
            }
        }

        public int GetRefCount(T @object)
        {
            lock (_counts)
            {
                int count;
                return _counts.TryGetValue(@object, out count) ? count : 0;
            }
        }

        public void ReleaseRef(T @object)
        {
            lock (_counts)
            {
                int count;
                // Releasing an object that holds no reference does nothing and raises no event.
                if (!_counts.TryGetValue(@object, out count))
                    return;

                if (count > 1)
                {
                    _counts[@object] = count - 1;
                    return;
                }

                _counts.Remove(@object);
            }

            // The event is raised after the lock is left, so handlers do not hold up other threads
            // that add or release references.
            var handler = ObjectRefReleased;
            if (handler != null)
                handler(this, new RefEventArgs(@object));
        }

        /// <summary>Adds a reference and returns a disposable that releases it.</summary>
        public IDisposable UseRef(T @object)
        {
            AddRef(@object);
            return new Releaser(() => ReleaseRef(@object));
        }

        private sealed class Releaser : IDisposable
        {
            private Action _release;

            public Releaser(Action release)
            {
                _release = release;
            }

            public void Dispose()
            {
                // Clearing the action first makes a second Dispose do nothing, so one UseRef
                // releases exactly one reference.
                var release = _release;
                _release = null;
                if (release != null)
                    release();
            }
        }
    }
}
