/*
 * Enumerates the kinds of detail page: general details, membership, permissions, server, storage,
 * policy, device, channel, map, filter, action, event and layout pages. None is zero, so a default
 * value means no page.
 */
namespace Garvanex.Shell.Views.DetailViews
{
	public enum PageViewType
	{
		None = 0,

		/// <summary>
		/// Members after None take implicit consecutive numbers, so inserting or reordering one
		/// renumbers every later member wherever these values are stored or compared.
		/// </summary>
		Details,

		Members,

		ReadonlyMembers,

		Membership,

		/// <summary>
		/// UserResources, ResourceUsers and AdministrationProfile carry a RequiredPermission
		/// attribute naming user management. The other members carry none, so code that reads the
		/// attribute finds no requirement on them.
		/// </summary>
		[Data.RequiredPermission(CentralServer.AdminPermissions.UserManagement)]
		UserResources,

		[Data.RequiredPermission(CentralServer.AdminPermissions.UserManagement)]
		ResourceUsers,

		[Data.RequiredPermission(CentralServer.AdminPermissions.UserManagement)]
		AdministrationProfile,

		ServerConnection,

		Failover,

		Watchdog,

		Storage,

		SecurityPolicy,

		AuditPolicy,

		SystemPolicy,

		DeviceNetwork,

		DeviceChannels,

		MotionDetector,

		ChannelAudio,

		ChannelConfiguration,

		DataSourceConfiguration,

		DewarpConfiguration,

		MapMarking,

		GeoMapMarking,

		FilterSetPeriod,

		FilterSelectEvents,

		FilterSelectResources,

		/// <summary>
		/// UnknownAction starts the action pages and UnknownEvent starts the event pages.
		/// </summary>
		UnknownAction,

		WriteToApplicationLogAction,

		WriteToAuditLogAction,

		ActivateRecordingProfileAction,

		ActivateSubstreamRecordingProfileAction,

		SendMailAction,

		SendMailAndSnapshotAction,

		RunProgramAction,

		ActivatePtzPresetAction,

		ControlDigitalOutputAction,

		PopupObjectAction,

		HighlightOnMapAction,

		SendHttpRequestAction,

		SnmpTrapAction,

		CreateBookmarkAction,

		SendEventToClientAction,

		ExternalServiceAction,

		ExportSnapshotAction,

		StartAudioOutputAction,

		StopAudioOutputAction,

		BolidOrionAction,

		ManageAccessControlDoorAction,

		OpcClientAction,

		UnknownEvent,

		DigitalInputEvent,

		VcaEvent,

		ExternalServiceEvent,

		ScheduledEvent,

		ConditionEvent,

		BolidOrionCameraEvent,

		BolidOrionEvent,

		AccessControlDoorEvent,

		OpcClientEvent,

		ExternalServiceEventsAndActions,

		CounterFilter,

		RelatedResources,

		LayoutTemplateCells,

		VideoWallScreens,
	}
}
