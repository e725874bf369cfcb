/*
 * Supplies the storage dialog's caption and icon, and rewrites the caption each time the dialog's
 * changed state flips.
 */
using System;
using System.Drawing;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.DetailViews.Storage
{
    public class StorageDialogViewModel : MultiPageDialogViewModel
    {
        public StorageDialogViewModel()
        {
            Caption = Properties.Resources.StorageDialogViewModel_Caption;
            IsChangedChanged += StorageDialogViewModel_IsChangedChanged;
        }

        public override Bitmap IconBitmap
        {
            get { return Images.icon_16_storage; }
        }

        private void StorageDialogViewModel_IsChangedChanged(object sender, EventArgs e)
        {
            // The storage caption fills the first placeholder in both states, and the chosen
            // format shows whether the dialog holds changes.
            string format = IsChanged
                                ? Properties.Resources.GarvanexObjectViewModel_Caption_Changed_Format
                                : Properties.Resources.GarvanexObjectViewModel_Caption_NotChanged_Format;
            Caption = string.Format(format, Properties.Resources.StorageDialogViewModel_Caption, null);
        }
    }
}
