/*
 * Contract letting outside code ask an object to raise a change notification for a named property.
 */
namespace CSM.Common {
    public interface IRaisePropertyChanged {
        void RaisePropertyChanged (string propertyName);
    }
}
