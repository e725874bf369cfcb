/*
 * Base for migrations of titled resources. It exposes source and target as IResource and shows
 * their titles as display text. It makes the titles of newly created targets unique and gives
 * subclasses a title-based merge lookup.
 */
using System.Linq;
using CentralServer;
using Garvanex.Data;

namespace Garvanex.Migration.Migrations
{
    public abstract class ResourceMigration<T> : Migration<T>, IResourceMigration
        where T : class, IResource
    {

        protected ResourceMigration(T source, Garvanex.Infrastructure.Validation.IValidator validator = null)
            : base(source, validator)
        {
            // Every resource migration starts out visible.
            IsVisible = true;
        }

        IResource IResourceMigration.Source => Source;

        IResource IResourceMigration.Target => Target;

        /// <summary>
        /// Title of the source object, shown in the tables of the import dialog.
        /// </summary>
        public string Title => Source.Title;

        public override string GetSourceText()
        {
            return Source.Title;
        }

        public override string GetTargetText()
        {
            return Target.Title;
        }

        protected override ICSObject CreateTarget()
        {
            var target = (IResource)base.CreateTarget();
            // The title is made unique against both local and server data for T, so a created
            // resource does not clash with an existing title; the initializing event fires only
            // after the title is settled.
            target.Title = Context.ResourceUniqueStringsManager.GetUniqueValue<T, string>(new[] { Context.LocalData, Context.ServerData }, "Title", target.Title, Context.ResourceUniqueStringsManager.ResourceTitleUniquenssStrategy);
            this.Context.RaiseInitializingResource(target);
            return target;
        }

        protected T GetMergeTargetByTitle()
        {
            // String == compares ordinally and is case-sensitive; with several equal titles the
            // first one enumerated wins, and null is returned when none match.
            return ((EntityMap<T>)Context.ServerData[typeof(T)]).Values.FirstOrDefault(x => x.Title == Source.Title);
        }
    }
}
