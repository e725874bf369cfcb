/*
 * Pairs a DeviceModelWrapper with one of three categories: Autodetected, Vendors or None. Both
 * values are set once in the constructor, and nothing outside the class can change them.
 */
using Garvanex.Data;

namespace Garvanex.Shell.Views.Wizards.DeviceAutoDiscovery.Grids
{
    public class CategorizedDeviceModel
    {
        public enum Categories
        {
            Autodetected = 0,
            Vendors = 1,
            None = 2
        }

        public CategorizedDeviceModel(DeviceModelWrapper deviceModel, Categories category)
        {
            DeviceModel = deviceModel;
            Category = category;
        }

        public DeviceModelWrapper DeviceModel { get; private set; }
        public Categories Category { get; private set; }
    }
}
