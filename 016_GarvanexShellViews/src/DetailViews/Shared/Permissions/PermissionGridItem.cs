/*
 * Wraps one permission as a grid row. Every property except Verb and ParentVerb asks the parent
 * view model on each read, so the row keeps no selection or inheritance state and always shows the
 * parent's current answer.
 */
using System.Collections.Generic;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.DetailViews.Shared.Permissions
{
    public class PermissionGridItem : ViewModel
    {
        private readonly IPermissionsViewModel _parent;

        public PermissionGridItem(VirtualPermission permission, IPermissionsViewModel parent)
        {
            _parent = parent;
            VirtualPermission = permission;
        }

        public VirtualPermission VirtualPermission { get; private set; }

        public UserPermissions Verb
        {
            get { return VirtualPermission.Verb; }
        }

        public IEnumerable<int> InheritedFrom
        {
            get
            {
                return _parent.GetInheritedFrom(VirtualPermission);
            }
        }

        public bool IsSelected
        {
            get
            {
                return _parent.GetIsSelected(VirtualPermission);
            }
            set
            {
                // Setting only forwards the value to the parent, which holds the selection state.
                _parent.SetIsSelected(VirtualPermission, value);
            }
        }

        public bool IsInherited
        {
            get
            {
                return _parent.GetIsInherited(VirtualPermission);
            }
        }

        public UserPermissions ParentVerb { get; set; }
    }
}
