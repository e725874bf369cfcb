namespace Garvanex.Shell.Views.BulkEdit.Channel
{
    /// <summary>
    /// The bulk edit dialog of the selected channels.
    /// </summary>
    public class ChannelView : MultiDetailPageView
    {
        public ChannelView()
        {
            ViewModelType = typeof(ChannelsDialogViewModel);
        }
    }
}
