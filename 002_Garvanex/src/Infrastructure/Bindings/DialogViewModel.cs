/*
 * Backs a dialog with a caption, an icon and a result object. Close(accept) raises a cancellable
 * Closing event, then marks the Result as successful or resets it, then raises Closed.
 * RequestClose refuses by setting Cancel when CanClose is false and otherwise hands the request to
 * the OnRequestClose hook; it does not call Close itself.
 */
using System;
using System.Drawing;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Infrastructure.Bindings
{
    public class DialogViewModel : ChangeableViewModel, IDialogViewModel
    {
        string _caption;
        Bitmap _iconBitmap;
        ViewDialogResult _result;

        public ViewDialogResult Result
        {
            // Created lazily with false on first read, so Result is never null to callers even if
            // no derived class assigns it.
            get { return _result ?? (_result = new ViewDialogResult(false)); }
            protected set { _result = value; }
        }

        /// <summary>
        /// Change notification is turned off by the attribute; instead each assignment calls Update
        /// unless a batch update is in progress, according to IsUpdating.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public virtual Bitmap IconBitmap
        {
            get { return _iconBitmap; }
            set
            {
                _iconBitmap = value;

                if (!IsUpdating)
                    Update();
            }
        }

        [NotifyPropertyChanged(false)]
        public string Caption
        {
            get { return _caption; }
            set
            {
                _caption = value;

                if (!IsUpdating)
                    Update();
            }
        }

        public void Close(bool accept = false)
        {
            var closingArgs = new ClosingEventArgs(accept);
            OnClosing(closingArgs);
            // A cancelled close leaves Result unchanged and does not raise Closed.
            if (closingArgs.Cancel)
            {
                return;
            }

            if (!accept)
            {
                // A close without acceptance resets the result, so any earlier success is cleared.
                Result.Reset();
            }
            else
            {
                Result.IsSuccess = true;
            }
            var closedArgs = new ClosedEventArgs(accept);
            OnClosed(closedArgs);
        }

        public event EventHandler<ClosedEventArgs> Closed;

        public event EventHandler<ClosingEventArgs> Closing;

        /// <summary>
        /// When CanClose is false the request is refused by setting Cancel and OnRequestClose is
        /// not called.
        /// </summary>
        public void RequestClose(ClosingEventArgs e)
        {
            if (!CanClose)
            {
                e.Cancel = true;
                return;
            }

            OnRequestClose(e);
        }

        /// <summary>
        /// Empty here; derived classes can override it to act on an allowed close request, for
        /// example by calling Close.
        /// </summary>
        protected virtual void OnRequestClose(ClosingEventArgs e)
        {
        }

        private bool _canClose = true;
        public virtual bool CanClose
        {
            get { return _canClose; }
            // The property name is passed to SetProperty2 as a literal string.
            set { SetProperty2(ref _canClose, value, "CanClose"); }
        }

        protected virtual void OnClosed(ClosedEventArgs e)
        {
            var handler = Closed;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnClosing(ClosingEventArgs e)
        {
            var handler = Closing;
            if (handler != null)
                handler(this, e);
        }
    }
}
