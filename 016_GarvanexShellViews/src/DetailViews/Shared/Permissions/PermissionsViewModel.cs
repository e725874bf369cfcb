/*
 * Base view model for editing permissions of a resource. Initialize creates the two permission
 * maps and the inherited map, and must run before Load, Save or any selection call. Load rebuilds
 * both maps identically from the server's Permission objects and refills the resource list. Grid
 * edits then go through SetIsSelected into the current map only. The page reports a change
 * whenever the two maps differ, and Save turns that difference into update objects, one per
 * recipient and resource pair, holding the added and removed verbs.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Data.Designer;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Shell.Views.DetailViews.Shared.Permissions
{
    public abstract class PermissionsViewModel : GarvanexPageViewModel, IPermissionsViewModel, ICSObjectPageViewModel
    {
        /// <summary>
        /// Key checked in the inherited map: any entry under it makes every permission and resource
        /// report as inherited.
        /// </summary>
        private const int SuperUserId = 0;

        private readonly BindingList<PermissionGridItem> _permissionGridItems;
        private readonly BindingList<IResource> _resources;

        // Mapping of the original permissions received from the server.
        private readonly IDictionary<PermissionKey, Permission> _sourcePermissions;

        public abstract bool SupportsPermissionInheritance { get; }

        // Below permission maps are simplified variations of the permissions received from
        // the server. They are maps of (int key) -> (verb set). Verbs are automatically sorted
        // with VirtualPermissionComparer in each set (since they are fed into SortedSet). This
        // enables us to compare if two permission maps are identical regardless of the order
        // in which permission objects are fed in.

        // Map that will represent current set of permissions based on selections made by the user.
        // It is initially a copy of original permission map such that while user makes his
        // selection differences between these maps will reveal the permission changes.
        private IPermissionMap _currentPermissionMap;
        // Map that is initialized based on permissions received from the server initially. This
        // map is used to determine the permission changes made so that server can update
        // permissions accordingly upon save operation initiated by derived class.
        private IPermissionMap _originalPermissionMap;

        private IResource _selectedResource;

        [Flags]
        protected enum UpdateOperationKind
        {
            None = 0,
            InheritedPermissionsUpdate = 1
        }

        /// <summary>
        /// When the InheritedPermissionsUpdate bit is set, the next Updating event clears it and
        /// resets the grid bindings once.
        /// </summary>
        protected UpdateOperationKind _pendingUpdate;

        protected abstract IPermissionMap CreatePermissionMap();
        protected abstract InheritedPermissionsMap CreateInheritedPermissionsMap();
        protected abstract IEnumerable<Verb> GetVerbs(IResource resource);
        protected abstract VirtualPermission GetVirtualPermission(IResource resource, UserPermissions userPermission);
        protected abstract IEnumerable<IResource> GetResources();

        /// <summary>
        /// Lookup key for relations inherited through the admin group; GetInheritedFrom always
        /// queries it before the permission itself.
        /// </summary>
        private static readonly VirtualPermission AdminPermission = new VirtualPermission
                                                                    {
                                                                        RecipientId = SuperUserId,
                                                                        ResourceId = 0,
                                                                        Verb = UserPermissions.All
                                                                    };
        protected PermissionsViewModel()
        {
            _permissionGridItems = new BindingList<PermissionGridItem>();
            _resources = new BindingList<IResource>();
            _sourcePermissions = new SortedDictionary<PermissionKey, Permission>();
            // The lambda reads the fields when evaluated, so it needs Initialize to have created
            // both maps; it is false right after Load, since both maps receive the same
            // permissions.
            RegisterGetIsChangedDelegate(() => !_currentPermissionMap.SequenceEqual(_originalPermissionMap));
            Updating += PermissionsViewModel_Updating;
        }

        private void PermissionsViewModel_Updating(object sender, EventArgs e)
        {
            if ((_pendingUpdate & UpdateOperationKind.InheritedPermissionsUpdate) == UpdateOperationKind.InheritedPermissionsUpdate)
            {
                // The bit is cleared before the reset, so later Updating events skip it until the
                // bit is set again.
                _pendingUpdate = _pendingUpdate & ~UpdateOperationKind.InheritedPermissionsUpdate;
                PermissionGridItems.ResetBindings();
            }
        }

        protected InheritedPermissionsMap InheritedPermissionsMap { get; private set; }
        protected IResource Resource { get; private set; }

        public override void Initialize()
        {
            // Two separate instances, so edits to the current map never alter the original used as
            // the baseline.
            _currentPermissionMap = CreatePermissionMap();
            _originalPermissionMap = CreatePermissionMap();
            InheritedPermissionsMap = CreateInheritedPermissionsMap();
        }

        public virtual void Load(ICSObject resource, ObjectResult response)
        {
            // The cast throws InvalidCastException if the object does not implement IResource.
            Resource = (IResource)resource;
            _sourcePermissions.Clear();
            // Clearing all three collections keeps a previous load from leaking in; with a null
            // response both maps stay empty and equal.
            _originalPermissionMap.Clear();
            _currentPermissionMap.Clear();
            if (response != null)
            {
                // Process all received permissions one by one
                foreach (Permission sourcePermission in response.GetCsObjects<Permission>())
                {
                    _sourcePermissions.Add(new PermissionKey(sourcePermission.RecipientId,
                                                             sourcePermission.ResourceId), sourcePermission);
                    // Add each deduced VirtualPermission to the previously prepared related mapping.
                    foreach (VirtualPermission permission in VirtualPermission.GetVirtualPermissions(sourcePermission))
                    {
                        // The same permissions go to both maps, so the page starts unchanged.
                        _originalPermissionMap.AddPermission(permission);
                        _currentPermissionMap.AddPermission(permission);
                    }
                }
            }

            using (_resources.SuspendListChangedEvents())
            {
                _resources.Clear();
                foreach (IResource resourceFromServer in GetResources())
                {
                    _resources.Add(resourceFromServer);
                }
            }
        }

        public void Save(ICSObject resource, UpdateRequest request)
        {
            // Collects one Permission per (recipient, resource) pair, so added and removed verbs
            // for the same pair end up in a single request object.
            var requestedPermissionsBySourcePermissionKey = new SortedDictionary<PermissionKey, Permission>();
            // Based on the current selected permission state compared with the currently
            // saved permission state on the server, prepare and send new UpdateRequest
            // object with the resulting differences.
            foreach (KeyValuePair<int, ISet<VirtualPermission>> keyValuePair in _currentPermissionMap)
            {
                foreach (VirtualPermission permission in keyValuePair.Value)
                {
                    // Only differences are sent; permissions present in both maps produce nothing,
                    // and an unchanged page adds no request objects.
                    if (!_originalPermissionMap.ContainsPermission(permission))
                    {
                        // First translate given VirtualPermission object to actual Permission object
                        var key = new PermissionKey(permission.RecipientId, permission.ResourceId);
                        Permission actualRequestPermission;
                        if (!requestedPermissionsBySourcePermissionKey.TryGetValue(key, out actualRequestPermission))
                        {
                            actualRequestPermission = new Permission
                                                      {
                                                          RecipientId = key.Item1,
                                                          ResourceId = key.Item2
                                                      };
                            requestedPermissionsBySourcePermissionKey.Add(key, actualRequestPermission);
                        }
                        actualRequestPermission.SetAddedFlag(permission.Verb);
                    }
                }
            }
            // Mirror of the loop above: entries only in the original map become removals.
            foreach (KeyValuePair<int, ISet<VirtualPermission>> keyValuePair in _originalPermissionMap)
            {
                foreach (VirtualPermission permission in keyValuePair.Value)
                {
                    if (!_currentPermissionMap.ContainsPermission(permission))
                    {
                        // First translate given VirtualPermission object to actual Permission object
                        var key = new PermissionKey(permission.RecipientId, permission.ResourceId);
                        Permission actualRequestPermission;
                        if (!requestedPermissionsBySourcePermissionKey.TryGetValue(key, out actualRequestPermission))
                        {
                            actualRequestPermission = new Permission
                                                      {
                                                          RecipientId = key.Item1,
                                                          ResourceId = key.Item2
                                                      };
                            requestedPermissionsBySourcePermissionKey.Add(key, actualRequestPermission);
                        }
                        actualRequestPermission.SetRemovedFlag(permission.Verb);
                    }
                }
            }
            // Objects are appended in PermissionKey sort order, not in the order the changes were
            // made.
            foreach (KeyValuePair<PermissionKey, Permission> keyValuePair in requestedPermissionsBySourcePermissionKey)
            {
                request.UpdateRequestObjects.Add(keyValuePair.Value.ToUpdateRequestObject());
            }
        }

        public override void FillObjectRequest(ObjectRequestEx request)
        {
            // Asks the server for Permission objects, which Load later reads from the response.
            request.RequestObjectType(CSObjectTypes.Permission);
        }

        public BindingList<IResource> Resources
        {
            get { return _resources; }
        }

        public IResource SelectedResource
        {
            get { return _selectedResource; }
            set
            {
                // Reselecting the same resource keeps the existing grid items instead of
                // rebuilding them.
                if (Equals(_selectedResource, value))
                {
                    return;
                }
                _selectedResource = value;
                using (_permissionGridItems.SuspendListChangedEvents())
                {
                    _permissionGridItems.Clear();
                    if (_selectedResource != null)
                    {
                        // One grid item per verb the derived class reports, each bound to the
                        // VirtualPermission for that verb's AllowedPermission and linked to its
                        // DepenendsOn verb; a null selection leaves the grid empty.
                        foreach (Verb verb in GetVerbs(_selectedResource))
                        {
                            VirtualPermission pseudoResourceObject =
                                GetVirtualPermission(_selectedResource, verb.AllowedPermission);
                            var permissionGridItem = new PermissionGridItem(pseudoResourceObject, this)
                                                     {
                                                         ParentVerb = verb.DepenendsOn
                                                     };
                            _permissionGridItems.Add(permissionGridItem);
                        }
                    }
                }
                // Runs after the list is rebuilt, whether or not a resource is selected.
                UpdateState();
            }
        }
        
        public BindingList<PermissionGridItem> PermissionGridItems
        {
            get { return _permissionGridItems; }
        }

        public bool GetIsSelected(VirtualPermission permission)
        {
            // Reads the current map, so unsaved edits are reflected.
            return _currentPermissionMap.ContainsPermission(permission);
        }

        public bool GetIsInherited(VirtualPermission permission)
        {
            // Always false when the derived class does not support inheritance; otherwise true for
            // every permission once any entry exists under SuperUserId.
            return SupportsPermissionInheritance &&
                   (InheritedPermissionsMap.ContainsKey(SuperUserId) ||
                    InheritedPermissionsMap.ContainsPermission(permission));
        }

        /// <summary>
        /// The map's Add and Remove results are ignored, so selecting an already selected
        /// permission or clearing an absent one only triggers UpdateState.
        /// </summary>
        public void SetIsSelected(VirtualPermission permission, bool selected)
        {
            if (selected)
            {
                _currentPermissionMap.AddPermission(permission);
            }
            else
            {
                _currentPermissionMap.RemovePermission(permission);
            }
            UpdateState();
        }

        /// <summary>
        /// Lazy iterator: nothing is looked up until it is enumerated, and nothing is yielded when
        /// inheritance is unsupported.
        /// </summary>
        public IEnumerable<int> GetInheritedFrom(VirtualPermission permission)
        {
            if (SupportsPermissionInheritance)
            {
                // Inherited from admins group
                IDictionary<int, IDictionary<Relation, ISet<int>>> relations = 
                    InheritedPermissionsMap.GetRelations(AdminPermission);
                if (relations != null)
                {
                    // Flattens group id to relation to id sets into ids; Distinct applies to each
                    // query separately, so an id found by both queries is yielded twice.
                    foreach (int inheritedFrom in relations.Values.SelectMany(x => x.Values.SelectMany(x1 => x1)).
                                                                Distinct())
                    {
                        yield return inheritedFrom;
                    }
                }
                // Inherited from other group
                relations = InheritedPermissionsMap.GetRelations(permission);
                if (relations != null)
                {
                    foreach (int inheritedFrom in relations.Values.SelectMany(x => x.Values.SelectMany(x1 => x1)).
                                                                Distinct())
                    {
                        yield return inheritedFrom;
                    }
                }
            }
        }

        public bool GetIsSelected(IResource resource)
        {
            // True while the current map has any entry under resource.Id; since emptied sets are
            // removed, clearing its last verb makes this false.
            return _currentPermissionMap.ContainsKey(resource.Id);
        }

        public bool GetIsInherited(IResource resource)
        {
            // Same rule as the permission overload, but checks only whether resource.Id is a key,
            // not a specific verb.
            return SupportsPermissionInheritance && (InheritedPermissionsMap.ContainsKey(SuperUserId) ||
                                                     InheritedPermissionsMap.ContainsKey(resource.Id));
        }
    }
}
