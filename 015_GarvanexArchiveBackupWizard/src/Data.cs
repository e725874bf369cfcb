/*
 * Keeps an in-memory tree of channels, tracks, streams and files for an archive backup, plus the
 * flat set Objects that holds every node of the tree. CreateItems seeds channel and track nodes
 * from a track list, and Update merges session progress into the tree, creating any missing nodes
 * and overwriting their sizes, result codes and selection. Recalcualte then rolls the sizes up
 * from streams to tracks, then to channels, then to the totals held here, so it has to run after
 * Update before those totals reflect the new values. Nodes are matched by channel Guid, by server
 * string, by stream id and by the pair of file names, and nothing here removes a node except
 * Reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CentralServer;

namespace Garvanex.ArchiveBackupWizard
{
    public class Data
    {
        /// <summary>
        /// Every node that CreateItems or Update creates is added here as well. The node classes do
        /// not override Equals, so membership is by reference.
        /// </summary>
        public readonly ISet<object> Objects = new HashSet<object>();
        public List<Channel> Channels = new List<Channel>();

        /// <summary>
        /// CompletedFilesCount and SelectedFilesCount are recomputed from scratch by Recalcualte.
        /// SelectedFilesCount counts every file in the tree.
        /// </summary>
        public int CompletedFilesCount;
        public ulong ProcessedSize;
        public int SelectedFilesCount;
        public ulong SelectedSize;
        public ArchiveBackup.ArchiveBackupSession Session;
        public ulong TotalSize;

        /// <summary>
        /// Zeroes the three size totals and drops the whole tree. The file counts and Session are
        /// left as they are until the next Recalcualte.
        /// </summary>
        public void Reset()
        {
            TotalSize = 0;
            SelectedSize = 0;
            ProcessedSize = 0;
            Channels.Clear();
            Objects.Clear();
        }

        /// <summary>
        /// Builds only channel and track nodes, with no streams or files. Existing nodes are
        /// reused, so calling this again with the same tracks adds nothing.
        /// </summary>
        public void CreateItems(ArchiveBackupTracks archiveBackupTracks)
        {
            // ToDictionary throws if two servers share an Id, and the indexer below throws
            // KeyNotFoundException when a track names an unknown ServerId.
            var serverMap = archiveBackupTracks.Servers.ToDictionary(x => x.Id, x => x);

            foreach (var item in archiveBackupTracks.ArchiveTracks)
            {
                // SingleOrDefault throws if two channels share a Guid; the find-or-create step
                // keeps each Guid unique.
                var channel = Channels.SingleOrDefault(x => x.Guid == item.Id);

                if (channel == null)
                {
                    channel = new Channel(this, item.Id, item.Title);
                    Channels.Add(channel);
                    Objects.Add(channel);
                }

                var server = serverMap[item.ServerId];
                // A track is keyed by the server's connection data string, so a channel holds at
                // most one track per server.
                var track = channel.Tracks.SingleOrDefault(x => x.Server == server.ConnectionData);

                if (track == null)
                {
                    track = new Track(channel, server.ConnectionData);
                    channel.Tracks.Add(track);
                    Objects.Add(track);
                }
            }
        }

        public void Update(ArchiveBackup.SessionProgress progress, bool select)
        {
            if (progress == null) return;

            // Tracks are merged first so that the stream pass below can find its parent track with
            // Single.
            foreach (var trackProgress in progress.Tracks)
            {
                var channel = Channels.SingleOrDefault(x => x.Guid == trackProgress.Guid);

                if (channel == null)
                {
                    channel = new Channel(this, trackProgress.Guid, trackProgress.Title);
                    Channels.Add(channel);
                    Objects.Add(channel);
                }

                var track = channel.Tracks.SingleOrDefault(x => x.Server == trackProgress.Server);

                if (track == null)
                {
                    track = new Track(channel, trackProgress.Server);
                    channel.Tracks.Add(track);
                    Objects.Add(track);
                }

                track.HResult = trackProgress.hResult;
                track.Status = trackProgress.Status;
            }

            foreach (var streamProgress in progress.Streams)
            {
                // Single throws InvalidOperationException when a stream names a channel or track
                // that is neither already in the tree nor in progress.Tracks.
                var channel = Channels.Single(x => x.Guid == streamProgress.TrackGuid);
                var track = channel.Tracks.Single(x => x.Server == streamProgress.Server);
                var stream = track.Streams.SingleOrDefault(x => x.StreamId == streamProgress.Id);

                if (stream == null)
                {
                    stream = new Stream(track, streamProgress.Id, streamProgress.Type);
                    track.Streams.Add(stream);
                    Objects.Add(stream);
                }

                stream.TotalSize = streamProgress.TotalSize;
                stream.SelectedSize = streamProgress.TotalSize;
                stream.ProcessedSize = streamProgress.ProcessedSize;
                stream.HResult = streamProgress.hResult;
                stream.IsSelected = streamProgress.Enabled;

                // Selection only spreads upward. A selected stream marks its track and channel
                // selected, but an unselected one never clears them.
                if (stream.IsSelected)
                {
                    stream.Track.IsSelected = true;
                    stream.Track.Channel.IsSelected = true;
                }

                foreach (var fileProgress in streamProgress.Files)
                {
                    // A file is identified by its mdat and mixt names together.
                    var file = stream.Files.SingleOrDefault(x => x.MdatFileName == fileProgress.MdatFileName && x.MixtFileName == fileProgress.MixtFileName);

                    if (file == null)
                    {
                        file = new File(stream, fileProgress.MdatFileName, fileProgress.MixtFileName);
                        stream.Files.Add(file);
                        Objects.Add(file);
                    }

                    file.OffsetFrom = fileProgress.OffsetFrom;
                    file.OffsetTo = fileProgress.OffsetTo;
                    file.ProcessedSize = fileProgress.ProcessedSize;
                    file.TotalSize = fileProgress.TotalSize;
                    file.HResult = fileProgress.hResult;
                    file.SelectedSize = fileProgress.TotalSize;
                    // File selection copies the stream's Enabled flag, so any file on an enabled
                    // stream repeats the upward marking below.
                    file.IsSelected = streamProgress.Enabled;

                    if (file.IsSelected)
                    {
                        stream.IsSelected = true;
                        stream.Track.IsSelected = true;
                        stream.Track.Channel.IsSelected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Example: a track whose streams are A (Total 100, Processed 40, selected, Selected 100)
        /// and B (Total 50, Processed 50, unselected) ends with Total 150, Processed 90 and
        /// Selected 100. Its IsCompleted is false because 100 ≠ 90.
        /// </summary>
        public void Recalcualte()
        {
            ProcessedSize = 0;
            TotalSize = 0;
            SelectedSize = 0;
            CompletedFilesCount = 0;
            SelectedFilesCount = 0;

            foreach (var channel in Channels)
            {
                channel.ProcessedSize = 0;
                channel.TotalSize = 0;
                channel.SelectedSize = 0;

                foreach (var track in channel.Tracks)
                {
                    track.SelectedSize = 0;
                    track.TotalSize = 0;
                    track.ProcessedSize = 0;

                    foreach (var stream in track.Streams)
                    {
                        foreach (var file in stream.Files)
                        {
                            // A file counts as complete when its processed size equals its
                            // selected size. A file with both sizes at 0 is complete.
                            file.IsCompleted = file.ProcessedSize == file.SelectedSize;
                            SelectedFilesCount++;

                            if (file.IsCompleted)
                            {
                                CompletedFilesCount++;
                            }
                        }

                        track.TotalSize += stream.TotalSize;
                        track.ProcessedSize += stream.ProcessedSize;

                        if (stream.IsSelected)
                        {
                            track.SelectedSize += stream.SelectedSize;
                        }

                        // Stream completion compares the stream's own sizes from Update, not sums
                        // over its files.
                        stream.IsCompleted = stream.SelectedSize == stream.ProcessedSize;
                    }

                    channel.TotalSize += track.TotalSize;
                    channel.ProcessedSize += track.ProcessedSize;

                    // Selected size moves up a level only through nodes that are themselves
                    // selected.
                    if (track.IsSelected)
                    {
                        channel.SelectedSize += track.SelectedSize;
                    }

                    track.IsCompleted = track.SelectedSize == track.ProcessedSize;
                }

                TotalSize += channel.TotalSize;
                ProcessedSize += channel.ProcessedSize;

                if (channel.IsSelected)
                {
                    SelectedSize += channel.SelectedSize;
                }
            }
        }
    }
}
