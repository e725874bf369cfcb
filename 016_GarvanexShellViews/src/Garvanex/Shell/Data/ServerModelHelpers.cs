/*
 * Fills in the shared type records once, in the static constructor, and then answers lookups
 * against the maps held by ServerDataExtensions. The constructor sets, for each type, the view
 * type for its editor, the title of its create command and, for device channels, whether new items
 * are allowed. Lookups work by CLR type, by object-type enum or by resource type.
 * GetMemberFunction and GetMembershipFunction build filters from the cached RelationTypes, and
 * they return null until that property is assigned. GetVerbs reads _resourcesPermissions, which
 * must be set before its result is enumerated. TryGetServerId resolves the owning server of a
 * resource through an EntitySet.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DevExpress.XtraTreeList.Nodes;

using Garvanex.Data;
using Garvanex.Data.Designer;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.DetailViews.Action;
using Garvanex.Shell.Views.DetailViews.BolidOrionConfig;
using Garvanex.Shell.Views.DetailViews.Channel;
using Garvanex.Shell.Views.DetailViews.Counter;
using Garvanex.Shell.Views.DetailViews.DataSource;
using Garvanex.Shell.Views.DetailViews.DataSourceProfile;
using Garvanex.Shell.Views.DetailViews.Device;
using Garvanex.Shell.Views.DetailViews.DigitalCertificate;
using Garvanex.Shell.Views.DetailViews.Event;
using Garvanex.Shell.Views.DetailViews.EventCondition;
using Garvanex.Shell.Views.DetailViews.EventSchedule;
using Garvanex.Shell.Views.DetailViews.ExternalService;
using Garvanex.Shell.Views.DetailViews.ExternalServiceGroup;
using Garvanex.Shell.Views.DetailViews.FailoverCluster;
using Garvanex.Shell.Views.DetailViews.GenericGroup;
using Garvanex.Shell.Views.DetailViews.GeoMap;
using Garvanex.Shell.Views.DetailViews.GlobalEvent;
using Garvanex.Shell.Views.DetailViews.Layout;
using Garvanex.Shell.Views.DetailViews.LayoutTemplate;
using Garvanex.Shell.Views.DetailViews.MailServer;
using Garvanex.Shell.Views.DetailViews.Map;
using Garvanex.Shell.Views.DetailViews.Network;
using Garvanex.Shell.Views.DetailViews.Organization;
using Garvanex.Shell.Views.DetailViews.RecordingConfig;
using Garvanex.Shell.Views.DetailViews.RecordingProfile;
using Garvanex.Shell.Views.DetailViews.RecordingSchedule;
using Garvanex.Shell.Views.DetailViews.Report;
using Garvanex.Shell.Views.DetailViews.Server;
using Garvanex.Shell.Views.DetailViews.ServerStorage;
using Garvanex.Shell.Views.DetailViews.SharedChannel;
using Garvanex.Shell.Views.DetailViews.User;
using Garvanex.Shell.Views.DetailViews.UserButton;
using Garvanex.Shell.Views.DetailViews.UserGroupLdap;
using Garvanex.Shell.Views.DetailViews.VideoWall;
using CentralServer;
using Garvanex.Shell.Views.DetailViews.DoorConfig;
using Garvanex.Shell.Views.DetailViews.OpcClientConfig;
using Garvanex.Shell.Views.DetailViews.AccessControlConfig;

namespace Garvanex.Shell.Data
{
	/// <summary>
	/// Общие методы использующиеся при работе моделю сервера.
	/// Мы относим сюда методы которые будут полезны как для десктоп так и для сайт клиента.
	/// </summary>
	public static class ServerModelHelpers
    {
		/// <summary>
		/// Пустой ресурс.
		/// </summary>
		public static readonly IResource NoneResource;

		/// <summary>
		/// Разрешения на связывание ресурсов.
		/// </summary>
		public static List<ResourcesPermission> _resourcesPermissions;

		/// <summary>
		/// Настраивает для CsObjectInfo типы представлений и заголовки команд создания.
		/// НЕ изменять. 
		/// </summary>
		static ServerModelHelpers()
		{
			// The placeholder resource is built before the loop so that it is ready as soon as the
			// class is first touched; it does not depend on the type records.
			NoneResource = new DefaultResource(CSObjectTypes.None, ResourceType.None, Garvanex.Data.Properties.Resources.CSObjectTypes_NoneResource_Name,0);


			// The loop changes the info objects held in the map itself, so later lookups through
			// GetCsObjectInfo(CSObjectTypes) see the view types and titles set here. Only types
			// that have an entry in the map are visited.
			foreach (CsObjectInfo csObjectInfo in ServerDataExtensions.CsObjectInfoMapByCsObjectTypes.Values)
			{
				CSObjectTypes t = csObjectInfo.CsObjectType;
				switch(t)
				{
					// Internal or auxiliary types get no editor view and no create title; they
					// keep whatever values their records already had.
					case CSObjectTypes.None:
					case CSObjectTypes.Resource:
					case CSObjectTypes.Relation:
					case CSObjectTypes.Permission:
					case CSObjectTypes.Connection:
					case CSObjectTypes.MapItem:
					case CSObjectTypes.BinaryData:
					case CSObjectTypes.Policies:
					case CSObjectTypes.UserProfile:
					case CSObjectTypes.StorageDirectory:
					case CSObjectTypes.DeviceModel:
						break;

					case CSObjectTypes.Server:
						csObjectInfo.DefaultViewType = typeof (ServerView);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_server;
						break;

					// Group types share one generic view, parameterised by the group entity,
					// instead of having a view class of their own.
					case CSObjectTypes.ServerGroup:
						csObjectInfo.DefaultViewType = typeof (GenericGroupView<ServerGroup>);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_server_group;
						break;

					case CSObjectTypes.User:
						csObjectInfo.DefaultViewType = typeof (UserView);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_user;
						break;

					case CSObjectTypes.UserGroup:
						csObjectInfo.DefaultViewType = typeof (GenericGroupView<UserGroup>);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_user_group;
						break;

					case CSObjectTypes.UserGroupLdap:
						csObjectInfo.DefaultViewType = typeof (LdapGroupView);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_ldap_user_group;
						break;

					case CSObjectTypes.Device:
						csObjectInfo.DefaultViewType = typeof (DeviceView);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_device;
						break;

					case CSObjectTypes.DeviceGroup:
						csObjectInfo.DefaultViewType = typeof (GenericGroupView<DeviceGroup>);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_device_group;
						break;

					// Channels get a title and a view, but this is the only case that turns off
					// creation of new items.
					case CSObjectTypes.DeviceChannel:
						csObjectInfo.DefaultViewType = typeof (ChannelView);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_channel;
						csObjectInfo.IsNewAllowed = false;
						break;

					case CSObjectTypes.DeviceChannelGroup:
						csObjectInfo.DefaultViewType = typeof (GenericGroupView<DeviceChannelGroup>);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_channel_group;
						break;

					case CSObjectTypes.Organization:
						csObjectInfo.DefaultViewType = typeof (OrganizationView);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_organisation;
						break;

					case CSObjectTypes.RecordingProfile:
						csObjectInfo.DefaultViewType = typeof (RecordingProfileView);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_recording_profile;
						break;

					case CSObjectTypes.RecordingConfig:
						csObjectInfo.DefaultViewType = typeof (RecordingConfigView);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_recording_configuration;
						break;

					case CSObjectTypes.RecordingSchedule:
						csObjectInfo.DefaultViewType = typeof (RecordingScheduleView);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_recording_schedule;
						break;

					// Schedule items get an editor view but no create title, so their
					// NewItemCommandTitle is left as it was.
					case CSObjectTypes.RecordingScheduleItem:
						csObjectInfo.DefaultViewType = typeof (RecordingScheduleItemView);
						break;

					case CSObjectTypes.Event:
						csObjectInfo.DefaultViewType = typeof (EventView);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_event;
						break;

					case CSObjectTypes.Action:
						csObjectInfo.DefaultViewType = typeof (ActionView);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_action;
						break;

					case CSObjectTypes.Map:
						csObjectInfo.DefaultViewType = typeof (MapView);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_map;
						break;

					case CSObjectTypes.GeoMap:
						csObjectInfo.DefaultViewType = typeof (GeoMapView);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_geomap;
						break;

					case CSObjectTypes.MapGroup:
						csObjectInfo.DefaultViewType = typeof (GenericGroupView<MapGroup>);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_map_group;
						break;

					case CSObjectTypes.GlobalEvent:
						csObjectInfo.DefaultViewType = typeof (GlobalEventView);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_global_event;
						break;

					case CSObjectTypes.EventCondition:
						csObjectInfo.DefaultViewType = typeof (EventConditionView);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_condition;
						break;

					// Rules get a create title but no DefaultViewType, so they have no editor view
					// assigned here.
					case CSObjectTypes.EventActionRule:
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_rule;
						break;

					case CSObjectTypes.EventSchedule:
						csObjectInfo.DefaultViewType = typeof (EventScheduleView);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_schedule;
						break;

					case CSObjectTypes.EventScheduleItem:
						csObjectInfo.DefaultViewType = typeof (EventScheduleItemView);
						break;

					case CSObjectTypes.MailServer:
						csObjectInfo.DefaultViewType = typeof (MailServerView);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_mail_server;
						break;

					case CSObjectTypes.FailoverCluster:
						csObjectInfo.DefaultViewType = typeof (FailoverClusterView);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_failover_cluster;
						break;

					case CSObjectTypes.LayoutTemplate:
						csObjectInfo.DefaultViewType = typeof (LayoutTemplateView);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_layout_template;
						break;

					case CSObjectTypes.Layout:
						csObjectInfo.DefaultViewType = typeof (LayoutView);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_layout;
						break;

					case CSObjectTypes.LayoutGroup:
						csObjectInfo.DefaultViewType = typeof (GenericGroupView<LayoutGroup>);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_layout_group;
						break;

					case CSObjectTypes.Network:
						csObjectInfo.DefaultViewType = typeof (NetworkView);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_network;
						break;

					case CSObjectTypes.VisualGroup:
						csObjectInfo.DefaultViewType = typeof (GenericGroupView<VisualGroup>);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_visual_group;
						break;

					case CSObjectTypes.VideoWall:
						csObjectInfo.DefaultViewType = typeof (VideoWallView);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_video_wall;
						break;

					case CSObjectTypes.UserButton:
						csObjectInfo.DefaultViewType = typeof (UserButtonView);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_user_button;
						break;

					case CSObjectTypes.VideoWallGroup:
						csObjectInfo.DefaultViewType = typeof (GenericGroupView<VideoWallGroup>);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_video_wall_group;
						break;

					case CSObjectTypes.UserButtonGroup:
						csObjectInfo.DefaultViewType = typeof (GenericGroupView<UserButtonGroup>);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_user_button_group;
						break;

					case CSObjectTypes.ServerStorage:
						// This title is a literal English string rather than a resource entry, so
						// unlike the other titles it is not taken from the localized resources.
						csObjectInfo.NewItemCommandTitle = "New storage";
						csObjectInfo.DefaultViewType = typeof(ServerStorageView);
						break;



					case CSObjectTypes.ExternalService:
						csObjectInfo.DefaultViewType = typeof (ExternalServiceView);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_external_service;
						break;

					case CSObjectTypes.ExternalServiceGroup:
						// External service groups use a dedicated view instead of
						// GenericGroupView.
						csObjectInfo.DefaultViewType = typeof (ExternalServiceGroupView);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_external_service_group;
						break;



					case CSObjectTypes.SharedChannel:
						csObjectInfo.DefaultViewType = typeof (SharedChannelView);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_shared_channel;
						break;






					case CSObjectTypes.DataSource:
						csObjectInfo.DefaultViewType = typeof (DataSourceView);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_data_source;
						break;

					case CSObjectTypes.DataSourceProfile:
						csObjectInfo.DefaultViewType = typeof (DataSourceProfileView);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_data_source_profile;
						break;


					case CSObjectTypes.SoftwareCounter:
                        csObjectInfo.DefaultViewType = typeof(CounterView);
                        csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_Counter;
						break;

					case CSObjectTypes.ReportConfig:
						csObjectInfo.DefaultViewType = typeof (ReportView);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_report;
						break;

					case CSObjectTypes.DoorConfig:
						csObjectInfo.DefaultViewType = typeof (DoorConfigView);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_door;
						break;
					case CSObjectTypes.AccessControlConfig:
						csObjectInfo.DefaultViewType = typeof(AccessControlConfigView);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_access_control;
						break;

                    case CSObjectTypes.BolidOrionConfig:
                        csObjectInfo.DefaultViewType = typeof (BolidOrionConfigView);
                        csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_bolid_orion;
                        break;
                    case CSObjectTypes.OpcClientConfig:
                        csObjectInfo.DefaultViewType = typeof (OpcClientConfigView);
						csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_OpcClient;
						break;
                    case CSObjectTypes.HttpsCertificate:
                        csObjectInfo.DefaultViewType = typeof(DigitalCertificateView);
                        csObjectInfo.NewItemCommandTitle = Resources.ServerModelHelpers_CsObjectInfos_New_HttpsCertificate;
                        break;
					// Any type in the map without a case here throws while the static constructor
					// runs. The class then fails to initialize on first use, so every new type
					// added to the map needs a case above, even if it only breaks.
					default:
                        throw new ArgumentOutOfRangeException();
				}
			}
		}

        /// <summary>
		/// Кеширует список отношений типов ресурсов.
		/// </summary>
		public static IList<RelationType> RelationTypes { get; set; }

		/// <summary>
		/// Возвращает информацию о типах ресурсов сервера.
		/// </summary>
		/// <param name="objectType">Тип объекта.</param>
		/// <returns>Информация о типах ресурсов сервера.</returns>
		public static CsObjectInfo GetCsObjectInfo(Type objectType)
		{
			// There is no fallback or TryGetValue here, so callers must pass a CLR type that the
			// map contains.
			return ServerDataExtensions.CsObjectInfoMapByType[objectType];
		}

		/// <summary>
		/// Возвращает информацию о типах ресурсов сервера.
		/// </summary>
		/// <param name="csObjectTypes">Тип объекта.</param>
		/// <returns>Информация о типах ресурсов сервера.</returns>
		public static CsObjectInfo GetCsObjectInfo(CSObjectTypes csObjectTypes)
		{
			// The same rule applies: the enum value must have an entry in the map, with no default
			// returned.
			return ServerDataExtensions.CsObjectInfoMapByCsObjectTypes[csObjectTypes];
		}

		/// <summary>
		/// Возвращает информацию о типах ресурсов сервера.
		/// </summary>
		/// <param name="resourceType">Тип ресурса.</param>
		/// <returns>Информация о типах ресурсов сервера.</returns>
		public static CsObjectInfo GetCsObjectInfo(this ResourceType resourceType)
		{
			// The resource type is first converted with ToCSObjectTypes, and the result is looked
			// up in the same map the constructor filled in.
			return ServerDataExtensions.CsObjectInfoMapByCsObjectTypes[resourceType.ToCSObjectTypes()];
		}

		/// <summary>
		/// Возвращает строковое описание типа обьекта отображающие его
		/// </summary>
		/// <param name="type">Тип обьекта для которого выводится описание</param>
		/// <returns>строковое описание типа обьекта</returns>
		public static string GetCsObjectName(CSObjectTypes type)
		{
			// The display name comes from the type record, so the enum value must be present in
			// the map.
			return ServerDataExtensions.CsObjectInfoMapByCsObjectTypes[type].Name;
		}

		/// <summary>
		/// Указывает, является ли объект группой.
		/// </summary>
		/// <param name="resourceType">Тип ресурса.</param>
		/// <returns><value>true</value>, если группой, или <value>false</value>, если нет.</returns>
		public static bool GetIsGroup(this ResourceType resourceType)
		{
			// This uses the same conversion as the resource-type overload of GetCsObjectInfo and
			// reads only the IsGroup flag.
			return ServerDataExtensions.CsObjectInfoMapByCsObjectTypes[resourceType.ToCSObjectTypes()].IsGroup;
		}

		/// <summary>
		/// Возвращает функцию, которая определяет, является ли объект участником.
		/// </summary>
		/// <param name="resourceType">Вхождение.</param>
		/// <returns>Функция, которая определяет, является ли объект участником.</returns>
		public static Func<IResource, bool> GetMemberFunction(CSObjectTypes resourceType)
		{
			// Собираем потенциальных дочерних.
			if (RelationTypes == null)
			{
				// While the relation cache is unset the method returns null rather than an
				// always-false filter, so callers must check for null.
				return null;
			}

			// Parent is a ResourceType and the argument is a CSObjectTypes, so they are compared
			// by numeric value; the match relies on both enums giving the same number to the same
			// type. ToList takes a snapshot, so the returned filter does not see later changes to
			// RelationTypes.
			List<ResourceType> childResourceTypes = RelationTypes.Where(x => (int)x.Parent == (int)resourceType).Select(x => x.Child).ToList();
			if (!childResourceTypes.Any())
			{
				// A type that may not contain anything also yields null, so null stands for both
				// "cache not ready" and "no children".
				return null; // no child types
			}

			// Если предикат задан устанавливаем пересечение с предикатом
			var predicate = ServerDataExtensions.CsObjectInfoMapByCsObjectTypes[resourceType].MemberPredicate;

			if (predicate == null)
			{
				// With no predicate, a resource counts as a member when its Type is in the
				// snapshot of child types.
				return x => childResourceTypes.Any(t => t == x.Type);
			}

			// The type predicate runs first and short-circuits, so the child-type check runs only
			// for resources it accepts.
			return x => predicate(x) && childResourceTypes.Any(t => t == x.Type);
		}

		/// <summary>
		/// Возвращает функцию, которая определяет, может ли
		/// данный тип входить в другие типы.
		/// </summary>
		/// <param name="csObjectType">Вхождение.</param>
		/// <returns>
		/// Функция, которая определяет, можно ли входить в типы.
		/// </returns>
		public static Func<IResource, bool> GetMembershipFunction(CSObjectTypes csObjectType)
		{
			// Собираем потенциальных контейнеров для данного типа.
			if (RelationTypes == null)
			{
				return null;
			}

			// This mirrors GetMemberFunction in the other direction: it collects every Parent
			// whose relation names this type as Child, again comparing the two enums by numeric
			// value.
			List<ResourceType> parentResourceTypes = RelationTypes.Where(x => (int)x.Child == (int)csObjectType).Select(x => x.Parent).ToList();
			if (!parentResourceTypes.Any())
			{
				// As with members, null means either that the cache is not set or that there is no
				// possible container.
				return null; // no parent types
			}

			// Unlike GetMemberFunction, no MemberPredicate is applied; only the container's Type
			// is checked.
			return x => parentResourceTypes.Any(t => t == x.Type);
		}

		/// <summary>
		/// Возвращает глаголы для перетаскивания объектов.
		/// </summary>
		/// <param name="from">Тип объекта источника перетаскивания.</param>
		/// <param name="to">Тип объекта-цели перетаскивания.</param>
		/// <returns>Глаголы для перетаскивания.</returns>
		public static IEnumerable<Verb> GetVerbs(this ResourceType from, ResourceType to)
		{
			// Because the method uses yield return, none of this runs until the result is
			// enumerated. _resourcesPermissions is therefore read at the first MoveNext, not at
			// the call.
			foreach (var resourcesPermission in _resourcesPermissions)
			{
				foreach (var resourceType in resourcesPermission.ResourceTypes)
				{
					// ResourceType.Any for the source works as a wildcard. For example, with from
					// = Any every source type of every permission is considered, while with from =
					// Server only entries that list Server pass.
					if (from != ResourceType.Any && resourceType != from)
					{
						continue;
					}

					// Each item of a permission describes the target types and the permissions
					// granted on them from this source type.
					foreach (var item in resourcesPermission.Items)
					{
						foreach (var itemResourceType in item.ResourceTypes)
						{
							// The target side uses the same wildcard rule, with ResourceType.Any
							// accepting every target type of the item.
							if (to != ResourceType.Any && itemResourceType != to)
							{
								continue;
							}

							// One Verb is produced per dictionary entry: the key is the allowed
							// permission and the value is what it depends on. Nothing is
							// deduplicated, so a pair listed in several permissions yields several
							// verbs.
							foreach (var dict in item.PermissionDict)
							{
								yield return
									new Verb
									{
										From = resourceType,
										To = itemResourceType,
										AllowedPermission = dict.Key,
										DepenendsOn = dict.Value
									};
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Определяет, юыл ли объект нулевым, или ничем.
		/// </summary>
		/// <param name="resource">Ресурс.</param>
		/// <returns><value>true</value>, если объект был нулевым или ничем, или <value>false</value>,если тнет.</returns>
		public static bool IsNullOrNone(this ICSObject resource)
		{
			// An Id of zero is treated like a missing object, so a resource with Id 0 counts as
			// "none" here.
			return resource == null || resource.Id == 0;
		}

		/// <summary>
		/// Пытается получить идентификатор сервера для ресурса.
		/// </summary>
		/// <param name="entitySet">Набор сущностей, хранящих идентификатор.</param>
		/// <param name="id">Идентификатор.</param>
		/// <param name="serverId">Идентификатор сервера.</param>
		/// <returns><value>true</value>, если идентификатор сервера найден.</returns>
		public static bool TryGetServerId(this EntitySet entitySet, int id, out int serverId)
		{
			Resource resource;
			// The generic Resource map is read first only to learn the type, which decides where
			// the server id lives; an unknown id gives false and 0.
			if (!entitySet.GetEntityMap<Resource>().TryGetValue(id, out resource))
			{
				serverId = 0;
				return false;
			}
			var t = resource.Type;
			switch (t)
			{
				// A server is its own owner, so its own id is returned.
				case ResourceType.Server:
					serverId = id;
					return true;
				// Channels, event conditions and counters keep ServerId on their own entity, so it
				// is read from the map for that type. If the typed record is missing there, the
				// result is false even though the Resource entry exists.
				case ResourceType.DeviceChannel:
					DeviceChannel deviceChannel;
					if (!entitySet.GetEntityMap<DeviceChannel>().TryGetValue(id, out deviceChannel))
					{
						serverId = 0;
						return false;
					}
					serverId = deviceChannel.ServerId;
					return true;
				case ResourceType.EventCondition:
					EventCondition eventCondition;
					if (!entitySet.GetEntityMap<EventCondition>().TryGetValue(id, out eventCondition))
					{
						serverId = 0;
						return false;
					}
					serverId = eventCondition.ServerId;
					return true;
				case ResourceType.SoftwareCounter:
					SoftwareCounter softwareCounter;
					if (!entitySet.GetEntityMap<SoftwareCounter>().TryGetValue(id, out softwareCounter))
					{
						serverId = 0;
						return false;
					}
					serverId = softwareCounter.ServerId;
					return true;
				// Every other resource type has no server id resolved here, so the result is false
				// with serverId set to 0.
				default:
					serverId = 0;
					return false;
			}
		}
	}
}
