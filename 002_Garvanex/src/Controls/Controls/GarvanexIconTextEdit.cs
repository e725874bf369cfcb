namespace Garvanex.Controls.Controls
{
    /// <summary>
    /// Icon text editor under the Garvanex controls namespace.
    /// </summary>
    public class GarvanexIconTextEdit : Editors.CustomIconTextEdit.CustomIconTextEditControl
    {
    }
}
