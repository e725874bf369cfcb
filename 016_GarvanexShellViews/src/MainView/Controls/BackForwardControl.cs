/*
 * Holds two 28-pixel buttons docked to the left, exposed as Back and Forward for the owner to wire
 * up.
 */
using System.Windows.Forms;
using Garvanex.Controls.Controls;

namespace Garvanex.Shell.Views.MainView.Controls
{
    /// <summary>
    /// The back and forward buttons of the main view, side by side.
    /// </summary>
    public class BackForwardControl : UserControl
    {
        public BackForwardControl()
        {
            Back = new GarvanexSimpleButton { Text = "<", Name = "_back", Width = 28, Dock = DockStyle.Left };
            Forward = new GarvanexSimpleButton { Text = ">", Name = "_forward", Width = 28, Dock = DockStyle.Left };
            // Forward is added before Back because the last added left-docked control takes the
            // leftmost place, so Back ends up on the left. The two buttons take 56 of the 58
            // pixels.
            Controls.Add(Forward);
            Controls.Add(Back);
            Size = new System.Drawing.Size(58, 28);
        }

        public GarvanexSimpleButton Back { get; private set; }

        public GarvanexSimpleButton Forward { get; private set; }
    }
}
