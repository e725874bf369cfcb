namespace Garvanex.Controls.Controls
{
    /// <summary>
    /// Represent a <see cref="IGarvanexControl"/> interface.
    /// </summary>
    public interface IGarvanexControl
    {
        /// <summary>
        /// Gets the properties of GARVANEX.
        /// </summary>
        GarvanexControlProperties GarvanexControlProperties { get; }
    }
}
