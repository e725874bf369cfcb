/*
 * Runs the configuration import against a local server whose store file comes from an environment
 * variable; each test instance has its own temp folder and store. ImportXml runs the console's XML
 * import with every dialog cancelled, collecting message texts and keeping the review view model.
 * MigrateSimple, or MigrateWithBinaryData for a backup file, then writes to the server. Read
 * fetches devices, channels, groups, users and relations through a new connection for the
 * assertions. Every connection opened by Connect is kept and disposed at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Migration;
using Garvanex.Migration.Migrations;
using Garvanex.Migration.SourceDataProviders.Db;
using Garvanex.Migration.Views;
using Garvanex.Views;
using Xunit;

namespace Garvanex.Tests
{
    /// <summary>
    /// Configuration import (part 007) against the central server stand-in; each test works on its
    /// own server store.
    /// </summary>
    [Collection("Central server")]
    public class MigrationTests : IDisposable
    {
        private readonly string _folder;
        /// <summary>
        /// Every connection Connect opens, so Dispose can close them before deleting the folder.
        /// </summary>
        private readonly List<GarvanexConnection> _connections = new List<GarvanexConnection>();

        public MigrationTests()
        {
            _folder = Path.Combine(Path.GetTempPath(), "garvanex-migration-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_folder);
            // The default target store is set before any test connects.
            UseStore("target.store");
        }

        public void Dispose()
        {
            foreach (var connection in _connections)
            {
                connection.Dispose();
            }
            // Clearing the variable keeps later tests from picking up this instance's store.
            Environment.SetEnvironmentVariable(LocalServer.StoreEnvironmentVariable, null);
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void XmlImportReviewsAndAddsDevicesChannelsGroupsAndUsers()
        {
            var session = Connect();
            // Relative names resolve under the Data folder beside the test binaries.
            var review = ImportXml(session, "MigrationConfiguration.xml");

            Assert.Contains(review.Messages, x => x.Contains("permissions will be ignored"));
            var pages = review.View.Pages.Cast<PageViewModel>().ToList();
            var devices = pages.OfType<Garvanex.Migration.Views.Devices.DevicePageViewModel>().Single().TableViewModel.Items;
            Assert.Equal(new[] { "Gate camera" }, devices.Select(x => x.Source.Title));
            // Add, because the target store starts empty.
            Assert.Equal(MigrationAction.Add, devices[0].MigrationAction);
            var channels = pages.OfType<Garvanex.Migration.Views.Channels.ChannelPageViewModel>().Single().TableViewModel.Items;
            Assert.Equal(new[] { "Gate", "Yard" }, channels.Select(x => x.Source.Title).OrderBy(x => x));
            Assert.Single(pages.OfType<Garvanex.Migration.Views.Users.UserPageViewModel>().Single().TableViewModel.Items);
            Assert.Contains(review.Context.GetMessages(), x => x.Contains("1 to add"));

            Assert.True(review.Context.MigrateSimple());

            // A new connection reads the server, so the values come from the store and not from
            // the import's cache.
            var server = Read(Connect());
            var device = server.Devices.Single(x => x.Title == "Gate camera");
            Assert.Equal("192.0.2.10", device.Host);
            Assert.Equal(1, device.ModelId);
            Assert.Equal(device.Id, server.Channels.Single(x => x.Title == "Gate").ParentId);
            // Yard is expected with ParentId 0, while Gate's parent is the imported device.
            Assert.Equal(0, server.Channels.Single(x => x.Title == "Yard").ParentId);
            var user = server.Users.Single(x => x.Title == "guard");
            Assert.Equal("Night guard", user.FullName);
            // Membership is compared as sorted id lists, so order does not matter but extra or
            // missing members fail.
            AssertMembers(server, server.DeviceGroups.Single(x => x.Title == "Outdoor devices").Id, device.Id);
            AssertMembers(server, server.ChannelGroups.Single(x => x.Title == "Outdoor channels").Id,
                server.Channels.Single(x => x.Title == "Gate").Id, server.Channels.Single(x => x.Title == "Yard").Id);
            AssertMembers(server, server.UserGroups.Single(x => x.Title == "Guards").Id, user.Id);
        }

        [Fact]
        public void XmlDeviceWithoutChannelsIsAdded()
        {
            var file = Path.Combine(_folder, "device.xml");
            // One device with its model and no Channels element.
            File.WriteAllText(file, @"<?xml version=""1.0"" encoding=""utf-8""?>
<Configuration>
  <SourceServer Id=""1"" Title=""Old site"" />
  <Devices>
    <Device Id=""10"" Title=""Gate camera"" Host=""192.0.2.10"" Port=""554"" Username=""viewer"" Password=""gate"">
      <Model Id=""7"" Title=""RTSP camera"" Vendor=""Generic"" Driver=""rtsp"" />
    </Device>
  </Devices>
</Configuration>");

            // Path.Combine returns its second argument when that argument is absolute, so
            // ImportXml reads this temp file and not one under Data.
            Assert.True(ImportXml(Connect(), file).Context.MigrateSimple());

            Assert.Single(Read(Connect()).Devices, x => x.Title == "Gate camera");
        }

        [Fact]
        public void StandaloneFileImportSendsTheFilesObjects()
        {
            // A separate store is filled first and backed up to a file; the test later imports
            // that file into the target store.
            UseStore("standalone.store");
            Assert.True(ImportXml(Connect(), "MigrationConfiguration.xml").Context.MigrateSimple());
            var file = Path.Combine(_folder, "standalone.backup");
            Assert.True(InformationHelper.BackupConfiguration(file, "standalone", BackupFileGroup.Configuration, null).Succeeded);

            // Connections made from here on use the target store.
            UseStore("target.store");
            var session = Connect();
            var context = CreateContext(session);
            var provider = new StandaloneConfigurationDataProvider(context);
            var request = new ObjectRequest();
            // The request asks for every configuration-db object type that has a migration
            // definition.
            foreach (var definition in Migration.Migrations.Migration.MigrationDefinitions)
            {
                var info = definition.CsObjectType.GetCsObjectInfo();
                if (info.IsConfigDb)
                {
                    request.Add(info.CsObjectType, 0);
                }
            }

            ObjectResult result;
            try
            {
                // On CSException with this specific error code, the file's configuration database
                // is upgraded in place and the read is retried once.
                result = AdminSession.GetObjectsFromFile(file, request);
            }
            catch (CSException e) when (e.ErrorCode == -2127167461)
            {
                InformationHelper.UpgradeConfigurationDB(file, true);
                result = AdminSession.GetObjectsFromFile(file, request);
            }

            // The entity set is filled type by type from the file's result, using the same
            // configuration-db filter as the request.
            var entities = ServerDataExtensions.CreateEntitySet();
            foreach (var definition in Migration.Migrations.Migration.MigrationDefinitions)
            {
                var info = definition.CsObjectType.GetCsObjectInfo();
                if (info.IsConfigDb)
                {
                    entities[info.Type].Update(info.CsObjectType, result);
                }
            }
            var sourceServer = entities.GetEntityMap<Server>().Values.Single();
            // Maps the file's single server onto the target session's server, so imported devices
            // get the target as their parent, as checked below.
            context.TargetServerMap[sourceServer.Id] = session.Server.Id;
            provider.EntitySet = entities;
            // Fill, Inititalize and SelectAll run in that order before the review grid is built.
            context.Fill(provider);
            context.Inititalize();
            context.SelectAll();

            // The grid holds only visible migrations, each wrapped as a grid item.
            var review = new MigrationObjectsGridViewModel(
                new System.ComponentModel.BindingList<MigrationObjectGridItem>(
                    context.MigrationData.GetMigrations().Where(x => x.IsVisible).Select(x => new MigrationObjectGridItem(x)).ToList()),
                context);
            Assert.Contains(review.Items, x => x.SourceText == "Gate camera" && x.MigrationAction == MigrationAction.Add);
            Assert.Contains(review.Items, x => x.SourceText == "Guards" && x.MigrationAction == MigrationAction.Add);

            Assert.True(context.MigrateWithBinaryData());

            var server = Read(Connect());
            var device = server.Devices.Single(x => x.Title == "Gate camera");
            Assert.Equal(session.Server.Id, device.ParentId);
            AssertMembers(server, server.UserGroups.Single(x => x.Title == "Guards").Id, server.Users.Single(x => x.Title == "guard").Id);
        }

        [Fact]
        public void SecondXmlImportMergesInsteadOfDuplicating()
        {
            Assert.True(ImportXml(Connect(), "MigrationConfiguration.xml").Context.MigrateSimple());
            var first = Read(Connect());

            // The second import runs against a store that already holds the first import's
            // objects.
            var review = ImportXml(Connect(), "MigrationConfiguration.xml");
            var migrations = review.Context.MigrationData.GetMigrations().ToList();
            Assert.All(migrations.OfType<DeviceGroupMigration>(), x => Assert.Equal(MigrationAction.Merge, x.MigrationAction));
            Assert.All(migrations.OfType<ChannelGroupMigration>(), x => Assert.Equal(MigrationAction.Merge, x.MigrationAction));
            Assert.All(migrations.OfType<UserGroupMigration>(), x => Assert.Equal(MigrationAction.Merge, x.MigrationAction));
            Assert.All(migrations.OfType<UserMigration>(), x => Assert.Equal(MigrationAction.Merge, x.MigrationAction));
            // Channel migrations are expected to be invalid here, so no channel is imported twice.
            Assert.All(migrations.OfType<ChannelMigration>(), x => Assert.False(x.IsValid));
            Assert.True(review.Context.MigrateSimple());

            var second = Read(Connect());
            // Equal counts before and after show that the second import added nothing new.
            Assert.Equal(first.Devices.Count, second.Devices.Count);
            Assert.Equal(first.Channels.Count, second.Channels.Count);
            Assert.Equal(first.DeviceGroups.Count, second.DeviceGroups.Count);
            Assert.Equal(first.ChannelGroups.Count, second.ChannelGroups.Count);
            Assert.Equal(first.UserGroups.Count, second.UserGroups.Count);
            Assert.Equal(first.Users.Count, second.Users.Count);
        }

        [Fact]
        public void MalformedXmlIsRefusedWithAMessage()
        {
            var session = Connect();
            var review = ImportXml(session, "MigrationMalformed.xml");

            // No review view is kept, because the migration dialog never showed.
            Assert.Null(review.View);
            // The expected error text is read from the migration assembly's own resources rather
            // than written into the test.
            var strings = new System.Resources.ResourceManager("Garvanex.Migration.Properties.Resources", typeof(MigrationContext).Assembly);
            Assert.Contains(strings.GetString("Tools_ImportConfgigurationFromXml_Error_Text"), review.Messages);
            // Nothing is queued for migration, and the store gains no device.
            Assert.Empty(review.Context.MigrationData.GetMigrations());
            Assert.DoesNotContain(Read(session).Devices, x => x.Title == "Gate camera");
        }

        private class Review
        {
            /// <summary>
            /// Filled by ImportXml: the context it imported into, the review view model if the
            /// dialog appeared, and the message box texts.
            /// </summary>
            public MigrationContext Context;
            public MigrationViewModel View;
            public readonly List<string> Messages = new List<string>();
        }

        /// <summary>
        /// Runs the console's XML import; its dialogs are not shown: message boxes are collected
        /// and the review dialog's view model is kept.
        /// </summary>
        private Review ImportXml(Session session, string fileName)
        {
            var review = new Review { Context = CreateContext(session) };
            EventHandler<DialogUtils.DialogShowingEventArgs> showing = (sender, e) =>
            {
                // Every dialog is cancelled, so nothing blocks; message boxes add their header and
                // then their info.
                e.Cancel = true;
                var dialog = (ViewDialog)e.Form;
                var message = dialog.ViewModel as GarvanexMessageBoxViewModel;
                if (message != null)
                {
                    review.Messages.Add(message.Header);
                    review.Messages.Add(message.Info);
                }
                var migration = dialog.ViewModel as MigrationDialogViewModel;
                if (migration != null)
                {
                    review.View = migration.MigrationViewModel;
                }
            };
            DialogUtils.DialogShowing += showing;
            try
            {
                // fileName is combined under Data in the base directory unless it is already
                // absolute.
                Tools.ImportConfgigurationFromXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", fileName), review.Context);
            }
            finally
            {
                DialogUtils.DialogShowing -= showing;
            }
            return review;
        }

        private void UseStore(string name)
        {
            // Only connections opened after this call use the new store.
            Environment.SetEnvironmentVariable(LocalServer.StoreEnvironmentVariable, Path.Combine(_folder, name));
        }

        private Session Connect()
        {
            // Connects as admin with an empty password; the connection is kept for disposal.
            var connection = GarvanexConnection.CreateConnection("localhost", "admin", "", false);
            _connections.Add(connection);
            connection.ConnectSynchronously();
            var session = new Session();
            session.Initialize(connection);
            return session;
        }

        private static MigrationContext CreateContext(Session session)
        {
            // The context works on a copy of the session's cache and writes back through the
            // session's id generator and its UpdateObjects.
            return new MigrationContext(session.DataReader.CopyCache())
            {
                Session = session,
                IdGenerator = session.IdGenerator,
                UpdateObjects = session.DataManager.UpdateObjects
            };
        }

        private class ServerState
        {
            public List<Device> Devices;
            public List<DeviceChannel> Channels;
            public List<DeviceGroup> DeviceGroups;
            public List<DeviceChannelGroup> ChannelGroups;
            public List<UserGroup> UserGroups;
            public List<User> Users;
            public List<Relation> Relations;
        }

        private static ServerState Read(Session session)
        {
            var request = new ObjectRequest();
            // One request covers all seven types, so a single GetObjects call fills every list.
            foreach (var type in new[] { CSObjectTypes.Device, CSObjectTypes.DeviceChannel, CSObjectTypes.DeviceGroup, CSObjectTypes.DeviceChannelGroup, CSObjectTypes.UserGroup, CSObjectTypes.User, CSObjectTypes.Relation })
            {
                request.Add(type, 0);
            }
            var result = session.DataManager.GetObjects(request);
            return new ServerState
            {
                Devices = result.GetCsObjects<Device>().ToList(),
                Channels = result.GetCsObjects<DeviceChannel>().ToList(),
                DeviceGroups = result.GetCsObjects<DeviceGroup>().ToList(),
                ChannelGroups = result.GetCsObjects<DeviceChannelGroup>().ToList(),
                UserGroups = result.GetCsObjects<UserGroup>().ToList(),
                Users = result.GetCsObjects<User>().ToList(),
                Relations = result.GetCsObjects<Relation>().ToList()
            };
        }

        private static void AssertMembers(ServerState server, int groupId, params int[] members)
        {
            // The group's child ids must equal the given ids once both are sorted; for Outdoor
            // channels these are the Gate and Yard ids.
            Assert.Equal(members.OrderBy(x => x), server.Relations.Where(x => x.ParentId == groupId).Select(x => x.ChildId).OrderBy(x => x));
        }
    }
}
