/*
 * In-process publish/subscribe hub keyed by message type. Handlers register for a type T, and Send
 * delivers a message to every live handler registered under exactly the compile-time type T.
 * Handlers are stored as WeakAction entries whose IsAlive flag filters delivery and prunes the
 * list on registration. All list changes happen under one lock. Send copies the live handlers and
 * invokes them after releasing the lock, so changes made during a send do not affect that send.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garvanex.Infrastructure.WeakReferences;
using Garvanex.Infrastructure.WeakReferences.Generic;

namespace Garvanex.Infrastructure.Messages
{
    public class Messenger
    {
        #region Fields

        /// <summary>
        /// Lazy creates the shared instance on first access to Default, and its default mode is
        /// thread-safe.
        /// </summary>
        private static readonly Lazy<Messenger> Lazy = new Lazy<Messenger>(() => new Messenger());
        private readonly Dictionary<Type, List<WeakAction>> _listeners = new Dictionary<Type, List<WeakAction>>();
        private readonly object _syncLock = new object();

        #endregion

        #region Properties

        public static Messenger Default
        {
            get { return Lazy.Value; }
        }

        #endregion

        #region Methods

        public void Register<T>(Action<T> action)
        {
            lock (_syncLock)
            {
                var list = GetListeners<T>();
                // Registering the same method again replaces the earlier entry, and dead entries
                // are cleared at the same time. Matching is by method only, so this drops that
                // method's entries for every target.
                list.RemoveAll(x => !x.IsAlive || x.Method == action.Method);
                list.Add(WeakAction<T>.Create(action));
            }
        }

        public void Register<T>(object recipient, Action<T> action)
        {
            lock (_syncLock)
            {
                var list = GetListeners<T>();
                // Only the entry for this recipient and method is replaced. Through IsListener, a
                // static method matches regardless of recipient.
                list.RemoveAll(x => !x.IsAlive || IsListener(x, recipient, action.Method));
                list.Add(WeakAction<T>.Create(recipient, action));
            }
        }

        public void Unregister<T>(Action<T> action)
        {
            lock (_syncLock)
            {
                var list = GetListeners<T>();
                // Removes every registration of this method under T, whatever its recipient.
                list.RemoveAll(x => x.Method == action.Method);
            }
        }

        public void Unregister<T>(object recipient, Action<T> action)
        {
            lock (_syncLock)
            {
                var list = GetListeners<T>();
                list.RemoveAll(x => IsListener(x, recipient, action.Method));
            }
        }

        public void Send<T>(T message)
        {
            List<WeakAction> list;
            lock (_syncLock)
            {
                var listeners = GetListeners<T>();
                list = listeners.Where(x => x.IsAlive).ToList();
            }
            // OfType keeps only WeakAction<T> entries, the form Register stores for this message
            // type.
            foreach (var weakReference in list.OfType<WeakAction<T>>())
            {
                weakReference.Execute(message);
            }
        }

        /// <summary>
        /// True for the listener with this method registered for this recipient; a static method
        /// is held without its recipient, so it is matched by method alone.
        /// </summary>
        private static bool IsListener(WeakAction listener, object recipient, System.Reflection.MethodInfo method)
        {
            return listener.Method == method && (method.IsStatic || ReferenceEquals(listener.Target, recipient));
        }

        /// <summary>
        /// Creates and stores an empty list on first use of a message type, so callers get the live
        /// list they can modify. Every caller here holds _syncLock, because Dictionary and List are
        /// not thread-safe.
        /// </summary>
        private List<WeakAction> GetListeners<T>()
        {
            var messageType = typeof(T);
            List<WeakAction> list;
            if (_listeners.TryGetValue(messageType, out list))
            {
                return list;
            }
            list = new List<WeakAction>();
            _listeners[messageType] = list;
            return list;
        }

        #endregion
    }
}
