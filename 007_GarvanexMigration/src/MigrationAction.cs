namespace Garvanex.Migration
{
    /// <summary>
    /// What a migration does with its source object: Add creates a new object on the server,
    /// Merge reuses the matching object the server already holds.
    /// </summary>
    public enum MigrationAction
    {
        Unknown,
        Add,
        Merge
    }
}
