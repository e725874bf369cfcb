/*
 * Migrates only background-image binary data. Initialize records where the item came from in an
 * ImportSource and, for an item named BackgroundImage, builds a stub record holding that
 * ImportSource as XML. The stub, not the source bytes, is what is sent. RefreshTarget keeps the
 * stub's ResourceId equal to the target's.
 */
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Serialization;

namespace Garvanex.Migration.Migrations
{
    public class BinaryDataMigration : Migration<BinaryData>
    {
        static BinaryDataMigration()
        {
            RegisterParent(x => x.ResourceId, typeof(IResource));
            RegisterDependency(x => x.ResourceId, typeof(IResource), true, true, m => m.MigrationAction == MigrationAction.Add); // this should only be registered if it's being added
        }

        public BinaryDataMigration(BinaryData source)
            : base(source)
        {
            // Binary data is not offered for selection on its own.
            IsSelectable = false;
        }

        public ImportSource ImportSource { get; private set; }

        public override bool IsMigratable
        {
            get
            {
                // Without a stub from Initialize the item is never migratable, so every
                // non-background binary is skipped.
                return TargetStub != null && base.IsMigratable;
            }
        }

        public BinaryData TargetStub { get; private set; }

        public override UpdateRequestObject GetUpdateRequestObject()
        {
            // Relies on Initialize having set TargetStub, which IsMigratable already requires.
            return TargetStub.ToUpdateRequestObject();
        }

        public override void Initialize()
        {
            base.Initialize();

            ImportSource = new ImportSource()
            {
                ImportId = Context.MigrationData.SourceServer.Key,
                ItemId = Source.Id.ToString()
            };
  
            // Exact, case-sensitive name match; "backgroundimage" gets no stub.
            if (Source.Name == "BackgroundImage")
            {
                // Gets a fresh id from the context generator, and its data is the serialized
                // ImportSource rather than the image itself.
                var stubData = new BinaryData()
                {
                    Id = Context.IdGenerator.GetNextId(),
                    Name = "BackgroundImageImport",
                    Data = ImportSource.SerializeXml().GetBytes()
                };

                TargetStub = stubData;
            }
        }

        protected override void RefreshTarget()
        {
            base.RefreshTarget();
            // Runs after base.RefreshTarget so the stub takes the ResourceId the target now holds.
            if (TargetStub != null)
                TargetStub.ResourceId = Target.ResourceId;
        }
    }
}
