/*
 * Reads the value array of a multi-value converter as a forward-only cursor. GetNext hands out the
 * elements in order and throws ArgumentException once they run out. FindNotSetOrNull checks
 * whether any value is null or DependencyProperty.UnsetValue.
 */
using System;
using System.Linq;
using System.Windows;

namespace CSM.Common
{
    public class MultiValueConverterValues
    {
        private readonly object[] _values;
        private int _index;

        // ReSharper disable ExceptionNotDocumented
        public MultiValueConverterValues(object[] values)
            // ReSharper restore ExceptionNotDocumented
        {
            // A null array throws here rather than on the first GetNext.
            if(values == null)
            {
                throw new ArgumentException();
            }

            _values = values;
            _index = 0;
        }

        public static bool FindNotSetOrNull(object[] values)
        {
            // ReSharper disable ReturnValueOfPureMethodIsNotUsed
            return values.Any(value => value == null || value == DependencyProperty.UnsetValue);
            // ReSharper restore ReturnValueOfPureMethodIsNotUsed
        }

        public bool FindNotSetOrNull()
        {
            return FindNotSetOrNull(_values);
        }

        public object GetNext()
        {
            if(_index >= _values.Length)
            {
                throw new ArgumentException("Not enough parameters");
            }
            // The post-increment returns the current element and moves to the next, so with two
            // values the third call throws.
            return _values[_index++];
        }

        /// <summary>
        /// Casts the next value. A mismatched type throws InvalidCastException after the cursor has
        /// already advanced.
        /// </summary>
        public T GetNext<T>()
        {
            var value = GetNext();
            // ReSharper disable ExceptionNotDocumented
            return (T)value;
            // ReSharper restore ExceptionNotDocumented
        }
    }
}
