/*
 * A Resource that keeps the given id and shows the localized unknown-resource title.
 */
using Garvanex.Data.Properties;
using CentralServer;

namespace Garvanex.Data
{
    public sealed class UnknownResource : Resource
    {
        #region ctor
        public UnknownResource(int id)
        {
            Id = id;
            Title = Resources.UnknownResource_Title;
        }
        #endregion
    }
}
