namespace Garvanex.Migration
{
    /// <summary>
    /// Source of the objects to import: Fill adds each source object to the migration context
    /// (MigrationContext.AddSource) and sets the source server.
    /// </summary>
    public interface ISourceDataProvider
    {
        void Fill();
    }
}
