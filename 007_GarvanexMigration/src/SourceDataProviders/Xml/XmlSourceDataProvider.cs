/*
 * Turns an already parsed source configuration into CentralServer objects and hands them to the
 * shared migration context. Fill records the source server, then ReadSource builds one list in a
 * fixed order: a temporary server, each device followed by its own model, channels, device,
 * channel and user groups, users, group-membership relations and permissions. New ids for the
 * temporary server, device models and relations come from the context's IdGenerator, while all
 * other ids are copied from the configuration. The warning and resource checks only read the
 * configuration and add nothing to the context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Migration.SourceObjects;

namespace Garvanex.Migration.SourceDataProviders.Xml
{
    public class XmlSourceDataProvider : ISourceDataProvider
    {
        /// <summary>
        /// The parsed source that every Get method enumerates; this class only reads it.
        /// </summary>
        private readonly Configuration _configuration;
        /// <summary>
        /// Supplies the IdGenerator, TargetServerMap and Session, and receives every built object
        /// through AddSource.
        /// </summary>
        private readonly MigrationContext _migrationContext;

        public XmlSourceDataProvider(MigrationContext migrationContext, Configuration configuration)
        {
            _migrationContext = migrationContext;
            _configuration = configuration;
        }

        /// <summary>
        /// If the configuration has no source server, SourceServer is set to null. The objects are
        /// then added in exactly the order ReadSource listed them.
        /// </summary>
        public void Fill()
        {
            _migrationContext.MigrationData.SourceServer = GetSourceServer();
            IList<ICSObject> source = ReadSource();
            foreach (var item in source)
            {
                _migrationContext.AddSource(item);
            }
        }

        private IList<ICSObject> ReadSource()
        {
            var source = new List<ICSObject>();

            // create temp server object
            var tempServer = new CentralServer.Server
            {
                Id = _migrationContext.IdGenerator.GetNextId(),
                Title = "Temp server"
            };
            // Records that the temporary server's generated id corresponds to the current
            // session's server id; every device below is parented to this temporary id.
            _migrationContext.TargetServerMap[tempServer.Id] = _migrationContext.Session.Server.Id;
            source.Add(tempServer);

            // devices
            foreach (var sourceDevice in GetDevices())
            {
                // Each device is placed under the temporary server, whatever server the
                // configuration names.
                sourceDevice.Device.ParentId = tempServer.Id;
                // A separate model is built for every device, even when devices share a model, and
                // it gets a freshly generated id; SourceModelInfo.Id is not used here. Two devices
                // with the same model therefore produce two models with different ids.
                var model = new DeviceModelWrapper(_migrationContext.IdGenerator.GetNextId(),
                                                   sourceDevice.SourceModelInfo.Title,
                                                   sourceDevice.SourceModelInfo.Driver,
                                                   sourceDevice.SourceModelInfo.Vendor,
                                                   0,
                                                   DeviceModelCapabilities.None);
                // Points the device at the generated model id; the model is added to the list
                // immediately after its device.
                sourceDevice.Device.ModelId = model.Id;

                source.Add(sourceDevice.Device);
                source.Add(model);
            }

            // Each sequence is enumerated here. Relation ids are drawn during this enumeration, so
            // they are numbered after the ids given to the temporary server and the models.
            source.AddRange(GetChannels());
            source.AddRange(GetDeviceGroups());
            source.AddRange(GetChannelGroups());
            source.AddRange(GetUsers());
            source.AddRange(GetUserGroups());
            source.AddRange(GetRelations());
            source.AddRange(GetPermissions());

            return source;
        }

        /// <summary>
        /// Copies only Id and Title into a new object, or returns null when the configuration has
        /// no source server.
        /// </summary>
        public CentralServer.Server GetSourceServer()
        {
            Server sourceServer = _configuration.SourceServer;
            if (sourceServer == null) return null;

            var server = new CentralServer.Server
            {
                Id = sourceServer.Id,
                Title = sourceServer.Title,
            };

            return server;
        }

        /// <summary>
        /// Lazy, so nothing is read until ReadSource iterates. Connection fields, including the
        /// password, are copied verbatim, and the model details travel separately in
        /// SourceModelInfo.
        /// </summary>
        private IEnumerable<SourceDevice> GetDevices()
        {
            foreach (Device xmlDevice in _configuration.Devices)
            {
                var sourceDevice = new SourceDevice();
                sourceDevice.Device = new CentralServer.Device
                {
                    Id = xmlDevice.Id,
                    Title = xmlDevice.Title,
                    Host = xmlDevice.Host,
                    Port = xmlDevice.Port,
                    Username = xmlDevice.Username,
                    Password = xmlDevice.Password
                };
                var sourceModelInfo = new SourceModelInfo();
                sourceModelInfo.Id = xmlDevice.Model.Id;
                sourceModelInfo.Title = xmlDevice.Model.Title;
                sourceModelInfo.Driver = xmlDevice.Model.Driver;
                sourceModelInfo.Vendor = xmlDevice.Model.Vendor;
                sourceDevice.SourceModelInfo = sourceModelInfo;

                yield return sourceDevice;
            }
        }

        /// <summary>
        /// Channels found under a device take that device's id as ParentId. Orphan channels are
        /// produced afterwards without a ParentId, so it keeps its default value.
        /// </summary>
        private IEnumerable<DeviceChannel> GetChannels()
        {
            // channels of devices
            foreach (var device in _configuration.Devices)
            {
                foreach (var channel in device.Channels)
                {
                    var c = new DeviceChannel
                    {
                        Id = channel.Id,
                        Title = channel.Title,
                        Index = channel.Index,
                        ParentId = device.Id,
                        Enabled = channel.Enabled,
                        SourceGuid = channel.SourceGuid
                    };
                    yield return c;
                }
            }
            // orphan channels
            foreach (var orphan in _configuration.OrphanChannels)
            {
                var c = new DeviceChannel
                {
                    Id = orphan.Id,
                    Title = orphan.Title,
                    Index = orphan.Index,
                    Enabled = orphan.Enabled,
                    SourceGuid = orphan.SourceGuid
                };
                yield return c;
            }           
        }

        /// <summary>
        /// Only the id and title are carried over; group membership is turned into relations by
        /// GetRelations.
        /// </summary>
        private IEnumerable<DeviceGroup> GetDeviceGroups()
        {
            foreach (Group group in _configuration.DeviceGroups)
            {
                var deviceGroup = new DeviceGroup
                {
                    Id = group.Id,
                    Title = group.Title
                };
                yield return deviceGroup;
            }
        }

        private IEnumerable<DeviceChannelGroup> GetChannelGroups()
        {
            foreach (Group group in _configuration.ChannelGroups)
            {
                var channelGroup = new DeviceChannelGroup
                {
                    Id = group.Id,
                    Title = group.Title
                };
                yield return channelGroup;
            }
        }

        private IEnumerable<CentralServer.User> GetUsers()
        {
            foreach (var xmlUser in _configuration.Users)
            {
                // The login name becomes the user's Title.
                var user = new CentralServer.User
                {
                    Id = xmlUser.Id,
                    Title = xmlUser.LoginName,
                    EMail = xmlUser.Email,
                    Enabled = xmlUser.Enabled,
                    FullName = xmlUser.FullName,
                    Password = xmlUser.Password
                };
                yield return user;
            }
        }

        private IEnumerable<UserGroup> GetUserGroups()
        {
            foreach (Group group in _configuration.UserGroups)
            {
                var userGroup = new UserGroup
                {
                    Id = group.Id,
                    Title = group.Title
                };
                yield return userGroup;
            }
        }

        /// <summary>
        /// Yields relations for device groups first, then channel groups, then user groups, each
        /// produced by the per-group overload below.
        /// </summary>
        private IEnumerable<CentralServer.Relation> GetRelations()
        {
            foreach (CentralServer.Relation relation in _configuration.DeviceGroups.SelectMany(GetRelations))
            {
                yield return relation;
            }
            foreach (CentralServer.Relation relation in _configuration.ChannelGroups.SelectMany(GetRelations))
            {
                yield return relation;
            }
            foreach (CentralServer.Relation relation in _configuration.UserGroups.SelectMany(GetRelations))
            {
                yield return relation;
            }
        }

        private IEnumerable<CentralServer.Permission> GetPermissions()
        {
            yield break;
        }

        /// <summary>
        /// Yields one relation per member id, with the group as parent and the member as child; a
        /// null MemberList yields nothing. Every enumeration draws new ids, so iterating this twice
        /// gives the same pairs different ids, and a member listed twice yields two relations.
        /// </summary>
        private IEnumerable<CentralServer.Relation> GetRelations(Group group)
        {
            if (group.MemberList != null)
            {
                foreach (int memberId in group.MemberList)
                {
                    var relation = new CentralServer.Relation
                    {
                        ParentId = group.Id,
                        ChildId = memberId,
                        Id = _migrationContext.IdGenerator.GetNextId()
                    };
                    yield return relation;
                }
            }
        }

        /// <summary>
        /// Lazy. When the configuration holds any permissions, the fixed notice comes first,
        /// followed by one warning for each configured warning text, in configuration order.
        /// </summary>
        public IEnumerable<SourceWarning> GetWarnings()
        {
            if (_configuration.Permissions.Any())
            {
                yield return new SourceWarning
                {
                    Text = "All user permissions will be ignored during the import. You will have to setup all permissions after the import."
                };
            }
            foreach (Warning warning in _configuration.Warnings)
            {
                yield return new SourceWarning
                {
                    Text = warning.Text
                };
            }
        }

        /// <summary>
        /// Any stops after the first item, so at most one warning is constructed.
        /// </summary>
        public bool HasWarnings()
        {
            return GetWarnings().Any();
        }

        /// <summary>
        /// Returns true as soon as any checked collection is non-empty. Permissions and Warnings
        /// are not checked, so a configuration holding only those returns false.
        /// </summary>
        public bool HasResources()
        {
            if (_configuration.Devices.Any()) return true;
            if (_configuration.DeviceGroups.Any()) return true;
            if (_configuration.OrphanChannels.Any()) return true;
            if (_configuration.DeviceGroups.Any()) return true;
            if (_configuration.ChannelGroups.Any()) return true;
            if (_configuration.Users.Any()) return true;
            if (_configuration.UserGroups.Any()) return true;
            return false;
        }
    }
}
