using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.Common
{
    /// <summary>
    /// What a table view is limited by: its caption and the text naming the limits.
    /// </summary>
    public class LimitiationViewModel : CommandViewModel
    {
        public LimitiationViewModel(string caption, string content)
        {
            Caption = caption;
            Content = content;
        }

        public string Caption { get; private set; }

        public string Content { get; private set; }
    }
}
