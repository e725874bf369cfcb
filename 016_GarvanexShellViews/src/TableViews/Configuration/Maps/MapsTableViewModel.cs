/*
 * Lists maps, geographic maps and map groups together. GeoMap and MapGroup are extra listed types,
 * read in the same call as Map. CreateItems appends their rows after the map rows, geographic maps
 * first.
 */
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;

namespace Garvanex.Shell.Views.TableViews.Configuration.Maps
{
    [Id("{105167D5-0E30-409E-A2A9-68DFB7AE781E}")]
    public class MapsTableViewModel : ConfigurationObjectsTableViewModel<MapsTableItem, Map>
    {
        public MapsTableViewModel()
            : base(x => new MapsTableItem(x), CSObjectTypes.GeoMap, CSObjectTypes.MapGroup)
        {
            // Enabled only with the Maps feature.
            IsEnabled = Globals.Features.Contains(Feature.Maps);
        }

        protected override IEnumerable<MapsTableItem> CreateItems(EntitySet entitySet)
        {
            return base.CreateItems(entitySet)
                .Concat(entitySet.GetEntityMap<GeoMap>().Select(x => new MapsTableItem(x.Value)))
                .Concat(entitySet.GetEntityMap<MapGroup>().Select(x => new MapsTableItem(x.Value)));
        }
    }
}
