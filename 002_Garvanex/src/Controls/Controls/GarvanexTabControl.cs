/*
 * XtraTabControl subclass with an empty constructor and no behaviour of its own.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraTab;

namespace Garvanex.Controls.Controls
{
    /// <summary>
    /// Vlastní implementace TabControlu.
    /// </summary>
    [ToolboxItem(true)]
    public class GarvanexTabControl : XtraTabControl
    {
        public GarvanexTabControl()
        {
            
        }
    }
}
