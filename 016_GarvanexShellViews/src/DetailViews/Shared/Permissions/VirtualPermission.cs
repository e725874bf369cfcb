/*
 * A single permission for one recipient, one resource and one verb; a server permission granting
 * several verbs is expanded into one entry per verb.
 */
using System.Collections.Generic;
using CentralServer;
using Garvanex.Data;

namespace Garvanex.Shell.Views.DetailViews.Shared.Permissions
{
    public class VirtualPermission
    {
        public UserPermissions Verb { get; set; }

        public int RecipientId { get; set; }

        public int ResourceId { get; set; }

        /// <summary>
        /// Gets the virtual permissions.
        /// </summary>
        /// <param name="permission">The permission.</param>
        public static IEnumerable<VirtualPermission> GetVirtualPermissions(CentralServer.Permission permission)
        {
            // Lazy: entries are produced only as the result is enumerated.
            foreach (var verb in permission.GetUserPermissions())
            {
                yield return new VirtualPermission { RecipientId = permission.RecipientId, ResourceId = permission.ResourceId, Verb = verb };
            }
        }
    }
}
