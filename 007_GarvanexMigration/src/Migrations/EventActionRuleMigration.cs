/*
 * Migrates event-action rules, which are visible and owned by a server. They depend on eight
 * referenced resources: server, source, target, action, event, condition, schedule and action
 * parameter. Display text comes from the related migrations found in MigrationResourceMap, joined
 * as "source.event -> target.action".
 */
using CentralServer;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Migration.Migrations
{
    public class EventActionRuleMigration : Migration<EventActionRule>
    {
        static EventActionRuleMigration()
        {
            // The parent is typed Server, but the same id is registered as an IResource
            // dependency.
            RegisterParent(x => x.ServerId, typeof(Server));

            RegisterDependency(x => x.ServerId, typeof(IResource), true, true);
            RegisterDependency(x => x.SourceId, typeof(IResource), false, true);
            RegisterDependency(x => x.TargetId, typeof(IResource), false, true);
            RegisterDependency(x => x.ActionId, typeof(IResource), false, true);
            RegisterDependency(x => x.EventId, typeof(IResource), false, true);
            RegisterDependency(x => x.ConditionId, typeof(IResource), false, true);
            RegisterDependency(x => x.ScheduleId, typeof(IResource), false, true);
            RegisterDependency(x => x.ActionParameterId, typeof(IResource), false, true);
        }

        public EventActionRuleMigration(EventActionRule source)
            : base(source)
        {
            IsVisible = true;
        }

        /// <summary>
        /// Joins the source-side texts of four related migrations; for example "Door1", "Opened",
        /// "Camera2" and "Record" give "Door1.Opened -&gt; Camera2.Record".
        /// </summary>
        public override string GetSourceText()
        {
            var sourceResource = Context.MigrationData.MigrationResourceMap.GetValueOrDefault(Source.SourceId);
            var eventResource = Context.MigrationData.MigrationResourceMap.GetValueOrDefault(Source.EventId);
            var targetResource = Context.MigrationData.MigrationResourceMap.GetValueOrDefault(Source.TargetId);
            var action = Context.MigrationData.MigrationResourceMap.GetValueOrDefault(Source.ActionId);

            return sourceResource.Get(x => x.GetSourceText()) + "." + eventResource.Get(x => x.GetSourceText()) + " -> " +
                    targetResource.Get(x => x.GetSourceText()) + "." + action.Get(x => x.GetSourceText());
        }

        /// <summary>
        /// Looks up the same related migrations by the rule's source ids, because the map is keyed
        /// by them. It asks each one for its target-side text.
        /// </summary>
        public override string GetTargetText()
        {
            var sourceResource = Context.MigrationData.MigrationResourceMap.GetValueOrDefault(Source.SourceId);
            var eventResource = Context.MigrationData.MigrationResourceMap.GetValueOrDefault(Source.EventId);
            var targetResource = Context.MigrationData.MigrationResourceMap.GetValueOrDefault(Source.TargetId);
            var action = Context.MigrationData.MigrationResourceMap.GetValueOrDefault(Source.ActionId);

            return sourceResource.Get(x => x.GetTargetText()) + "." + eventResource.Get(x => x.GetTargetText()) + " -> " +
                targetResource.Get(x => x.GetTargetText()) + "." + action.Get(x => x.GetTargetText());
        }
    }
}
