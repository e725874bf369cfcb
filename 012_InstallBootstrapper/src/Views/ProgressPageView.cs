/*
 * Shows the wizard's progress message above a bar set straight from ProgressPercentage on each
 * refresh.
 */
using System.Windows.Forms;

namespace Install.Bootstrapper.Views
{
    /// <summary>The progress of installing or removing the product.</summary>
    public class ProgressPageView : SetupPageView
    {
        private readonly Label _message;
        private readonly ProgressBar _progress;

        public ProgressPageView()
        {
            _progress = new ProgressBar {Name = "_progress", Dock = DockStyle.Top, Height = 24, Minimum = 0, Maximum = 100};
            _message = new Label {Name = "_message", Dock = DockStyle.Top, Height = 32};
            Content.Controls.Add(_progress);
            Content.Controls.Add(_message);
        }

        protected override void RefreshContent()
        {
            _message.Text = SetupWizardViewModel.ProgressMessage;
            // The bar's range is 0 to 100; a value outside it makes the ProgressBar setter throw
            // ArgumentOutOfRangeException.
            _progress.Value = SetupWizardViewModel.ProgressPercentage;
        }
    }
}
