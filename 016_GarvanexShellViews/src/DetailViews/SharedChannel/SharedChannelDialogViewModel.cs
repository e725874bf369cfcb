/*
 * Provides the dialog wrapper around SharedChannelViewModel. It sets an initial caption from the
 * shared channel type name and shares the inner view model's Result object. On each Updating event
 * it rebuilds the caption from the changed state, the type name and the inner title.
 * CsObjectEditor exposes the inner view model to callers.
 */
using Garvanex.Shell.Data;

namespace Garvanex.Shell.Views.DetailViews.SharedChannel
{
    public class SharedChannelDialogViewModel : MultiPageDialogViewModel, ICsObjectEditorProvider
    {
        public SharedChannelDialogViewModel()
        {
            Caption = ServerModelHelpers.GetCsObjectInfo(CentralServer.CSObjectTypes.SharedChannel).Name;
            MultiPageViewModel = new SharedChannelViewModel();
            Updating += SharedChannelDialogViewModel_Updating;
            // Reuses the inner view model's result object, so the id and applied flag set by its
            // Apply are visible through the dialog.
            Result = SharedChannelViewModel.Result;
        }

        public SharedChannelViewModel SharedChannelViewModel
        {
            get { return (SharedChannelViewModel) MultiPageViewModel; }
        }


        public ICsObjectEditor CsObjectEditor
        {
            get { return SharedChannelViewModel; }
        }


        private void SharedChannelDialogViewModel_Updating(object sender, System.EventArgs e)
        {
            // Chooses the changed or unchanged caption format from IsChanged, then fills in the
            // type name and the channel title.
            Caption = string.Format(IsChanged ? Garvanex.Shell.Properties.Resources.GarvanexObjectViewModel_Caption_Changed_Format : Garvanex.Shell.Properties.Resources.GarvanexObjectViewModel_Caption_NotChanged_Format, GetDisplayName(), SharedChannelViewModel.Title);
        }

        private string GetDisplayName()
        {
            return ServerModelHelpers.GetCsObjectName(CentralServer.CSObjectTypes.SharedChannel);
        }

        public override System.Drawing.Bitmap IconBitmap
        {
            get { return Images.icon_16_shared_channel; }
        }
    }
}
