using System;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// A view model that refreshes its derived state on request (CommandViewModel).
    /// </summary>
    public interface ISupportUpdate
    {
        event EventHandler Updating;

        bool IsUpdating { get; }

        void Update();
    }
}
