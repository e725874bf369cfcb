/*
 * Wraps an `ICommand` with display text and an image, and forwards `CanExecute` and `Execute` to
 * it. Its `CanExecuteChanged` fires when the wrapped command raises its own and when
 * `RaiseCanExecuteChanged` is called, which is how a `CommandViewModel` update pass refreshes it.
 * Since it is itself a `CommandViewModel`, setting `Text` or `Image` to a new value runs
 * `UpdateState`.
 */
using Garvanex.Infrastructure.Bindings.Commands;
using System;
using System.Drawing;

namespace Garvanex.Infrastructure.Bindings
{
    public class UiCommand :
            CommandViewModel,
            ICommand,
            IRaiseCanExecuteChanged
    {
        private readonly ICommand _command;
        private string _text;
        private System.Drawing.Image _image;

        public UiCommand(ICommand command)
        {
            this._command = command;
            // The wrapped command holds a reference to this wrapper through this handler for as
            // long as it lives.
            this._command.CanExecuteChanged += this._command_CanExecuteChanged;
        }

        public string Text
        {
            get { return this._text; }

            set { this.SetProperty2(ref this._text, value); }
        }

        public Image Image
        {
            get { return this._image; }

            set { this.SetProperty2(ref this._image, value); }
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Virtual, so subclasses such as `UiRestrictedCommand` can add conditions before deferring
        /// to the wrapped command.
        /// </summary>
        public virtual bool CanExecute(object parameter)
        {
            return this._command.CanExecute(parameter);
        }

        public virtual void Execute(object parameter)
        {
            this._command.Execute(parameter);
        }

        public void RaiseCanExecuteChanged()
        {
            this.OnCanExecuteChanged();
        }

        private void _command_CanExecuteChanged(object sender, EventArgs e)
        {
            this.OnCanExecuteChanged();
        }

        private void OnCanExecuteChanged()
        {
            var handler = this.CanExecuteChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
