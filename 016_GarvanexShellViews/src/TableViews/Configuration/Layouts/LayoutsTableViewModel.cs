using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Shell.Data;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Views.DetailViews;

namespace Garvanex.Shell.Views.TableViews.Configuration.Layouts
{
    [Id("{17681732-B634-44E6-914D-798012053B81}")]
    public class LayoutsTableViewModel : ConfigurationResourceTableViewModel<LayoutsTableItem>
    {
        public LayoutsTableViewModel()
        {
            this.UpdateFilters();

            this.Actions.Add(new UserAction(this.ExecuteCreateCommand, null)
            {
                Restrictions = { new ObjectTypesRestriction(CSObjectTypes.Layout) },
                Text = ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.Layout).NewItemCommandTitle,
                ActionType = UserActionType.Create,
                IsDefault = true
            });
            this.AddDefaultEditAction();
            this.AddDefaultDeleteAction();
        }

        private void ExecuteCreateCommand()
        {
            var viewResult = Utils.CreateResource<Layout>(new ResourceContext { ParentGroup = this.Context.ParentGroup });
            this.ProcessResult(viewResult);
        }

        public override IList<LayoutsTableItem> GetResourceData()
        {
            EntitySet entitySet = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes> { CSObjectTypes.Layout, CSObjectTypes.LayoutGroup, CSObjectTypes.MapItem });
            if (entitySet == null)
            {
                return null;
            }

            var tableItems = new List<LayoutsTableItem>();
            tableItems.AddRange(entitySet.GetEntityMap<Layout>().Select(x => new LayoutsTableItem(x.Value)));
            tableItems.AddRange(entitySet.GetEntityMap<LayoutGroup>().Select(x => new LayoutsTableItem(x.Value)));
            return tableItems;
        }
    }
}
