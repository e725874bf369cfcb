// Stand-in for the central server's client API: the network search (device auto-discovery and server search);
// the server stand-in reaches no other machine, so both searches look at this machine only.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;

namespace CentralServer
{
    /// <summary>A device a server found on the network, with the models that answered.</summary>
    [Serializable]
    public class NetworkDevicesSearchDevice
    {
        public NetworkDevicesSearchDevice()
        {
            Vendors = new List<string>();
            Models = new List<NetworkDevicesSearchDeviceModel>();
        }

        public string Address { get; set; }
        public string HardwareId { get; set; }
        public string Description { get; set; }
        public List<string> Vendors { get; set; }
        public List<NetworkDevicesSearchDeviceModel> Models { get; set; }
    }

    /// <summary>A device model that answered at a found device: its driver data, ports, logins, channels.</summary>
    [Serializable]
    public class NetworkDevicesSearchDeviceModel
    {
        public NetworkDevicesSearchDeviceModel()
        {
            Credentials = new List<NetworkDevicesSearchCredential>();
            Ports = new List<int>();
            Channels = new List<NetworkDevicesSearchChannel>();
        }

        public string Model { get; set; }
        public List<NetworkDevicesSearchCredential> Credentials { get; set; }
        public List<int> Ports { get; set; }
        public List<NetworkDevicesSearchChannel> Channels { get; set; }
    }

    [Serializable]
    public class NetworkDevicesSearchCredential
    {
        public string User { get; set; }
        public string Password { get; set; }
    }

    [Serializable]
    public class NetworkDevicesSearchChannel
    {
        public int Index { get; set; }
        public string IndexData { get; set; }
    }

    /// <summary>A server that answered a server search.</summary>
    [Serializable]
    public class FoundNetworkServer
    {
        public string Host { get; set; }
        public int Port { get; set; }
        public string ServerId { get; set; }
    }

    public partial class AdminSession
    {
        /// <summary>The port a server answers a server search on.</summary>
        public const int ServerSearchPort = 9100;

        /// <summary>
        /// Devices the given server finds: this machine, when a device driver answers on one of
        /// the given ports (554 is taken as RTSP, any other port as ONVIF).
        /// </summary>
        public List<NetworkDevicesSearchDevice> SearchNetworkDevices(int serverId, IList<int> ports)
        {
            _session.CheckFull();
            var result = new List<NetworkDevicesSearchDevice>();
            var server = Server.GetAll(CSObjectTypes.Server).Cast<CentralServer.Server>().FirstOrDefault(x => x.Id == serverId);
            if (server == null || (server.Id != BuiltIn.CentralServerId && !LocalServer.IsThisMachine(server.Host)))
                return result;

            var models = DeviceModels.All;
            foreach (var port in (ports ?? new List<int>()).Distinct())
            {
                if (!Answers("127.0.0.1", port))
                    continue;
                var driver = port == 554 ? "rtsp" : "onvif";
                var device = new NetworkDevicesSearchDevice
                {
                    Address = "127.0.0.1",
                    HardwareId = Environment.MachineName + ":" + port,
                    Description = driver.ToUpperInvariant() + " device at 127.0.0.1:" + port,
                };
                device.Vendors.AddRange(models.Where(x => x.DriverData == driver).Select(x => x.Vendor).Distinct());
                var model = new NetworkDevicesSearchDeviceModel { Model = driver };
                model.Ports.Add(port);
                device.Models.Add(model);
                result.Add(device);
            }
            return result;
        }

        /// <summary>
        /// Servers that answer a server search: the server of this machine.
        /// </summary>
        public List<FoundNetworkServer> SearchServers()
        {
            _session.CheckFull();
            var central = Server.GetAll(CSObjectTypes.Server).Cast<CentralServer.Server>().FirstOrDefault(x => x.Id == BuiltIn.CentralServerId);
            var result = new List<FoundNetworkServer>();
            if (central != null)
            {
                result.Add(new FoundNetworkServer { Host = Environment.MachineName, Port = ServerSearchPort, ServerId = central.ServerGuid.ToString() });
            }
            return result;
        }

        private static bool Answers(string host, int port)
        {
            try
            {
                using (var client = new TcpClient())
                {
                    var connect = client.BeginConnect(host, port, null, null);
                    if (!connect.AsyncWaitHandle.WaitOne(500))
                        return false;
                    client.EndConnect(connect);
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}

namespace CentralServer
{
    /// <summary>Result codes of the server's requests; Ok is zero.</summary>
    public enum WebMessageErrorCodes
    {
        Ok = 0
    }
}
