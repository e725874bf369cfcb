using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Shell.Data;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Views.DetailViews;

namespace Garvanex.Shell.Views.TableViews.Configuration.ExternalServices
{
    [Id("{21C7738B-3E8C-4288-B22E-2491E6F557E9}")]
    public class ExternalServicesTableViewModel : ConfigurationResourceTableViewModel<ExternalServicesTableItem>
    {
        public ExternalServicesTableViewModel()
        {
            this.UpdateFilters();

            this.Actions.Add(new UserAction(this.ExecuteCreateCommand, null)
            {
                Restrictions = { new ObjectTypesRestriction(CSObjectTypes.ExternalService) },
                Text = ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.ExternalService).NewItemCommandTitle,
                ActionType = UserActionType.Create,
                IsDefault = true
            });
            this.AddDefaultEditAction();
            this.AddDefaultDeleteAction();
        }

        private void ExecuteCreateCommand()
        {
            var viewResult = Utils.CreateResource<ExternalService>(new ResourceContext { ParentGroup = this.Context.ParentGroup });
            this.ProcessResult(viewResult);
        }

        public override IList<ExternalServicesTableItem> GetResourceData()
        {
            EntitySet entitySet = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes> { CSObjectTypes.ExternalService, CSObjectTypes.MapItem });
            if (entitySet == null)
            {
                return null;
            }

            var tableItems = new List<ExternalServicesTableItem>();
            tableItems.AddRange(entitySet.GetEntityMap<ExternalService>().Select(x => new ExternalServicesTableItem(x.Value)));
            return tableItems;
        }
    }
}
