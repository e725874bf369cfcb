/*
 * Defines the node types of the backup tree. They share the DataObject fields for a result code,
 * completion, selection and three sizes. Each child keeps a readonly reference to its parent, and
 * each parent owns a list of its children. The constructors do not add a node to its parent's
 * list; Data does that after creating it.
 */
using System;
using System.Collections.Generic;
using CentralServer;

namespace Garvanex.ArchiveBackupWizard
{
    public abstract class DataObject
    {
        /// <summary>
        /// Copied from the progress hResult. BaseTableItem turns it into a nullable value for
        /// display.
        /// </summary>
        public int HResult;
        public bool IsCompleted;
        public bool IsSelected;
        public ulong ProcessedSize;
        /// <summary>
        /// Set to the full TotalSize by Update. Recalcualte adds it into a parent only when the
        /// child is selected.
        /// </summary>
        public ulong SelectedSize;
        public ulong TotalSize;
    }

    public class Channel : DataObject
    {
        /// <summary>
        /// A back reference to the owning Data; Data passes itself in when it creates a channel.
        /// </summary>
        public readonly Data Data;
        public readonly string Guid;
        public readonly string Title;
        public readonly List<Track> Tracks = new List<Track>();

        public Channel(Data data, string guid, string title)
        {
            Data = data;
            Guid = guid;
            Title = title;
        }
    }

    public class Track : DataObject
    {
        public readonly Channel Channel;
        /// <summary>
        /// Matched by exact string equality against the server's connection data or the progress
        /// Server value.
        /// </summary>
        public readonly string Server;
        public ArchiveBackup.TrackProgressStatus Status;
        public readonly List<Stream> Streams = new List<Stream>();

        public Track(Channel channel, string server)
        {
            Channel = channel;
            Server = server;
        }
    }

    public class Stream : DataObject
    {
        public readonly string StreamId;
        public readonly Track Track;
        public readonly RecordingStreamTypes Type;
        public readonly List<File> Files = new List<File>();

        public Stream(Track track, string streamId, RecordingStreamTypes type)
        {
            Track = track;
            StreamId = streamId;
            Type = type;
        }
    }

    public class File : DataObject
    {
        public readonly string MdatFileName;
        public readonly string MixtFileName;
        public readonly Stream Stream;
        /// <summary>
        /// Copied from the file progress. Recalcualte does not use these offsets.
        /// </summary>
        public UInt64 OffsetFrom;
        public UInt64 OffsetTo;

        public File(Stream stream, string mdatFileName, string mixFileName)
        {
            Stream = stream;
            MdatFileName = mdatFileName;
            MixtFileName = mixFileName;
        }
    }
}
