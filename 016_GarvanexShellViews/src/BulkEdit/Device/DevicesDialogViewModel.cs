/*
 * Dialog model for device bulk editing: the constructor sets the caption and creates a
 * DeviceViewModel as the multi-page content, which the DeviceViewModel property casts back for
 * callers.
 */
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.BulkEdit.Device
{
    public class DevicesDialogViewModel : MultiPageDialogViewModel
    {
        public DevicesDialogViewModel()
        {
            Caption = "Bulk edit";
            MultiPageViewModel = new DeviceViewModel();
        }

        public DeviceViewModel DeviceViewModel
        {
            get { return (DeviceViewModel)MultiPageViewModel; }
        }

        public override System.Drawing.Bitmap IconBitmap
        {
            get { return Images.icon_16_devices; }
        }
    }
}
