/*
 * Loads a list of devices, reduces their network fields to the values they share, and sends edits
 * back. Load fills BulkData and shows the network page only when every device has a host. Save
 * resets SaveBulkData to an empty object before the base Save, so only the fields the page writes
 * are set. Apply copies the set port, username and password into clones, sends one update request,
 * and writes the same fields into the originals only when that succeeds. Each page's
 * PropertyChanged calls UpdateState.
 */
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Controls;
using Garvanex.Controls.NavBar;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Views;

namespace Garvanex.Shell.Views.BulkEdit.Device
{
    /// <summary>
    /// Bulk edit of several devices: BulkData holds what the devices share, the pages write the
    /// fields the user changed into SaveBulkData, and Apply sends those fields to every device.
    /// </summary>
    public class DeviceViewModel : MultiPageViewModel
    {
        private List<CentralServer.Device> _devices = new List<CentralServer.Device>();

        public DeviceViewModel()
        {
            BulkData = new DeviceBulkData();
            SaveBulkData = new DeviceBulkData();

            Groups.Add(new NavBarGroupViewModel
            {
                Image = ImageHelper.GetImage16(ImageType.Device),
                Text = Resources.DevicesTableViewModel_SelectedItemsChanged_BulkEdit,
            });
            Items.Add(new NavBarItemViewModel
            {
                Text = "Network",
                Image = UiGlobals.ImageStore16[ImageType.Network],
                Group = Groups[0],
                Value = 0,
            });
            Pages.Add(new NetworkPageDetailViewModel(this) { NavBarItem = Items[0] });

            foreach (var page in Pages)
            {
                page.PropertyChanged += (sender, e) => UpdateState();
            }
        }

        public DeviceBulkData BulkData { get; private set; }

        public DeviceBulkData SaveBulkData { get; private set; }

        public IList<CentralServer.Device> Devices
        {
            get { return _devices; }
        }

        /// <summary>
        /// Gathers the values the devices share (a field differing between them stays empty) and
        /// loads the pages.
        /// </summary>
        public void Load(List<CentralServer.Device> devices)
        {
            // A null list is treated as empty, giving Count 0, no shared values and a hidden
            // network page.
            _devices = devices ?? new List<CentralServer.Device>();
            // IsNetwork is true only when there is at least one device and every device has a
            // non-empty Host; it decides whether the network page's item is visible.
            // CanChangeParentId is true for any non-empty list.
            BulkData = new DeviceBulkData
            {
                Count = _devices.Count,
                ModelId = Common(_devices.Select(x => (int?)x.ModelId)),
                ParentId = Common(_devices.Select(x => (int?)x.ParentId)),
                CanChangeParentId = _devices.Count > 0,
                IsNetwork = _devices.Count > 0 && _devices.All(x => !string.IsNullOrEmpty(x.Host)),
                Host = CommonString(_devices.Select(x => x.Host)),
                Port = Common(_devices.Select(x => (int?)x.Port)),
                Username = CommonString(_devices.Select(x => x.Username)),
                Password = CommonString(_devices.Select(x => x.Password)),
            };
            ((NavBarItemViewModel)Items[0]).IsVisible = BulkData.IsNetwork;
            Load();
        }

        public override void Save()
        {
            // Starts empty, so a null field means unchanged and Apply skips it.
            SaveBulkData = new DeviceBulkData { Count = _devices.Count };
            base.Save();
        }

        /// <summary>
        /// Writes the changed fields into a copy of each device and sends the copies in one update
        /// request; true when the server accepted it.
        /// </summary>
        public override bool Apply()
        {
            var request = new UpdateRequest();
            foreach (var device in _devices)
            {
                // Clones are edited and sent, so the original devices stay as they were if the
                // request fails.
                var copy = (CentralServer.Device)device.Clone();
                // Only port, username and password are applied, even though Load gathers more
                // fields.
                if (SaveBulkData.Port.HasValue)
                    copy.Port = SaveBulkData.Port.Value;
                if (SaveBulkData.Username != null)
                    copy.Username = SaveBulkData.Username;
                if (SaveBulkData.Password != null)
                    copy.Password = SaveBulkData.Password;
                request.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Update, copy));
            }
            if (request.UpdateRequestObjects.Count == 0)
            {
                // With no devices no request is sent, and the result counts as success.
                return true;
            }
            var result = Garvanex.Shell.Views.Common.Utils.UpdateObjects(request);
            if (result == null || result.ErrorCode != 0)
            {
                // A null result or a nonzero ErrorCode returns false before any original is
                // changed.
                return false;
            }
            foreach (var device in _devices)
            {
                if (SaveBulkData.Port.HasValue)
                    device.Port = SaveBulkData.Port.Value;
                if (SaveBulkData.Username != null)
                    device.Username = SaveBulkData.Username;
                if (SaveBulkData.Password != null)
                    device.Password = SaveBulkData.Password;
            }
            return true;
        }

        private static int? Common(IEnumerable<int?> values)
        {
            var distinct = values.Distinct().ToList();
            // Ports 80, 80 give 80, while 80, 8080 or an empty list give null.
            return distinct.Count == 1 ? distinct[0] : null;
        }

        private static string CommonString(IEnumerable<string> values)
        {
            var distinct = values.Distinct().ToList();
            // When every device holds null, null is the single distinct value, so the result is
            // null, the same as for differing strings.
            return distinct.Count == 1 ? distinct[0] : null;
        }
    }
}
