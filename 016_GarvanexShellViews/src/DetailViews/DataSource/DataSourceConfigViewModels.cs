/*
 * Holds the editable connection settings for three kinds of data source: serial port, TCP and UDP.
 * Each kind has its own model. Its Load casts the object to CentralServer.DataSource and reads the
 * matching config from it. Its Save writes a newly built config of that kind back. Load sets the
 * TrackChanges fields directly, bypassing SetProperty2, and then calls ResetChanges, so loaded
 * values start out unchanged. Each constructor attaches validation rules that check the values
 * entered through the properties.
 */
using System;
using System.IO.Ports;
using System.Linq;
using CentralServer;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.DetailViews.DataSource
{
    public enum DataSourceViewGroup
    {
        General
    }

    public enum DataSourceViewItem
    {
        General
    }

    /// <summary>
    /// The connection settings of one kind of data source, read from and written to the data
    /// source's configuration.
    /// </summary>
    public abstract class DataSourceConfigViewModel : ChangeableViewModel, ISaveable, ILoadable
    {
        public abstract void Load(object @object);

        public abstract void Save(object @object);

        /// <summary>
        /// Accepts 1 to 65535 inclusive: 0 and 65536 fail, 80 and 65535 pass.
        /// </summary>
        protected static bool IsPort(int port)
        {
            return port > 0 && port <= 65535;
        }
    }

    /// <summary>
    /// A data source read from a serial port of its server.
    /// </summary>
    public class ComPortConfigViewModel : DataSourceConfigViewModel
    {
        private readonly DataSourceDetailViewModel _parent;

        [TrackChanges]
        private string _portName;

        [TrackChanges]
        private int _baudRate;

        public ComPortConfigViewModel(DataSourceDetailViewModel parent)
        {
            _parent = parent;
            AddValidationRule(() => PortName, () => this, x => !string.IsNullOrWhiteSpace(x.PortName),
                x => string.Format(Properties.Resources.GenericValidation_FieldCannotBeEmptyOrSpaces_ErrorFormat));
            // Any positive baud rate passes, since no list of standard rates is checked; only 0 or
            // a negative value fails.
            AddValidationRule(() => BaudRate, () => this, x => x.BaudRate > 0,
                x => string.Format(Properties.Resources.GenericValidation_FieldOutOfRange_ErrorFormat));
        }

        public string PortName
        {
            get { return _portName; }
            set { SetProperty2(ref _portName, value, "PortName"); }
        }

        public int BaudRate
        {
            get { return _baudRate; }
            set { SetProperty2(ref _baudRate, value, "BaudRate"); }
        }

        /// <summary>
        /// The serial ports of this machine, offered when the data source's server is this one.
        /// </summary>
        public string[] PortNames
        {
            // Read again on each get and sorted by name. The names are those of the machine
            // running this code, not of the data source's server.
            get { return SerialPort.GetPortNames().OrderBy(x => x).ToArray(); }
        }

        public override void Load(object @object)
        {
            // The cast throws if Load is handed anything other than a CentralServer.DataSource.
            var config = ((CentralServer.DataSource)@object).GetConfigAsComPort();
            _portName = config.PortName;
            _baudRate = config.BaudRate;
            ResetChanges();
        }

        /// <summary>
        /// Replaces the data source's serial-port config with a new object built from the current
        /// property values.
        /// </summary>
        public override void Save(object @object)
        {
            ((CentralServer.DataSource)@object).SetComPortConfig(new DataSourceComPortConfig { PortName = PortName, BaudRate = BaudRate });
        }
    }

    /// <summary>
    /// A data source that the server receives over TCP.
    /// </summary>
    public class TcpConfigViewModel : DataSourceConfigViewModel
    {
        [TrackChanges]
        private string _host;

        [TrackChanges]
        private int _port;

        public TcpConfigViewModel()
        {
            // Only blankness is checked here, so any non-blank text is accepted as a host.
            AddValidationRule(() => Host, () => this, x => !string.IsNullOrWhiteSpace(x.Host),
                x => string.Format(Properties.Resources.GenericValidation_Field_NotValidHostOrIpAddress_ErrorFormat));
            // Port must pass IsPort, so 0, which is also the value of a never-loaded field, fails.
            AddValidationRule(() => Port, () => this, x => IsPort(x.Port),
                x => string.Format(Properties.Resources.GenericValidation_Field_NotValidPort_ErrorFormat));
        }

        public string Host
        {
            get { return _host; }
            set { SetProperty2(ref _host, value, "Host"); }
        }

        public int Port
        {
            get { return _port; }
            set { SetProperty2(ref _port, value, "Port"); }
        }

        public override void Load(object @object)
        {
            var config = ((CentralServer.DataSource)@object).GetConfigAsTcp();
            _host = config.Host;
            _port = config.Port;
            ResetChanges();
        }

        public override void Save(object @object)
        {
            ((CentralServer.DataSource)@object).SetTcpConfig(new DataSourceTcpConfig { Host = Host, Port = Port });
        }
    }

    /// <summary>
    /// A data source that the server receives over UDP.
    /// </summary>
    public class UdpConfigViewModel : DataSourceConfigViewModel
    {
        [TrackChanges]
        private int _port;

        public UdpConfigViewModel()
        {
            AddValidationRule(() => Port, () => this, x => IsPort(x.Port),
                x => string.Format(Properties.Resources.GenericValidation_Field_NotValidPort_ErrorFormat));
        }

        public int Port
        {
            get { return _port; }
            set { SetProperty2(ref _port, value, "Port"); }
        }

        public override void Load(object @object)
        {
            // A UDP source carries only a port and no host, so this is the one field loaded.
            _port = ((CentralServer.DataSource)@object).GetConfigAsUdp().Port;
            ResetChanges();
        }

        /// <summary>
        /// Replaces the data source's UDP config with a new object holding the current port.
        /// </summary>
        public override void Save(object @object)
        {
            ((CentralServer.DataSource)@object).SetUdpConfig(new DataSourceUdpConfig { Port = Port });
        }
    }
}
