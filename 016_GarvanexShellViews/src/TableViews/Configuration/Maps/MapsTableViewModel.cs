using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Shell.Data;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Views.DetailViews;

namespace Garvanex.Shell.Views.TableViews.Configuration.Maps
{
    [Id("{105167D5-0E30-409E-A2A9-68DFB7AE781E}")]
    public class MapsTableViewModel : ConfigurationResourceTableViewModel<MapsTableItem>
    {
        public MapsTableViewModel()
        {
            this.UpdateFilters();

            this.Actions.Add(new UserAction(this.ExecuteCreateCommand, null)
            {
                Restrictions = { new ObjectTypesRestriction(CSObjectTypes.Map) },
                Text = ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.Map).NewItemCommandTitle,
                ActionType = UserActionType.Create,
                IsDefault = true
            });
            this.AddDefaultEditAction();
            this.AddDefaultDeleteAction();
        }

        private void ExecuteCreateCommand()
        {
            var viewResult = Utils.CreateResource<Map>(new ResourceContext { ParentGroup = this.Context.ParentGroup });
            this.ProcessResult(viewResult);
        }

        public override IList<MapsTableItem> GetResourceData()
        {
            EntitySet entitySet = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes> { CSObjectTypes.Map, CSObjectTypes.GeoMap, CSObjectTypes.MapGroup, CSObjectTypes.MapItem });
            if (entitySet == null)
            {
                return null;
            }

            var tableItems = new List<MapsTableItem>();
            tableItems.AddRange(entitySet.GetEntityMap<Map>().Select(x => new MapsTableItem(x.Value)));
            tableItems.AddRange(entitySet.GetEntityMap<GeoMap>().Select(x => new MapsTableItem(x.Value)));
            tableItems.AddRange(entitySet.GetEntityMap<MapGroup>().Select(x => new MapsTableItem(x.Value)));
            return tableItems;
        }
    }
}
