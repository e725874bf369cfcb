/*
 * Configures the selector for group membership: a relation's ParentId names the owning object and
 * its ChildId the member, with candidates filtered by the member function for the given resource
 * type. The read-only variant disables adding and removing, saves nothing and adds a refresh
 * command.
 */
using System.Windows.Forms;
using CentralServer;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Data;

namespace Garvanex.Shell.Views.DetailViews.Shared.Groups
{
    public class MembersViewModel : CsObjectPageSelectorViewModel
    {
        public MembersViewModel(CSObjectTypes resourceType)
            : base(ServerModelHelpers.GetMemberFunction(resourceType), x => x.ParentId, x => x.ChildId,
                  (relation, resource, assignedResoruce) =>
                    {
                        // The setter receives the owner ID first and the selected ID second,
                        // matching the order in which Save passes them.
                        relation.ParentId = resource;
                        relation.ChildId = assignedResoruce;
                    })
        {
        }
    }

    public class ReadonlyMembersViewModel : MembersViewModel, IRefreshCommandProvider
    {
        public ReadonlyMembersViewModel(CSObjectTypes resourceType)
            : base(resourceType)
        {
            ICommand refreshCommand;
            RegisterCommand(refreshCommand = RefreshCommand = new HardCommand(ExecuteRefreshCommand, CanExecuteRefreshCommand));
        }

        private bool CanExecuteRefreshCommand()
        {
            return true;
        }

        private void ExecuteRefreshCommand()
        {
            // With unsaved changes the user is asked first. On Yes the parent applies the changes
            // and this method returns without reloading; on any other answer nothing happens.
            if (ParentViewModel.IsChanged)
            {
                if (DialogUtils.ShowApplyChanges() != DialogResult.Yes)
                    return;

                ParentViewModel.ApplyChanges(true);
                return;
            }

            ParentViewModel.ReloadObject();
        }

        public override bool CanExecuteAddCommand(object item)
        {
            return false;
        }

        public override bool CanExecuteRemoveCommand(object item)
        {
            return false;
        }

        public override void Save(ICSObject resource, UpdateRequest request)
        {
            // do nothing
        }

        public ICommand RefreshCommand { get; private set; }
    }
}
