/*
 * Orders enum values, including values of different enum types, so mixed collections can be
 * sorted.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Garvanex.Infrastructure.Utililities
{
    public class EnumComparer : IComparer, IComparer<Enum>
    {
        #region Fields

        public static readonly EnumComparer Default = new EnumComparer();

        #endregion


        #region Class Methods

        public int Compare(object x, object y)
        {
            // Arguments that are not enums become null through 'as' and sort before every enum
            // value.
            return Compare(x as Enum, y as Enum);
        }

        public int Compare(Enum x, Enum y)
        {
            if (x == null && y == null)
                return 0;

            if (x == null)
                return -1;

            if (y == null)
                return 1;

            // Values of different enum types are ordered by their types first. Only values of the
            // same type reach CompareTo, which orders by underlying value and would throw for
            // different types.
            int result = TypeComparer.Default.Compare(x.GetType(), y.GetType());

            if (result != 0)
                return result;

            return x.CompareTo(y);
        }

        #endregion
    }
}
