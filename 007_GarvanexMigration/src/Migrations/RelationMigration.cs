/*
 * Migrates a parent–child relation between two resources. It cannot be selected on its own, and
 * ParentId is registered as its parent. Both ends are dependencies.
 */
using System.Linq.Expressions;
using CentralServer;
using Resource = Garvanex.Migration.Properties.Resources;

namespace Garvanex.Migration.Migrations
{
    public class RelationMigration : Migration<Relation>
    {

        static RelationMigration()
        {
            RegisterParent<int>(x => x.ParentId, typeof (IResource));
            RegisterDependency<int>(x => x.ParentId, typeof (IResource), true, true);
            RegisterDependency<int>(x => x.ChildId, typeof (IResource), true, true);
        }

        public RelationMigration(Relation source) : base(source)
        {
            IsSelectable = false;
        }

        /// <summary>
        /// The title, icon and selection state all read the ChildId entry of the migration resource
        /// map. Permission, by contrast, reads the ResourceId entry.
        /// </summary>
        public string ChildTitle => ((IResourceMigration) Context.MigrationData.MigrationResourceMap[Source.ChildId]).Source.Title;

        public override ImageType ImageType => Context.MigrationData.MigrationResourceMap[Source.ChildId].ImageType;

        public bool IsChildSelected => Context.MigrationData.MigrationResourceMap[Source.ChildId].IsSelected;
    }
}
