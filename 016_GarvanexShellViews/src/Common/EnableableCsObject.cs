using System;
using CentralServer;

namespace Garvanex.Shell.Views.Common
{
    /// <summary>
    /// An object and the accessors of its on/off flag; a clone works on a copy of the object.
    /// </summary>
    public class EnableableCsObject<T> : IEnableableCsObject where T : class, ICSObject
    {
        private readonly T _csObject;
        private readonly Func<T, bool> _getEnabled;
        private readonly Action<T, bool> _setEnabled;

        public EnableableCsObject(T csObject, Func<T, bool> getEnabled, Action<T, bool> setEnabled)
        {
            _csObject = csObject;
            _getEnabled = getEnabled;
            _setEnabled = setEnabled;
        }

        public bool Enabled
        {
            get { return _getEnabled(_csObject); }
            set { _setEnabled(_csObject, value); }
        }

        public ICSObject CsObject
        {
            get { return _csObject; }
        }

        public object Clone()
        {
            return new EnableableCsObject<T>((T)_csObject.Clone(), _getEnabled, _setEnabled);
        }
    }
}
