using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Data;
using Garvanex.Shell.Views.DetailViews.Server;

namespace Garvanex.Shell.Views.DetailViews.Storage
{
    /// <summary>
    /// Grid row for one storage directory. It keeps its constructor argument so IsChanged can
    /// compare against it.
    /// </summary>
    public class DirectoriesTableItem : PropertyChangedNotifier
    {
        private readonly StorageDirectoryData _data;

        /// <summary>
        /// Constructs a new instance of this class. 
        /// </summary>
        /// <param name="original">The original directory.</param>
        public DirectoriesTableItem(StorageDirectoryData original)
        {
            _data = original;
        }


        /// <summary>
        /// Gets the <see cref="StorageDirectory"/>.
        /// </summary>
        public StorageDirectory Directory
        {
            get { return DirectoryData.Directory; }
        }

        /// <summary>
        /// Gets changed/unchanged directory data.
        /// </summary>
        public StorageDirectoryData DirectoryData { get; set; }

        /// <summary>
        /// Gets whether the directory data differs from the original.
        /// </summary>
        public bool IsChanged
        {
            // Static Equals tolerates null on either side. Any difference from the constructor
            // argument counts as a change.
            get { return !Equals(_data, DirectoryData); }
        }

        /// <summary>
        /// Free space on the storage.
        /// </summary>
        public long? FreeSpace { get; set; }
        
        public bool IsNew { get; set; }
        /// <summary>
        /// Always true, so the grid's row visibility filter never hides a row.
        /// </summary>
        public bool IsVisible { get { return true; } }


        /// <summary>
        /// Gets QuotaSpace in bytes.
        /// </summary>
        public long Quota
        {
            // QuotaSpace is in MiB. The long literal keeps the product in 64 bits, so 4096 gives
            // 4,294,967,296 bytes.
            get { return Directory.QuotaSpace*1048576L; }
        }

        /// <summary>
        /// Gets the associated server storage's view image if the current object is a server storage.
        /// </summary>
        public ImageType ServerStorageImageType
        {
            get
            {
                // Negative storage ids get no icon.
                return Directory.StorageId >= 0 ? ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.ServerStorage).ImageType : ImageType.None;
            }
        }

        /// <summary>
        /// Total space on the storage.
        /// </summary>
        public long? TotalSpace { get; set; }
    }
}
