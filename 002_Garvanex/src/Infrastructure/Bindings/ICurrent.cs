using System;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// A data source with a current item that a grid focuses.
    /// </summary>
    public interface ICurrent
    {
        object Current { get; set; }

        event EventHandler CurrentChanged;
    }
}
