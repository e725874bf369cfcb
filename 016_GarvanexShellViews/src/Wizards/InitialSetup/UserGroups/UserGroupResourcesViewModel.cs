/*
 * Resource-permission editor used by the user-group wizard over an in-memory CsObjectDataSet.
 * Setting Current chooses the recipient and fills Resources with the dataset resources whose types
 * that recipient's verbs can target. Setting SelectedResource then fills PermissionGridItems with
 * one row per verb for the recipient and resource pair. The grid rows read and write through
 * GetIsSelected and SetIsSelected, which add, flag or remove Permission rows in the dataset.
 * Inheritance is not modelled, and the inheritance members report false or null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Data.Designer;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Data.Local;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Data;
using Garvanex.Shell.Views.DetailViews.Shared.Permissions;

namespace Garvanex.Shell.Views.Wizards.InitialSetup.UserGroups
{
    public class UserGroupResourcesViewModel : CommandViewModel, IPermissionsViewModel
    {
        private readonly CsObjectDataSet _dataSet;
        private readonly UiBindingList<PermissionGridItem> _permissionGridItems = new UiBindingList<PermissionGridItem>();
        private readonly UiBindingList<IResource> _resources = new UiBindingList<IResource>();
        private readonly SimpleMonitor _update = new SimpleMonitor();
        private IResource _current;
        private IResource _selectedResource;

        public UserGroupResourcesViewModel(CsObjectDataSet dataSet)
        {
            _dataSet = dataSet;
        }

        [UsedImplicitly]
        public IResource Current
        {
            get
            {
                return _current;
            }
            set
            {
                _current = value;
                // Clearing the selection first empties the grid, so the assignment at the end
                // always counts as a change and rebuilds the grid, even when the same resource is
                // picked again.
                SelectedResource = null;
                using (_update.Use())  
                {
                    IEnumerable<Verb> types = _current == null ? null : ServerModelHelpers.GetVerbs(_current.Type, (ResourceType)(-1));
                    // With no current recipient, or no verbs, the list is empty, so Resources ends
                    // up empty and SelectedResource stays null.
                    if (types == null)
                    {
                        types = new List<Verb>();
                    }
                    // Keeps only resources whose type appears as the To target of one of the
                    // recipient's verbs.
                    IEnumerable<IResource> resources = _dataSet.Resources.Where(x => types.Select(t => t.To).Contains(x.CsObject.Type)).Select(x => x.CsObject);
                    using (_resources.SuspendListChangedEvents(true))
                    {
                        _resources.Reset(resources);
                    }
                    // Prefers the first resource that has no permission row yet. For example, with
                    // [A has a row, B has none] B is selected; if every resource has a row, A is
                    // selected; if the list is empty, the result is null.
                    SelectedResource = _resources.FirstOrDefault(x => !GetIsSelected(x)) ?? _resources.FirstOrDefault();
                }
            }
        }

        public IResource SelectedResource
        {
            get
            {
                return _selectedResource;
            }
            set
            {
                // SetField returns false when the value is unchanged, which skips both the grid
                // rebuild and UpdateState.
                if (!PropertyChangedNotifier.SetField(ref _selectedResource, value))
                {
                    return;
                }
                using (_update.Use())
                using (_permissionGridItems.SuspendListChangedEvents(true))
                {
                    _permissionGridItems.Clear();

                    if (_selectedResource != null)
                    {
                        // Reads _current.Type, so Current must be non-null whenever a resource is
                        // selected; the Current setter meets this because it selects only from
                        // resources it has just loaded for a non-null Current.
                        IEnumerable<Verb> verbs = ServerModelHelpers.GetVerbs(_current.Type, _selectedResource.Type);
                        foreach (Verb verb in verbs)
                        {
                            var virtualPermission = new VirtualPermission
                                                        {
                                                            RecipientId = _current.Id,
                                                            ResourceId = _selectedResource.Id,
                                                            Verb = verb.AllowedPermission,
                                                        };
                            // ParentVerb carries the verb's DepenendsOn value into the grid row.
                            var item = new PermissionGridItem(virtualPermission, this)
                                           {
                                               ParentVerb = verb.DepenendsOn
                                           };
                            _permissionGridItems.Add(item);
                        }
                    }
                }
                UpdateState();
            }
        }

        public bool SupportsPermissionInheritance
        {
            get
            {
                return false;
            }
        }

        public BindingList<IResource> Resources
        {
            get
            {
                return _resources;
            }
        }

        public IEnumerable<int> GetInheritedFrom(VirtualPermission virtualPermission)
        {
            return null;
        }

        public bool GetIsSelected(VirtualPermission virtualPermission)
        {
            // SingleOrDefault requires at most one permission row for each recipient and resource
            // pair; SetIsSelected keeps that rule by reusing an existing row instead of adding a
            // second one.
            ICsObjectRow<Permission> permission = _dataSet.Permissions.SingleOrDefault(x => x.CsObject.RecipientId == virtualPermission.RecipientId && x.CsObject.ResourceId == virtualPermission.ResourceId);
            return permission != null && permission.CsObject.GetFlags().IsFlagSet(virtualPermission.Verb);
        }

        public void SetIsSelected(VirtualPermission virtualPermission, bool value)
        {
            ICsObjectRow<Permission> permission = _dataSet.Permissions.SingleOrDefault(x => x.CsObject.RecipientId == virtualPermission.RecipientId && x.CsObject.ResourceId == virtualPermission.ResourceId);

            if (value)
            {
                if (permission == null)
                {
                    // A row is created only when a flag is being set; clearing a flag on a pair
                    // with no row does nothing except call UpdateState.
                    permission = new CsObjectRow<Permission>(new Permission
                    {
                        RecipientId = virtualPermission.RecipientId,
                        ResourceId = virtualPermission.ResourceId,
                    });
                    _dataSet.Permissions.Add(permission);
                }
                permission.CsObject.SetAddedFlag(virtualPermission.Verb);
            }
            else if (permission != null)
            {
                permission.CsObject.RemoveAddedFlag(virtualPermission.Verb);
                // Clearing the last flag drops the row, so the recipient and resource pair leaves
                // no empty Permission behind, and GetIsSelected(IResource) then reports false for
                // that resource.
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
            // Any permission row for the pair counts, whatever its flags are; the Current setter
            // uses this to prefer resources that have no permissions yet.
            return _dataSet.Permissions.Any(x => x.CsObject.ResourceId == resource.Id && x.CsObject.RecipientId == _current.Id);
        }

        public bool GetIsInherited(IResource resource)
        {
            return false;
        }

        public BindingList<PermissionGridItem> PermissionGridItems
        {
            get
            {
                return _permissionGridItems;
            }
        }
    }
}
