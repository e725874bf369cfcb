using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Shell.Data;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Views.DetailViews;

namespace Garvanex.Shell.Views.TableViews.Configuration.VisualGroups
{
    [Id("{E8B969A1-11F8-4C63-A8D1-C134DFDC174E}")]
    public class VisualGroupsTableViewModel : ConfigurationResourceTableViewModel<VisualGroupsTableItem>
    {
        public VisualGroupsTableViewModel()
        {
            this.UpdateFilters();

            this.Actions.Add(new UserAction(this.ExecuteCreateCommand, null)
            {
                Restrictions = { new ObjectTypesRestriction(CSObjectTypes.VisualGroup) },
                Text = ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.VisualGroup).NewItemCommandTitle,
                ActionType = UserActionType.Create,
                IsDefault = true
            });
            this.AddDefaultEditAction();
            this.AddDefaultDeleteAction();
        }

        private void ExecuteCreateCommand()
        {
            var viewResult = Utils.CreateResource<VisualGroup>(new ResourceContext { ParentGroup = this.Context.ParentGroup });
            this.ProcessResult(viewResult);
        }

        public override IList<VisualGroupsTableItem> GetResourceData()
        {
            EntitySet entitySet = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes> { CSObjectTypes.VisualGroup, CSObjectTypes.MapItem });
            if (entitySet == null)
            {
                return null;
            }

            var tableItems = new List<VisualGroupsTableItem>();
            tableItems.AddRange(entitySet.GetEntityMap<VisualGroup>().Select(x => new VisualGroupsTableItem(x.Value)));
            return tableItems;
        }
    }
}
