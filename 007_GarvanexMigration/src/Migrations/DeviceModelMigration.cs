/*
 * Migrates device model catalogue entries, always as a merge. The merge target is either a new
 * wrapper around the source's own device model or an existing server entry. That entry is found by
 * driver data first, then by vendor and title, then by id.
 */
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Validation;

namespace Garvanex.Migration.Migrations
{
    public class DeviceModelMigration : Migration<DeviceModelWrapper>
    {
        public DeviceModelMigration(DeviceModelWrapper source, IValidator validator = null)
            : base(source, validator)
        {
        }

        protected override ICSObject GetMergeTarget()
        {
            if (Source.DeviceModel == null)
            {
                // Each matching rule returns as soon as its key is present, even when nothing
                // matches: DriverData "abc" with no server entry yields null, and vendor and title
                // are never tried.
                if (!string.IsNullOrWhiteSpace(this.Source.DriverData))
                {
                    return Context.ServerData.GetEntityMap<DeviceModelWrapper>().Values
                        .FirstOrDefault(x=>x.DriverData == Source.DriverData);
                }

                if (!string.IsNullOrWhiteSpace(this.Source.Vendor) && !string.IsNullOrWhiteSpace(this.Source.Title))
                {
                    return Context.ServerData.GetEntityMap<DeviceModelWrapper>().Values
                        .FirstOrDefault(x => x.Vendor == Source.Vendor && x.Title == Source.Title);
                }

                DeviceModelWrapper target;
                // An id of zero or below counts as unset, so the method falls through to null.
                if(this.Source.Id>0)
                {
                    return Context.ServerData.GetEntityMap<DeviceModelWrapper>().TryGetValue(this.Source.Id, out target) ? target : null;
                }

                return null;
            }
            // A source that carries its own DeviceModel is wrapped anew and is not looked up in
            // server data.
            return new DeviceModelWrapper(this.Source.DeviceModel);
        }

        protected override IList<MigrationAction> GetMigrationActions(ICSObject mergeTarget)
        {
            // Merge is the only action offered, whether or not a target was found.
            return new[] {MigrationAction.Merge};
        }
    }
}
