/*
 * Re-raises any change of the wrapped value as PropertyChanged with an empty name, meaning all
 * properties.
 */
using System.ComponentModel;

namespace Garvanex.Infrastructure.Bindings
{
	public class SelectableOfNotifyPropertyChanged<T> : Selectable<T> where T : INotifyPropertyChanged
	{
		public SelectableOfNotifyPropertyChanged(T value) : base(value)
		{
            value.PropertyChanged += (o, e) => OnPropertyChanged("");
		}
	}
}
