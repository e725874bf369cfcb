using CentralServer;
using Garvanex.Shell.Data;

namespace Garvanex.Shell.Views.DetailViews.Shared.Groups
{
    /// <summary>
    /// The groups an object belongs to: each group is the parent of a relation and the object is
    /// its child. Which groups may hold the object depends on its type.
    /// </summary>
    public class MembershipViewModel : CsObjectPageSelectorViewModel
    {
        public MembershipViewModel(CSObjectTypes csObjectType)
            : base(ServerModelHelpers.GetMembershipFunction(csObjectType), x => x.ChildId, x => x.ParentId,
                  (relation, resource, assignedResource) =>
                    {
                        relation.ChildId = resource;
                        relation.ParentId = assignedResource;
                    })
        {
        }
    }
}
