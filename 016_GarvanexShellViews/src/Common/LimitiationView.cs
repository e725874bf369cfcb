namespace Garvanex.Shell.Views.Common
{
    /// <summary>
    /// Shows a <see cref="LimitiationViewModel"/> as <see cref="InformationView"/> does: the caption above the content.
    /// </summary>
    public class LimitiationView : InformationView
    {
        public LimitiationView()
        {
            ViewModelType = typeof(LimitiationViewModel);
            Name = "LimitiationView";
        }
    }
}
