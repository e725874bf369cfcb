/*
 * Migrates LDAP user groups, merging each into an existing target group found by matching title.
 */
using CentralServer;

namespace Garvanex.Migration.Migrations
{
    public class UserGroupLdapMigration : ResourceMigration<UserGroupLdap>
    {
        public UserGroupLdapMigration(UserGroupLdap source)
            : base(source)
        {
        }

        protected override ICSObject GetMergeTarget()
        {
            return GetMergeTargetByTitle();
        }
    }
}
