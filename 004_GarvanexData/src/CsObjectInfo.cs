using Garvanex.Data.Properties;
using CentralServer;
using Garvanex.Utilities;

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
            // A plain integer cast to CSObjectTypes is not checked by the language, so this
            // rejects values that have no named member. CreateInfo only passes named members, so
            // this guard only matters if another caller is added. The exception escapes the
            // constructor, so no half-built instance is ever returned.
            if (!Enum.IsDefined(typeof(CSObjectTypes), csObjectTypes))
            {
                throw new Exception("Unsupported type");
            }

            this.Name = name;
            this.TableName = tableName;
            this.Type = type;
            // Resource status comes from the .NET type's interfaces, not from a parameter. It
            // decides whether a Title index is built and the starting value of IsNewAllowed, so a
            // new type must implement IResource to get either.
            this.IsResource = type.GetInterfaces().Contains(typeof(IResource));
            // Every kind starts as cacheable. The setter is the only way to opt a kind out after
            // creation.
            this.IsCacheable = true;
            ImageType = imageType;
            // Creating new items is allowed by default exactly for resource kinds. The value can
            // be overridden later through the public setter.
            this.IsNewAllowed = IsResource;
            this.IsConfigDb = isConfigDb;
            this.IsGroup = isGroup;
            this.MemberPredicate = groupMemberPredicate;

            // The index list is not built here but the first time an entity map is requested. That
            // way CsRelationsHelper only needs its relations registered before the first
            // CreateEntityMap call, not before this info is constructed.
            Func<IList<IIndexInfo>> createFunc = () =>
            {
                var infos = new List<IIndexInfo>();
                // The base Resource type is skipped even though it is a resource. Only concrete
                // resource kinds get a Title index.
                if (IsResource && Type != typeof(CentralServer.Resource))
                {
                    var titleInfo = new IndexInfo<IResource, string>();
                    titleInfo.Name = "Title";
                    // The getter reads Title from each entity. A null title is passed to the index
                    // as it is.
                    titleInfo.ValueGetter = x => x.Title;
                    // Comparer<string>.Default compares culture-sensitively, not ordinally.
                    // Keeping or changing that affects how titles are ordered in the index.
                    titleInfo.CreateIndex = () => new Index<int, string>(Comparer<int>.Default, Comparer<string>.Default);
                    infos.Add(titleInfo);
                }

                IList<CsRelationDefinition> rds;
                // Kinds with no registered relation definitions get no relation indexes. The list
                // may then hold only the Title index, or be empty for non-resource kinds and the
                // base Resource type.
                if (CsRelationsHelper.Instance.Relations.TryGetValue(csObjectTypes, out rds))
                {
                    foreach (var relDef in rds)
                    {
                        // The IndexInfo object owned by each relation definition is added as it
                        // is, not copied. Every map of this kind shares those instances.
                        infos.Add(relDef.IndexInfo);
                    }
                }

                return infos;
            };

            // Lazy<T> built with only a delegate uses ExecutionAndPublication mode. The list is
            // therefore built at most once, even with concurrent callers, and every map created by
            // this info receives the same list instance.
            _indexInfos = new Lazy<IList<IIndexInfo>>(createFunc);
        }

        /// <summary>
        /// Creates a new object based on a particular <c>CSObjectType</c>.
        /// <param name="csObjectTypes">One of the known object types.</param>
        /// <returns>A new CsObjectInformation with information about the object type.</returns>
        /// </summary>
        public static CsObjectInfo CreateInfo(CSObjectTypes csObjectTypes)
        {
            // Each case builds a fresh CsObjectInfo on every call. Nothing here caches the result,
            // so two calls with the same kind return different instances.
            switch (csObjectTypes)
            {
                case CSObjectTypes.CS_SERVER:
                    // Arguments are passed in the order: kind, .NET type, icon, display name,
                    // table name, isConfigDb, isGroup and member predicate. The plural resource
                    // string is what goes into the table name.
                    return new CsObjectInfo(CSObjectTypes.CS_SERVER, typeof(Server), ImageType.ServerTree, Resources.CSObjectTypes_Server_Name,
                        Resources.Plurals_Servers, true, false, null);

                case CSObjectTypes.CS_SERVERGROUP:
                    return new CsObjectInfo(CSObjectTypes.CS_SERVERGROUP, typeof(ServerGroup), ImageType.ServerGroupTree,
                        Resources.CSObjectTypes_ServerGroup_Name, Resources.Plurals_Server_groups, true, true, null);

                case CSObjectTypes.CS_USER:
                    return new CsObjectInfo(CSObjectTypes.CS_USER, typeof(User), ImageType.UserTree,
                        Resources.CSObjectTypes_User_Name, Resources.Plurals_Users, true, false, null);

                case CSObjectTypes.CS_USERGROUP:
                    return new CsObjectInfo(CSObjectTypes.CS_USERGROUP, typeof(UserGroup), ImageType.UserGroupTree,
                        Resources.CSObjectTypes_UserGroup_Name, Resources.Plurals_User_groups, true, true, x => x.Id != SystemId.BuiltInAdministratorAccount);

                case CSObjectTypes.CS_USERGROUPLDAP:
                    return new CsObjectInfo(CSObjectTypes.CS_USERGROUPLDAP, typeof(UserGroupLdap), ImageType.UserGroupLdapTree,
                        Resources.CSObjectTypes_UserGroupLdap_Name, Resources.Plurals_UserGroupLdaps, true, true, x => x.Id != SystemId.BuiltInAdministratorAccount);

                case CSObjectTypes.CS_CHANNEL:
                    return new CsObjectInfo(CSObjectTypes.CS_CHANNEL, typeof(DeviceChannel), ImageType.DeviceChannelTree,
                        Resources.CSObjectTypes_DeviceChannel_Name, Resources.Plurals_Channels, true, false, null);

                case CSObjectTypes.CS_CHANNELGROUP:
                    return new CsObjectInfo(CSObjectTypes.CS_CHANNELGROUP, typeof(DeviceChannelGroup), ImageType.DeviceChannelGroupTree,
                        Resources.CSObjectTypes_DeviceChannelGroup_Name, Resources.Plurals_Channel_groups, true, true, null);

                case CSObjectTypes.CS_DEVICE:
                    return new CsObjectInfo(CSObjectTypes.CS_DEVICE, typeof(Device), ImageType.DeviceTree,
                        Resources.CSObjectTypes_Device_Name, Resources.Plurals_Devices, true, false, null);

                case CSObjectTypes.CS_DEVICEGROUP:
                    return new CsObjectInfo(CSObjectTypes.CS_DEVICEGROUP, typeof(DeviceGroup), ImageType.DeviceGroupTree,
                        Resources.CSObjectTypes_DeviceGroup_Name, Resources.Plurals_Device_groups, true, true, null);

                case CSObjectTypes.CS_DEVICEMODEL:
                    // Device models are the only kind here marked as not stored in the
                    // CentralSite.config database. They reuse the device icon.
                    return new CsObjectInfo(CSObjectTypes.CS_DEVICEMODEL, typeof(DeviceModelWrapper), ImageType.DeviceTree,
                        Resources.CSObjectTypes_DeviceModel_Name, Resources.Plurals_DeviceModels, false, false, null);

                case CSObjectTypes.CS_RECORDINGPROFILE:
                    return new CsObjectInfo(CSObjectTypes.CS_RECORDINGPROFILE, typeof(RecordingProfile), ImageType.RecordingProfileTree,
                        Resources.CSObjectTypes_RecordingProfile_Name, Resources.Plurals_Recording_profiles, true, false, null);


                case CSObjectTypes.CS_RECORDINGCONFIG:
                    return new CsObjectInfo(CSObjectTypes.CS_RECORDINGCONFIG, typeof(RecordingConfig), ImageType.RecordingConfigurationTree,
                        Resources.CSObjectTypes_RecordingConfig_Name, Resources.Plurals_Recording_configurations, true, false, null);

                case CSObjectTypes.CS_RECORDINGSCHEDULE:
                    return new CsObjectInfo(CSObjectTypes.CS_RECORDINGSCHEDULE, typeof(RecordingSchedule), ImageType.RecordingScheduleTree,
                        Resources.CSObjectTypes_RecordingSchedule_Name, Resources.Plurals_Recording_schedules, true, false, null);

                case CSObjectTypes.CS_RECORDINGSCHEDULEITEM:
                    // Schedule items are given no icon.
                    return new CsObjectInfo(CSObjectTypes.CS_RECORDINGSCHEDULEITEM, typeof(RecordingScheduleItem), ImageType.NoImage,
                        Resources.CSObjectTypes_RecordingScheduleItem_Name, Resources.Plurals_Recording_schedule_items, true, false, null);

                case CSObjectTypes.CS_LAYOUT:
                    return new CsObjectInfo(CSObjectTypes.CS_LAYOUT, typeof(Layout), ImageType.LayoutTree,
                        Resources.CSObjectTypes_Layout_Name, Resources.Plurals_Layouts, true, false, null);

                case CSObjectTypes.CS_LAYOUTGROUP:
                    return new CsObjectInfo(CSObjectTypes.CS_LAYOUTGROUP, typeof(LayoutGroup), ImageType.LayoutGroupTree,
                        Resources.CSObjectTypes_LayoutGroup_Name, Resources.Plurals_Layout_groups, true, true, null);

                case CSObjectTypes.CS_ORGANIZATION:
                    return new CsObjectInfo(CSObjectTypes.CS_ORGANIZATION, typeof(Organization), ImageType.OrganizationTree,
                        Resources.CSObjectTypes_Organization_Name, Resources.Plurals_Organizations, true, false, null);

                case CSObjectTypes.CS_RESOURCE:
                    // The base Resource kind is registered with no icon. Because of the check in
                    // the constructor's index builder, its maps get no Title index.
                    return new CsObjectInfo(CSObjectTypes.CS_RESOURCE, typeof(Resource), ImageType.NoImage,
                        Resources.CSObjectTypes_Resource_Name, Resources.Plurals_Resources, true, false, null);

                case CSObjectTypes.CS_RELATION:
                    return new CsObjectInfo(CSObjectTypes.CS_RELATION, typeof(Relation), ImageType.NoImage,
                        Resources.CSObjectTypes_Relation_Name, Resources.Plurals_Relations, true, false, null);

                case CSObjectTypes.CS_PERMISSION:
                    return new CsObjectInfo(CSObjectTypes.CS_PERMISSION, typeof(Permission), ImageType.NoImage,
                        Resources.CSObjectTypes_Permission_Name, Resources.Plurals_Permissions, true, false, null);

                case CSObjectTypes.CS_CONNECTION:
                    return new CsObjectInfo(CSObjectTypes.CS_CONNECTION, typeof(Connection), ImageType.NoImage,
                        Resources.CSObjectTypes_Connection_Name, Resources.Plurals_Connections, true, false, null);

                case CSObjectTypes.CS_EVENT:
                    return new CsObjectInfo(CSObjectTypes.CS_EVENT, typeof(Event), ImageType.EventTree,
                        Resources.CSObjectTypes_Event_Name, Resources.Plurals_Events, true, false, null);

                case CSObjectTypes.CS_ACTION:
                    return new CsObjectInfo(CSObjectTypes.CS_ACTION, typeof(Action), ImageType.ActionTree,
                        Resources.CSObjectTypes_Action_Name, Resources.Plurals_Actions, true, false, null);

                case CSObjectTypes.CS_ACTIONRULE:
                    return new CsObjectInfo(CSObjectTypes.CS_ACTIONRULE, typeof(EventActionRule), ImageType.EventActionRuleTree,
                        Resources.CSObjectTypes_EventActionRule_Name, Resources.Plurals_Rules, true, false, null);

                case CSObjectTypes.CS_EVENTCONDITION:
                    return new CsObjectInfo(CSObjectTypes.CS_EVENTCONDITION, typeof(EventCondition), ImageType.EventConditionTree,
                        Resources.CSObjectTypes_EventCondition_Name, Resources.Plurals_Event_conditions, true, false, null);

                case CSObjectTypes.CS_EVENTSCHEDULE:
                    return new CsObjectInfo(CSObjectTypes.CS_EVENTSCHEDULE, typeof(EventSchedule), ImageType.EventScheduleTree,
                        Resources.CSObjectTypes_EventSchedule_Name, Resources.Plurals_Event_scheduels, true, false, null);

                case CSObjectTypes.CS_EVENTSCHEDULEITEM:
                    return new CsObjectInfo(CSObjectTypes.CS_EVENTSCHEDULEITEM, typeof(EventScheduleItem), ImageType.NoImage,
                        Resources.CSObjectTypes_EventScheduleItem_Name, Resources.Plurals_Event_schedule_items, true, false, null);

                case CSObjectTypes.CS_GLOBALEVENT:
                    return new CsObjectInfo(CSObjectTypes.CS_GLOBALEVENT, typeof(GlobalEvent), ImageType.GlobalEventTree,
                        Resources.CSObjectTypes_GlobalEvent_Name, Resources.Plurals_Global_events, true, false, null);

                case CSObjectTypes.CS_MAP:
                    return new CsObjectInfo(CSObjectTypes.CS_MAP, typeof(Map), ImageType.MapTree,
                        Resources.CSObjectTypes_Map_Name, Resources.Plurals_Maps, true, false, null);

                case CSObjectTypes.CS_GEOMAP:
                    return new CsObjectInfo(CSObjectTypes.CS_GEOMAP, typeof(GeoMap), ImageType.GeoMapTree,
                        Resources.CSObjectTypes_GeoMap_Name, Resources.Plurals_GeoMaps, true, false, null);

                case CSObjectTypes.CS_MAPGROUP:
                    return new CsObjectInfo(CSObjectTypes.CS_MAPGROUP, typeof(MapGroup), ImageType.MapGroupTree,
                        Resources.CSObjectTypes_MapGroup_Name, Resources.Plurals_Map_groups, true, true, null);

                case CSObjectTypes.CS_MAPITEM:
                    return new CsObjectInfo(CSObjectTypes.CS_MAPITEM, typeof(MapItem), ImageType.NoImage,
                        Resources.CSObjectTypes_MapItem_Name, Resources.Plurals_Map_items, true, false, null);

                case CSObjectTypes.CS_MAILSERVER:
                    return new CsObjectInfo(CSObjectTypes.CS_MAILSERVER, typeof(MailServer), ImageType.MailServerTree,
                        Resources.CSObjectTypes_MailServer_Name, Resources.Plurals_Mail_servers, true, false, null);

                case CSObjectTypes.CS_LAYOUTTEMPLATE:
                    return new CsObjectInfo(CSObjectTypes.CS_LAYOUTTEMPLATE, typeof(LayoutTemplate), ImageType.LayoutTemplateTree,
                        Resources.CSObjectTypes_LayoutTemplate_Name, Resources.Plurals_Layout_templates, true, false, null);

                case CSObjectTypes.CS_FAILOVERCLUSTER:
                    return new CsObjectInfo(CSObjectTypes.CS_FAILOVERCLUSTER, typeof(FailoverCluster), ImageType.FailoverClusterTree,
                        Resources.CSObjectTypes_FailoverCluster_Name, Resources.Plurals_FailoverClusters, true, false, null);

                case CSObjectTypes.CS_BINARYDATA:
                    return new CsObjectInfo(CSObjectTypes.CS_BINARYDATA, typeof(BinaryData), ImageType.NoImage,
                        Resources.CSObjectTypes_BinaryData_Name, Resources.Plurals_Binary_data_objects, true, false, null);

                case CSObjectTypes.CS_NETWORK:
                    return new CsObjectInfo(CSObjectTypes.CS_NETWORK, typeof(Network), ImageType.NetworkTree,
                        Resources.CSObjectTypes_Network_Name, Resources.Plurals_Networks, true, false, null);

                case CSObjectTypes.CS_VISUALGROUP:
                    return new CsObjectInfo(CSObjectTypes.CS_VISUALGROUP, typeof(VisualGroup), ImageType.VisualGroupTree,
                        Resources.CSObjectTypes_VisualGroup_Name, Resources.Plurals_VisualGroups, true, true, null);

                case CSObjectTypes.CS_VIDEOWALL:
                    return new CsObjectInfo(CSObjectTypes.CS_VIDEOWALL, typeof(VideoWall), ImageType.VideoWallTree,
                        Resources.CSObjectTypes_VideoWall_Name, Resources.Plurals_Videowalls, true, false, null);

                case CSObjectTypes.CS_VIDEOWALLGROUP:
                    return new CsObjectInfo(CSObjectTypes.CS_VIDEOWALLGROUP, typeof(VideoWallGroup), ImageType.VideoWallGroupTree,
                        Resources.CSObjectTypes_VideoWallGroup_Name, Resources.Plurals_Videowall_groups, true, true, null);

                case CSObjectTypes.CS_USERBUTTON:
                    return new CsObjectInfo(CSObjectTypes.CS_USERBUTTON, typeof(UserButton), ImageType.UserButtonTree,
                        Resources.CSObjectTypes_UserButton_Name, Resources.Plurals_User_buttons, true, false, null);

                case CSObjectTypes.CS_USERBUTTONGROUP:
                    return new CsObjectInfo(CSObjectTypes.CS_USERBUTTONGROUP, typeof(UserButtonGroup), ImageType.UserButtonGroupTree,
                        Resources.CSObjectTypes_UserButtonGroup_Name, Resources.Plurals_User_button_groups, true, true, null);

                case CSObjectTypes.CS_STORAGE:
                    return new CsObjectInfo(CSObjectTypes.CS_STORAGE, typeof(ServerStorage), ImageType.StorageTree,
                        Resources.CSObjectTypes_ServerStorage_Name, Resources.Plurals_ServerStorages, true, false, null);

                case CSObjectTypes.CS_EXTERNALSERVICE:
                    return new CsObjectInfo(CSObjectTypes.CS_EXTERNALSERVICE, typeof(ExternalService), ImageType.ExternalServiceTree,
                        Resources.CSObjectTypes_ExternalService_Name, Resources.Plurals_ExternalServices, true, false, null);

                case CSObjectTypes.CS_EXTERNALSERVICEGROUP:
                    return new CsObjectInfo(CSObjectTypes.CS_EXTERNALSERVICEGROUP, typeof(ExternalServiceGroup), ImageType.ExternalServiceGroupTree,
                        Resources.CSObjectTypes_ExternalServiceGroup_Name, Resources.Plurals_ExternalServiceGroups, true, false, null);

                case CSObjectTypes.CS_POLICIES:
                    // Policies has neither a display name nor a table name. Code that reads Name
                    // or TableName must allow null for this kind.
                    return new CsObjectInfo(CSObjectTypes.CS_POLICIES, typeof(Policies), ImageType.NoImage,
                        null, null, true, false, null);

                case CSObjectTypes.CS_SHAREDCHANNEL:
                    return new CsObjectInfo(CSObjectTypes.CS_SHAREDCHANNEL, typeof(SharedChannel), ImageType.SharedChannelTree,
                        Resources.CSObjectTypes_SharedChannel_Name, Resources.Plurals_SharedChannels, true, false, null);

                case CSObjectTypes.CS_DATASOURCE:
                    return new CsObjectInfo(CSObjectTypes.CS_DATASOURCE, typeof(DataSource), ImageType.DataSourceTree,
                        Resources.CSObjectTypes_DataSource_Name, Resources.Plurals_DataSources, true, false, null);

                case CSObjectTypes.CS_DATASOURCEPROFILE:
                    return new CsObjectInfo(CSObjectTypes.CS_DATASOURCEPROFILE, typeof(DataSourceProfile), ImageType.DataSourceProfileTree,
                        Resources.CSObjectTypes_DataSourceProfile_Name, Resources.Plurals_DataSourceProfiles, true, false, null);

                case CSObjectTypes.CS_USERPROFILE:
                    return new CsObjectInfo(CSObjectTypes.CS_USERPROFILE, typeof(UserProfile), ImageType.UserProfileTree,
                        Resources.CSObjectTypes_UserProfile_Name, Resources.Plurals_UserProfiles, true, false, null);

                case CSObjectTypes.CS_COUNTER:
                    return new CsObjectInfo(CSObjectTypes.CS_COUNTER, typeof(SoftwareCounter), ImageType.CounterTree,
                        Resources.CSObjectTypes_Counter_Name, Resources.Plurals_Counters, true, false, null);

                case CSObjectTypes.CS_REPORT:
                    return new CsObjectInfo(CSObjectTypes.CS_REPORT, typeof(ReportConfig), ImageType.ReportTree,
                        Resources.CSObjectTypes_Report_Name, Resources.Plurals_Reports, true, false, null);

                case CSObjectTypes.CS_DOORCONFIG:
                    return new CsObjectInfo(CSObjectTypes.CS_DOORCONFIG, typeof(DoorConfig), ImageType.DoorTree,
                        Resources.CSObjectTypes_Door_Name, Resources.Plurals_Doors, true, false, null);

                case CSObjectTypes.CS_ACCESSCONTROLCONFIG:
                    return new CsObjectInfo(CSObjectTypes.CS_ACCESSCONTROLCONFIG, typeof(AccessControlConfig), ImageType.AccessControlConfigTree,
                        Resources.CSObjectTypes_AccessControlConfig_Name, Resources.Plurals_AccessControlConfigurations, true, false, null);

                case CSObjectTypes.CS_BOLIDORIONCONFIG:
                    // This kind reuses the access-control configuration icon.
                    return new CsObjectInfo(CSObjectTypes.CS_BOLIDORIONCONFIG, typeof(BolidOrionConfig), ImageType.AccessControlConfigTree,
                        Resources.CSObjectTypes_BolidOrionConfig_Name, Resources.Plurals_BolidOrionConfigurations, true, false, null);

                case CSObjectTypes.CS_OPCCLIENTCONFIG:
                    return new CsObjectInfo(CSObjectTypes.CS_OPCCLIENTCONFIG, typeof(OpcClientConfig), ImageType.OpcClientConfigTree,
                        Resources.CSObjectTypes_OpcClientConfig_Name, Resources.Plurals_OpcClientConfigurations, true, false, null);

                case CSObjectTypes.CS_HTTPSCERTIFICATE:
                    return new CsObjectInfo(CSObjectTypes.CS_HTTPSCERTIFICATE, typeof(HttpsCertificate), ImageType.HttpsCertificateTree,
                        Resources.CSObjectTypes_HttpsCertificate_Name, Resources.Plurals_HttpsCertificates, true, false, null);

                case CSObjectTypes.CS_STORAGEDIRECTORY:
                    return new CsObjectInfo(CSObjectTypes.CS_STORAGEDIRECTORY, typeof(StorageDirectory), ImageType.StorageDirectoryTree,
                        Resources.CSObjectTypes_StorageDirectory_Name, Resources.Plurals_StorageDirectories, true, false, null);
            }

            // Any kind without a case, including future enum members, yields null rather than an
            // exception. Callers must check for null, and a newly added enum member needs its own
            // case here.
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

        public IEntityMap CreateEntityMap()
        {
            // This builds EntityMap<T> with T set to this kind's .NET type at run time.
            // EntityMap<T> must accept every Type listed in CreateInfo as its generic argument, or
            // MakeGenericType throws.
            Type type = typeof(EntityMap<>).MakeGenericType(this.Type);
            // Activator picks a constructor that accepts (IList<IIndexInfo>, bool). If no such
            // constructor exists, the call throws MissingMethodException. Reading
            // _indexInfos.Value here is what first triggers the lazy index build.
            IEntityMap map = (IEntityMap)Activator.CreateInstance(type, _indexInfos.Value, false);
            // Each call returns a new map, but all maps from one info share the same index-info
            // list.
            return map;
        }

        private readonly System.Lazy<System.Collections.Generic.IList<IIndexInfo>> _indexInfos;
    }
}
