using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Views
{
    /// <summary>
    /// A wait dialog with a running bar and a text. Cancel closes it and marks it cancelled; the
    /// code that shows it closes the dialog itself when the awaited work ends.
    /// </summary>
    public class MarqueeProgressViewModel : DialogViewModel
    {
        private string _marqueeText;

        public MarqueeProgressViewModel()
        {
            var cancelCommand = new HardCommand(ExecuteCancelCommand, () => IsCancellable);
            CancelCommand = cancelCommand;
            RegisterCommand(cancelCommand);
        }

        public ICommand CancelCommand { get; private set; }

        public string MarqueeText
        {
            get { return _marqueeText; }
            set { SetProperty2(ref _marqueeText, value, "MarqueeText"); }
        }

        public bool IsCancelled { get; private set; }

        /// <summary>
        /// Whether Cancel may end the wait; work that must not be stopped halfway turns it off.
        /// </summary>
        public bool IsCancellable { get; set; } = true;

        private void ExecuteCancelCommand()
        {
            IsCancelled = true;
            Close(false);
        }
    }
}
