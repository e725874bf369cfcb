/*
 * Holds device fields gathered for a bulk edit. Nullable members such as ModelId, ParentId and
 * Port can be absent, while Count is always a plain number.
 */
namespace Garvanex.Shell.Views.BulkEdit.Device
{
    public class DeviceBulkData
    {
        public int? ModelId { get; set; }
        public bool CanChangeParentId { get; set; }
        public int? ParentId { get; set; }

        public bool IsNetwork { get; set; }
        public string Host { get; set; }
        public int? Port { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public int Count { get; set; }
    }
}
