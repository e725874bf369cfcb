namespace Garvanex.Controls.Editors
{
    /// <summary>
    ///     Used to specify the enum's orientation.
    /// </summary>
    public enum Orientation
    {
        /// <summary>
        /// Enum horizontal orientation.
        /// </summary>
        Horizontal,

        /// <summary>
        /// Enum vertical orientation.
        /// </summary>
        Vertical
    }
}
