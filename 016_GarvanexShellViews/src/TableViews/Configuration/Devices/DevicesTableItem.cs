/*
 * Wraps a central-server device or device group as a table row and flattens the device's fields
 * into display properties. The device constructor resolves the parent server's title from the
 * supplied resource dictionary and copies host, port, replication flag and hardware id. The group
 * constructor sets none of these, so Device stays null and DevicesModel returns null. The model
 * title is looked up from the session's cached model data on first read and then kept.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using Garvanex.Data;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;

#endregion

namespace Garvanex.Shell.Views.TableViews.Configuration.Devices
{
    public class DevicesTableItem : ResourceTableItem
    {
        public DevicesTableItem(CentralServer.Device device, IDictionary<Int32, CentralServer.Resource> resources) : base(device)
        {
            // The server title comes from the resource keyed by the device's parent id, with
            // separate fallback texts for a default title and a missing server.
            ServerName = CsObjectHelpers.GetResourceDisplayTitle(resources, device.ParentId,
                Resources.Server_Title_Default, Resources.ServerTitle_Missing);
            // Host and Port are kept only when the device's config flags include HostAndPort;
            // otherwise they read as an empty string and 0.
            Host = device.ConfigFlags.HasFlag(CentralServer.DeviceModelCapabilities.HostAndPort) ? device.Host : "";
            Port  = device.ConfigFlags.HasFlag(CentralServer.DeviceModelCapabilities.HostAndPort) ? device.Port : 0;
            IsReplication = device.ConfigFlags.HasFlag(CentralServer.DeviceModelCapabilities.Replication);
            HardwareId = device.HardwareId;
            _device = device;
        }

        public DevicesTableItem(CentralServer.DeviceGroup deviceGroup) : base(deviceGroup)
        {
            
        }

        public String ServerName
        {
            get;
            private set;
        }
        


        public CentralServer.Device Device
        {
            get
            {
                return _device;
            }
        }


        private readonly CentralServer.Device _device;

        public String DevicesModel
        {
            get
            {
                if (_device == null) return null;
                // Computed on the first read only; later reads return the stored text without
                // touching the session cache.
                if (_deviceModelText == null)
                {
                    DeviceModelWrapper deviceModel =
                        Globals.CurrentSession.DataReader.GetCachedDataDirect<DeviceModelWrapper>()
                            .GetValueOrDefault(_device.ModelId);
                    // When the cache has no entry for the model id, the title is composed from
                    // that id and the default model title.
                    _deviceModelText = deviceModel != null
                        ? CsObjectHelpers.GetDisplayTitle(deviceModel)
                        : CsObjectHelpers.ComposeTitleWithId(_device.ModelId, Resources.DevicesModelTitle_Default);
                }
                return _deviceModelText;
            }
        }

        private String _deviceModelText;

        public Int32 Port
        {
            get;
            private set;
        }
        public String Host
        {
            get;
            private set;
        }
        
        public Boolean IsReplication
        {
            get;
            private set;
        }
        public String HardwareId
        {
            get;
            private set;
        }
    }
}
