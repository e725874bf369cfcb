/*
 * Holds lists of supported OS versions and answers whether a running version is listed, or is at
 * least the minimum. The base class keeps an ordered list filled through Add, and each derived
 * class only fills that list in its constructor. NotOlder reads only the first entry, so the first
 * version added acts as the minimum and the rest matter only to Lookup.
 */
using System;
using System.Collections.Generic;

namespace Install.Tests.Compatibility
{
    public class supportedOS
    {
        List<TdigitVersion> _supportedList;

        /// <summary>
        /// Exact match against any entry: 6.3.1 is found, but 6.3.3 is not, even though it is newer
        /// than listed entries.
        /// </summary>
        public bool Lookup(TdigitVersion version)
        {
            foreach (var i in _supportedList)
            {
                if (i.CompareTo (version) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when the first entry is equal to or older than version. With the client list
        /// starting at 6.1.0, version 6.1.1 gives -1 and passes, 6.0.2 gives 1 and fails, and
        /// 11.0.0 passes although unlisted. An empty list makes the indexer throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public bool NotOlder(TdigitVersion version)
        {
            if ((_supportedList[0].CompareTo(version) == -1) || (_supportedList[0].CompareTo(version) == 0))
                return true;
            return false;
        }

        public supportedOS()
        {
            _supportedList = new List<TdigitVersion>();
        }
        ~supportedOS()
        {}


        /// <summary>
        /// Null is ignored silently; anything that is not a TdigitVersion throws.
        /// </summary>
        public void Add(object obj)
        {
            if (obj == null) return;

            TdigitVersion o = obj as TdigitVersion;
            if (o != null)
                _supportedList.Add(o);
            else
                throw new ArgumentException("argument is not TdigitVersion");
        }

        /// <summary>
        /// Appends in the given order, which keeps the first element as the minimum that NotOlder
        /// checks.
        /// </summary>
        public void Add(List<TdigitVersion> obj)
        {
            if (obj == null) return;

                _supportedList.AddRange(obj);
        }
       
    }

    public class installerCompatOS : supportedOS
    {
        public installerCompatOS()
        {
            List<TdigitVersion> csCompatList = new List<TdigitVersion>();            
            csCompatList.Add(new TdigitVersion(6, 1, 0));
            csCompatList.Add(new TdigitVersion(6, 1, 1));
            csCompatList.Add(new TdigitVersion(6, 2, 0));
            csCompatList.Add(new TdigitVersion(6, 2, 1));
            csCompatList.Add(new TdigitVersion(6, 2, 2));
            csCompatList.Add(new TdigitVersion(6, 3, 0));
            csCompatList.Add(new TdigitVersion(6, 3, 1));
            csCompatList.Add(new TdigitVersion(6, 3, 2));
            csCompatList.Add(new TdigitVersion(10, 0, 0));
            csCompatList.Add(new TdigitVersion(10, 0, 1));
            csCompatList.Add(new TdigitVersion(10, 0, 2));
            Add(csCompatList);
        }
    }

    public class clientCompatOS : supportedOS
    {
        public clientCompatOS()
        {
            List<TdigitVersion> csCompatList = new List<TdigitVersion>();            
            csCompatList.Add(new TdigitVersion(6, 1, 0));
            csCompatList.Add(new TdigitVersion(6, 1, 1));
            csCompatList.Add(new TdigitVersion(6, 2, 0));
            csCompatList.Add(new TdigitVersion(6, 2, 1));
            csCompatList.Add(new TdigitVersion(6, 2, 2));
            csCompatList.Add(new TdigitVersion(6, 3, 0));
            csCompatList.Add(new TdigitVersion(6, 3, 1));
            csCompatList.Add(new TdigitVersion(6, 3, 2));
            csCompatList.Add(new TdigitVersion(10, 0, 0));
            csCompatList.Add(new TdigitVersion(10, 0, 1));
            csCompatList.Add(new TdigitVersion(10, 0, 2));
            Add(csCompatList);
        }
    }

    /// <summary>
    /// Starts one minor version higher than the client list, so 6.1.x on a server edition fails
    /// NotOlder.
    /// </summary>
    public class clientCompatServerOS : supportedOS
    {
        public clientCompatServerOS()
        {
            List<TdigitVersion> csCompatList = new List<TdigitVersion>();            
            csCompatList.Add(new TdigitVersion(6, 2, 0)); //2012 server (non R2)
            csCompatList.Add(new TdigitVersion(6, 2, 1));
            csCompatList.Add(new TdigitVersion(6, 2, 2));
            csCompatList.Add(new TdigitVersion(6, 3, 0));
            csCompatList.Add(new TdigitVersion(6, 3, 1));
            csCompatList.Add(new TdigitVersion(6, 3, 2));
            csCompatList.Add(new TdigitVersion(10, 0, 0));
            csCompatList.Add(new TdigitVersion(10, 0, 1));
            csCompatList.Add(new TdigitVersion(10, 0, 2));
            Add(csCompatList);
        }
    }
}
