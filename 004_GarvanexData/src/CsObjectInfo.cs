/*
 * Builds one metadata record per CSObjectTypes value, so that code handling many object kinds can
 * look up a kind's .NET type, display name, plural string, icon and storage flags from a single
 * place. CreateInfo is the only way to get an instance: it maps each enum member to fixed
 * constructor arguments and returns a new record on every call. The private constructor stores
 * those arguments and derives IsResource, IsNewAllowed and IsCacheable from them. It also sets up
 * a lazily built list of index descriptors, made of a Title index plus any indexes from the
 * relation registry in CsRelationsHelper.Instance. CreateEntityMap uses reflection to build an
 * EntityMap over the record's .NET type and hands it that list, so the registry is first read when
 * a map is first created, not when the record is built.
 */
using Garvanex.Data.Properties;
using CentralServer;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Garvanex.Data
{
    /// <summary>
    /// The CsObjectInfo class contains information about the properties, methods, and
    /// relationships defined by the CsObjectType that can be used to generically create
    /// and manipulate objects of any type.
    /// </summary>
    public class CsObjectInfo
    {
        /// <summary>
        /// Constructs <c>CsObjectInfo</c> with given parameters.
        /// </summary>
        /// <param name="csObjectTypes">The object type.</param>
        /// <param name="type">The unique type</param>
        /// <param name="imageType">The icon for displaying the object.</param>
        /// <param name="name">Displayable name.</param>
        /// <param name="tableName">The SQL table to store the object in, if it has one.</param>
        /// <param name="isConfigDb">Whether this and related objects are in a CentralSite.config database.</param>
        /// <param name="isGroup">Whether the object is a group.</param>
        /// <param name="groupMemberPredicate">Predicate for members of a group, or null.</param>
        private CsObjectInfo(CentralServer.CSObjectTypes csObjectTypes, Type type, ImageType imageType, string name, string tableName, bool isConfigDb,
            bool isGroup, Func<IResource, bool> groupMemberPredicate)
        {
            this.CsObjectType = csObjectTypes;
            // Enum.IsDefined rejects a value that is not a declared member, such as an integer
            // cast to CSObjectTypes. Every call in CreateInfo passes a named member, so from there
            // the check always passes. CsObjectType is assigned just before the check, but a
            // failing check throws and the half-built record is never returned.
            if (!Enum.IsDefined(typeof(CSObjectTypes), csObjectTypes))
            {
                // The plain Exception type is thrown, so a caller can only catch it as Exception
                // and not as a narrower type.
                throw new Exception("Unsupported type");
            }

            this.Name = name;
            this.TableName = tableName;
            this.Type = type;
            // GetInterfaces lists every interface the type implements, including those it gets
            // from base types. A class that inherits IResource from its base class therefore still
            // counts as a resource.
            this.IsResource = type.GetInterfaces().Contains(typeof(IResource));
            // Every record starts as cacheable. The setter is public, so a caller can turn caching
            // off for a kind after CreateInfo returns it.
            this.IsCacheable = true;
            ImageType = imageType;
            // The New command starts enabled only for types that implement IResource. Because the
            // property is settable, callers may change it later without affecting IsResource.
            this.IsNewAllowed = IsResource;
            this.IsConfigDb = isConfigDb;
            this.IsGroup = isGroup;
            // In CreateInfo this predicate is non-null only for UserGroup and UserGroupLdap. For
            // every other kind, including the other group kinds, it stays null, so callers must
            // check for null before using it.
            this.MemberPredicate = groupMemberPredicate;

            // The factory captures this record and the csObjectTypes argument, and it reads Type
            // and IsResource only when it runs. Those properties have private setters and are
            // fixed by then, so a deferred run gives the same result as one run at construction.
            Func<IList<IIndexInfo>> createFunc = () =>
            {
                var infos = new List<IIndexInfo>();
                // Only resource types get a Title index, and the base Resource type is left out on
                // purpose. For example, CSObjectTypes.Server gets a Title entry if Server
                // implements IResource, while CSObjectTypes.Resource never does.
                if (IsResource && Type != typeof(CentralServer.Resource))
                {
                    var titleInfo = new IndexInfo<IResource, string>();
                    titleInfo.Name = "Title";
                    // The getter reads through the IResource interface, so the same descriptor
                    // works for any resource type the map holds.
                    titleInfo.ValueGetter = x => x.Title;
                    // CreateIndex is a factory, so each call makes a fresh empty index that uses
                    // default comparers for both of its key types. Two entity maps built from the
                    // same descriptor therefore do not share one index object.
                    titleInfo.CreateIndex = () => new Index<int, string>(Comparer<int>.Default, Comparer<string>.Default);
                    infos.Add(titleInfo);
                }

                IList<CsRelationDefinition> rds;
                // A kind with no entry in the relation registry ends up with only the Title index.
                // A non-resource kind, or Resource itself, with no entry ends up with an empty
                // list, and the map is still built with zero indexes.
                if (CsRelationsHelper.Instance.Relations.TryGetValue(csObjectTypes, out rds))
                {
                    foreach (var relDef in rds)
                    {
                        // Each relation definition supplies its own index descriptor. These are
                        // added in registry order after the Title entry, so Title, when present,
                        // is always first.
                        infos.Add(relDef.IndexInfo);
                    }
                }

                return infos;
            };

            // Lazy<T> built from a factory alone uses ExecutionAndPublication mode. Concurrent
            // first calls to CreateEntityMap therefore run createFunc once and share one list. In
            // that mode, if the factory throws, the exception is cached and thrown again on every
            // later access.
            _indexInfos = new Lazy<IList<IIndexInfo>>(createFunc);
        }

        /// <summary>
        /// Creates a new object based on a particular <c>CSObjectType</c>.
        /// <param name="csObjectTypes">One of the known object types.</param>
        /// <returns>A new CsObjectInformation with information about the object type.</returns>
        /// </summary>
        public static CsObjectInfo CreateInfo(CSObjectTypes csObjectTypes)
        {
            // The argument order used in every case is: enum member, .NET type, icon, display
            // name, the plural resource string stored as TableName, isConfigDb, isGroup and member
            // predicate. CreateInfo keeps no cache, so two calls for the same member return two
            // separate records.
            switch (csObjectTypes)
            {
                case CSObjectTypes.Server:
                    // Server is a non-group kind in the config database with no member predicate.
                    // Most of the non-group cases below follow this same pattern.
                    return new CsObjectInfo(CSObjectTypes.Server, typeof(Server), ImageType.Server, Resources.CSObjectTypes_Server_Name,
                        Resources.Plurals_Servers, true, false, null);

                case CSObjectTypes.ServerGroup:
                    return new CsObjectInfo(CSObjectTypes.ServerGroup, typeof(ServerGroup), ImageType.ServerGroup,
                        Resources.CSObjectTypes_ServerGroup_Name, Resources.Plurals_Server_groups, true, true, null);

                case CSObjectTypes.User:
                    return new CsObjectInfo(CSObjectTypes.User, typeof(User), ImageType.User,
                        Resources.CSObjectTypes_User_Name, Resources.Plurals_Users, true, false, null);

                case CSObjectTypes.UserGroup:
                    // The predicate returns false for the resource whose Id equals
                    // SystemId.BuiltInAdministratorAccount. Code that checks MemberPredicate will
                    // therefore reject that account as a member of a user group, while accepting
                    // every other resource.
                    return new CsObjectInfo(CSObjectTypes.UserGroup, typeof(UserGroup), ImageType.UserGroup,
                        Resources.CSObjectTypes_UserGroup_Name, Resources.Plurals_User_groups, true, true, x => x.Id != SystemId.BuiltInAdministratorAccount);

                case CSObjectTypes.UserGroupLdap:
                    // LDAP user groups use the same exclusion as ordinary user groups, so the
                    // built-in administrator account cannot be a member of either kind.
                    return new CsObjectInfo(CSObjectTypes.UserGroupLdap, typeof(UserGroupLdap), ImageType.UserGroupLdap,
                        Resources.CSObjectTypes_UserGroupLdap_Name, Resources.Plurals_UserGroupLdaps, true, true, x => x.Id != SystemId.BuiltInAdministratorAccount);

                case CSObjectTypes.DeviceChannel:
                    return new CsObjectInfo(CSObjectTypes.DeviceChannel, typeof(DeviceChannel), ImageType.Channel,
                        Resources.CSObjectTypes_DeviceChannel_Name, Resources.Plurals_Channels, true, false, null);

                case CSObjectTypes.DeviceChannelGroup:
                    return new CsObjectInfo(CSObjectTypes.DeviceChannelGroup, typeof(DeviceChannelGroup), ImageType.ChannelGroup,
                        Resources.CSObjectTypes_DeviceChannelGroup_Name, Resources.Plurals_Channel_groups, true, true, null);

                case CSObjectTypes.Device:
                    return new CsObjectInfo(CSObjectTypes.Device, typeof(Device), ImageType.Device,
                        Resources.CSObjectTypes_Device_Name, Resources.Plurals_Devices, true, false, null);

                case CSObjectTypes.DeviceGroup:
                    return new CsObjectInfo(CSObjectTypes.DeviceGroup, typeof(DeviceGroup), ImageType.DeviceGroup,
                        Resources.CSObjectTypes_DeviceGroup_Name, Resources.Plurals_Device_groups, true, true, null);

                case CSObjectTypes.DeviceModel:
                    // DeviceModel is the only kind here with isConfigDb set to false. Its .NET
                    // type is the wrapper class, and it reuses the Device icon instead of having
                    // one of its own.
                    return new CsObjectInfo(CSObjectTypes.DeviceModel, typeof(DeviceModelWrapper), ImageType.Device,
                        Resources.CSObjectTypes_DeviceModel_Name, Resources.Plurals_DeviceModels, false, false, null);

                case CSObjectTypes.RecordingProfile:
                    return new CsObjectInfo(CSObjectTypes.RecordingProfile, typeof(RecordingProfile), ImageType.RecordingProfile,
                        Resources.CSObjectTypes_RecordingProfile_Name, Resources.Plurals_Recording_profiles, true, false, null);


                case CSObjectTypes.RecordingConfig:
                    return new CsObjectInfo(CSObjectTypes.RecordingConfig, typeof(RecordingConfig), ImageType.RecordingConfig,
                        Resources.CSObjectTypes_RecordingConfig_Name, Resources.Plurals_Recording_configurations, true, false, null);

                case CSObjectTypes.RecordingSchedule:
                    return new CsObjectInfo(CSObjectTypes.RecordingSchedule, typeof(RecordingSchedule), ImageType.RecordingSchedule,
                        Resources.CSObjectTypes_RecordingSchedule_Name, Resources.Plurals_Recording_schedules, true, false, null);

                case CSObjectTypes.RecordingScheduleItem:
                    // ImageType.None is used for kinds with no icon of their own, such as schedule
                    // items and internal records like Relation and Permission.
                    return new CsObjectInfo(CSObjectTypes.RecordingScheduleItem, typeof(RecordingScheduleItem), ImageType.None,
                        Resources.CSObjectTypes_RecordingScheduleItem_Name, Resources.Plurals_Recording_schedule_items, true, false, null);

                case CSObjectTypes.Layout:
                    return new CsObjectInfo(CSObjectTypes.Layout, typeof(Layout), ImageType.Layout,
                        Resources.CSObjectTypes_Layout_Name, Resources.Plurals_Layouts, true, false, null);

                case CSObjectTypes.LayoutGroup:
                    return new CsObjectInfo(CSObjectTypes.LayoutGroup, typeof(LayoutGroup), ImageType.LayoutGroup,
                        Resources.CSObjectTypes_LayoutGroup_Name, Resources.Plurals_Layout_groups, true, true, null);

                case CSObjectTypes.Organization:
                    return new CsObjectInfo(CSObjectTypes.Organization, typeof(Organization), ImageType.Organization,
                        Resources.CSObjectTypes_Organization_Name, Resources.Plurals_Organizations, true, false, null);

                case CSObjectTypes.Resource:
                    // Because Type is exactly Resource here, the index factory skips the Title
                    // index for this kind, and the list holds only relation indexes, if any exist.
                    return new CsObjectInfo(CSObjectTypes.Resource, typeof(Resource), ImageType.None,
                        Resources.CSObjectTypes_Resource_Name, Resources.Plurals_Resources, true, false, null);

                case CSObjectTypes.Relation:
                    return new CsObjectInfo(CSObjectTypes.Relation, typeof(Relation), ImageType.None,
                        Resources.CSObjectTypes_Relation_Name, Resources.Plurals_Relations, true, false, null);

                case CSObjectTypes.Permission:
                    return new CsObjectInfo(CSObjectTypes.Permission, typeof(Permission), ImageType.None,
                        Resources.CSObjectTypes_Permission_Name, Resources.Plurals_Permissions, true, false, null);

                case CSObjectTypes.Connection:
                    return new CsObjectInfo(CSObjectTypes.Connection, typeof(Connection), ImageType.None,
                        Resources.CSObjectTypes_Connection_Name, Resources.Plurals_Connections, true, false, null);

                case CSObjectTypes.Event:
                    return new CsObjectInfo(CSObjectTypes.Event, typeof(Event), ImageType.Event,
                        Resources.CSObjectTypes_Event_Name, Resources.Plurals_Events, true, false, null);

                case CSObjectTypes.Action:
                    // The name is written in full because both System and CentralServer are
                    // imported, and a bare Action would be ambiguous with System.Action.
                    return new CsObjectInfo(CSObjectTypes.Action, typeof(CentralServer.Action), ImageType.Action,
                        Resources.CSObjectTypes_Action_Name, Resources.Plurals_Actions, true, false, null);

                case CSObjectTypes.EventActionRule:
                    return new CsObjectInfo(CSObjectTypes.EventActionRule, typeof(EventActionRule), ImageType.EventActionRule,
                        Resources.CSObjectTypes_EventActionRule_Name, Resources.Plurals_Rules, true, false, null);

                case CSObjectTypes.EventCondition:
                    return new CsObjectInfo(CSObjectTypes.EventCondition, typeof(EventCondition), ImageType.EventCondition,
                        Resources.CSObjectTypes_EventCondition_Name, Resources.Plurals_Event_conditions, true, false, null);

                case CSObjectTypes.EventSchedule:
                    return new CsObjectInfo(CSObjectTypes.EventSchedule, typeof(EventSchedule), ImageType.EventSchedule,
                        Resources.CSObjectTypes_EventSchedule_Name, Resources.Plurals_Event_scheduels, true, false, null);

                case CSObjectTypes.EventScheduleItem:
                    return new CsObjectInfo(CSObjectTypes.EventScheduleItem, typeof(EventScheduleItem), ImageType.None,
                        Resources.CSObjectTypes_EventScheduleItem_Name, Resources.Plurals_Event_schedule_items, true, false, null);

                case CSObjectTypes.GlobalEvent:
                    return new CsObjectInfo(CSObjectTypes.GlobalEvent, typeof(GlobalEvent), ImageType.GlobalEvent,
                        Resources.CSObjectTypes_GlobalEvent_Name, Resources.Plurals_Global_events, true, false, null);

                case CSObjectTypes.Map:
                    return new CsObjectInfo(CSObjectTypes.Map, typeof(Map), ImageType.Map,
                        Resources.CSObjectTypes_Map_Name, Resources.Plurals_Maps, true, false, null);

                case CSObjectTypes.GeoMap:
                    return new CsObjectInfo(CSObjectTypes.GeoMap, typeof(GeoMap), ImageType.GeoMap,
                        Resources.CSObjectTypes_GeoMap_Name, Resources.Plurals_GeoMaps, true, false, null);

                case CSObjectTypes.MapGroup:
                    return new CsObjectInfo(CSObjectTypes.MapGroup, typeof(MapGroup), ImageType.MapGroup,
                        Resources.CSObjectTypes_MapGroup_Name, Resources.Plurals_Map_groups, true, true, null);

                case CSObjectTypes.MapItem:
                    return new CsObjectInfo(CSObjectTypes.MapItem, typeof(MapItem), ImageType.None,
                        Resources.CSObjectTypes_MapItem_Name, Resources.Plurals_Map_items, true, false, null);

                case CSObjectTypes.MailServer:
                    return new CsObjectInfo(CSObjectTypes.MailServer, typeof(MailServer), ImageType.MailServer,
                        Resources.CSObjectTypes_MailServer_Name, Resources.Plurals_Mail_servers, true, false, null);

                case CSObjectTypes.LayoutTemplate:
                    return new CsObjectInfo(CSObjectTypes.LayoutTemplate, typeof(LayoutTemplate), ImageType.LayoutTemplate,
                        Resources.CSObjectTypes_LayoutTemplate_Name, Resources.Plurals_Layout_templates, true, false, null);

                case CSObjectTypes.FailoverCluster:
                    return new CsObjectInfo(CSObjectTypes.FailoverCluster, typeof(FailoverCluster), ImageType.FailoverCluster,
                        Resources.CSObjectTypes_FailoverCluster_Name, Resources.Plurals_FailoverClusters, true, false, null);

                case CSObjectTypes.BinaryData:
                    return new CsObjectInfo(CSObjectTypes.BinaryData, typeof(BinaryData), ImageType.None,
                        Resources.CSObjectTypes_BinaryData_Name, Resources.Plurals_Binary_data_objects, true, false, null);

                case CSObjectTypes.Network:
                    return new CsObjectInfo(CSObjectTypes.Network, typeof(Network), ImageType.Network,
                        Resources.CSObjectTypes_Network_Name, Resources.Plurals_Networks, true, false, null);

                case CSObjectTypes.VisualGroup:
                    return new CsObjectInfo(CSObjectTypes.VisualGroup, typeof(VisualGroup), ImageType.VisualGroup,
                        Resources.CSObjectTypes_VisualGroup_Name, Resources.Plurals_VisualGroups, true, true, null);

                case CSObjectTypes.VideoWall:
                    return new CsObjectInfo(CSObjectTypes.VideoWall, typeof(VideoWall), ImageType.VideoWall,
                        Resources.CSObjectTypes_VideoWall_Name, Resources.Plurals_Videowalls, true, false, null);

                case CSObjectTypes.VideoWallGroup:
                    return new CsObjectInfo(CSObjectTypes.VideoWallGroup, typeof(VideoWallGroup), ImageType.VideoWallGroup,
                        Resources.CSObjectTypes_VideoWallGroup_Name, Resources.Plurals_Videowall_groups, true, true, null);

                case CSObjectTypes.UserButton:
                    return new CsObjectInfo(CSObjectTypes.UserButton, typeof(UserButton), ImageType.UserButton,
                        Resources.CSObjectTypes_UserButton_Name, Resources.Plurals_User_buttons, true, false, null);

                case CSObjectTypes.UserButtonGroup:
                    return new CsObjectInfo(CSObjectTypes.UserButtonGroup, typeof(UserButtonGroup), ImageType.UserButtonGroup,
                        Resources.CSObjectTypes_UserButtonGroup_Name, Resources.Plurals_User_button_groups, true, true, null);

                case CSObjectTypes.ServerStorage:
                    return new CsObjectInfo(CSObjectTypes.ServerStorage, typeof(ServerStorage), ImageType.Storage,
                        Resources.CSObjectTypes_ServerStorage_Name, Resources.Plurals_ServerStorages, true, false, null);

                case CSObjectTypes.ExternalService:
                    return new CsObjectInfo(CSObjectTypes.ExternalService, typeof(ExternalService), ImageType.ExternalService,
                        Resources.CSObjectTypes_ExternalService_Name, Resources.Plurals_ExternalServices, true, false, null);

                case CSObjectTypes.ExternalServiceGroup:
                    return new CsObjectInfo(CSObjectTypes.ExternalServiceGroup, typeof(ExternalServiceGroup), ImageType.ExternalServiceGroup,
                        Resources.CSObjectTypes_ExternalServiceGroup_Name, Resources.Plurals_ExternalServiceGroups, true, true, null);

                case CSObjectTypes.Policies:
                    // Policies gets null for both Name and TableName. Code that shows or stores
                    // Name must handle null for this kind.
                    return new CsObjectInfo(CSObjectTypes.Policies, typeof(Policies), ImageType.None,
                        null, null, true, false, null);

                case CSObjectTypes.SharedChannel:
                    return new CsObjectInfo(CSObjectTypes.SharedChannel, typeof(SharedChannel), ImageType.SharedChannel,
                        Resources.CSObjectTypes_SharedChannel_Name, Resources.Plurals_SharedChannels, true, false, null);

                case CSObjectTypes.DataSource:
                    return new CsObjectInfo(CSObjectTypes.DataSource, typeof(DataSource), ImageType.DataSource,
                        Resources.CSObjectTypes_DataSource_Name, Resources.Plurals_DataSources, true, false, null);

                case CSObjectTypes.DataSourceProfile:
                    return new CsObjectInfo(CSObjectTypes.DataSourceProfile, typeof(DataSourceProfile), ImageType.DataSourceProfile,
                        Resources.CSObjectTypes_DataSourceProfile_Name, Resources.Plurals_DataSourceProfiles, true, false, null);

                case CSObjectTypes.UserProfile:
                    return new CsObjectInfo(CSObjectTypes.UserProfile, typeof(UserProfile), ImageType.UserProfile,
                        Resources.CSObjectTypes_UserProfile_Name, Resources.Plurals_UserProfiles, true, false, null);

                case CSObjectTypes.SoftwareCounter:
                    // SoftwareCounter takes its display strings from the Counter resource entries,
                    // so its enum name and its display name differ.
                    return new CsObjectInfo(CSObjectTypes.SoftwareCounter, typeof(SoftwareCounter), ImageType.Counter,
                        Resources.CSObjectTypes_Counter_Name, Resources.Plurals_Counters, true, false, null);

                case CSObjectTypes.ReportConfig:
                    // ReportConfig uses the Report resource strings and icon rather than entries
                    // named after the enum member.
                    return new CsObjectInfo(CSObjectTypes.ReportConfig, typeof(ReportConfig), ImageType.Report,
                        Resources.CSObjectTypes_Report_Name, Resources.Plurals_Reports, true, false, null);

                case CSObjectTypes.DoorConfig:
                    // DoorConfig uses the Door resource strings and icon in the same way.
                    return new CsObjectInfo(CSObjectTypes.DoorConfig, typeof(DoorConfig), ImageType.Door,
                        Resources.CSObjectTypes_Door_Name, Resources.Plurals_Doors, true, false, null);

                case CSObjectTypes.AccessControlConfig:
                    return new CsObjectInfo(CSObjectTypes.AccessControlConfig, typeof(AccessControlConfig), ImageType.AccessControlConfig,
                        Resources.CSObjectTypes_AccessControlConfig_Name, Resources.Plurals_AccessControlConfigurations, true, false, null);

                case CSObjectTypes.BolidOrionConfig:
                    // BolidOrionConfig has its own name strings but shares the AccessControlConfig
                    // icon.
                    return new CsObjectInfo(CSObjectTypes.BolidOrionConfig, typeof(BolidOrionConfig), ImageType.AccessControlConfig,
                        Resources.CSObjectTypes_BolidOrionConfig_Name, Resources.Plurals_BolidOrionConfigurations, true, false, null);

                case CSObjectTypes.OpcClientConfig:
                    return new CsObjectInfo(CSObjectTypes.OpcClientConfig, typeof(OpcClientConfig), ImageType.OpcClient,
                        Resources.CSObjectTypes_OpcClientConfig_Name, Resources.Plurals_OpcClientConfigurations, true, false, null);

                case CSObjectTypes.HttpsCertificate:
                    return new CsObjectInfo(CSObjectTypes.HttpsCertificate, typeof(HttpsCertificate), ImageType.DigitalCertificate,
                        Resources.CSObjectTypes_HttpsCertificate_Name, Resources.Plurals_HttpsCertificates, true, false, null);

                case CSObjectTypes.StorageDirectory:
                    return new CsObjectInfo(CSObjectTypes.StorageDirectory, typeof(StorageDirectory), ImageType.Directory,
                        Resources.CSObjectTypes_StorageDirectory_Name, Resources.Plurals_StorageDirectories, true, false, null);
            }

            // Any value without a case, including an undefined integer cast to the enum, returns
            // null instead of throwing. Callers must check the result for null before using it.
            return null;
        }

        /// <summary>
        /// The type of this object.
        /// </summary>
        public CSObjectTypes CsObjectType { get; private set; }

        /// <summary>
        /// The .NET type of objects of this kind.
        /// </summary>
        public Type Type { get; private set; }

        /// <summary>
        /// The displayable name of the object type.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// The table, or null if the object has none.
        /// </summary>
        public string TableName { get; private set; }

        /// <summary>
        /// True if the objects of this type correspond to resources in the resource heirarchy.
        /// </summary>
        public bool IsResource { get; private set; }

        /// <summary>
        /// True if this object, and relations and permissions pertaining to it, are stored in the CentralSite.config database.
        /// </summary>
        public bool IsConfigDb { get; private set; }

        /// <summary>
        /// If data of this type should cached so we won't get them over and over again.
        /// </summary>
        public bool IsCacheable { get; set; }

        /// <summary>
        /// The default view type correspond to this object.
        /// </summary>
        public Type DefaultViewType { get; set; }

        /// <summary>
        /// Type of the icon.
        /// </summary>
        public ImageType ImageType { get; set; }

        /// <summary>
        /// True if allowed to use Naad New with this type.
        /// </summary>
        public bool IsNewAllowed { get; set; }

        /// <summary>
        /// True if is group.
        /// </summary>
        public bool IsGroup { get; private set; }

        /// <summary>
        /// Predicate for members in a group.  Not every member of a group can actually
        /// be a member.
        /// </summary>
        public Func<IResource, bool> MemberPredicate { get; private set; }

        /// <summary>
        /// Title for New item command. If null, the command will have default title.
        /// </summary>
        public string NewItemCommandTitle { get; set; }

        /// <summary>
        /// MakeGenericType closes EntityMap&lt;&gt; over this record's .NET type, for example
        /// EntityMap&lt;Server&gt; for the Server kind. Activator.CreateInstance then looks for a
        /// constructor that accepts the index list and a bool. Reading _indexInfos.Value here
        /// triggers the lazy build on the first call. Every later call reuses the same list
        /// instance, while the CreateIndex factories still give each map its own index objects.
        /// </summary>
        public IEntityMap CreateEntityMap()
        {
            Type type = typeof(EntityMap<>).MakeGenericType(this.Type);
            // Activator throws MissingMethodException if EntityMap<T> has no public constructor
            // matching these two arguments. Errors thrown inside that constructor come out wrapped
            // in a TargetInvocationException.
            IEntityMap map = (IEntityMap)Activator.CreateInstance(type, _indexInfos.Value, false);
            return map;
        }

        /// <summary>
        /// The list is built at most once per record by the factory set up in the constructor. It
        /// is shared by every entity map that this record creates.
        /// </summary>
        private readonly System.Lazy<System.Collections.Generic.IList<IIndexInfo>> _indexInfos;
    }
}
