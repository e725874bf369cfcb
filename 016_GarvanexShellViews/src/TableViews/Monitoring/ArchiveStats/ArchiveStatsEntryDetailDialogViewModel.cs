/*
 * Wraps an ArchiveStatsEntryDetailViewModel as a dialog. It takes the inner model's caption, shows
 * the 16-pixel channel image as its icon and offers a single OK command that closes the dialog
 * with a true result.
 */
using System.Drawing;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Helpers;

namespace Garvanex.Shell.Views.TableViews.Monitoring.ArchiveStats
{
    public class ArchiveStatsEntryDetailDialogViewModel : DialogViewModel
    {
        public ArchiveStatsEntryDetailDialogViewModel(ArchiveStatsEntryDetailViewModel model)
        {
            Caption = model.Caption;
            InnerModel = model;

            // Closing goes through the virtual ExecuteOkCommand, so a subclass can change what OK
            // does.
            var command = new HardCommand(ExecuteOkCommand);

            RegisterCommand(OkCommand = command);
        }

        public override Bitmap IconBitmap
        {
            get { return (Bitmap)ImageHelper.GetImage16(ImageType.Channel); }
        }

        public ArchiveStatsEntryDetailViewModel InnerModel { get; private set; }

        public ICommand OkCommand { get; private set; }

        protected virtual void ExecuteOkCommand()
        {
            Close(true);
        }
    }
}
