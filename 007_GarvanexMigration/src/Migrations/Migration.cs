/*
 * Wraps server configuration objects of each known kind in typed migration items and tracks, for
 * each one, its user selection, validity, chosen action and the target copy that will be written.
 * A static constructor builds lookup tables from the object-kind enum, and CreateMigration uses
 * them to pick a factory by the source's runtime type. ReadDependencies links migrations through
 * the ids held in source properties. Refresh then walks the dependents, rewriting target
 * references and the parents-ok flag, and Select spreads selection along those links before
 * refreshing the shared context. Initialize needs Context set first, because choosing Add clones
 * the source and takes a new id from Context.IdGenerator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Validation;
using Garvanex.Views.Grids;
using DeviceChannel = CentralServer.DeviceChannel;
using DeviceChannelGroup = CentralServer.DeviceChannelGroup;
using DeviceGroup = CentralServer.DeviceGroup;
using Device = CentralServer.Device;
using EventActionRule = CentralServer.EventActionRule;
using Permission = CentralServer.Permission;
using RecordingProfile = CentralServer.RecordingProfile;
using RecordingSchedule = CentralServer.RecordingSchedule;
using RecordingScheduleItem = CentralServer.RecordingScheduleItem;
using Relation = CentralServer.Relation;
using UserGroup = CentralServer.UserGroup;
using Action = CentralServer.Action;

namespace Garvanex.Migration.Migrations
{
    public abstract class Migration : ValidatableGridItem
    {
        /// <summary>
        /// Starts true, so a migration that has never been refreshed is judged by Validate alone.
        /// RefreshTarget resets it and ANDs in each dependency's result.
        /// </summary>
        private bool _isParentsOk = true;
        /// <summary>
        /// Raw selection flag. Initialize writes it directly, so even a non-selectable migration
        /// starts selected.
        /// </summary>
        private bool _isUserSelected;
        /// <summary>
        /// Written by the IsValid getter with the latest Validate result on every read.
        /// </summary>
        private bool _isValid;
        /// <summary>
        /// Existing object chosen by GetMergeTarget in Initialize, which is null in the base class.
        /// It becomes the Target when the action switches to Merge.
        /// </summary>
        private ICSObject _mergeTarget;
        private MigrationAction _migrationAction;

        #region Definitions
        
        /// <summary>
        /// The three indexes hold the same definitions under different keys. Dictionary.Add throws
        /// on a duplicate key, so two enum values sharing an object type or migration type would
        /// make the static constructor fail.
        /// </summary>
        internal static readonly Dictionary<CSObjectTypes, MigrationDefinition> DefinitionsByCsObjecfType = new Dictionary<CSObjectTypes, MigrationDefinition>();
        internal static readonly Dictionary<Type, MigrationDefinition> DefinitionsByType = new Dictionary<Type, MigrationDefinition>();
        internal static readonly Dictionary<Type, MigrationDefinition> DefinitionsByMigrationType = new Dictionary<Type, MigrationDefinition>();

        /// <summary>
        /// Definitions in enum order, holding only the kinds that CreateMigrationDefinition
        /// handles.
        /// </summary>
        public static readonly IList<MigrationDefinition> MigrationDefinitions = new List<MigrationDefinition>();

        static Migration()
        {
            foreach (var type in Enum.GetValues(typeof(CSObjectTypes)).Cast<CSObjectTypes>())
            {
                // Enum values without a case return null and get no definition, so objects of
                // those kinds cannot be migrated.
                var definition = CreateMigrationDefinition(type);
                if (definition == null)
                {
                    continue;
                }

                MigrationDefinitions.Add(definition);
                DefinitionsByCsObjecfType.Add(type, definition);
                DefinitionsByType.Add(definition.ObjectType, definition);
                DefinitionsByMigrationType.Add(definition.MigrationType, definition);
            }
        }

        /// <summary>
        /// Binds one object kind to its source type, its migration type and a factory that builds
        /// the migration.
        /// </summary>
        public class MigrationDefinition
        {
            public readonly CSObjectTypes CsObjectType;
            /// <summary>
            /// Takes an untyped object and casts it to the source type inside the lambda, so
            /// passing an object of another type throws InvalidCastException.
            /// </summary>
            public readonly Func<ICSObject, Migration> FactoryMethod;
            public readonly Type MigrationType;
            public readonly Type ObjectType;
            /// <summary>
            /// True unless Create is told otherwise. In the table below only DeviceModel passes
            /// false.
            /// </summary>
            public readonly bool ConfigDb;

            private MigrationDefinition(CSObjectTypes csObjectType, Func<ICSObject, Migration> factoryMethod, Type objecType, Type migrationType, bool configDb)
            {
                CsObjectType = csObjectType;
                FactoryMethod = factoryMethod;
                ObjectType = objecType;
                MigrationType = migrationType;
                ConfigDb = configDb;
            }

            /// <summary>
            /// The constraint TM : Migration&lt;TS&gt; ties each migration class to its source type
            /// at compile time. The enum value is derived from TS, not passed in.
            /// </summary>
            internal static MigrationDefinition Create<TS, TM>(Func<TS, TM> func, bool configDb = true) where TS : ICSObject where TM : Migration<TS>
            {
                var csObjectType = ServerDataExtensions.GetCsObjectType<TS>();
                return new MigrationDefinition(csObjectType, o => func((TS)o), typeof(TS), typeof(TM), configDb);
            }
        }

        /// <summary>
        /// Returns the definition for one enum value, or null when the kind has no migration.
        /// </summary>
        private static MigrationDefinition CreateMigrationDefinition(CSObjectTypes type)
        {
            switch (type)
            {
                case CSObjectTypes.User:
                    return MigrationDefinition.Create<User, UserMigration>(u => new UserMigration(u));
                case CSObjectTypes.UserGroup:
                    return MigrationDefinition.Create<UserGroup, UserGroupMigration>(u => new UserGroupMigration(u));
                case CSObjectTypes.UserGroupLdap:
                    return MigrationDefinition.Create<UserGroupLdap, UserGroupLdapMigration>(u => new UserGroupLdapMigration(u));
                case CSObjectTypes.Server:
                    return MigrationDefinition.Create<Server, ServerMigration>(u => new ServerMigration(u));
                case CSObjectTypes.Device:
                    return MigrationDefinition.Create<Device, DeviceMigration>(u => new DeviceMigration(u));
                case CSObjectTypes.DeviceGroup:
                    return MigrationDefinition.Create<DeviceGroup, DeviceGroupMigration>(u => new DeviceGroupMigration(u));
                case CSObjectTypes.DeviceChannel:
                    return MigrationDefinition.Create<DeviceChannel, ChannelMigration>(u => new ChannelMigration(u));
                case CSObjectTypes.DeviceChannelGroup:
                    return MigrationDefinition.Create<DeviceChannelGroup, ChannelGroupMigration>(u => new ChannelGroupMigration(u));
                case CSObjectTypes.RecordingProfile:
                    return MigrationDefinition.Create<RecordingProfile, RecordingProfileMigration>(u => new RecordingProfileMigration(u));
                case CSObjectTypes.RecordingConfig:
                    return MigrationDefinition.Create<RecordingConfig, RecordingConfigMigration>(u => new RecordingConfigMigration(u));
                case CSObjectTypes.RecordingSchedule:
                    return MigrationDefinition.Create<RecordingSchedule, RecordingScheduleMigration>(u => new RecordingScheduleMigration(u));
                case CSObjectTypes.Event:
                    return MigrationDefinition.Create<Event, EventMigration>(u => new EventMigration(u));
                case CSObjectTypes.Action:
                    return MigrationDefinition.Create<Action, ActionMigration>(u => new ActionMigration(u));
                case CSObjectTypes.Map:
                    return MigrationDefinition.Create<Map, MapMigration>(u => new MapMigration(u));
                case CSObjectTypes.GeoMap:
                    return MigrationDefinition.Create<GeoMap, GeoMapMigration>(u => new GeoMapMigration(u));
                case CSObjectTypes.MapGroup:
                    return MigrationDefinition.Create<MapGroup, MapGroupMigration>(u => new MapGroupMigration(u));
                case CSObjectTypes.GlobalEvent:
                    return MigrationDefinition.Create<GlobalEvent, GlobalEventMigration>(u => new GlobalEventMigration(u));
                case CSObjectTypes.EventCondition:
                    return MigrationDefinition.Create<EventCondition, EventConditionMigration>(u => new EventConditionMigration(u));
                case CSObjectTypes.EventSchedule:
                    return MigrationDefinition.Create<EventSchedule, EventScheduleMigration>(u => new EventScheduleMigration(u));
                case CSObjectTypes.MailServer:
                    return MigrationDefinition.Create<MailServer, MailServerMigration>(u => new MailServerMigration(u));
                case CSObjectTypes.LayoutTemplate:
                    return MigrationDefinition.Create<LayoutTemplate, LayoutTemplateMigration>(u => new LayoutTemplateMigration(u));
                case CSObjectTypes.Layout:
                    return MigrationDefinition.Create<Layout, LayoutMigration>(u => new LayoutMigration(u));
                case CSObjectTypes.LayoutGroup:
                    return MigrationDefinition.Create<LayoutGroup, LayoutGroupMigration>(u => new LayoutGroupMigration(u));

                case CSObjectTypes.VisualGroup:                   
                    // VisualGroupMigration is built with an explicit null second argument.
                    return MigrationDefinition.Create<VisualGroup, VisualGroupMigration>(u => new VisualGroupMigration(u, null));
                case CSObjectTypes.VideoWall:
                    return MigrationDefinition.Create<VideoWall, VideoWallMigration>(u => new VideoWallMigration(u));
                case CSObjectTypes.UserButton:
                    return MigrationDefinition.Create<UserButton, UserButtonMigration>(u => new UserButtonMigration(u));
                case CSObjectTypes.VideoWallGroup:
                    return MigrationDefinition.Create<VideoWallGroup, VideoWallGroupMigration>(u => new VideoWallGroupMigration(u));
                case CSObjectTypes.UserButtonGroup:
                    return MigrationDefinition.Create<UserButtonGroup, UserButtonGroupMigration>(u => new UserButtonGroupMigration(u));
                case CSObjectTypes.ExternalService:
                    return MigrationDefinition.Create<ExternalService, ExternalServiceMigration>(u => new ExternalServiceMigration(u));
                case CSObjectTypes.ExternalServiceGroup:
                    return MigrationDefinition.Create<ExternalServiceGroup, ExternalServiceGroupMigration>(u => new ExternalServiceGroupMigration(u));
                case CSObjectTypes.SharedChannel:
                    return MigrationDefinition.Create<SharedChannel, SharedChannelMigration>(u => new SharedChannelMigration(u));
                case CSObjectTypes.DataSource:
                    return MigrationDefinition.Create<DataSource, DataSourceMigration>(u => new DataSourceMigration(u));
                case CSObjectTypes.DataSourceProfile:
                    return MigrationDefinition.Create<DataSourceProfile, DataSourceProfileMigration>(u => new DataSourceProfileMigration(u));
                case CSObjectTypes.UserProfile:
                    return MigrationDefinition.Create<UserProfile, UserProfileMigration>(u => new UserProfileMigration(u));
                case CSObjectTypes.SoftwareCounter:
                    return MigrationDefinition.Create<SoftwareCounter, SoftwareCounterMigration>(u => new SoftwareCounterMigration(u));
                case CSObjectTypes.ReportConfig:
                    return MigrationDefinition.Create<ReportConfig, ReportConfigMigration>(u => new ReportConfigMigration(u));
                case CSObjectTypes.DoorConfig:
                    return MigrationDefinition.Create<DoorConfig, DoorConfigMigration>(u => new DoorConfigMigration(u));
                case CSObjectTypes.AccessControlConfig:
                    return MigrationDefinition.Create<AccessControlConfig, AccessControlConfigMigration>(u => new AccessControlConfigMigration(u));
                case CSObjectTypes.BolidOrionConfig:
                    return MigrationDefinition.Create<BolidOrionConfig, BolidOrionConfigMigration>(u => new BolidOrionConfigMigration(u));
                case CSObjectTypes.OpcClientConfig:
                    return MigrationDefinition.Create<OpcClientConfig, OpcClientConfigMigration>(u => new OpcClientConfigMigration(u));

                case CSObjectTypes.Relation:
                    return MigrationDefinition.Create<Relation, RelationMigration>(u => new RelationMigration(u));
                case CSObjectTypes.Permission:
                    return MigrationDefinition.Create<Permission, PermissionMigration>(u => new PermissionMigration(u));
                case CSObjectTypes.RecordingScheduleItem:
                    return MigrationDefinition.Create<RecordingScheduleItem, RecordingScheduleItemMigration>(u => new RecordingScheduleItemMigration(u));
                case CSObjectTypes.EventActionRule:
                    return MigrationDefinition.Create<EventActionRule, EventActionRuleMigration>(u => new EventActionRuleMigration(u));
                case CSObjectTypes.MapItem:
                    return MigrationDefinition.Create<MapItem, MapItemMigration>(u => new MapItemMigration(u));
                case CSObjectTypes.EventScheduleItem:
                    return MigrationDefinition.Create<EventScheduleItem, EventScheduleItemMigration>(u => new EventScheduleItemMigration(u));
                case CSObjectTypes.BinaryData:
                    return MigrationDefinition.Create<BinaryData, BinaryDataMigration>(u => new BinaryDataMigration(u));
                case CSObjectTypes.DeviceModel:
                    // The source type here is a wrapper, not the enum-named type, and the
                    // definition is created with configDb false.
                    return MigrationDefinition.Create<DeviceModelWrapper, DeviceModelMigration>(u => new DeviceModelMigration(u, null), false);
            }

            return null;
        }
        #endregion

        /// <summary>
        /// Subclasses supply the validator that base validation runs.
        /// </summary>
        protected Migration(ICSObject source, IValidator validator) : base(validator)
        {
            Source = source;
            // A HashSet, so repeated links to the same dependent keep one entry. Other migrations'
            // ReadDependencies fill it with the migrations that reference this one, not with the
            // ones this one references.
            Dependencies = new HashSet<Migration>();
            // Selectable by default. Subclasses can clear it, and then every selection setter
            // ignores writes.
            IsSelectable = true;
        }

        public MigrationContext Context { get; set; }
        public ICollection<Migration> Dependencies { get; private set; }

        public virtual ImageType ImageType
        {
            get { return ImageType.None; }
        }

        public virtual bool IsMigratable
        {
            // The && order matters: IsValid fails when Target is null, which stops evaluation
            // before Target.IsNew() is reached. A Merge action never counts as migratable here.
            get { return IsValid && IsUserSelected && Target.IsNew() && MigrationAction == MigrationAction.Add; }
        }

        public bool IsSelectable { get; protected set; }

        /// <summary>
        /// Selected means both chosen by the user and currently valid, so an invalid migration
        /// reads as unselected even when the user checked it.
        /// </summary>
        public bool IsSelected
        {
            get { return IsUserSelected && IsValid; }

            set
            {
                if (!IsSelectable)
                {
                    return;
                }

                // No change means no refresh, which avoids cascading RefreshTarget calls and a
                // context update.
                if (IsUserSelected == value)
                {
                    return;
                }

                IsUserSelected = value;

                // Refreshes this migration and every transitive dependent, since their target
                // references depend on this selection. It then updates the context, which must
                // therefore be non-null.
                Refresh();
                Context.Update();
            }
        }

        public bool IsUserSelected
        {
            get { return _isUserSelected; }
            set
            {
                // Writes from a non-selectable migration are dropped silently, while callers such
                // as Select keep recursing through it.
                if (IsSelectable)
                {
                    _isUserSelected = value;
                }
            }
        }

        public bool IsValid
        {
            get
            {
                // Validate runs on every read, so validity always reflects the current Target. The
                // parents flag is whatever the last RefreshTarget left.
                _isValid = Validate();
                return _isValid && _isParentsOk;
            }
        }

        public override bool Validate()
        {
            // A missing target fails at once, before the base validator runs.
            return Target != null && base.Validate();
        }

        public bool IsVisible { get; set; }

        public MigrationAction MigrationAction
        {
            get { return _migrationAction; }
            set
            {
                // When SetProperty returns false, the target is left as it is.
                if (!SetProperty(ref _migrationAction, value))
                {
                    return;
                }
                
                switch (value)
                {
                    case MigrationAction.Merge:
                        // Uses the cached merge target. If that is null, Target becomes null and
                        // the migration turns invalid.
                        SetTarget(_mergeTarget);
                        break;
                    
                    case MigrationAction.Add:
                        // Each switch to Add clones the source again and draws a new id, so
                        // toggling Merge and Add back and forth uses up ids.
                        SetTarget(CreateTarget());
                        break;
                }
            }
        }

        public IList<MigrationAction> MigrationActions { get; private set; }
        public abstract string ObjectType { get; }

        /// <summary>
        /// Set by ReadDependencies from ParentDependencyDef. SelectChildren uses it to find child
        /// migrations.
        /// </summary>
        public Migration ParentMigration { get; private set; }
        /// <summary>
        /// Incremented once per RefreshTarget call.
        /// </summary>
        public int RefreshCount { get; private set; }
        public ICSObject Source { get; private set; }
        public ICSObject Target { get; private set; }

        /// <summary>
        /// Looks up the exact runtime type, so an instance of a subclass of a registered type gets
        /// null. A null source throws at GetType.
        /// </summary>
        public static Migration CreateMigration(ICSObject source)
        {
            var type = source.GetType();

            MigrationDefinition definition;
            if (!DefinitionsByType.TryGetValue(type, out definition))
            {
                return null;
            }

            return definition.FactoryMethod(source);
        }

        public string GetShortText()
        {
            // For example, an ObjectType of "User" and a source id of 5 give "User 5".
            return string.Format("{0} {1}", ObjectType, Source.Id);
        }

        #region Dependency

        /// <summary>
        /// Looks for a registered type first, in the per-migration-type map keyed by source id. If
        /// that map exists, its answer is final, even when the id is missing. Otherwise, types
        /// implementing IResource fall back to the resource map.
        /// </summary>
        protected virtual bool TryGetMigration(Type objecType, int id, out Migration migration)
        {
            MigrationDefinition definition;
            if (DefinitionsByType.TryGetValue(objecType, out definition))
            {
                IDictionary<int, Migration> map;
                if (Context.MigrationData.Maps.TryGetValue(definition.MigrationType, out map))
                {
                    return map.TryGetValue(id, out migration);
                }
            }

            if (typeof(IResource).IsAssignableFrom(objecType))
            {
                return Context.MigrationData.MigrationResourceMap.TryGetValue(id, out migration);
            }

            migration = null;
            return false;
        }

        /// <summary>
        /// Describes one reference: IsSourceMandatory fails when the source id is 0, and
        /// IsTargetMandatory fails when the referenced migration is missing or unselected.
        /// Predicate adds a check on the referenced migration, which may be null. PropertyWrapper
        /// reads and writes the id, and Type drives the lookup.
        /// </summary>
        protected class DependencyDef
        {
            public bool IsSourceMandatory { get; set; }
            public bool IsTargetMandatory { get; set; }
            public Func<Migration, bool> Predicate { get; set; }
            public IPropertyWrapper PropertyWrapper { get; set; }
            public Type Type { get; set; }
        }

        protected abstract IEnumerable<DependencyDef> DependencyDefs { get; }

        /// <summary>
        /// Null when the kind has no parent reference.
        /// </summary>
        protected abstract DependencyDef ParentDependencyDef { get; }

        /// <summary>
        /// Call once every migration is registered in the context maps, because ids are resolved
        /// against them. An id of 0 means no reference, and ids that resolve to nothing are skipped
        /// silently. The wrapped property must hold an int, or the unboxing cast throws.
        /// </summary>
        public void ReadDependencies()
        {
            foreach (var dependency in DependencyDefs)
            {
                var id = (int) dependency.PropertyWrapper.Get(Source);
                if (id == 0)
                {
                    continue;
                }

                Migration migration;
                if (!TryGetMigration(dependency.Type, id, out migration))
                {
                    continue;
                }

                // Records this migration as a dependent of the one it references, so refreshing or
                // selecting that one reaches this one.
                migration.Dependencies.Add(this);
            }

            if (ParentDependencyDef != null)
            {
                var id = (int) ParentDependencyDef.PropertyWrapper.Get(Source);
                // A parent id of 0 or one that resolves to nothing leaves ParentMigration unset.
                if (id != 0)
                {
                    Migration migration;
                    if (!TryGetMigration(ParentDependencyDef.Type, id, out migration))
                    {
                        return;
                    }

                    ParentMigration = migration;
                }
            }
        }

        protected virtual void OnDependencyRefreshed(DependencyDef dependency, Migration migration, bool valid)
        {
        }

        /// <summary>
        /// Rewrites every reference on the target to match the current selection. Example: a source
        /// id of 12 that resolves to a selected migration whose target id is 340 sets the target
        /// property to 340. If that migration is unselected, the property is set to 0 and counts as
        /// invalid only when IsTargetMandatory is set.
        /// </summary>
        protected virtual void RefreshTarget()
        {
            _isParentsOk = true;

            foreach (var dependency in DependencyDefs)
            {
                var valid = true;

                var oldId = (int) dependency.PropertyWrapper.Get(Source);
                
                Migration migration;
                // The lookup runs only for non-zero ids, and a failed lookup leaves migration
                // null.
                if (oldId == 0 || !TryGetMigration(dependency.Type, oldId, out migration))
                {
                    migration = null;
                }

                if (oldId == 0)
                {
                    // Clears the reference on the target even though the clone copied the source's
                    // 0. It becomes invalid only when the source was required to have one.
                    dependency.PropertyWrapper.Set(Target, 0);
                    
                    if (dependency.IsSourceMandatory)
                    {
                        valid = false;
                    }
                }
                else if (migration == null || !migration.IsSelected)
                {
                    // Old ids must not leak into the target, so an unresolved or unselected
                    // reference is zeroed.
                    dependency.PropertyWrapper.Set(Target, 0);

                    if (dependency.IsTargetMandatory)
                    {
                        valid = false;
                    }
                }
                else
                {
                    dependency.PropertyWrapper.Set(Target, migration.Target.Get(x => x.Id));

                    if (!migration.IsSelected)
                    {
                        valid = false;
                    }
                }

                // The predicate runs only while the dependency is still valid. It receives null
                // when the id was 0 or did not resolve.
                if (valid && dependency.Predicate != null && !dependency.Predicate(migration))
                {
                    valid = false;
                }

                // Hook for subclasses to react to each dependency's outcome; the base version does
                // nothing.
                OnDependencyRefreshed(dependency, migration, valid);
                // One invalid dependency makes the whole migration invalid, through IsValid.
                _isParentsOk = _isParentsOk && valid;
            }

            RefreshCount++;
        }

        /// <summary>
        /// The processed set stops the walk on reference cycles and keeps a dependent reached by
        /// two paths from being refreshed twice.
        /// </summary>
        public void Refresh()
        {
            var processed = new HashSet<Migration>();
            RefreshDependencies(this, this, processed);
        }

        private void RefreshDependencies(Migration sender, Migration migration, ISet<Migration> processed)
        {
            // HashSet.Add returns false for a migration already visited.
            if (!processed.Add(migration))
            {
                return;
            }

            // Depth-first, with a migration refreshed before its dependents, so each dependent
            // sees the referenced migration's current target.
            migration.RefreshTarget();

            foreach (var dependency in migration.Dependencies)
            {
                RefreshDependencies(migration, dependency, processed);
            }
        }

        /// <summary>
        /// Parents are the migrations this one references, found through their Dependencies sets.
        /// Children are those whose ParentMigration is this one. The parent set is shared with the
        /// child walk, so migrations already walked upward are not walked again.
        /// </summary>
        public void Select(bool value, bool parents, bool children)
        {
            var parentsProcessed = new HashSet<Migration>();
            var childrenProcessed = new HashSet<Migration>();

            IsUserSelected = value;

            if (parents)
            {
                // Selecting upward lets this migration's references resolve to selected targets
                // and keeps it valid.
                SelectParents(value, parentsProcessed);
            }

            if (children)
            {
                SelectChildren(value, childrenProcessed, parentsProcessed);
            }

            // Many selections may have changed, so the whole context is refreshed rather than just
            // this migration.
            Context.Refresh();
            Context.Update();
        }

        /// <summary>
        /// Each visited node scans every migration in the context to find its children. When
        /// selecting, each child's referenced migrations are selected too. Deselecting leaves
        /// parents as they are.
        /// </summary>
        private void SelectChildren(bool value, ISet<Migration> processed, ISet<Migration> parents)
        {
            if (!processed.Add(this))
            {
                return;
            }

            if (value)
            {
                SelectParents(value, parents);
            }

            foreach (var migration in Context.MigrationData.GetMigrations())
            {
                if (migration.ParentMigration == this)
                {
                    migration.IsUserSelected = value;
                    migration.SelectChildren(value, processed, parents);
                }
            }
        }

        /// <summary>
        /// Walks up transitively: every migration that lists this one as a dependent takes the same
        /// value, and then its own referenced migrations do too.
        /// </summary>
        private void SelectParents(bool value, ISet<Migration> processed)
        {
            if (!processed.Add(this))
            {
                return;
            }

            foreach (var migration in Context.MigrationData.GetMigrations())
            {
                if (migration.Dependencies.Contains(this))
                {
                    migration.IsUserSelected = value;
                    migration.SelectParents(value, processed);
                }
            }
        }
        #endregion

        /// <summary>
        /// The source must implement ICloneable, or the cast throws. The clone keeps the source's
        /// reference ids until RefreshTarget rewrites them.
        /// </summary>
        protected virtual ICSObject CreateTarget()
        {
            var target = (ICSObject) ((ICloneable) Source).Clone();
            target.Id = Context.IdGenerator.GetNextId();
            return target;
        }

        protected virtual ICSObject GetMergeTarget()
        {
            return null;
        }

        /// <summary>
        /// With a merge target, Merge comes first, so Initialize defaults to merging. Without one,
        /// Add is the only choice.
        /// </summary>
        protected virtual IList<MigrationAction> GetMigrationActions(ICSObject mergeTarget)
        {
            return mergeTarget == null
                       ? new[] {MigrationAction.Add}
                       : new[] {MigrationAction.Merge, MigrationAction.Add};
        }

        public string GetSourceReferencesText()
        {
            // Shows each reference name with its source value, for example "A=12 B=0" for two
            // dependencies.
            return string.Join(" ", DependencyDefs.Select(x => string.Format("{0}={1}", x.PropertyWrapper.Name, x.PropertyWrapper.Get(Source))));
        }

        public virtual string GetSourceText()
        {
            return null;
        }

        public string GetTargetReferencesText()
        {
            // Same format read from Target. RefreshTarget has already rewritten these ids, so the
            // text shows the mapping.
            return string.Join(" ", DependencyDefs.Select(x => string.Format("{0}={1}", x.PropertyWrapper.Name, x.PropertyWrapper.Get(Target))));
        }

        public virtual string GetTargetText()
        {
            return null;
        }

        /// <summary>
        /// Converts the target as it stands, so it reflects the last refresh.
        /// </summary>
        public virtual UpdateRequestObject GetUpdateRequestObject()
        {
            return Target.ToUpdateRequestObject();
        }

        public IValidator GetValidator()
        {
            return Validator;
        }

        /// <summary>
        /// Order matters: the merge target is needed to build the action list, and the list is
        /// needed to pick the first action. If an override returns an empty list, FirstOrDefault
        /// yields the enum's default value.
        /// </summary>
        public virtual void Initialize()
        {
            _mergeTarget = GetMergeTarget();
            MigrationActions = GetMigrationActions(_mergeTarget);
            MigrationAction = MigrationActions.FirstOrDefault();
            _isUserSelected = true;
        }

        /// <summary>
        /// Virtual so subclasses can react when the target object is replaced.
        /// </summary>
        protected virtual void SetTarget(ICSObject target)
        {
            Target = target;
        }
    }
}
