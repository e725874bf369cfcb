/*
 * Builds the migration of one device. The static constructor registers a parent server, a resource
 * dependency and a model dependency, and sets the validation rules shared by every instance. When
 * the model dependency is refreshed, the device caches the source model wrapper and copies the
 * target model's capabilities into its target's config flags. The cached wrapper then drives the
 * source and target display titles that the validation messages use.
 */
using System.Collections.Generic;
using System.Linq;
using Garvanex.Data;
using static Garvanex.Infrastructure.Utililities.CollectionHelpers;
using Garvanex.Migration.Properties;
using CentralServer;
using Garvanex.Infrastructure.Validation.Generic;
using Validator = Garvanex.Infrastructure.Validation.Generic.Validator<Garvanex.Migration.Migrations.DeviceMigration>;

namespace Garvanex.Migration.Migrations
{
    public class DeviceMigration : ResourceMigration<Device>
    {
        /// <summary>
        /// Kept so that OnDependencyRefreshed can tell the model dependency apart from the other
        /// dependencies registered in the static constructor.
        /// </summary>
        private static readonly DependencyDef _modelDep;

        private static readonly Validator DeviceMigrationValidator = new Validator();

        static DeviceMigration()
        {
            RegisterParent(x => x.ParentId, typeof(Server));
            RegisterDependency(x => x.ParentId, typeof(IResource), true, true);
            _modelDep = RegisterDependency(x => x.ModelId, typeof(DeviceModelWrapper), true, true);

            // Fails unless the target's model id is above zero. The message names the device by
            // its SourceDeviceDisplayTitle.
            DeviceMigrationValidator.AddRule(x => x.TargetModelDisplayTitle, b => b.Target.ModelId > 0, x => string.Format(Resources.MigrationObjectDevice_Unknown_model, x.SourceDeviceDisplayTitle));
            // All() is true on an empty sequence, so a device with no channel migrations is
            // passed explicitly.
            DeviceMigrationValidator.AddRule(x => x.TargetModelDisplayTitle, b => b.ChannelMigrations.Count == 0 || !b.ChannelMigrations.All(c => c.IsDuplicate), x => Resources.MigrationObjectDevice_AllChannelsDuplicates);

        }
        /// <summary>
        /// The second validation rule fails when this list is non-empty and every entry is marked
        /// as a duplicate.
        /// </summary>
        public readonly IList<ChannelMigration> ChannelMigrations = new List<ChannelMigration>();
        /// <summary>
        /// Null until the model dependency is refreshed with a migration. While it is null, both
        /// display titles fall back to GetSourceText.
        /// </summary>
        private DeviceModelWrapper _sourceWrapper;

        #region Constructor
        
        public DeviceMigration(Device source)
                : base(source, DeviceMigrationValidator)
        {
            
        }

        #endregion

        /// <summary>
        /// Gets a standardized device title (model + driverdata)
        /// </summary>
        /// <value>
        /// The display title of the model.
        /// </value>
        public string SourceDeviceDisplayTitle
        {
            get
            {
                if (_sourceWrapper == null)
                {
                    return GetSourceText();
                }

                // Without driver data, only the vendor and the model title are shown. Otherwise
                // they are joined with the driver data by the format resource.
                if (_sourceWrapper.DriverData == null)
                {
                    return GetModelDisplayTitle(_sourceWrapper.Vendor, _sourceWrapper.Title);
                }

                return string.Format(Resources.MigrationObjectDevice_SourceDeviceDisplayTitleFormat, GetModelDisplayTitle(_sourceWrapper.Vendor, _sourceWrapper.Title), _sourceWrapper.DriverData);
            }
        }


        /// <summary>
        /// Gets the display title of the target model.
        /// </summary>
        /// <value>
        /// The display title of the model.
        /// </value>
        public string TargetModelDisplayTitle
        {
            get
            {
                // Uses the wrapper's own display title only when the wrapper carries a device
                // model. Otherwise it repeats the source device title.
                if (_sourceWrapper == null || _sourceWrapper.DeviceModel == null)
                {
                    return SourceDeviceDisplayTitle;
                }

                return _sourceWrapper.GetDisplayTitle();
            }
        }

        protected override void OnDependencyRefreshed(DependencyDef dependency, Migration migration, bool valid)
        {
            if (dependency == _modelDep)
            {
                // A null migration leaves any earlier wrapper and config flags unchanged.
                if (migration == null)
                {
                    return;
                }

                _sourceWrapper = (DeviceModelWrapper)migration.Source;
                // The target's flags are only overwritten when the model has a target wrapper,
                // whose capabilities become the device's config flags.
                if (migration.Target != null)
                {
                    Target.ConfigFlags = ((DeviceModelWrapper) migration.Target).Capabilities;
                }
            }
        }

        private string GetModelDisplayTitle(string vendor, string title)
        {
            return string.Format(Garvanex.Data.Properties.Resources.ServerDataExtensions_GetDisplayTitle_Format, vendor, title);
        }
    }
}
