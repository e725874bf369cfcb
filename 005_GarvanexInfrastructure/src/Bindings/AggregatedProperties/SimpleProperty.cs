using System.Collections.Generic;

namespace Garvanex.Infrastructure.Bindings.AggregatedProperties
{
    /// <summary>
    /// One edited value that is read from an item and saved back to it. IsChanged tells whether
    /// the value differs from the one last read.
    /// </summary>
    public abstract class SimpleProperty<T>
    {
        private T _value;
        private T _readValue;

        public T Value
        {
            get { return _value; }
            set
            {
                if (EqualityComparer<T>.Default.Equals(_value, value))
                {
                    return;
                }
                _value = value;
                OnValueChanged();
            }
        }

        public virtual bool IsChanged
        {
            get { return !EqualityComparer<T>.Default.Equals(_value, _readValue); }
        }

        /// <summary>
        /// Takes the value from the item; it becomes the unchanged state.
        /// </summary>
        public void Read(object item)
        {
            _readValue = GetValue(item);
            Value = _readValue;
        }

        public void Save(object item)
        {
            SetValue(item, _value);
            _readValue = _value;
        }

        /// <summary>
        /// Back to the type's default value, with nothing read.
        /// </summary>
        public void Reset()
        {
            _readValue = default(T);
            Value = default(T);
        }

        protected abstract T GetValue(object item);

        protected abstract void SetValue(object item, T value);

        protected virtual void OnValueChanged()
        {
        }
    }
}
