using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.Common
{
    /// <summary>
    /// What a table view shows: its caption and an explanatory text.
    /// </summary>
    public class InformationViewModel : CommandViewModel
    {
        public InformationViewModel(string caption, string content)
        {
            Caption = caption;
            Content = content;
        }

        public string Caption { get; private set; }

        public string Content { get; private set; }
    }
}
