using CSM.Common;

namespace CSM.Controls.MVVM
{
	/// <summary>
	/// Base of the view models that views bind to.
	/// </summary>
	public abstract class ViewModel : NotifyPropertyChanged
	{
	}
}
