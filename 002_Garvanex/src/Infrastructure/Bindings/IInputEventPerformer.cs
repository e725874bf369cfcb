/*
 * Lets an object accept a key press after first saying whether it can handle it.
 */
namespace Garvanex.Infrastructure.Bindings
{
    using System.Windows.Forms;

    /// <summary>
    /// An event enabler.
    /// </summary>
    public interface IInputEventPerformer
    {
        void PerformOnKeyDown(KeyEventArgs e);

        bool CanPerformOnKeyDown(KeyEventArgs e);
    }
}
