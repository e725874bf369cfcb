/*
 * Lets the user pick groups from a grid and adds every given target resource to each picked group
 * in a single server update. The constructor fills Items with the resources that pass the
 * membership test for the resource type, sorted by title. ExecuteOkCommand builds one Create
 * relation per group and target pair, sends them all together, and closes the dialog only on
 * success.
 */
using System.Collections.Generic;
using System.Linq;
using Garvanex.Controls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Data;
using CentralServer;

namespace Garvanex.Shell.Views.Common
{
    public class AddToGroupSelectorViewModel : MultipleGridSelectorViewModel<IResource>
    {
		private readonly IList<IResource> _targets;

        /// <summary>
        /// Offers the groups that objects of resourceType may belong to; OK puts every target into
        /// each selected group.
        /// </summary>
        public AddToGroupSelectorViewModel(CSObjectTypes resourceType, IList<IResource> targets)
        {
            _targets = targets;

            var isContainer = ServerModelHelpers.GetMembershipFunction(resourceType);
            // With no membership test for this type, Items stays empty and there are no groups to
            // choose.
            if (isContainer == null)
            {
                return;
            }

            foreach (var resource in Globals.CurrentSession.DataReader.GetData<Resource>().Values.Where<IResource>(isContainer).OrderBy(x => x.Title))
            {
                Items.Add(resource);
            }
        }

        public override void ExecuteOkCommand()
        {
            var updateRequest = new UpdateRequest();

            foreach (var group in GetSelectedItems())
            {
                foreach (var target in _targets)
                {
                    // Example: 2 selected groups and 3 targets give 6 relations, each with the
                    // target as child and the group as parent.
                    var rel = new Relation { ChildId = target.Id, ParentId = group.Id };
                    var uro = new UpdateRequestObject(RequestOperationType.Create, rel);

                    updateRequest.UpdateRequestObjects.Add(uro);
                }
            }

            var result = Utils.UpdateObjects(updateRequest);

            // A null result or any nonzero error code returns without closing, so the dialog stays
            // open.
            if (result == null || result.ErrorCode != 0)
            {
                return;
            }

            Close(true);
        }
    }
}
