// Stand-in for the archive-download engine ArchiveBackup: the progress report of a session, its
// tracks (a channel on a recording server), their streams and the export files of each stream.
using System.Collections.Generic;
using System.Linq;
using CentralServer;

namespace ArchiveBackup
{
    public enum SessionProgressStatus
    {
        None,
        Processing,
        Creating,
        Created,
        Downloading,
        Finished,
        Stopping,
        Stopped,
        Completed
    }

    public enum TrackProgressStatus
    {
        None,
        Started,
        Completed
    }

    public class SessionProgress
    {
        public int hResult;
        public SessionProgressStatus Status;
        public ulong TotalSize;
        public ulong ProcessedSize;
        public List<TrackProgress> Tracks = new List<TrackProgress>();
        public List<StreamProgress> Streams = new List<StreamProgress>();

        internal SessionProgress Copy()
        {
            return new SessionProgress
            {
                hResult = hResult,
                Status = Status,
                TotalSize = TotalSize,
                ProcessedSize = ProcessedSize,
                Tracks = Tracks.Select(x => x.Copy()).ToList(),
                Streams = Streams.Select(x => x.Copy()).ToList()
            };
        }
    }

    public class TrackProgress
    {
        public string Guid;
        public string Title;
        public string Server;
        public int hResult;
        public TrackProgressStatus Status;

        internal TrackProgress Copy()
        {
            return (TrackProgress)MemberwiseClone();
        }
    }

    public class StreamProgress
    {
        public string Id;
        public string TrackGuid;
        public string Server;
        public RecordingStreamTypes Type;
        public bool Enabled;
        public ulong TotalSize;
        public ulong ProcessedSize;
        public int hResult;
        public List<FileProgress> Files = new List<FileProgress>();

        internal StreamProgress Copy()
        {
            var copy = (StreamProgress)MemberwiseClone();
            copy.Files = Files.Select(x => x.Copy()).ToList();
            return copy;
        }
    }

    public class FileProgress
    {
        public string MdatFileName;
        public string MixtFileName;
        /// <summary>
        /// Byte range of the file within its stream.
        /// </summary>
        public ulong OffsetFrom;
        public ulong OffsetTo;
        public ulong TotalSize;
        public ulong ProcessedSize;
        public int hResult;

        internal FileProgress Copy()
        {
            return (FileProgress)MemberwiseClone();
        }
    }
}
