using System;
using System.ComponentModel;
using System.Drawing;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// The view model of a dialog: caption, icon, result and closing.
    /// </summary>
    public interface IDialogViewModel : INotifyPropertyChanged
    {
        string Caption { get; set; }

        Bitmap IconBitmap { get; set; }

        bool CanClose { get; set; }

        ViewDialogResult Result { get; }

        void Close(bool accept = false);

        void RequestClose(ClosingEventArgs e);

        event EventHandler<ClosedEventArgs> Closed;

        event EventHandler<ClosingEventArgs> Closing;
    }
}
