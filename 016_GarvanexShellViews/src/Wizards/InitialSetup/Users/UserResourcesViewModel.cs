/*
 * Edits the Permission rows in the shared data set that grant the current user verbs on other
 * resources. Setting Current lists the resources whose type is a target of any verb available to
 * the user's type, and picks one of them. Setting SelectedResource rebuilds PermissionGridItems
 * with one VirtualPermission per verb between the two types. The grid reads and writes check state
 * through GetIsSelected and SetIsSelected, which keep at most one Permission row per user and
 * resource pair and store each verb as a flag on it. Inheritance is not supported, so the
 * inheritance queries return fixed answers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CentralServer;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Data;
using Garvanex.Data;
using Garvanex.Data.Designer;
using Garvanex.Shell.Views.DetailViews.Shared.Permissions;
using Garvanex.Data.Local;

namespace Garvanex.Shell.Views.Wizards.InitialSetup.Users
{
    public class UserResourcesViewModel : CommandViewModel, IPermissionsViewModel
    {
        private readonly UiBindingList<PermissionGridItem> _permissionGridItems = new UiBindingList<PermissionGridItem>();
        private readonly UiBindingList<IResource> _resources = new UiBindingList<IResource>();
        private readonly CsObjectDataSet _dataSet;
        private readonly SimpleMonitor _update = new SimpleMonitor();
        private IResource _current;
        private IResource _selectedResource;

        public UserResourcesViewModel(CsObjectDataSet dataSet)
        {
            _dataSet = dataSet;
        }

        [UsedImplicitly]
        public IResource Current
        {
            get { return _current; }
            set
            {
                _current = value;

                using (_update.Use())
                {
                    // With no current user the verb list is empty, so no resource matches and
                    // Resources ends up empty.
                    var items = (_current != null ? ServerModelHelpers.GetVerbs(_current.Type, ResourceType.Any) : null) ?? new List<Verb>();

                    IEnumerable<IResource> enumerable =
                        _dataSet.Resources.Where(x => items.Select(t => t.To).Contains(x.CsObject.Type)).Select(x => x.CsObject);

                    using (_resources.SuspendListChangedEvents())
                    {
                        _resources.Reset(enumerable);
                    }

                    // Clearing first makes SetField see a change even when the same resource is
                    // chosen again, so the grid is always rebuilt for the new user.
                    SelectedResource = null;
                    // Prefers the first resource the user has no permission row for yet, then
                    // falls back to the first resource, or null when the list is empty.
                    SelectedResource = _resources.FirstOrDefault(x => !GetIsSelected(x)) ?? _resources.FirstOrDefault();
                }
            }
        }

        public IResource SelectedResource
        {
            get { return _selectedResource; }
            set
            {
                if (!SetField(ref _selectedResource, value)) return;

                using (_update.Use())
                using (_permissionGridItems.SuspendListChangedEvents())
                {
                    _permissionGridItems.Clear();

                    if (_selectedResource != null)
                    {
                        var verbs = ServerModelHelpers.GetVerbs(_current.Type, _selectedResource.Type);

                        foreach (Verb verb in verbs)
                        {
                            // Each item describes one verb the user could hold on the resource,
                            // and DepenendsOn is carried over as the grid item's parent verb.
                            var item = new VirtualPermission
                            {
                                RecipientId = _current.Id,
                                ResourceId = _selectedResource.Id,
                                Verb = verb.AllowedPermission,
                            };
                            var gridItem = new PermissionGridItem(item, this) {ParentVerb = verb.DepenendsOn};
                            _permissionGridItems.Add(gridItem);
                        }
                    }
                }

                UpdateState();
            }
        }

        public bool SupportsPermissionInheritance { get { return false; } }
        public BindingList<IResource> Resources { get { return _resources; } }

        public IEnumerable<int> GetInheritedFrom(VirtualPermission virtualPermission)
        {
            return null;
        }

        public bool GetIsSelected(VirtualPermission virtualPermission)
        {
            // SingleOrDefault throws if more than one row exists for the pair, so SetIsSelected
            // adds a row only when none is found.
            var permission =
                _dataSet.Permissions.SingleOrDefault(
                    x => x.CsObject.RecipientId == virtualPermission.RecipientId && x.CsObject.ResourceId == virtualPermission.ResourceId);

            return permission != null && permission.CsObject.GetFlags().IsFlagSet(virtualPermission.Verb);
        }

        public void SetIsSelected(VirtualPermission virtualPermission, bool value)
        {
            var permission =
                _dataSet.Permissions.SingleOrDefault(
                    x => x.CsObject.RecipientId == virtualPermission.RecipientId && x.CsObject.ResourceId == virtualPermission.ResourceId);

            if (value)
            {
                if (permission == null)
                {
                    permission = new CsObjectRow<Permission>(new Permission
                    {
                        RecipientId = virtualPermission.RecipientId,
                        ResourceId = virtualPermission.ResourceId,
                    });

                    _dataSet.Permissions.Add(permission);
                }

                // Example: a pair with no row gets a new Permission with only this verb's flag
                // set.
                permission.CsObject.SetAddedFlag(virtualPermission.Verb);
            }
            else if (permission != null)
            {
                permission.CsObject.RemoveAddedFlag(virtualPermission.Verb);
                // Once the last flag is cleared, for instance by unticking the only granted verb,
                // the row is removed so no empty permission is stored.
                if (permission.CsObject.GetFlags().Value == 0)
                {
                    _dataSet.Permissions.Remove(permission);
                }
            }

            UpdateState();
        }

        public bool GetIsInherited(VirtualPermission virtualPermission)
        {
            return false;
        }

        public bool GetIsSelected(IResource resource)
        {
            // Any row for the pair counts, whatever flags it holds; this needs a non-null current
            // user.
            return _dataSet.Permissions.Any(x => x.CsObject.ResourceId == resource.Id && x.CsObject.RecipientId == _current.Id);
        }

        public bool GetIsInherited(IResource resource)
        {
            return false;
        }

        public BindingList<PermissionGridItem> PermissionGridItems { get { return _permissionGridItems; } }
    }
}
