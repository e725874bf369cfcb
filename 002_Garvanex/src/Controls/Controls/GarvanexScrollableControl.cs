/*
 * Hosts one AutoSize control and keeps it sized inside the scroll area. Setting Control or
 * ControlDockStyle triggers a relayout. A resize queues ProcessResize, which compares the
 * control's minimum size with the space left after padding. When the control does not fit, it
 * undocks it along the axis that is short of room. GetPreferredSize reports the control's
 * preferred size plus padding, so the host can auto-size around it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Infrastructure.Utililities.Controls;
using Control = System.Windows.Forms.Control;

namespace Garvanex.Controls.Controls
{
    [ToolboxItem(true)]
    public class GarvanexScrollableControl : DevExpress.XtraEditors.XtraScrollableControl
    {
        private Control _control;
        private DockStyle _controlDockStyle;

        public GarvanexScrollableControl()
        {
            TabStop = false;
        }

        /// <summary>
        /// Hides the base member with a public method that forwards to it, so callers outside the
        /// class can scroll by a delta.
        /// </summary>
        new public void SetOffset(int deltaX, int deltaY)
        {
            base.SetOffset(deltaX, deltaY);
        }

        [DefaultValue(null)]
        public Control Control
        {
            get { return _control; }
            set
            {
                // Only the reference is stored here; the control's Dock is changed later, in
                // ProcessResize, not by this setter.
                _control = value;
                PerformLayout();
            }
        }

        [DefaultValue(DockStyle.None)]
        public DockStyle ControlDockStyle
        {
            get { return _controlDockStyle; }
            set
            {
                _controlDockStyle = value;
                PerformLayout();
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // BeginInvoke needs a window handle, and it defers ProcessResize until the current
            // resize has finished.
            if (IsHandleCreated)
            {
                BeginInvoke(new Action(ProcessResize));
            }
        }

        private void ProcessResize()
        {
            if (Control == null || !Control.AutoSize)
            {
                return;
            }
            // Only Top, Fill and Left docking are adapted; every other style leaves the control as
            // it is.
            if (ControlDockStyle != DockStyle.Top && ControlDockStyle != DockStyle.Fill && ControlDockStyle != DockStyle.Left)
            {
                return;
            }
            var minSize = Control.MinimumSize;
            // Example: with a width of 300, padding of 10 on each side and a MinimumSize width of
            // 250, the check is 250 <= 280, so there is room.
            var isRoomForWidth = minSize.Width <= Size.Width - Padding.Horizontal;
            var isRoomForHeight = minSize.Height <= Size.Height - Padding.Vertical;
            var targetDockStyle = ControlDockStyle;
            // When only height is short, Fill falls back to Top and keeps stretching across the
            // width; Top and Left become None. When both are short, the result is None. When both
            // fit, the requested style is restored.
            if (!isRoomForWidth || !isRoomForHeight)
            {
                if (isRoomForWidth)
                {
                    targetDockStyle = ControlDockStyle == DockStyle.Fill ? DockStyle.Top : DockStyle.None;
                }
                else if (isRoomForHeight)
                {
                    targetDockStyle = ControlDockStyle == DockStyle.Fill ? DockStyle.Left : DockStyle.None;
                }
                else
                {
                    targetDockStyle = DockStyle.None;
                }
            }
            // This skips a needless relayout when the dock already matches.
            if (Control.Dock == targetDockStyle)
            {
                return;
            }
            using (this.NoRedraw())
            using (this.NoLayout(true))
            {
                // The location is saved before Dock changes and put back afterwards, so the switch
                // does not move the control.
                var pos = Control.Location;
                Control.Dock = targetDockStyle;
                Control.Location = pos;
            }
        }

        [DefaultValue(false)]
        [Browsable(true)]
        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override bool AutoSize
        {
            get { return base.AutoSize; }
            set { base.AutoSize = value; }
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            if (Control != null && AutoSize)
            {
                // Example: a preferred size of 200x100 with a padding of 5 on every side gives
                // 210x110.
                return Control.GetPreferredSize(proposedSize) + base.Padding.Size;
            }
            return base.GetPreferredSize(proposedSize);
        }
    }
}
