/*
 * Wraps a SharedChannel as a table row, giving the versionable base the session's SharedChannel id
 * tracker. It also exposes a stream type derived from the channel and a fixed shared-channel image
 * type.
 */
namespace Garvanex.Shell.Views.TableViews.Configuration.SharedChannels
{
    using CentralServer;
    using Garvanex.Data;
    using Views;

    public class SharedChannelsTableItem : VersionableCsObjectTableItem
    {
        #region Constructors

        /// <summary>Initializes a new instance of the <see cref="SharedChannelsTableItem" /> class.</summary>
        /// <param name="sharedChannel">The shared channel.</param>
        public SharedChannelsTableItem(SharedChannel sharedChannel)
            : base(sharedChannel, Globals.CurrentSession.GetIdTracker<SharedChannel>())
        {
            SharedChannel = sharedChannel;
        }

        #endregion

        #region Properties

        public SharedChannel SharedChannel { get; private set; }

        public StreamType StreamType
        {
            // A UseSubstream value of true maps to Substream, and false maps to Mainsteam.
            get { return SharedChannel.UseSubstream ? StreamType.Substream : StreamType.Mainsteam; }
        }

        public ImageType ImageType
        {
            get { return ImageType.SharedChannel; }
        }

        #endregion
    }
}
