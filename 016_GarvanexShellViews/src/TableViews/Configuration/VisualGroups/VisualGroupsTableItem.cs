using CentralServer;

namespace Garvanex.Shell.Views.TableViews.Configuration.VisualGroups
{
    /// <summary>
    /// Table row for one VisualGroup.
    /// </summary>
    public class VisualGroupsTableItem : ResourceTableItem
    {
        public VisualGroupsTableItem(VisualGroup visualGroup)
            : base(visualGroup)
        {
        }
    }
}
