/*
 * Shows the wizard's error caption and message, and takes the page title from the wizard's error
 * header instead of a resource text.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Install.Bootstrapper.Views
{
    /// <summary>The page the wizard ends on when it cannot install: why, in the wizard's error texts.</summary>
    public class ErrorPageView : SetupPageView
    {
        private readonly Label _caption;
        private readonly TextBox _message;

        public ErrorPageView()
        {
            _message = new TextBox {Name = "_message", Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical};
            _caption = new Label {Name = "_caption", Dock = DockStyle.Top, Height = 32, Font = new Font(Font, FontStyle.Bold)};
            // The message is added before the caption so the top-docked caption is laid out first
            // and the fill-docked message gets the remaining space.
            Content.Controls.Add(_message);
            Content.Controls.Add(_caption);
        }

        protected override string GetTitle()
        {
            return SetupWizardViewModel.ErrorHeader;
        }

        protected override void RefreshContent()
        {
            _caption.Text = SetupWizardViewModel.ErrorCaption;
            _message.Text = SetupWizardViewModel.ErrorMessage;
        }
    }
}
