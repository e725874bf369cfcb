/*
 * Sets the dialog caption and creates the ChannelViewModel that supplies its pages. The
 * ChannelViewModel property casts MultiPageViewModel back to that type, and the icon comes from
 * the shared images.
 */
namespace Garvanex.Shell.Views.BulkEdit.Channel
{
    /// <summary>
    /// Dialog hosting the multi-page bulk edit for channels.
    /// </summary>
    public class ChannelsDialogViewModel : MultiPageDialogViewModel
    {
        public ChannelsDialogViewModel()
        {
            Caption = Garvanex.Shell.Properties.Resources.ChannelsTableViewModel_SelectedItemsChanged_BulkEdit;
            MultiPageViewModel = new ChannelViewModel();
        }

        public ChannelViewModel ChannelViewModel
        {
            get { return (ChannelViewModel)MultiPageViewModel; }
        }

        public override System.Drawing.Bitmap IconBitmap
        {
            get { return Images.icon_16_details; }
        }
    }
}
