/*
 * Shows the permissions a user holds, including those inherited through the groups selected in the
 * parent's membership view. OnParent captures that selected-groups collection; Load then
 * subscribes to its changes and adds the groups already selected. Adding a group fetches the
 * group, its permissions and its relations from the server asynchronously, caches them by group
 * id, and walks up the parent groups. Each group's permissions go into the inherited permissions
 * map under the selected root group's id. Removing a group walks the same cached chain and takes
 * those entries out, and a reset clears the map and rebuilds it from the collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Data.Designer;
using Garvanex.Infrastructure.Collections;
using Garvanex.Shell.Data;
using Garvanex.Shell.Views.DetailViews.Shared.Groups;

namespace Garvanex.Shell.Views.DetailViews.Shared.Permissions
{
    public class UserResourcesViewModel : PermissionsViewModel
    {
        /// <summary>
        /// Groups currently selected, ordered by ResourceComparer; cleared on reset and kept in
        /// step with add and remove events.
        /// </summary>
        private readonly ISet<IResource> _groups = new SortedSet<IResource>(ResourceComparer.Default);
        /// <summary>
        /// Cache of loaded group data keyed by group id, filled by LoadPermissions and read by
        /// AddGroup and RemoveGroup; a reset does not empty it, so later selections of a group
        /// reuse its entry without a server request.
        /// </summary>
        private readonly IDictionary<int, ResourceGroup> _userGroupInfos = new SortedDictionary<int, ResourceGroup>();
        /// <summary>
        /// Selected groups from the parent's membership view model; stays null if the parent offers
        /// none, and then Load subscribes to nothing and no inherited permissions are added.
        /// </summary>
        private ObservableCollection<IResource> _groupCollection;

		/// <summary>
		///     Gets a value indicating whether this viewModel supports permission inheritance.
		/// </summary>
        public override bool SupportsPermissionInheritance
        {
            // Returns true; this view model does fill the inherited permissions map from group
            // membership.
            get { return true; }
        }

		/// <summary>
        ///		Gets the resources.
		/// </summary>
		/// <returns>
		///     The collection of resources.
		/// </returns>
        protected override IEnumerable<IResource> GetResources()
        {
            // Collects the target type of every verb defined for any resource type, then keeps
            // only the session's loaded resources whose type is one of those, so resources that no
            // verb can apply to are left out.
            var types = Resource.Type.GetVerbs(ResourceType.Any).Select(x => x.To);
			return Globals.CurrentSession.DataReader.GetData<Resource>().Values.Where(x => types.Contains(x.Type));
        }

		/// <summary>
        ///		Creates the permission map.
		/// </summary>
		/// <returns>
		///     A new permission map.
		/// </returns>
        protected override IPermissionMap CreatePermissionMap()
        {
            // Entries are keyed by the resource id of each permission.
            return new PermissionMap(x => x.ResourceId);
        }

		/// <summary>
        ///		Gets the verbs.
		/// </summary>
        /// <param name="resource">The resource.</param>
		/// <returns>
		///     The collection of verbs.
		/// </returns>
        protected override IEnumerable<Verb> GetVerbs(IResource resource)
        {
            return Resource.Type.GetVerbs(resource.Type);
        }

		/// <summary>
        ///		Gets the virtual permission.
		/// </summary>
        /// <param name="resource">The resource.</param>
        /// <param name="verb">The verb.</param>
		/// <returns>
		///     A virtual permission.
		/// </returns>
        protected override VirtualPermission GetVirtualPermission(IResource resource, UserPermissions verb)
        {
            // The user shown by this view model is the recipient, and the given resource is the
            // target.
            return new VirtualPermission { ResourceId = resource.Id, RecipientId = Resource.Id, Verb = verb };
        }

		/// <summary>
        ///		Creates the inherited permissions map.
		/// </summary>
		/// <returns>
		///     A new inherited permissions map.
		/// </returns>
        protected override InheritedPermissionsMap CreateInheritedPermissionsMap()
        {
            return new InheritedPermissionsMap(); 
        }

		/// <summary>
        ///		Called when a <see cref="Parent" /> is loaded.
		/// </summary>
		/// <param name="viewModel">The view model for the parent.</param>
        protected override void OnParent(IGarvanexObjectViewModel viewModel)
        {
            // The cast yields null for parents that are not membership providers, so the
            // null-conditional check covers both that case and a provider without a membership
            // view model.
            var viewModelProvider = viewModel as IMembershipViewModelProvider;
            if (viewModelProvider?.MembershipViewModel != null)
            {
                _groupCollection = viewModelProvider.MembershipViewModel.SelectedResources;
            }
        }

		/// <summary>
		///     Selecteds the group collection changed.
		/// </summary>
		/// <param name="sender">The source.</param>
		/// <param name="e">The <see cref="NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void SelectedGroupCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Add and Remove are applied incrementally, while Reset discards all inherited
            // permissions and rebuilds them from the whole collection, which is the sender;
            // Replace, Move and any other action throw ArgumentOutOfRangeException.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    AddGroups(e.NewItems.Cast<IResource>());
                    break;
                case NotifyCollectionChangedAction.Remove:
                    RemoveGroups(e.OldItems.Cast<IResource>());
                    break;
                case NotifyCollectionChangedAction.Replace:
                    throw new ArgumentOutOfRangeException();
                case NotifyCollectionChangedAction.Move:
                    throw new ArgumentOutOfRangeException();
                case NotifyCollectionChangedAction.Reset:
                    ClearInheritedPermissions();
                    AddGroups((IList<IResource>)sender);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

        }

		/// <summary>
		///     Loads the permissions.
		/// </summary>
		/// <param name="root">The root.</param>
		/// <param name="sourceRelation">The source relation.</param>
        private async void LoadPermissions(IResource root, Relation sourceRelation)
        {
            ResourceGroup group;
            // A cached group was already loaded and its parents already followed, so nothing is
            // done here; AddGroup applies cached data directly.
            if (!_userGroupInfos.TryGetValue(sourceRelation.ParentId, out group))
            {
                // One request returns the group together with its permissions and relations; the
                // relations both build the cached group and lead to its parent groups.
                var request = new ObjectRequestEx { Resources = { new Resource { Id = sourceRelation.ParentId } }, ObjectTypes = { CSObjectTypes.UserGroup, CSObjectTypes.Permission, CSObjectTypes.Relation } };
                var response = await Globals.CurrentSession.DataManager.GetObjectsAsync(request);
                var idGroups = response.GetCsObjects<UserGroup>().ToList();
                var parentRelations = response.GetCsObjects<Relation>().ToList();
                var permissions = response.GetCsObjects<CentralServer.Permission>().ToList();
                var virtualPermissions = new List<VirtualPermission>();
                // Each server permission is split into one virtual permission per verb it grants,
                // so a permission granting two verbs becomes two entries with the same recipient
                // and resource.
                foreach (var permission in permissions)
                {
                    foreach (var verb in permission.GetUserPermissions())
                    {
                        virtualPermissions.Add(new VirtualPermission { RecipientId = permission.RecipientId, ResourceId = permission.ResourceId, Verb = verb });
                    }
                }

                var idGroup = idGroups.FirstOrDefault(x => x.Id == sourceRelation.ParentId);
                // If the response lacks the requested group, nothing is cached and no parents are
                // followed.
                if (idGroup != null)
                {
                    // Checked again because other LoadPermissions calls may have cached the same
                    // group while this one awaited the response, and adding the same key twice
                    // would throw.
                    if (!_userGroupInfos.TryGetValue(sourceRelation.ParentId, out group))
                    {
                        group = new ResourceGroup(idGroup, parentRelations, virtualPermissions);
                        _userGroupInfos.Add(sourceRelation.ParentId, group);
                    }

                    // The root may have been deselected while the request was pending, so its
                    // permissions are applied only if it is still selected; they are applied here
                    // because AddGroups called AddGroup before this data arrived.
                    if (_groupCollection.Contains(root))
                    {
                        AddGroup(sourceRelation, root.Id);
                    }

                    // Relations whose child is this group point to its parent groups, so each
                    // parent is loaded the same way with the same root, and its permissions join
                    // the root's inherited set.
                    foreach (var relation in parentRelations)
                    {
                        if (relation.ChildId == sourceRelation.ParentId)
                        {
                            LoadPermissions(root, relation);
                        }
                    }
                }
            }            
        }

		/// <summary>
		///     Adds the group.
		/// </summary>
		/// <param name="relation">The relation.</param>
		/// <param name="rootId">The root identifier.</param>
		/// <param name="relations">The relations.</param>
        private void AddGroup(Relation relation, int rootId, ISet<Relation> relations = null)
        {
            // The set records relations already visited in one traversal, which stops repeats and
            // cycles in the group hierarchy.
            if (relations == null)
            {
                relations = new SortedSet<Relation>(RelationComparer.Default);
            }

            if (!relations.Add(relation))
            {
                return;
            }

            ResourceGroup group;
            // A group not yet cached contributes nothing here; LoadPermissions calls AddGroup
            // again once its data arrives.
            if (_userGroupInfos.TryGetValue(relation.ParentId, out group))
            {
                foreach (var parentRelation in group.Parents)
                {
                    AddGroup(parentRelation, rootId, relations);
                }

                // Membership in the built-in administrators group is recorded as one all-verbs
                // permission with resource and recipient id 0, in place of the group's own
                // permissions.
                if (relation.ParentId == SystemId.BuiltInAdministratorsGroup)
                {
                    InheritedPermissionsMap.AddPermission(new VirtualPermission { ResourceId = 0, RecipientId = 0, Verb = (UserPermissions.All) }, relation, rootId);
                }
                else
                {
                    foreach (var permission in group.Permissions)
                    {
                        InheritedPermissionsMap.AddPermission(permission, relation, rootId);
                    }
                }

                _pendingUpdate |= UpdateOperationKind.InheritedPermissionsUpdate;
            }

            UpdateState();
        }

		/// <summary>
		///     Removes the group.
		/// </summary>
		/// <param name="relation">The relation.</param>
		/// <param name="rootId">The root identifier.</param>
		/// <param name="relations">The relations.</param>
        private void RemoveGroup(Relation relation, int rootId, ISet<Relation> relations = null)
        {
            // Mirrors AddGroup: the same visited set and cache lookup walk the same relations, so
            // the entries added under this root are removed.
            if (relations == null)
            {
                relations = new SortedSet<Relation>(RelationComparer.Default);
            }

            if (!relations.Add(relation))
            {
                return;
            }

            ResourceGroup group;
            if (_userGroupInfos.TryGetValue(relation.ParentId, out group))
            {
                foreach (var parentRelation in group.Parents)
                {
                    RemoveGroup(parentRelation, rootId, relations);
                }

                if (relation.ParentId == SystemId.BuiltInAdministratorsGroup)
                {
                    // Built with the same values as the administrators entry in AddGroup.
                    InheritedPermissionsMap.RemovePermission(new VirtualPermission { ResourceId = 0, RecipientId = 0, Verb = (UserPermissions.All) }, relation, rootId);
                }
                else
                {
                    foreach (var permission in group.Permissions)
                    {
                        InheritedPermissionsMap.RemovePermission(permission, relation, rootId);
                    }
                }

                _pendingUpdate |= UpdateOperationKind.InheritedPermissionsUpdate;
            }                
            
            UpdateState();
        }

		/// <summary>
		///     Clears the inherited permissions.
		/// </summary>
        private void ClearInheritedPermissions()
        {
            // Removes all inherited permissions and empties the selected set but keeps the group
            // cache, so the rebuild that follows a reset can use cached data.
            InheritedPermissionsMap.Clear();
            _groups.Clear();
            _pendingUpdate |= UpdateOperationKind.InheritedPermissionsUpdate;
            UpdateState();
        }

		/// <summary>
		///     Adds the groups.
		/// </summary>
		/// <param name="groups">The groups.</param>
        private void AddGroups(IEnumerable<IResource> groups)
        {
            foreach (var group in groups)
            {
                _groups.Add(group);
                // The relation from the user to the selected group starts the walk, and the
                // group's id is the root under which every inherited entry is filed.
                var sourceRelation = new Relation { ChildId = Resource.Id, ParentId = group.Id };
                // LoadPermissions returns at its first await when the group is not cached, so the
                // AddGroup call below applies only cached data and the rest is applied when the
                // response arrives.
                LoadPermissions(group, sourceRelation);
                AddGroup(sourceRelation, group.Id);
                UpdateState();
            }
        }

		/// <summary>
		///     Removes the groups.
		/// </summary>
		/// <param name="groups">The groups.</param>
        private void RemoveGroups(IEnumerable<IResource> groups)
        {

            foreach (var group in groups)
            {
                // Removal uses only cached group data; no server request is made.
                _groups.Remove(group);
                var sourceRelation = new Relation {ChildId = Resource.Id, ParentId = group.Id};
                RemoveGroup(sourceRelation, group.Id);
                UpdateState();
            }
        }

		/// <summary>
		///     Loads the specified object.
		/// </summary>
		/// <param name="resource">The resource.</param>
		/// <param name="response">The response.</param>
        public override void Load(ICSObject resource, ObjectResult response)
        {
            // The base load runs first, and _groupCollection must already be set by OnParent for
            // the subscription and the initial groups to take effect.
            base.Load(resource, response);

            if (_groupCollection != null)
            {
                _groupCollection.CollectionChanged += SelectedGroupCollectionChanged;
                // Groups selected before the subscription raise no Add event, so they are added
                // here.
                AddGroups(_groupCollection);
            }
        }
    }
}
