using System.Windows.Forms;

namespace Garvanex.Infrastructure.Ui
{
    /// <summary>
    /// A control that holds its child controls in an inner panel.
    /// </summary>
    public interface IPanelHolder
    {
        Panel Panel { get; }
    }
}
