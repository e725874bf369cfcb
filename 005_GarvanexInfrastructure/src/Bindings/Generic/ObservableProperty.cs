/*
 * Holds one value of T, routes changes through the base class's SetProperty, and exposes the value
 * untyped through the non-generic interface.
 */
using Garvanex.Infrastructure.Annotations;

namespace Garvanex.Infrastructure.Bindings.Generic
{
	public class ObservableProperty<T> : PropertyChangedNotifier, IObservableProperty<T>
    {
		private T _value;

		[UsedImplicitly]
		public ObservableProperty()
		{
		}

		[UsedImplicitly]
		public ObservableProperty(T value)
		{
			_value = value;
		}

		#region IObservableProperty<T> Members

		[UsedImplicitly]
		public T Value
		{
			get
			{
				return _value;
			}
			set
			{
				SetProperty(ref _value, value);
			}
		}

		object IObservableProperty.Value
		{
			get
			{
				return Value;
			}
			set
			{
				// The cast throws InvalidCastException for a value that isn't a T.
				Value = (T) value;
			}
		}

		#endregion
	}
}
