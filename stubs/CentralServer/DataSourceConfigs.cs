// Stand-in for the central server's client API: the connection settings of a data source
// (serial port, TCP listener, UDP listener), kept as text in DataSource.Config.
using System;

namespace CentralServer
{
    public partial class DataSourceComPortConfig
    {
        public DataSourceComPortConfig()
        {
            PortName = "COM1";
            BaudRate = 9600;
        }

        public string PortName { get; set; }
        public int BaudRate { get; set; }
    }

    [Serializable]
    public class DataSourceTcpConfig
    {
        public string Host { get; set; }
        public int Port { get; set; }
    }

    [Serializable]
    public class DataSourceUdpConfig
    {
        public int Port { get; set; }
    }

    public partial class DataSource
    {
        public DataSourceTcpConfig GetConfigAsTcp() { return ParameterHelper.FromText<DataSourceTcpConfig>(DataSourceType == DataSourceTypes.TCP ? Config : null); }
        public void SetTcpConfig(DataSourceTcpConfig config) { DataSourceType = DataSourceTypes.TCP; Config = ParameterHelper.ToText(config); }
        public DataSourceUdpConfig GetConfigAsUdp() { return ParameterHelper.FromText<DataSourceUdpConfig>(DataSourceType == DataSourceTypes.UDP ? Config : null); }
        public void SetUdpConfig(DataSourceUdpConfig config) { DataSourceType = DataSourceTypes.UDP; Config = ParameterHelper.ToText(config); }
    }
}
