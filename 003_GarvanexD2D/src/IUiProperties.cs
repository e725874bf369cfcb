/*
 * UI properties tied to an owning provider, with an Updated event and RaiseUpdated.
 */
using System;

namespace Garvanex.D2D
{
    public interface IUiProperties
    {
        IUiPropertiesProvider Owner { get; }
        event EventHandler Updated;
        void RaiseUpdated();
    }
}
