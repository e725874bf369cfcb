using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Shell.Data;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Views.DetailViews;

namespace Garvanex.Shell.Views.TableViews.Configuration.VideoWalls
{
    [Id("{8146A1E1-64BD-472D-BABC-EC50E77D161B}")]
    public class VideoWallsTableViewModel : ConfigurationResourceTableViewModel<VideoWallsTableItem>
    {
        public VideoWallsTableViewModel()
        {
            this.UpdateFilters();

            this.Actions.Add(new UserAction(this.ExecuteCreateCommand, null)
            {
                Restrictions = { new ObjectTypesRestriction(CSObjectTypes.VideoWall) },
                Text = ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.VideoWall).NewItemCommandTitle,
                ActionType = UserActionType.Create,
                IsDefault = true
            });
            this.AddDefaultEditAction();
            this.AddDefaultDeleteAction();
        }

        private void ExecuteCreateCommand()
        {
            var viewResult = Utils.CreateResource<VideoWall>(new ResourceContext { ParentGroup = this.Context.ParentGroup });
            this.ProcessResult(viewResult);
        }

        public override IList<VideoWallsTableItem> GetResourceData()
        {
            EntitySet entitySet = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes> { CSObjectTypes.VideoWall, CSObjectTypes.MapItem });
            if (entitySet == null)
            {
                return null;
            }

            var tableItems = new List<VideoWallsTableItem>();
            tableItems.AddRange(entitySet.GetEntityMap<VideoWall>().Select(x => new VideoWallsTableItem(x.Value)));
            return tableItems;
        }
    }
}
