using Garvanex.Controls.Grids;
using CentralServer;

namespace Garvanex.Shell.Views.TableViews.Configuration.Maps
{
    /// <summary>
    /// Represents a base class for map table derived types.
    /// </summary>
    public class MapsTableItem : ResourceTableItem
    {
        
        /// <summary>
        /// One constructor per map resource kind; each passes the resource unchanged to the
        /// ResourceTableItem base.
        /// </summary>
        public MapsTableItem(GeoMap map) : base(map)
        {
        }

        public MapsTableItem(Map map) : base(map)
        {
        }

        public MapsTableItem(MapGroup group)
            : base(group)
        {
        }
    }
}
