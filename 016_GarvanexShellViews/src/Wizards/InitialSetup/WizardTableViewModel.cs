using System.ComponentModel;
using System.Linq;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Views.Grids;

namespace Garvanex.Shell.Views.Wizards.InitialSetup
{
    /// <summary>
    /// The table of a setup wizard page: the rows of the wizard's shared list, with a command that
    /// removes the selected rows.
    /// </summary>
    public class WizardTableViewModel<T> : GridViewModel<T> where T : class
    {
        public WizardTableViewModel(BindingList<T> itemsSource)
            : base(itemsSource)
        {
            var deleteCommand = new HardCommand(ExecuteDeleteCommand, CanExecuteDeleteCommand);
            DeleteCommand = deleteCommand;
            RegisterCommand(deleteCommand);
            SelectedItemsChanged += (sender, e) => NotifyCommands();
        }

        public ICommand DeleteCommand { get; private set; }

        private bool CanExecuteDeleteCommand()
        {
            return GetSelectedItems().Any();
        }

        private void ExecuteDeleteCommand()
        {
            foreach (var item in GetSelectedItems().ToList())
            {
                Items.Remove(item);
            }
            SetSelectedItems(null);
        }
    }
}
