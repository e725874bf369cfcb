using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Shell.Data;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Views.DetailViews;

namespace Garvanex.Shell.Views.TableViews.Configuration.LayoutTemplates
{
    [Id("{82E96AE1-96D1-4A5A-8191-A3222A42FAC5}")]
    public class LayoutTemplatesTableViewModel : ConfigurationResourceTableViewModel<LayoutTemplatesTableItem>
    {
        public LayoutTemplatesTableViewModel()
        {
            this.UpdateFilters();

            this.Actions.Add(new UserAction(this.ExecuteCreateCommand, null)
            {
                Restrictions = { new ObjectTypesRestriction(CSObjectTypes.LayoutTemplate) },
                Text = ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.LayoutTemplate).NewItemCommandTitle,
                ActionType = UserActionType.Create,
                IsDefault = true
            });
            this.AddDefaultEditAction();
            this.AddDefaultDeleteAction();
        }

        private void ExecuteCreateCommand()
        {
            var viewResult = Utils.CreateResource<LayoutTemplate>(new ResourceContext { ParentGroup = this.Context.ParentGroup });
            this.ProcessResult(viewResult);
        }

        public override IList<LayoutTemplatesTableItem> GetResourceData()
        {
            EntitySet entitySet = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes> { CSObjectTypes.LayoutTemplate, CSObjectTypes.MapItem });
            if (entitySet == null)
            {
                return null;
            }

            var tableItems = new List<LayoutTemplatesTableItem>();
            tableItems.AddRange(entitySet.GetEntityMap<LayoutTemplate>().Select(x => new LayoutTemplatesTableItem(x.Value)));
            return tableItems;
        }
    }
}
