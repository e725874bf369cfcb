/*
 * Typed base for migrating one kind of server object. Static state is kept per closed generic
 * type, so each Migration<SomeType> has its own dependency list, parent definition, object type
 * and image. Subclasses fill this state from their static constructors through RegisterDependency
 * and RegisterParent. The base Migration reads it through the overridden DependencyDefs and
 * ParentDependencyDef properties.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Validation;
using DevExpress.Utils;

namespace Garvanex.Migration.Migrations
{
    public abstract class Migration<T> : Migration
        where T : ICSObject
    {
        public static readonly CSObjectTypes CsObjectType;
        /// <summary>
        /// Each RegisterDependency call appends here and duplicates are not filtered, so
        /// registering the same property twice yields two definitions.
        /// </summary>
        private static readonly IList<DependencyDef> _DependencyDefs = new List<DependencyDef>();
        private static readonly ImageType ObjectImageType;
        /// <summary>
        /// Stays null unless a subclass calls RegisterParent; a second call replaces the first one.
        /// </summary>
        private static DependencyDef _ParentDependencyDef = null;

        /// <summary>
        /// Resolves the object type and its image once per T, before this closed type is first
        /// used.
        /// </summary>
        static Migration()
        {
            CsObjectType = ServerDataExtensions.GetCsObjectType<T>();

            ObjectImageType = CsObjectType.GetCsObjectInfo().ImageType;
        }

        public Migration(T source, IValidator validator = null)
            : base(source, validator)
        {
        }

        public override ImageType ImageType => ObjectImageType;

        public override string ObjectType => Source.ObjectType.GetCsObjectInfo().Name;

        public T Source => (T) base.Source;

        public T Target => (T) base.Target;

        protected override IEnumerable<DependencyDef> DependencyDefs => _DependencyDefs;

        protected override DependencyDef ParentDependencyDef => _ParentDependencyDef;

        #region Init
        /// <summary>
        /// Looks up the server object with the source's Id; when the id is absent it returns
        /// default(T), which is null for reference types.
        /// </summary>
        protected T GetServerResource()
        {
            var entityMap = Context.ServerData[typeof(T)];
            object target;
            return entityMap.TryGetValue(Source.Id, out target)
                ? (T) target
                : default(T);
        }

        /// <summary>
        /// Records how to read the property from a T, which sides must have it, the expected type
        /// and an optional predicate on the migration; the definition is returned so the caller can
        /// adjust it.
        /// </summary>
        protected static DependencyDef RegisterDependency<TProperty>(Expression<Func<T, TProperty>> propertyLambda, Type type, bool isSourceMandatory, bool isTargetMandatory, Func<Migration, bool> predicate = null)
        {
            var dependencyDef = new DependencyDef
                                 {
                                     PropertyWrapper = new PropertyWrapper<T, TProperty>(propertyLambda),
                                     IsSourceMandatory = isSourceMandatory,
                                     IsTargetMandatory = isTargetMandatory,
                                     Predicate = predicate,
                                     Type = type
                                 };
            _DependencyDefs.Add(dependencyDef);
            return dependencyDef;
        }

        protected static void RegisterParent<TProperty>(Expression<Func<T, TProperty>> propertyLambda, Type parentType)
        {
            // A parent definition carries only the property and the type; its mandatory flags and
            // predicate stay at their defaults.
            var parentDependencyDef = new DependencyDef
            {
                PropertyWrapper = new PropertyWrapper<T, TProperty>(propertyLambda),
                Type = parentType
            };
            _ParentDependencyDef = parentDependencyDef;
        }
        #endregion
    }
}
