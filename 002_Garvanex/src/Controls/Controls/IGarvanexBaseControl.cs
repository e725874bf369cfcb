namespace Garvanex.Controls.Controls
{
    /// <summary>
    /// Represent a <see cref="IGarvanexBaseControl"/> interface.
    /// </summary>
    public interface IGarvanexBaseControl
    {
        /// <summary>
        /// Gets the properties of GARVANEX.
        /// </summary>
        GarvanexBaseControlProperties GarvanexControlProperties { get; }
    }
}
