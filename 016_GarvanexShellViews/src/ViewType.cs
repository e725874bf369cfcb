using System;
using System.ComponentModel.DataAnnotations;
using Garvanex.Shell.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Controls.Controls;
using Garvanex.Shell.Views.TableViews;
using Garvanex.Data;

namespace Garvanex.Shell.Views
{
    /// <summary>
    /// Перечисление, описывающее типы представлений в клиенте
    /// </summary>
    public enum ViewType
    {
        /// <summary>
        /// Отсутствует
        /// </summary>
        [Display(Name = "")]
        [ImageTypeAttribute(ImageType.None)]
        [ViewAttribute(typeof(GarvanexXtraView))]
        None = 0,

        /// <summary>
        /// Баннер
        /// </summary>
        [Display(Name = "")]
        [ImageTypeAttribute(ImageType.None)]
        [ViewAttribute(typeof(MainView.BannerView))]
        Banner = 1,

        /// <summary>
        /// Организационная структура
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_Organizations")]
        [ImageTypeAttribute(ImageType.Organization)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.Configuration.Organizations.OrganizationsTableView))]
        [RequiredFeature(Garvanex.Data.Feature.Organizations)]
        [RequiredPermission(CentralServer.AdminPermissions.None)]
        Organizations = 2,

        /// <summary>
        /// Сеть
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_Networks")]
        [ImageTypeAttribute(ImageType.Network)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.Configuration.Networks.NetworksTableView))]
        [RequiredFeature(Feature.Networks)]
        [RequiredPermission(CentralServer.AdminPermissions.ViewNetworks)]
        Networks = 3,

        /// <summary>
        /// Серверы
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_Servers")]
        [ImageTypeAttribute(ImageType.DirectoryComputers)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.Configuration.Servers.ServersTableView))]
        [RequiredPermission(CentralServer.AdminPermissions.UseView)]
        Servers = 4,

        /// <summary>
        /// Серверы архива
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_Servers2")]
        [ImageTypeAttribute(ImageType.DirectoryComputers)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.Configuration.Servers2.Servers2TableView))]
        [RequiredPermission(CentralServer.AdminPermissions.UseView)]
        Servers2 = 5,

        /// <summary>
        /// Внешние сервисы
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_ExternalServices")]
        [ImageTypeAttribute(ImageType.ExternalService)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.Configuration.ExternalServices.ExternalServicesTableView))]
        [RequiredPermission(CentralServer.AdminPermissions.ViewExternalService)]
        [RequiredFeature(Feature.ExternalServices)]
        ExternalServices = 6,

        /// <summary>
        /// Пользователи
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_Users")]
        [ImageTypeAttribute(ImageType.User)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.Configuration.Users.UsersTableView))]
        [RequiredPermission(CentralServer.AdminPermissions.ViewUsers)]
        Users = 7,

        /// <summary>
        /// Устройства
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_Devices")]
        [ImageTypeAttribute(ImageType.DeviceChm1)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.Configuration.Devices.DevicesTableView))]
        [RequiredPermission(CentralServer.AdminPermissions.ViewDevices)]
        Devices = 8,

        /// <summary>
        /// Каналы
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_Channels")]
        [ImageTypeAttribute(ImageType.Channel)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.Configuration.Channels.ChannelsTableView))]
        [RequiredPermission(CentralServer.AdminPermissions.ViewChannels)]
        Channels = 9,

        /// <summary>
        /// Общие каналы
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_SharedChannels")]
        [ImageTypeAttribute(ImageType.SharedItems)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.Configuration.SharedChannels.SharedChannelsTableView))]
        [RequiredPermission(CentralServer.AdminPermissions.ViewSharedSource)]
        SharedChannels = 10,

        /// <summary>
        /// Потоки данных
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_DataSources")]
        [ImageTypeAttribute(ImageType.Streams)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.Configuration.DataSources.DataSourcesTableView))]
        [RequiredFeature(Feature.ExternalData)]
        [RequiredPermission(CentralServer.AdminPermissions.ViewDataSource)]
        DataSources = 11,

        /// <summary>
        /// Настройки записи
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_Recording")]
        [ImageTypeAttribute(ImageType.Recording)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.Configuration.Recording.RecordingTableView))]
        [RequiredPermission(CentralServer.AdminPermissions.ViewScheduledRecording)]
        Recording = 12,

        /// <summary>
        /// Карты
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_Maps")]
        [ImageTypeAttribute(ImageType.MapStructure)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.Configuration.Maps.MapsTableView))]
        [RequiredFeature(Feature.Maps)]
        [RequiredPermission(CentralServer.AdminPermissions.ViewMaps)]
        Maps = 13,

        /// <summary>
        /// Кластер отказоустойчивости
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_FailoverClusters")]
        [ImageTypeAttribute(ImageType.FailoverCluster)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.Configuration.FailoverClusters.FailoverClustersTableView))]
        [RequiredFeature(Feature.Failovers)]
        [RequiredPermission(CentralServer.AdminPermissions.UseView)]
        FailoverClusters = 14,

        /// <summary>
        /// Шаблоны расположения элементов
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_LayoutTemplates")]
        [ImageTypeAttribute(ImageType.TemplateMode)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.Configuration.LayoutTemplates.LayoutTemplatesTableView))]
        [RequiredPermission(CentralServer.AdminPermissions.ViewLayoutTemplates)]
        LayoutTemplates = 15,

        /// <summary>
        /// Представление видеоконтента
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_Layouts")]
        [ImageTypeAttribute(ImageType.Layout)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.Configuration.Layouts.LayoutsTableView))]
        [RequiredFeature(Feature.SharedLayouts)]
        [RequiredPermission(CentralServer.AdminPermissions.ViewLayouts)]
        Layouts = 16,

        /// <summary>
        /// Видеостены
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_VideoWalls")]
        [ImageTypeAttribute(ImageType.VideoWall)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.Configuration.VideoWalls.VideoWallsTableView))]
        [RequiredFeature(Feature.VideoWalls)]
        [RequiredPermission(CentralServer.AdminPermissions.ViewVideoWall)]
        VideoWalls = 17,

        /// <summary>
        /// Группы наблюдения
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_VisualGroups")]
        [ImageTypeAttribute(ImageType.MapObjects)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.Configuration.VisualGroups.VisualGroupsTableView))]
        [RequiredFeature(Feature.VisualGroups)]
        [RequiredPermission(CentralServer.AdminPermissions.ViewVisualGroups)]
        VisualGroups = 18,

        /// <summary>
        /// Пользовательские кнопки
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_UserButtons")]
        [ImageTypeAttribute(ImageType.UserButton)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.Configuration.UserButtons.UserButtonsTableView))]
        [RequiredFeature(Feature.UserButtons)]
        [RequiredPermission(CentralServer.AdminPermissions.ViewUserButtons)]
        UserButtons = 19,

        /// <summary>
        /// Отчеты
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_Reports")]
        [ImageTypeAttribute(ImageType.ReportTask)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.Configuration.Reports.ReportsTableView))]
        [RequiredFeature(Feature.Reports)]
        [RequiredPermission(CentralServer.AdminPermissions.ViewReport)]
        Reports = 20,

        /// <summary>
        /// Контроль доступа
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_AccessControl")]
        [ImageTypeAttribute(ImageType.AccessControl)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.Configuration.AccessControl.AccessControlTableView))]
        [RequiredFeature(Feature.AccessControl)]
        [RequiredPermission(CentralServer.AdminPermissions.ViewAccessControl)]
        AccessControl = 21,

        /// <summary>
        /// Правила событий
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_EventActionRules")]
        [ImageTypeAttribute(ImageType.Rule)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.EventsActions.EventActionRules.EventActionRulesTableView))]
        [RequiredPermission(CentralServer.AdminPermissions.ViewEvents)]
        [RequiredFeature(Feature.EventsActions)]
        EventActionRules = 22,

        /// <summary>
        /// События
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_Events")]
        [ImageTypeAttribute(ImageType.Event)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.EventsActions.Events.EventsTableView))]
        [RequiredPermission(CentralServer.AdminPermissions.ViewEvents)]
        [RequiredFeature(Feature.EventsActions)]
        Events = 23,

        /// <summary>
        /// Действия
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_Actions")]
        [ImageTypeAttribute(ImageType.Action)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.EventsActions.Actions.ActionsTableView))]
        [RequiredPermission(CentralServer.AdminPermissions.ViewEvents)]
        [RequiredFeature(Feature.EventsActions)]
        Actions = 24,

        /// <summary>
        /// Глобальные события
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_GlobalEvents")]
        [ImageTypeAttribute(ImageType.GlobalEvent)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.EventsActions.GlobalEvents.GlobalEventsTableView))]
        [RequiredPermission(CentralServer.AdminPermissions.ViewEvents)]
        [RequiredFeature(Feature.EventsActions)]
        GlobalEvents = 25,

        /// <summary>
        /// Счетчики
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_Counters")]
        [ImageTypeAttribute(ImageType.Counter)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.EventsActions.Counters.CountersTableView))]
        [RequiredPermission(CentralServer.AdminPermissions.ViewEvents)]
        [RequiredFeature(Feature.EventsActions)]
        Counters = 26,

        /// <summary>
        /// Условия
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_EventConditions")]
        [ImageTypeAttribute(ImageType.Condition)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.EventsActions.EventConditions.EventConditionsTableView))]
        [RequiredPermission(CentralServer.AdminPermissions.ViewEvents)]
        [RequiredFeature(Feature.EventsActions)]
        EventConditions = 27,

        /// <summary>
        /// Расписания
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_EventSchedules")]
        [ImageTypeAttribute(ImageType.Schedule)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.EventsActions.EventSchedules.EventSchedulesTableView))]
        [RequiredPermission(CentralServer.AdminPermissions.ViewEvents)]
        [RequiredFeature(Feature.EventsActions)]
        EventSchedules = 28,

        /// <summary>
        /// Почтовые серверы
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_MailServers")]
        [ImageTypeAttribute(ImageType.Email)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.EventsActions.MailServers.MailServersTableView))]
        [RequiredFeature(Feature.MailServers)]
        [RequiredPermission(CentralServer.AdminPermissions.ViewMailServer)]
        MailServers = 29,

        /// <summary>
        /// Клиент OPC
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_Opc")]
        [ImageTypeAttribute(ImageType.Opc)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.EventsActions.Opc.OpcTableView))]
        [RequiredFeature(Feature.EventsActions)]
        [RequiredFeature(Feature.Opc)]
        [RequiredPermission(CentralServer.AdminPermissions.ViewEvents)]
        Opc = 30,

        /// <summary>
        /// Серверы
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_MonitorServers")]
        [ImageTypeAttribute(ImageType.DirectoryComputers)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.Monitoring.Servers.ServersTableView))]
        [RequiredPermission(CentralServer.AdminPermissions.ViewMonitoring)]
        MonitorServers = 31,

        /// <summary>
        /// Устройства мониторинга
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_MonitorDevices")]
        [ImageTypeAttribute(ImageType.DeviceChm1)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.Monitoring.Devices.DevicesTableView))]
        [RequiredPermission(CentralServer.AdminPermissions.ViewMonitoring)]
        MonitorDevices = 32,

        /// <summary>
        /// Каналы мониторинга
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_MonitorChannels")]
        [ImageTypeAttribute(ImageType.Channel)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.Monitoring.Channels.ChannelsTableView))]
        [RequiredPermission(CentralServer.AdminPermissions.ViewMonitoring)]
        MonitorChannels = 33,

        /// <summary>
        /// Потоки данных
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_MonitorTracks")]
        [ImageTypeAttribute(ImageType.Track)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.Monitoring.Tracks.TracksTableView))]
        [RequiredPermission(CentralServer.AdminPermissions.ViewMonitoring)]
        MonitorTracks = 34,

        /// <summary>
        /// Состояние офлайнового архива
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_MonitorArchiveStats")]
        [ImageTypeAttribute(ImageType.ArchiveStat)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.Monitoring.ArchiveStats.ArchiveStatsTableView))]
        [RequiredPermission(CentralServer.AdminPermissions.ViewMonitoring)]
        MonitorArchiveStats = 35,

        /// <summary>
        /// Хранилища
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_MonitorStorages")]
        [ImageTypeAttribute(ImageType.DirectoryStorages)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.Monitoring.Storages.StoragesTableView))]
        [RequiredPermission(CentralServer.AdminPermissions.ViewMonitoring)]
        MonitorStorages = 36,

        /// <summary>
        /// Сессии пользователей
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_MonitorUserSessions")]
        [ImageTypeAttribute(ImageType.User)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.Monitoring.UserSessions.UserSessionsTableView))]
        [RequiredPermission(CentralServer.AdminPermissions.ViewMonitoring)]
        MonitorUserSessions = 37,

        /// <summary>
        /// Видеостены
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_MonitorVideoWalls")]
        [ImageTypeAttribute(ImageType.VideoWall)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.Monitoring.VideoWalls.VideoWallsTableView))]
        [RequiredFeature(Feature.VideoWalls)]
        [RequiredPermission(CentralServer.AdminPermissions.ViewMonitoring)]
        MonitorVideoWalls = 38,

        /// <summary>
        /// Внешние сервисы
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_ExternalServices")]
        [ImageTypeAttribute(ImageType.ExternalService)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.Monitoring.ExternalServices.ExternalServicesTableView))]
        [RequiredPermission(CentralServer.AdminPermissions.ViewMonitoring)]
        [RequiredFeature(Feature.ExternalServices)]
        MonitorExternalServices = 39,

        /// <summary>
        /// Отчеты
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_Reports")]
        [ImageTypeAttribute(ImageType.ReportTask)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.Monitoring.Reports.ReportsTableView))]
        [RequiredFeature(Feature.Reports)]
        [RequiredPermission(CentralServer.AdminPermissions.ViewMonitoring)]
        MonitorReports = 40,

        /// <summary>
        /// Контроль доступа
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_AccessControl")]
        [ImageTypeAttribute(ImageType.AccessControl)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.Monitoring.AccessControl.AccessControlTableView))]
        [RequiredFeature(Feature.AccessControl)]
        [RequiredPermission(CentralServer.AdminPermissions.ViewMonitoring)]
        MonitorAccessControl = 41,

        /// <summary>
        /// Клиент OPC
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_Opc")]
        [ImageTypeAttribute(ImageType.Opc)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.Monitoring.Opc.OpcClientTableView))]
        [RequiredFeature(Feature.Opc)]
        [RequiredFeature(Feature.EventsActions)]
        [RequiredPermission(CentralServer.AdminPermissions.ViewEvents)]
        MonitorOpc = 42,

        /// <summary>
        /// Серверы журнала аудита
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_AuditJournalServers")]
        [ImageTypeAttribute(ImageType.DirectoryComputers)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.Audit.AuditJournalServers.AuditJournalServersTableView))]
        [RequiredPermission(CentralServer.AdminPermissions.ViewAuditJournal)]
        AuditJournalServers = 43,

        /// <summary>
        /// Пользователи журнала аудита
        /// </summary>
        [Display(ResourceType = typeof(Garvanex.Shell.Properties.Resources), Name = "ViewType_AuditJournalUsers")]
        [ImageTypeAttribute(ImageType.User)]
        [ViewAttribute(typeof(Garvanex.Shell.Views.TableViews.Audit.AuditJournalUsers.AuditJournalUsersTableView))]
        [RequiredPermission(CentralServer.AdminPermissions.ViewAuditJournal)]
        AuditJournalUsers = 44
    }
}
