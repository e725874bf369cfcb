/*
 * Base for channel pages that hold one linked id. Load reads the id through the subclass's
 * GetLinkedId. Select lets the subclass open its own picker. Save writes the id through
 * SetLinkedId, with an empty value written as 0. One subclass binds the page to the channel's
 * audio source id, and the other to its data source id. The value 0 means no link: it is what
 * Clear sets, and it disables Clear.
 */
using CentralServer;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Views.Common;
using Resource = CentralServer.Resource;

namespace Garvanex.Shell.Views.DetailViews.Channel
{
    /// <summary>
    /// A channel page that links the channel to one other object, picked from a list; Title is
    /// the page heading.
    /// </summary>
    public abstract class ChannelLinkPageViewModel : GarvanexPageViewModel, ICSObjectPageViewModel
    {
        /// <summary>
        /// Clear is enabled only while the value is neither null nor 0. For example, a linked id of
        /// 5 enables it, and after Clear sets 0 it is disabled again.
        /// </summary>
        protected ChannelLinkPageViewModel()
        {
            LinkedId = new ResourceIdImageTextProperty();
            RegisterSubModel(() => LinkedId);
            RegisterCommand(SelectCommand = new HardCommand(ExecuteSelectCommand));
            RegisterCommand(ClearCommand = new HardCommand(() => LinkedId.Value = 0, () => !Equals(LinkedId.Value, 0) && LinkedId.Value != null));
        }

        public string Title { get; set; }

        public ICommand SelectCommand { get; private set; }

        public ICommand ClearCommand { get; private set; }

        [TrackChanges(TrackChangesDetectionOptions.DetectChangable)]
        public ImageTextProperty LinkedId { get; private set; }

        /// <summary>
        /// Set by Load and passed by the subclasses to their pickers as context, so selection
        /// depends on Load having run first.
        /// </summary>
        protected DeviceChannel Channel { get; private set; }

        /// <summary>
        /// Reset stores the loaded id as the unchanged value, and ResetChanges clears any earlier
        /// edits, so reloading discards pending changes.
        /// </summary>
        public void Load(ICSObject resource, ObjectResult response)
        {
            Channel = (DeviceChannel)resource;
            LinkedId.Reset(GetLinkedId(Channel));
            ResetChanges();
            UpdateState();
        }

        /// <summary>
        /// Writes 0 when the value is null, so both an empty page and a cleared page remove the
        /// link on the channel.
        /// </summary>
        public void Save(ICSObject resource, UpdateRequest request)
        {
            SetLinkedId((DeviceChannel)resource, (int)(LinkedId.Value ?? 0));
        }

        protected abstract int GetLinkedId(DeviceChannel channel);

        protected abstract void SetLinkedId(DeviceChannel channel, int id);

        /// <summary>
        /// Returns true when the user confirms a choice. The resource carries the current id into
        /// the picker and the chosen id out of it.
        /// </summary>
        protected abstract bool Select(ref IResource resource);

        /// <summary>
        /// The picker starts from the current id, or 0 when there is none. A cancelled picker
        /// leaves LinkedId unchanged.
        /// </summary>
        private void ExecuteSelectCommand()
        {
            IResource selected = new Resource { Id = (int)(LinkedId.Value ?? 0) };
            if (Select(ref selected))
                LinkedId.Value = selected.Id;
        }
    }

    /// <summary>
    /// The channel's Audio page: the audio source recorded with the channel's video.
    /// </summary>
    public class AudioConfigurationViewModel : ChannelLinkPageViewModel
    {
        protected override int GetLinkedId(DeviceChannel channel) { return channel.AudioSourceId; }

        protected override void SetLinkedId(DeviceChannel channel, int id) { channel.AudioSourceId = id; }

        protected override bool Select(ref IResource resource)
        {
            // The loaded channel is passed to the audio picker.
            return Utils.SelectChannelAudioSource(ref resource, Channel, true);
        }
    }

    /// <summary>
    /// The channel's Data source page: the POS data source whose lines are kept with the
    /// channel's video.
    /// </summary>
    public class DataSourceConfigurationViewModel : ChannelLinkPageViewModel
    {
        protected override int GetLinkedId(DeviceChannel channel) { return channel.DataSourceId; }

        protected override void SetLinkedId(DeviceChannel channel, int id) { channel.DataSourceId = id; }

        protected override bool Select(ref IResource resource)
        {
            // The data source picker receives the channel's server id.
            return Utils.SelectDataSource(ref resource, true, false, Channel.ServerId);
        }
    }
}
