/*
 * Lays out a panel's visible child controls in one row or one column with a fixed gap and no
 * wrapping, through a custom layout engine that the panel hands to WinForms. The nested settings
 * object owns the direction and the gap, and runs the engine at once whenever either one actually
 * changes. The engine records the extent it used, which the panel then reports as its preferred
 * size.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Controls.Layouts
{
    public class OverflowPanel : Panel
    {
        private readonly OverflowLayoutSettings _overflowLayoutSettings;

        public OverflowPanel()
        {
            _overflowLayoutSettings = new OverflowLayoutSettings(this);
        }

        public override LayoutEngine LayoutEngine { get { return _overflowLayoutSettings.Layout; } }

        public FlowDirection FlowDirection
        {
            get { return _overflowLayoutSettings.FlowDirection; }
            set { _overflowLayoutSettings.FlowDirection = value; }
        }

        public Point Distance
        {
            get { return _overflowLayoutSettings.Distance; }
            set { _overflowLayoutSettings.Distance = value; }
        }

        /// <summary>
        /// Ignores proposedSize and returns the extent from the latest layout pass, an empty size
        /// before the first one.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            return _overflowLayoutSettings.PreferredSize;
        }

        private class OverflowLayoutSettings
        {
            private readonly OverflowLayoutEngine _layout;
            private readonly Control _parent;
            private Point _distance;
            private FlowDirection _flowDirection;

            public OverflowLayoutSettings(Control parent)
            {
                _parent = parent;
                _layout = new OverflowLayoutEngine(this);
            }

            public FlowDirection FlowDirection
            {
                get { return _flowDirection; }
                set
                {
                    // SetField's result is checked so that assigning the current value does not
                    // trigger another layout pass.
                    if (!PropertyChangedNotifier.SetField(ref _flowDirection, value)) return;
                    _layout.Layout(_parent, new LayoutEventArgs(_parent, ""));
                }
            }

            public Point Distance
            {
                get { return _distance; }
                set
                {
                    if (!PropertyChangedNotifier.SetField(ref _distance, value)) return;
                    _layout.Layout(_parent, new LayoutEventArgs(_parent, ""));
                }
            }

            public LayoutEngine Layout { get { return _layout; } }
            public Size PreferredSize { get { return _layout.PreferredSize; } }

            private class OverflowLayoutEngine : LayoutEngine
            {
                private readonly OverflowLayoutSettings _settings;
                private Size _preferredSize;

                public OverflowLayoutEngine(OverflowLayoutSettings settings)
                {
                    _settings = settings;
                }

                public Size PreferredSize { get { return _preferredSize; } }

                public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
                {
                    var parent = (Control)container;
                    var displayRectangle = parent.DisplayRectangle;
                    var location = displayRectangle.Location;
                    var maxSize = new Size();
                    // Worked example, LeftToRight with display origin (0,0), Distance.Y 5 and
                    // visible controls of 50x20 and 30x40: the first sits at (0,0) and moves X to
                    // 55, the second sits at (55,0), giving a measured extent of 85x40 before
                    // padding.
                    foreach (Control control in parent.Controls)
                    {
                        if (!control.Visible) continue;
                        control.Location = location;
                        // Auto-sized controls take their preferred size for the whole display area
                        // before their extent is measured.
                        if (control.AutoSize) control.Size = control.GetPreferredSize(displayRectangle.Size);
                        if (_settings.FlowDirection == FlowDirection.LeftToRight)
                        {
                            // Width is overwritten rather than maxed because X only grows along
                            // the row, while height keeps the tallest control; the gap along the
                            // row comes from Distance.Y.
                            maxSize.Width = location.X + control.Size.Width;
                            maxSize.Height = System.Math.Max(maxSize.Height, location.Y + control.Size.Height);
                            location.Y = displayRectangle.Y;
                            location.X += control.Width + _settings.Distance.Y;
                        }
                        else if (_settings.FlowDirection == FlowDirection.TopDown)
                        {
                            maxSize.Width = System.Math.Max(maxSize.Width, location.X + control.Size.Width);
                            maxSize.Height = location.Y + control.Size.Height;
                            location.X = displayRectangle.X;
                            // Down the column the gap comes from Distance.X, and width keeps the
                            // widest control.
                            location.Y += control.Height + _settings.Distance.X;
                        }
                    }
                    // Only right and bottom padding are added, since the running coordinates
                    // already start at the display area's origin; returning AutoSize asks the
                    // panel's own parent to lay out again only when the panel sizes itself.
                    _preferredSize = maxSize + new Size(parent.Padding.Right, parent.Padding.Bottom);
                    return parent.AutoSize;
                }
            }
        }
    }
}
