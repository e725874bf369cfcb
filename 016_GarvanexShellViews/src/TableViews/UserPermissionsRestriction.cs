/*
 * Grants access only when every required AdminPermissions value is in Globals.AdminPermissions; an
 * empty requirement list always passes, because All over an empty sequence is true.
 */
using System.Collections.Generic;
using System.Linq;
using Garvanex.Infrastructure.Bindings.Commands;
using CentralServer;

namespace Garvanex.Shell.Views.TableViews
{
    public class UserPermissionsRestriction : IRestriction
    {
        private readonly IReadOnlyCollection<AdminPermissions> _userPermissions;

        public UserPermissionsRestriction(IEnumerable<AdminPermissions> requiredPermissions)
        {
            // Copies the permissions into a new list, so later changes to the caller's sequence do
            // not affect the check.
            _userPermissions = new List<AdminPermissions>(requiredPermissions).AsReadOnly();
        }

        /// <summary>
        /// The cast sends the array to the IEnumerable constructor instead of calling this
        /// constructor again.
        /// </summary>
        public UserPermissionsRestriction(params AdminPermissions[] requiredPermission) : this((IEnumerable<AdminPermissions>)requiredPermission)
        {
        }

        public bool CheckAccess()
        {
            if (_userPermissions != null)
            {
                return _userPermissions.All(Globals.AdminPermissions.Contains);
            }

            return true;
        }
    }
}
