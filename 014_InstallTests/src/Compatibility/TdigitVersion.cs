/*
 * Three-part version ordered by major, then minor, then build; the supported-OS lists use it.
 */
using System;
using System.Collections.Generic;


namespace Install.Tests.Compatibility
{
    public class TdigitVersion : IComparable<object>
    {
        private int _nMajor;
        private int _nMinor;
        private int _nBuild;

        public TdigitVersion(int Major, int Minor, int Build)
        {
            _nMajor = Major;
            _nMinor = Minor;
            _nBuild = Build;
        }

        /// <summary>
        /// Builds a new list on each call, so changing the result does not change the version.
        /// </summary>
        public List<int> GetAs()
        {
            List<int> result = new List<int>();
            result.Add(_nMajor);
            result.Add(_nMinor);
            result.Add(_nBuild);

            return result;
        }

        /// <summary>
        /// Compares part by part and stops at the first difference: 6.2.1 against 6.3.0 returns -1
        /// because minor 2 &lt; 3, and build is never checked. Null counts as lower (returns 1),
        /// any other type throws ArgumentException, and the only results are -1, 0 and 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null) return 1;

            int[] csCurrentInt = { _nMajor, _nMinor, _nBuild };
            TdigitVersion o = obj as TdigitVersion;
            if (o != null)
            {
                int[] currentInt = {o._nMajor, o._nMinor, o._nBuild};

                for (int i = 0; i < csCurrentInt.Length; i++)
                {
                    int a = csCurrentInt[i];
                    int b = currentInt[i];
                    if (a != b)
                         {return a > b ? 1 : -1;}
                }
                return 0;
            }
            throw new ArgumentException("Object is not a TdigitVersion");
        }
    }
}
