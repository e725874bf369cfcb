/*
 * Contract for objects whose persisted data can be read, replaced and announced as changed.
 */
using System;

namespace CSM.Common {
    public interface IPersistent {
        event EventHandler PersistentDataChanged;
        object GetPersistentData ();
        void SetPersistentData (object data);
    }
}
