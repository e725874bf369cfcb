/*
 * Supplies a permissions view model whose rows are recipient resources that can be granted verbs
 * on the current Resource. Permissions are keyed by recipient id. Inheritance is not supported.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CentralServer;

using Garvanex.Data;
using Garvanex.Data.Designer;
using Garvanex.Shell.Data;

namespace Garvanex.Shell.Views.DetailViews.Shared.Permissions {
    public class ResourcesUsersViewModel : PermissionsViewModel {
        #region Methods

        protected override IEnumerable<IResource> GetResources()
        {
            // Recipients are the resources whose type is the From type of any verb applicable to
            // this Resource's type; system objects are excluded except the built-in anonymous
            // account.
            var verbs = ServerModelHelpers.GetVerbs(ResourceType.Any, Resource.Type);
            var resources = Globals.CurrentSession.DataReader.GetData<Resource>().Values.Where(
                x => verbs.Select(v => v.From).Contains(x.Type)
                    && (x.Id == SystemId.BuiltInAnonymousAccount || x.IsSystemObject == false));
            return resources;
        }

        protected override IPermissionMap CreatePermissionMap()
        {
            // Each row is a recipient, so permissions are looked up by RecipientId.
            return new PermissionMap(x => x.RecipientId);
        }

        protected override IEnumerable<Verb> GetVerbs(IResource resource)
        {
            return ServerModelHelpers.GetVerbs(resource.Type, Resource.Type);
        }

        /// <summary>
        /// Describes the row's resource being granted userPermission on the current Resource.
        /// </summary>
        protected override VirtualPermission GetVirtualPermission(IResource resource, UserPermissions userPermission)
        {
            return new VirtualPermission
            {
                ResourceId = Resource.Id,
                RecipientId = resource.Id,
                Verb = userPermission
            };
        }

        protected override InheritedPermissionsMap CreateInheritedPermissionsMap()
        {
            return new InheritedPermissionsMap();
        }
        #endregion

        /// <summary>
        /// Goes with the empty map from CreateInheritedPermissionsMap.
        /// </summary>
        public override bool SupportsPermissionInheritance
        {
            get { return false; }
        }
    }
}
