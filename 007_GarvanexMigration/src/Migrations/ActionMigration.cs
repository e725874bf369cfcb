/*
 * Migrates Action resources. Each action's target is its parent, and the target and
 * resource-parameter ids are dependencies. Only system actions are merged into an existing server
 * resource.
 */
using CentralServer;

namespace Garvanex.Migration.Migrations
{
    public class ActionMigration : ResourceMigration<Action>
    {
        static ActionMigration()
        {
            RegisterParent(x => x.TargetId, typeof(IResource));
            RegisterDependency(x => x.TargetId, typeof(IResource), false, true);
            RegisterDependency(x => x.ResourceParameterId, typeof(IResource), false, true);
        }

        public ActionMigration(Action source)
            : base(source)
        {
        }

        /// <summary>
        /// A null result leaves the action with no merge target, so an action not flagged as a
        /// system object is never matched to one.
        /// </summary>
        protected override ICSObject GetMergeTarget()
        {
            if (Source.IsSystemObject)
            {
                return GetServerResource();
            }

            return null;
        }
    }
}
