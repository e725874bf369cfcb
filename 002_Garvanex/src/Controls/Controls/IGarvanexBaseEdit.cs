namespace Garvanex.Controls.Controls
{
    /// <summary>
    /// Represent an <see cref="IGarvanexBaseEdit"/> interface.
    /// </summary>
    public interface IGarvanexBaseEdit
    {
        /// <summary>
        /// Gets the properties of GARVANEX.
        /// </summary>
        GarvanexBaseEditProperties GarvanexControlProperties { get; }
    }
}
