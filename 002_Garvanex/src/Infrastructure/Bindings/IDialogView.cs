using System.Windows.Forms;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// A view shown in a dialog: its view model and the buttons that accept or cancel it.
    /// </summary>
    public interface IDialogView
    {
        IDialogViewModel DialogViewModel { get; }

        IButtonControl AcceptButton { get; }

        IButtonControl CancelButton { get; }
    }
}
