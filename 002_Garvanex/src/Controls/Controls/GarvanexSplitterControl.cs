/*
 * A plain subclass of the DevExpress splitter control that adds no members.
 */
using DevExpress.XtraEditors;

namespace Garvanex.Controls.Controls
{
    public class GarvanexSplitterControl : SplitterControl
    {
    }
}
