/*
 * Migrates a permission that links a recipient to a resource. It cannot be selected on its own.
 * ResourceId is its parent, and both ids are dependencies. Its icon, selection state and title
 * come from the resource's entry in the migration resource map.
 */
using System.Linq;
using System.Linq.Expressions;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Migration.Properties;
using Resource = Garvanex.Migration.Properties.Resources;

namespace Garvanex.Migration.Migrations
{
    public class PermissionMigration : Migration<Permission>
    {
        static PermissionMigration()
        {
            RegisterParent<int>(x => x.ResourceId, typeof (IResource));
            RegisterDependency<int>(x => x.ResourceId, typeof (IResource), true, true);
            RegisterDependency<int>(x => x.RecipientId, typeof (IResource), true, true);
        }

        public PermissionMigration(Permission source) : base(source)
        {
            IsSelectable = false;
        }

        /// <summary>
        /// Looks up the map by ResourceId, not by RecipientId.
        /// </summary>
        public override ImageType ImageType => Context.MigrationData.MigrationResourceMap[Source.ResourceId].ImageType;

        public bool IsResourceSelected => Context.MigrationData.MigrationResourceMap[Source.ResourceId].IsSelected;

        /// <summary>
        /// Casts the map entry to IResourceMigration to reach the source title.
        /// </summary>
        public string ResourceTitle => ((IResourceMigration) Context.MigrationData.MigrationResourceMap[Source.ResourceId]).Source.Title;

        public string Verb => GetTargetText();

        /// <summary>
        /// Joins the display names of the user permissions with ", ". Two permissions give "A, B".
        /// </summary>
        public override string GetTargetText() => string.Join(", ", Source.GetUserPermissions().Select(x => x.FormatWith(Context.Formatters.EnumDisplayNameFormatter)));

        public override UpdateRequestObject GetUpdateRequestObject()
        {
            // Builds a new Permission that carries only the recipient and resource ids, then adds
            // Target's flags as added flags. No other field of Target goes into the request.
            var target = new Permission {RecipientId = Target.RecipientId, ResourceId = Target.ResourceId};
            target.SetAddedFlags(Target.GetFlags());
            return target.ToUpdateRequestObject();
        }
    }
}
