using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Shell.Data;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Views.DetailViews;

namespace Garvanex.Shell.Views.TableViews.Configuration.FailoverClusters
{
    [Id("{AF76587E-A730-46B8-8EB9-74FFF4288189}")]
    public class FailoverClustersTableViewModel : ConfigurationResourceTableViewModel<FailoverClustersTableItem>
    {
        public FailoverClustersTableViewModel()
        {
            this.UpdateFilters();

            this.Actions.Add(new UserAction(this.ExecuteCreateCommand, null)
            {
                Restrictions = { new ObjectTypesRestriction(CSObjectTypes.FailoverCluster) },
                Text = ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.FailoverCluster).NewItemCommandTitle,
                ActionType = UserActionType.Create,
                IsDefault = true
            });
            this.AddDefaultEditAction();
            this.AddDefaultDeleteAction();
        }

        private void ExecuteCreateCommand()
        {
            var viewResult = Utils.CreateResource<FailoverCluster>(new ResourceContext { ParentGroup = this.Context.ParentGroup });
            this.ProcessResult(viewResult);
        }

        public override IList<FailoverClustersTableItem> GetResourceData()
        {
            EntitySet entitySet = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes> { CSObjectTypes.FailoverCluster, CSObjectTypes.MapItem });
            if (entitySet == null)
            {
                return null;
            }

            var tableItems = new List<FailoverClustersTableItem>();
            tableItems.AddRange(entitySet.GetEntityMap<FailoverCluster>().Select(x => new FailoverClustersTableItem(x.Value)));
            return tableItems;
        }
    }
}
