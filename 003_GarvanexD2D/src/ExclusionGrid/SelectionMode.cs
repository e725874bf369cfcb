/*
 * Three modes, with None as the zero default ahead of Exclude and Include.
 */
namespace Garvanex.D2D.ExclusionGrid
{
    public enum SelectionMode
    {
        None,
        Exclude,
        Include,
    }
}
