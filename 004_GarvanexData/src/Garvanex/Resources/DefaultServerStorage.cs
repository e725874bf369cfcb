using CentralServer;
using Garvanex.Data;

namespace Garvanex.Data
{
    /// <summary>
    /// Default storage of the server.
    /// </summary>
    public class DefaultServerStorage : ServerStorage, ICsObjectSurrogate
    {
        /// <summary>
        /// Gets or sets value that indicates that this is a default storage for CS.
        /// </summary>
        public bool IsDefault { get; set; }

        /// <summary>
        /// Gets or sets value that indicates that an icon reserved for default storage has to be displayed.
        /// </summary>
        public bool ShowIcon { get; set; }

        /// <summary>
        /// Gets whether this is a system object.
        /// </summary>
        public override bool IsSystemObject
        {
            // Ids up to and including LastSystemObjectId count as system objects; for example with
            // a limit of 10, ids 1 to 10 are system objects and 11 is not.
            get { return Id <= LastSystemObjectId; }
        }

        /// <summary>
        ///  Creates clone version of this instance.
        /// </summary>
        /// <returns>Clone version of this instance.</returns>
        public override object Clone()
        {
            // The clone copies only these five properties; any other ServerStorage state is left
            // at its default in the copy.
            return new DefaultServerStorage
            {
                Id = Id,
                IsDefault = IsDefault,
                ServerId = ServerId,
                ShowIcon = ShowIcon,
                Title = Title
            };
        }
    }
}
