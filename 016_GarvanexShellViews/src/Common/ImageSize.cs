namespace Garvanex.Shell.Views.Common
{
    /// <summary>
    /// Icon sizes in pixels, matching the image stores of <see cref="Garvanex.Controls.UiGlobals"/>.
    /// </summary>
    public enum ImageSize
    {
        Small = 16,
    }
}
