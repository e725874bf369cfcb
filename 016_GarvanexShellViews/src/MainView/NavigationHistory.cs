/*
 * Last-in, first-out history: Save pushes an entry and Go pops the most recent one. Go on an empty
 * history throws, as Stack.Pop does, so callers check CanGo first.
 */
using System.Collections.Generic;

namespace Garvanex.Shell.Views.MainView
{
    public class NavigationHistory<T>
    {
        private readonly Stack<T> _history = new Stack<T>();

        public bool CanGo
        {
            get { return _history.Count > 0; }
        }

        public T Go()
        {
            T info = _history.Pop();
            return info;
        }

        public void Save(T item)
        {
            _history.Push(item);
        }

        public void Clear()
        {
            _history.Clear();
        }
    }
}
