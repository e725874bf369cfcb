using System.Linq;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Data
{
    /// <summary>
    /// Implements an uniqueness strategy of ResourceGroup.
    /// </summary>
    public class ResourceNamingStrategy : Garvanex.Infrastructure.Utililities.CollectionHelpers.IUniquenessStrategy<string>
    {
        /// <summary>
        /// Uses a template from <c>Garvanex.Data.Properties.Resources</c>
        /// </summary>
        public string GetNextItem(string name, int index)
        {
            // The output depends wholly on the resource format string, whose placeholder 0 is the
            // name and placeholder 1 the counter.
            return string.Format(Garvanex.Data.Properties.Resources.ResourceNamingStrategy_GetNextItem_Format, name, index);
        }
    }

}
