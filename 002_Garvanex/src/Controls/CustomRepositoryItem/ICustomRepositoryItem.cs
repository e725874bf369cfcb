namespace Garvanex.Controls.CustomRepositoryItem
{
    /// <summary>
    /// Marks an editor that can push its value as it changes.
    /// </summary>
    public interface ICustomRepositoryItem
    {
        /// <summary>
        /// Gets or sets a value indicating whether instant update or not.
        /// </summary>
        bool IsInstantUpdate { get; set; }
    }
}
