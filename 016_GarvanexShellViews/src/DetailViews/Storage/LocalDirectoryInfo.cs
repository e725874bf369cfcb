/*
 * Wraps recording disk information for display, converting megabyte figures to bytes by
 * multiplying by 1024*1024, so 2 MB gives 2,097,152.
 */
using CentralServer;

namespace Garvanex.Shell.Views.DetailViews.Storage
{
    public class LocalDirectoryInfo
    {
	    private readonly RecordingDiskInformation _info;

        public LocalDirectoryInfo(RecordingDiskInformation info)
        {
            _info = info;
        }
        public long? FreeSpace => _info.FreeSpaceMB*(1024L*1024);


        public string Path => _info.Path;


        public long? TotalSpace => _info.TotalSpaceMB*(1024L*1024);
    }
}
