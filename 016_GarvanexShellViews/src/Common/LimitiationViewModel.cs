namespace Garvanex.Shell.Views.Common
{
    /// <summary>
    /// What a table view is limited by: its caption and the text naming the limits.
    /// </summary>
    public class LimitiationViewModel : InformationViewModel
    {
        public LimitiationViewModel(string caption, string content) : base(caption, content)
        {
        }
    }
}
