/*
 * Wraps the data tree nodes as grid rows. Each row's Id is the wrapped node itself and its
 * ParentId is the parent node, which is null for channels, so the rows link into the same channel,
 * track, stream and file hierarchy. Sizes, result codes and selection are read straight from the
 * node, so a row shows whatever Data last computed. Setting IsSelected writes to the node and
 * calls Owner.Update, and CanCheck defers to Owner.
 */
using System;
using static Garvanex.Controls.UiGlobals;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Helpers;
using Garvanex.Views.Grids;

namespace Garvanex.ArchiveBackupWizard
{
    public abstract class BaseTableItem : ValidatableGridItem
    {
        private readonly DataObject _dataObject;
        protected readonly IUpdate Owner;

        public abstract object Id { get; }
        public abstract object ParentId { get; }
        public abstract string Title { get; }
        public abstract ItemType ItemType { get; }

        protected BaseTableItem(IUpdate owner, DataObject dataObject) : base(null)
        {
            _dataObject = dataObject;
            Owner = owner;
        }

        public virtual ImageType ImageType => ImageType.None;

        public virtual string Server => null;

        /// <summary>
        /// Gives the processed share of the selected size as a percentage. For example, 25
        /// processed of 200 selected gives 12.5. When the selected size is 0 the result is null
        /// instead of a division.
        /// </summary>
        public double? Progress
        {
            get
            {
                if (ProcessedSize.HasValue && SelectedSize.HasValue)
                {
                    if (SelectedSize != 0)
                    {
                        return (double)ProcessedSize / SelectedSize * 100;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// These always have a value, because they wrap non-nullable node fields.
        /// </summary>
        public ulong? SelectedSize => _dataObject.SelectedSize;

        public ulong? ProcessedSize => _dataObject.ProcessedSize;

        public int? HResult => _dataObject.HResult.ConvertToNullableResult();
        
        public bool IsSelected
        {
            get { return _dataObject.IsSelected; }
            set
            {
                // An unchanged value returns early, so Owner.Update runs only on a real change.
                if (_dataObject.IsSelected == value) return;
                _dataObject.IsSelected = value;
                Owner.Update(_dataObject);
            }
        }

        /// <summary>
        /// Only TrackItem overrides this, so the other rows report no status.
        /// </summary>
        public virtual Enum Status => null;

        public bool CanCheck()
        {
            return Owner.CanCheck(_dataObject);
        }
    }

    public class ChannelItem : BaseTableItem
    {
        private readonly Channel _channel;

        public ChannelItem(IUpdate owner, Channel channel) : base(owner, channel)
        {
            _channel = channel;
        }

        public override object Id => _channel;

        public override object ParentId => null;

        public override string Title => _channel.Title;

        public override ImageType ImageType => ImageType.UserGroup;

        public override ItemType ItemType => ItemType.Channel;
    }

    public sealed class TrackItem : BaseTableItem
    {
        private readonly Track _track;

        public TrackItem(IUpdate owner, Track track) : base(owner, track)
        {
            _track = track;
        }

        public override object Id => _track;

        public override object ParentId => _track.Channel;

        /// <summary>
        /// A track row reuses its channel's title. Its Server column is what sets it apart from
        /// sibling tracks.
        /// </summary>
        public override string Title => _track.Channel.Title;

        public override ImageType ImageType => ImageType.Logo;

        public override string Server => _track.Server;

        public override ItemType ItemType => ItemType.Track;

        public override Enum Status => _track.Status;
    }

    public sealed class StreamItem : BaseTableItem
    {
        private readonly Stream _stream;

        public StreamItem(IUpdate owner, Stream stream) : base(owner, stream)
        {
            _stream = stream;
        }

        public override object Id => _stream;

        public override object ParentId => _stream.Track;

        /// <summary>
        /// A stream row shows the display name of its stream type enum value.
        /// </summary>
        public override string Title => _stream.Type.FormatWith(FormaterCollection.EnumDisplayNameFormatter);

        public override ImageType ImageType => ImageType.Monitor;

        public override string Server => _stream.Track.Server;

        public override ItemType ItemType => ItemType.Stream;
    }

    public sealed class FileItem : BaseTableItem
    {
        private readonly File _file;

        public FileItem(IUpdate owner, File file) : base(owner, file)
        {
            _file = file;
        }

        public override object Id => _file;

        public override object ParentId => _file.Stream;

        public override string Title => _file.MdatFileName;

        public override ImageType ImageType => ImageType.MonitorLayout;

        public override string Server => _file.Stream.Track.Server;

        public override ItemType ItemType => ItemType.File;
    }
}
