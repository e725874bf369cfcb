/*
 * Migrates a device channel as a resource and ties it to the migration of its parent device. A
 * static validator rejects a channel whose SourceGuid already exists among the server's channels.
 * The static constructor registers ParentId as both parent and dependency. Initialize links the
 * channel to its device and computes IsDuplicate, and CreateTarget clears the storage ids on the
 * new target.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Validation.Generic;
using Garvanex.Migration.Properties;
using Resource = Garvanex.Migration.Properties.Resources;

namespace Garvanex.Migration.Migrations
{
    public class ChannelMigration : ResourceMigration<DeviceChannel>
    {
        /// <summary>
        /// Fails when IsDuplicate is true. The message names the source's SourceGuid.
        /// </summary>
        private static readonly Validator<ChannelMigration> ChannelMigrationValidator =
            new Validator<ChannelMigration>(
                new RuleFor<ChannelMigration>(string.Empty)
                    .MustBeTrue(x => !x.IsDuplicate)
                    .WithMessage(x => string.Format(Resources.MigrationObjectChannel_SourceExists, x.Source.SourceGuid)));

        /// <summary>
        /// A channel hangs under its device; an orphan channel has none, but a channel with a
        /// device needs that device on the target.
        /// </summary>
        static ChannelMigration()
        {
            RegisterParent(x => x.ParentId, typeof(IResource));
            RegisterDependency(x => x.ParentId, typeof(IResource), false, true);
        }

        public ChannelMigration(DeviceChannel source) : base(source, ChannelMigrationValidator) {}

        public DeviceMigration DeviceMigration { get; private set; }

        public string DeviceTitle => DeviceMigration?.Source.Title;

        /// <summary>
        /// Set only in Initialize; it reads false until Initialize has run.
        /// </summary>
        public bool IsDuplicate { get; private set; }

        public override void Initialize()
        {
            base.Initialize();
            // A ParentId of 0 marks an orphan channel, so the lookup is skipped and
            // DeviceMigration stays null. If no device migration has a matching Source.Id, it is
            // also null.
            if (Source.ParentId != 0)
                DeviceMigration = Context.MigrationData.GetMigrations<DeviceMigration>()
                                                       .FirstOrDefault(x => x.Source.Id == Source.ParentId);
            // Adds this channel to its device's ChannelMigrations list; orphans skip this step.
            DeviceMigration?.ChannelMigrations.Add(this);
            // An empty SourceGuid never counts as a duplicate. Any other value is compared against
            // every DeviceChannel in the server data, so a channel whose guid matches a server
            // channel is flagged.
            IsDuplicate = (Source.SourceGuid != Guid.Empty) && Context.ServerData[typeof(DeviceChannel)].Values.Cast<DeviceChannel>().Any(c=>c.SourceGuid == Source.SourceGuid);
        }

        protected override ICSObject CreateTarget()
        {
            var target = (DeviceChannel) base.CreateTarget();
            // The storage ids copied from the source are reset to 0 on the new target.
            target.EdgeStreamStorageId = 0;
            target.MainStorageId = 0;
            target.SubStreamStorageId = 0;
            return target;
        }
    }
}
