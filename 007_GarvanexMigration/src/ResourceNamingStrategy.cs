using static Garvanex.Infrastructure.Utililities.CollectionHelpers;
using Garvanex.Migration.Properties;

namespace Garvanex.Migration
{
    /// <summary>
    /// Builds candidate names for copied items, adding an index and, when set, the source server
    /// name so that retries with a higher index yield distinct names.
    /// </summary>
    public class ResourceNamingStrategy : IUniquenessStrategy<string>
    {
        /// <summary>
        /// Gets or sets the name of the server.
        /// </summary>
        /// <value>
        /// The name of the server.
        /// </value>
        public string ServerName
        {
            get; set;
        }

        /// <summary>
        /// Gets the next item.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public string GetNextItem(string name, int index)
        {
            // A blank or whitespace server name falls back to the format without the server part.
            if (!string.IsNullOrWhiteSpace(ServerName))
            {
                return string.Format(Resources.ResourceNamingStrategy_GetNextItem, name, index, ServerName);
            }
            return string.Format(Resources.ResourceNamingStrategy_GetNextItemName_NoServer, name, index);
        }
    }
}
