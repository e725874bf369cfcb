/*
 * Holds one untyped value and raises a change notification for `Value` through `SetProperty` when
 * a new value is set.
 */
namespace Garvanex.Infrastructure.Bindings
{
    public class ObservableProperty :
        PropertyChangedNotifier,
        IObservableProperty
    {
        private object _value;

        public object Value
        {
            get { return this._value; }

            set { this.SetProperty(ref this._value, value, "Value"); }
        }
    }
}
