/*
 * Edits the administration permissions stored on a resource's UserProfile and shows which
 * permissions the resource inherits through the groups selected on a membership view model. The
 * constructor builds one permission view model per enumerated permission. Load finds or creates
 * the profile, copies its flags into those view models and subscribes to the selected-groups
 * collection. Each added group is fetched asynchronously with its parent relations, and the
 * ancestor chain is walked into _inheritedPermissions while a pending flag is set. The Updating
 * handler then pushes that inherited state to each permission view model, and Save writes the
 * flags back to the profile.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Collections;
using System.Linq;
using System.Threading;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure;
using Garvanex.Infrastructure.Bindings;
using static Garvanex.Infrastructure.Bindings.Helpers;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Views.DetailViews.Shared.Groups;

namespace Garvanex.Shell.Views.DetailViews.Shared.AdministrationProfile {
	public class AdministrationProfilePageViewModel : GarvanexPageViewModel, ICSObjectPageViewModel, IAdministrationProfilePageViewModel {
		public AdministrationProfilePageViewModel() {
			_permissions = new BindingList<AdministrationPermissionViewModel>();
			// A permission yielded twice would make _permissionMap.Add throw, so
			// EnumerateAllPermissions must return distinct values under EnumComparer.
			foreach (Enum permission in EnumerateAllPermissions()) {
				AdministrationPermissionViewModel item = new AdministrationPermissionViewModel(permission);
				item.Updating += item_Updating;
				_permissions.Add(item);
				_permissionMap.Add(permission, item);
			}

			RegisterGetIsChangedDelegate(GetIsChanged);
			// Inherited changes are only recorded and flagged by the group methods; this handler
			// is where they reach the permission view models.
			Updating += AdministrationProfilePageViewModel_Updating;
		}

		public BindingList<AdministrationPermissionViewModel> Permissions {
			get { return _permissions; }
		}

		public bool SupportsPermissionInheritance {
			get { return true; }
		}

		public void Load(ICSObject resource, ObjectResult response) {
			_resource = (ICSObject)resource.Clone();
			// The profile is looked up first among the parent's objects, then in the response, and
			// only then created with a fresh id. A new or cloned profile is added to
			// ParentViewModel.Objects, so a later Load takes the first branch.
			ICSObject profile = ParentViewModel.Objects.SingleOrDefault(x => x.ObjectType == CSObjectTypes.UserProfile);

			if (profile != null)
				_profile = (UserProfile)profile;
			else {
				_profile = null;

				if (response != null)
					_profile = response.GetCsObjects<UserProfile>().SingleOrDefault();

				if (_profile == null) {
					_profile = new UserProfile {
						Id = Globals.CurrentSession.ObjectFactory.GetNextId(),
						ResourceId = resource.Id
					};
				}
				else
					_profile = (UserProfile)_profile.Clone();

				ParentViewModel.Objects.Add(_profile);
			}

			using (Permissions.SuspendListChangedEvents())
				ReadPermissions(_profile, Permissions);

			// Changes are reset only after the profile's flags have been read in.
			ResetChanges();
			UpdateState();

			// _groupCollection is set only in OnParent, so OnParent has to run before Load, or no
			// inherited permissions are tracked.
			if (_groupCollection != null) {
				_groupCollection.CollectionChanged += SelectedGroupCollectionChanged;
				AddGroups(_groupCollection);
			}
		}

		public void Save(ICSObject resource, UpdateRequest request) {
			WritePermissions(_profile, Permissions);

			// The profile is added to the request only when no entry already holds it, compared
			// with ==, so repeated saves into one request add it once.
			UpdateRequestObject updateRequestObject = request.UpdateRequestObjects.FirstOrDefault(x => x.CSObject == _profile);

			if (updateRequestObject == null)
				request.UpdateRequestObjects.Add(_profile.ToUpdateRequestObject());
		}

		public override void FillObjectRequest(ObjectRequestEx request) {
			request.RequestObjectType(CSObjectTypes.UserProfile);
		}

		/// <summary>
		/// Session admin permissions come first, then GlobalUserPermissions. Any value below zero
		/// is skipped in both, so a member equal to -1 never becomes a row.
		/// </summary>
		public static IEnumerable<Enum> EnumerateAllPermissions() {
			foreach (var item in Globals.CurrentSession.AllAdminPermissions) {
				if ((int)item < 0)
					continue;

				yield return item;
			}

			foreach (var item in Enum.GetValues(typeof(GlobalUserPermissions)).Cast<GlobalUserPermissions>().Where(x => (int)x >= 0))
				yield return item;
		}

		[Flags]
		private enum UpdateOperationKind {
			None = 0x00,
			InheritedPermissionsUpdate = 0x01
		}

		private readonly BindingList<AdministrationPermissionViewModel> _permissions;
		private readonly ISet<IResource> _groups = new SortedSet<IResource>(ResourceComparer.Default);
		private readonly InheritedPermissions _inheritedPermissions = new InheritedPermissions();
		private readonly IDictionary<Enum, AdministrationPermissionViewModel> _permissionMap = new SortedDictionary<Enum, AdministrationPermissionViewModel>(EnumComparer.Default);
		/// <summary>
		/// Cache of fetched group data keyed by group id. LoadPermissions fills it, and
		/// ClearInheritedPermissions leaves it intact.
		/// </summary>
		private readonly IDictionary<int, UserGroupInfo> _userGroupInfos = new SortedDictionary<int, UserGroupInfo>();
		private ObservableCollection<IResource> _groupCollection;
		private UpdateOperationKind _pendingUpdate;
		private UserProfile _profile;
		private ICSObject _resource;

		protected override void OnParent(IGarvanexObjectViewModel viewModel) {
			IMembershipViewModelProvider membershipViewModelProvider = viewModel as IMembershipViewModelProvider;

			if (membershipViewModelProvider != null && membershipViewModelProvider.MembershipViewModel != null) {
				_groupCollection = membershipViewModelProvider.MembershipViewModel.SelectedResources;
			}
		}

		/// <summary>
		/// Walks from one membership relation up through the cached parent relations, recording
		/// each group's permissions against the relation and the selected root group. The relations
		/// set stops cycles and repeats within one walk. A group not yet cached records nothing
		/// here; LoadPermissions calls AddGroup again once its data arrives.
		/// </summary>
		private void AddGroup(Relation relation, int rootId, ISet<Relation> relations = null) {
			if (relations == null)
				relations = new SortedSet<Relation>(RelationComparer.Default);

			if (!relations.Add(relation))
				return;

			UserGroupInfo userGroupInfo;

			if (_userGroupInfos.TryGetValue(relation.ParentId, out userGroupInfo)) {
				foreach (Relation parent in userGroupInfo.Parents)
					AddGroup(parent, rootId, relations);

				// Membership in the built-in administrators group grants every permission in
				// _permissionMap, not just the ones listed for that group.
				if (relation.ParentId == SystemId.BuiltInAdministratorsGroup) {
					foreach (Enum item in _permissionMap.Keys)
						_inheritedPermissions.AddPermission(item, relation, rootId);
				}
				else {
					foreach (Enum permission in userGroupInfo.Permissions)
						_inheritedPermissions.AddPermission(permission, relation, rootId);
				}

				_pendingUpdate |= UpdateOperationKind.InheritedPermissionsUpdate;
			}

			UpdateState();
		}

		/// <summary>
		/// LoadPermissions is async void, so it returns at its first await and AddGroup runs at
		/// once with whatever is already cached. For a cached group, AddGroup does all the work
		/// here.
		/// </summary>
		private void AddGroups(IEnumerable<IResource> groups) {
			foreach (var item in groups) {
				_groups.Add(item);

				var relation = new Relation {
					ChildId = _resource.Id,
					ParentId = item.Id,
				};

				LoadPermissions(item, relation);
				AddGroup(relation, item.Id);
				UpdateState();
			}
		}

		private void AdministrationProfilePageViewModel_Updating(object sender, EventArgs e) {
			if (_pendingUpdate.HasFlag(UpdateOperationKind.InheritedPermissionsUpdate)) {
				// The flag is cleared before the loop, so an update runs once per batch of group
				// changes.
				_pendingUpdate &= ~UpdateOperationKind.InheritedPermissionsUpdate;

				foreach (var permission in _permissions) {
					permission.Update(_inheritedPermissions);
				}
			}
		}

		private void ClearInheritedPermissions() {
			_inheritedPermissions.Clear();
			_groups.Clear();
			_pendingUpdate |= UpdateOperationKind.InheritedPermissionsUpdate;
			UpdateState();
		}

		/// <summary>
		/// A new profile always counts as changed; otherwise a row differs when its IsSet disagrees
		/// with the profile's stored flag.
		/// </summary>
		private bool GetIsChanged() {
			return
				_profile.IsNew() ||
				Permissions.Any(userPermissionViewModel => AdministrationProfileHelpers.IsPermissionSet(_profile, userPermissionViewModel.Permission) != userPermissionViewModel.IsSet);
		}

		private void item_Updating(object sender, EventArgs e) {
			UpdateState();
		}

		/// <summary>
		/// Fetches one group with its profile, groups and relations, then recurses into every
		/// relation where that group is the child. This loads the ancestor chain one fetch at a
		/// time.
		/// </summary>
		private async void LoadPermissions(IResource root, Relation sourceRelation) {
			UserGroupInfo userGroupInfo;

			if (_userGroupInfos.TryGetValue(sourceRelation.ParentId, out userGroupInfo))
				return;

			ObjectRequestEx request = new ObjectRequestEx();
			request.Resources.Add(new Resource { Id = sourceRelation.ParentId });
			request.ObjectTypes.Add(CSObjectTypes.Resource);
			request.ObjectTypes.Add(CSObjectTypes.UserProfile);
			request.ObjectTypes.Add(CSObjectTypes.UserGroup);
			request.ObjectTypes.Add(CSObjectTypes.Relation);
			ObjectResult response = await Globals.CurrentSession.DataManager.GetObjectsAsync(request, CancellationToken.None);
			var userGroups = response.GetCsObjects<UserGroup>().ToList();
			var relations = response.GetCsObjects<Relation>().ToList();
			var profile = response.GetCsObjects<UserProfile>().FirstOrDefault();
			var group = userGroups.FirstOrDefault(x => x.Id == sourceRelation.ParentId);

			if (group == null)
				return;

			// The cache is checked again after the await, because another call for the same group
			// may have filled it in the meantime.
			if (!_userGroupInfos.TryGetValue(sourceRelation.ParentId, out userGroupInfo)) {
				userGroupInfo = new UserGroupInfo(group, relations, profile);
				_userGroupInfos.Add(sourceRelation.ParentId, userGroupInfo);
			}

			// The walk runs only if the root is still selected, since it may have been removed
			// while the fetch was pending.
			if (_groupCollection.Contains(root))
				AddGroup(sourceRelation, root.Id);

			foreach (Relation relation in relations) {
				if (relation.ChildId == sourceRelation.ParentId)
					LoadPermissions(root, relation);
			}
		}

		private void ReadPermissions(UserProfile profile, IList<AdministrationPermissionViewModel> list) {
			foreach (Enum permission in EnumerateAllPermissions()) {
				// Single throws if the list lacks a row for an enumerated permission or holds two.
				AdministrationPermissionViewModel permissionViewModel = list.Single(x => Equals(x.Permission, permission));

				permissionViewModel.IsSet = AdministrationProfileHelpers.IsPermissionSet(profile, permission);
			}
		}

		/// <summary>
		/// Mirrors AddGroup's traversal so that each permission, relation and root entry added
		/// there is removed again.
		/// </summary>
		private void RemoveGroup(Relation relation, int rootId, ISet<Relation> relations = null) {
			if (relations == null)
				relations = new SortedSet<Relation>(RelationComparer.Default);

			if (!relations.Add(relation))
				return;

			UserGroupInfo userGroupInfo;

			if (_userGroupInfos.TryGetValue(relation.ParentId, out userGroupInfo)) {
				foreach (Relation parent in userGroupInfo.Parents)
					RemoveGroup(parent, rootId, relations);

				if (relation.ParentId == SystemId.BuiltInAdministratorsGroup) {
					foreach (Enum item in _permissionMap.Keys)
						_inheritedPermissions.RemovePermission(item, relation, rootId);
				}
				else {
					foreach (Enum permission in userGroupInfo.Permissions)
						_inheritedPermissions.RemovePermission(permission, relation, rootId);
				}

				_pendingUpdate |= UpdateOperationKind.InheritedPermissionsUpdate;
			}

			UpdateState();
		}

		private void RemoveGroups(IEnumerable<IResource> groups) {
			foreach (var group in groups) {
				_groups.Remove(group);

				var relation = new Relation {
					ChildId = _resource.Id,
					ParentId = group.Id,
				};

				RemoveGroup(relation, group.Id);
				UpdateState();
			}
		}

		private void SelectedGroupCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
			switch (e.Action) {
				case NotifyCollectionChangedAction.Add:
					AddGroups(e.NewItems.Cast<IResource>());
					break;
				case NotifyCollectionChangedAction.Remove:
					RemoveGroups(e.OldItems.Cast<IResource>());
					break;
				// Only Add, Remove and Reset are handled; Replace and Move throw.
				case NotifyCollectionChangedAction.Replace:
					throw new ArgumentOutOfRangeException();
				case NotifyCollectionChangedAction.Move:
					throw new ArgumentOutOfRangeException();
				case NotifyCollectionChangedAction.Reset:
					// Reset rebuilds from scratch: inherited permissions and groups are cleared,
					// then every group in the sender is added again.
					ClearInheritedPermissions();
					AddGroups((IList<IResource>)sender);
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Every enumerated permission is written either way: a permission with no row, or an unset
		/// row, is removed from the profile, and a set row is set on it.
		/// </summary>
		private void WritePermissions(UserProfile userProfile, IList<AdministrationPermissionViewModel> list) {
			foreach (Enum permission in EnumerateAllPermissions()) {
				AdministrationPermissionViewModel permissionViewModel = list.FirstOrDefault(x => Equals(x.Permission, permission));

				if (permissionViewModel == null) {
					AdministrationProfileHelpers.RemovePermission(userProfile, permission);
					continue;
				}

				if (!permissionViewModel.IsSet) {
					AdministrationProfileHelpers.RemovePermission(userProfile, permission);
					continue;
				}

				AdministrationProfileHelpers.SetPermission(userProfile, permission);
			}
		}
	}
}
