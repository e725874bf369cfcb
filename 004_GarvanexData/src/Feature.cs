namespace Garvanex.Data;

/// <summary>
/// Values are explicit, so new features go at the end; renumbering would change what stored or
/// exchanged numbers mean.
/// </summary>
public enum Feature {
	Free = 0,
	Standalone = 1,
	Global = 2,
	Organizations = 3,
	Failovers = 4,
	Maps = 5,
	Networks = 6,
	VideoWalls = 7,
	SharedLayouts = 8,
	EventsActions = 9,
	VisualGroups = 10,
	Connections = 11,
	Servers = 12,
	UserButtons = 13,
	Replication = 14,
	Vca = 15,
	AdLdap = 16,
	ExternalServices = 17,
	Multicast = 18,
	ExternalData = 19,
	GpsTracking = 20,
	Reports = 21,
	AccessControl = 22,
	MailServers = 23,
	BolidOrion = 24,
	AccessControlConfigTemp = 25,
	Opc = 26,
	AddMultipleDevices = 27,
	Audio = 28,
	CameraDoorGeoMap = 29
}
