/*
 * Pairs a read-only value with an IsSelected flag that raises PropertyChanged, giving bindable
 * selection state alongside the value.
 */
using System.ComponentModel;
using Garvanex.Infrastructure.Annotations;

namespace Garvanex.Infrastructure.Bindings
{
	public class Selectable<T> : INotifyPropertyChanged
	{
		private bool _isSelected;

		private readonly T _value;

		public Selectable(T value)
		{
			_value = value;
		}

		[UsedImplicitly]
		public bool IsSelected
		{
			get
			{
				return _isSelected;
			}
			set
			{
				// Assigning the current value again raises nothing.
				if (value != _isSelected)
				{
					_isSelected = value;
					OnPropertyChanged("IsSelected");
				}
			}
		}

		public T Value
		{
			get
			{
				return _value;
			}
		}

		#region Event Members

		public event PropertyChangedEventHandler PropertyChanged;

		[NotifyPropertyChangedInvocator]
		protected virtual void OnPropertyChanged(string propertyName)
		{
			// The local copy keeps a handler removed between the null check and the call from
			// causing a NullReferenceException.
			var handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion
	}
}
