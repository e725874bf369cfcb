using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Shell.Views.Wizards.MultipleDevices
{
    /// <summary>
    /// A page of the multiple devices dialog; it names the grid the page works on.
    /// </summary>
    public abstract class MultipleDevicesPageViewModel : CommandViewModel
    {
        public abstract MultipleDeviceGridViewType MultipleDeviceGridViewType { get; }

        /// <summary>
        /// Registers the command and hands it back, so a page can keep it in a typed field.
        /// </summary>
        protected new ICommand RegisterCommand(ICommand command)
        {
            base.RegisterCommand(command);
            return command;
        }

        public new void NotifyCommands()
        {
            base.NotifyCommands();
        }
    }
}
