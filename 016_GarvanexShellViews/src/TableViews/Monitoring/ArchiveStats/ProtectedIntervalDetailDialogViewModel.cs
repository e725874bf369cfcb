/*
 * Wraps a ProtectedIntervalDetailViewModel in a modal dialog with a fixed caption, the archive
 * statistics icon and a single OK command that closes the dialog with a true result.
 */
#region File

using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Helpers;
using System.Drawing;

#endregion

namespace Garvanex.Shell.Views.TableViews.Monitoring.ArchiveStats
{
    public class ProtectedIntervalDetailDialogViewModel : DialogViewModel
    {
        #region constructor
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ProtectedIntervalDetailDialogViewModel"/>.
        /// </summary>
        public ProtectedIntervalDetailDialogViewModel(ProtectedIntervalDetailViewModel model)
        {
            Caption = "Protected intervals";
            InnerModel = model;

            // The OK command is exposed through OkCommand for binding and also passed to
            // RegisterCommand on the base dialog.
            ICommand okCmd = new HardCommand(ExecuteOkCommand, null);
            OkCommand = okCmd;
            RegisterCommand(okCmd);
        }
        #endregion constructor
        #region public: properties
        /// <summary>
        /// Gets the icon bitmap of the form. 
        /// </summary>
        /// <returns>The icon bitmap of the form.</returns>
        public override Bitmap IconBitmap
        {
            get
            {
                // The icon comes from GetImage16 on every read and is cast to Bitmap.
                return (Bitmap)ImageHelper.GetImage16(ImageType.ArchiveStat);
            }
        }
        public ProtectedIntervalDetailViewModel InnerModel { get; private set; }
        public ICommand OkCommand { get; private set; }
        #endregion
        #region protected: command methods
        /// <summary>
        /// Virtual so that derived dialogs can change what OK does; by default it closes with a
        /// true result.
        /// </summary>
        protected virtual void ExecuteOkCommand()
        {
            Close(true);
        }
        #endregion
    }
}
