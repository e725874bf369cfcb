using System.Windows.Forms;

namespace Install.Bootstrapper.Views
{
    /// <summary>A page that shows its kind's text: the welcome and completion pages.</summary>
    public class MessagePageView : SetupPageView
    {
        private readonly Label _text;

        public MessagePageView()
        {
            _text = new Label {Name = "_text", Dock = DockStyle.Fill};
            Content.Controls.Add(_text);
        }

        protected override void RefreshContent()
        {
            _text.Text = GetPageText("Text");
        }
    }
}
