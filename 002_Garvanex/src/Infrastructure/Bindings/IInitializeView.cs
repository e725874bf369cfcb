using System.Drawing;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// A view that sizes itself before its dialog shows it.
    /// </summary>
    public interface IInitializeView
    {
        void InitializeView(Size proposedSize, Size maximumSize);

        Size InitialSize { get; }
    }
}
