using System.ComponentModel;

using DevExpress.XtraWaitForm;

namespace Garvanex.Controls.Controls
{
    /// <summary>
    /// Adds nothing to ProgressPanel and serves as a separate toolbox type.
    /// </summary>
    [ToolboxItem(true)]
    public class GarvanexProgressPanel : ProgressPanel
    {
        
    }
}
