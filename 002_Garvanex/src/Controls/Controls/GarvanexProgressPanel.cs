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
        /// <summary>
        /// Moves the panel to the middle of its parent; without a parent it stays where it is.
        /// </summary>
        public void Center()
        {
            if (Parent == null)
                return;

            Location = new System.Drawing.Point((Parent.ClientSize.Width - Width) / 2, (Parent.ClientSize.Height - Height) / 2);
        }
    }
}
