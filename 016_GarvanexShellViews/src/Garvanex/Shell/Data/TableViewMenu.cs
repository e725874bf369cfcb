/*
 * Two attributes that each turn their constructor argument into a restriction object: a feature
 * becomes a FeatureRestriction, and an admin permission becomes a UserPermissionsRestriction.
 */
using CentralServer;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Views.TableViews;

namespace Garvanex.Shell.Data
{
    public class RequiredFeatureAttribute : RestrictionAttribute
    {
        public RequiredFeatureAttribute(Garvanex.Data.Feature feature)
        {
            Restriction = new FeatureRestriction(feature);
            // Every feature restriction starts with advertizing allowed; callers can clear it
            // through the property setter.
            AllowAdvertize = true;
        }

        public bool AllowAdvertize { get; set; }
    }

    public class RequiredPermissionAttribute : RestrictionAttribute
    {
        public RequiredPermissionAttribute(AdminPermissions userPermission)
        {
            Restriction = new UserPermissionsRestriction(userPermission);
        }
    }
}
