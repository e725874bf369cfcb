/*
 * Migrates user profiles attached to a resource; profiles cannot be selected on their own, and
 * whether they migrate follows their resource's migration.
 */
using CentralServer;
using Garvanex.Infrastructure.Validation;

namespace Garvanex.Migration.Migrations
{
    public class UserProfileMigration : Migration<UserProfile>
    {
        static UserProfileMigration()
        {
            RegisterParent(x => x.ResourceId, typeof(IResource));
            // The predicate lets this dependency apply only when the migration's action is Add.
            RegisterDependency(x => x.ResourceId, typeof(IResource), true, true, x => x.MigrationAction == Garvanex.Migration.MigrationAction.Add);
        }

        public UserProfileMigration(UserProfile source)
            : base(source)
        {
            IsSelectable = false;
        }

        // Особенность унаследованная от ProfileMigration - IsMigratable зависит от ресурса профиля
        public override bool IsMigratable
        {
            get
            {
                // The indexer assumes that the profile's resource has its own migration in the
                // map.
                return base.IsMigratable 
                    && Context.MigrationData.MigrationResourceMap[Source.ResourceId].IsMigratable;
            }
        }
    }
}
