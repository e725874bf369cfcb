/*
 * Migrates shared channels, which hang off a source resource that is both their parent and a
 * required dependency. Their source and target texts are the owning resource's migration text
 * followed by the display name of the channel type.
 */
using System;
using CentralServer;
using Garvanex.Controls;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Migration.Migrations
{
    public class SharedChannelMigration : Migration<SharedChannel>
    {
        static SharedChannelMigration()
        {
            RegisterParent(x => x.SourceId, typeof(IResource));
            RegisterDependency(x => x.SourceId, typeof(IResource), true, true);
        }

        public SharedChannelMigration(SharedChannel source)
            : base(source)
        {
            // This is not a resource migration, so visibility is switched on here directly.
            IsVisible = true;
        }

        public override string GetSourceText()
        {
            Migration migration;
            // The owning resource's migration is found by SourceId in the migration map.
            if (Context.MigrationData.MigrationResourceMap.TryGetValue(Source.SourceId, out migration))
            {
                return migration.Get(x => x.GetSourceText()) + " " +  Source.Type.FormatWith(UiGlobals.FormaterCollection.EnumDisplayNameFormatter);
            }
            // With no owner migration, concatenating null gives an empty string, so a type
            // displayed as X yields the text " X".
            return null + " " + Source.Type.FormatWith(UiGlobals.FormaterCollection.EnumDisplayNameFormatter); 
        }

        public override string GetTargetText()
        {
            Migration migration;
            if (Context.MigrationData.MigrationResourceMap.TryGetValue(Source.SourceId, out migration))
            {
                return migration.Get(x => x.GetTargetText()) + " " + Source.Type.FormatWith(UiGlobals.FormaterCollection.EnumDisplayNameFormatter);
            }
            // Same fallback as the source text.
            return null + " " + Source.Type.FormatWith(UiGlobals.FormaterCollection.EnumDisplayNameFormatter); 
        }
    }
}
