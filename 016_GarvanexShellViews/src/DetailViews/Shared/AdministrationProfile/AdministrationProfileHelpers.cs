/*
 * Extension methods on UserProfile that test, clear or set a single permission flag. Each method
 * picks between the admin permission flags and the global user permission flags by the exact
 * runtime type of the enum value passed in. An enum of any other type reads as not set and is
 * ignored by both setters. Changes go through UpdateFlag, which is given a getter, a setter and a
 * transform for the chosen flag set.
 */
using CentralServer;
using Garvanex.Data;

namespace Garvanex.Shell.Views.DetailViews.Shared.AdministrationProfile
{
    public static class AdministrationProfileHelpers
    {
        public static bool IsPermissionSet(this UserProfile profile, System.Enum permission)
        {
            // GetType is compared exactly, so a boxed value from any enum other than these two
            // types falls through to false.
            if (permission.GetType() == typeof(AdminPermissions))
                return profile.GetAdminPermissionFlags().IsFlagSet((AdminPermissions)permission);
            else if (permission.GetType() == typeof(GlobalUserPermissions))
                return profile.GetGlobalUserPermissionFlags().IsFlagSet((GlobalUserPermissions)permission);
            else
                return false;
        }

        public static void RemovePermission(this UserProfile profile, System.Enum permission)
        {
            // The flag set is read, the one flag is cleared with RemoveFlag, and the result is
            // written back through the matching setter; other flags in the set are passed through
            // unchanged by the transform.
            if (permission.GetType() == typeof(AdminPermissions))
                profile.UpdateFlag(x => x.GetAdminPermissionFlags(), (x, f) => x.SetAdminPermissionFlags(f),
                    x => x.RemoveFlag((AdminPermissions)permission));
            if (permission.GetType() == typeof(GlobalUserPermissions))
                profile.UpdateFlag(x => x.GetGlobalUserPermissionFlags(), (x, f) => x.SetGlobalUserPermissionFlags(f),
                    x => x.RemoveFlag((GlobalUserPermissions)permission));
        }

        public static void SetPermission(this UserProfile profile, System.Enum permission)
        {
            // Mirrors RemovePermission, but the transform adds the flag with SetFlag.
            if (permission.GetType() == typeof(AdminPermissions))
                profile.UpdateFlag(x => x.GetAdminPermissionFlags(), (x, f) => x.SetAdminPermissionFlags(f),
                    x => x.SetFlag((AdminPermissions)permission));
            if (permission.GetType() == typeof(GlobalUserPermissions))
                profile.UpdateFlag(x => x.GetGlobalUserPermissionFlags(), (x, f) => x.SetGlobalUserPermissionFlags(f),
                    x => x.SetFlag((GlobalUserPermissions)permission));
        }
    }
}
