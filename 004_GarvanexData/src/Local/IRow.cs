namespace Garvanex.Data.Local
{
    /// <summary>
    /// One row of a local data set.
    /// </summary>
    public interface IRow
    {
    }
}
