/*
 * Supplies a WinForms BindingSource for a list in the initial setup wizard.
 */
using System.Windows.Forms;

namespace Garvanex.Shell.Views.Wizards.InitialSetup
{
	public interface IListViewModel
	{
		BindingSource ItemsSource { get; }
	}
}
