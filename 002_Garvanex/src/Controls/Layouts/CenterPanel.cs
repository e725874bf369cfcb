/*
 * Panel whose own layout engine places each visible child either centered in the client area or at
 * the top left inside the padding, and records a preferred size. The panel holds a LayoutSettings
 * object that owns the alignment and a PanelLayout engine. Changing the alignment reruns the
 * layout at once, and GetPreferredSize returns the size measured by the last layout pass.
 */
namespace Garvanex.Controls.Layouts {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Windows.Forms.Layout;

    /// <summary>
    ///     Panel that center-aligns its child.
    ///     <example>
    ///         <code>
    /// var panel = new CenterPanel();
    /// var control = new Control { Size = new Size(100, 100) };
    /// 
    /// panel.Controls.Add(control);
    /// panel.Width = 200;
    /// panel.Height = 200;
    /// 
    /// Assert.AreEqual(new Point(50, 50), control.Location);
    /// </code>
    ///     </example>
    /// </summary>
    public class CenterPanel : Panel {
        readonly LayoutSettings _layoutSettings;

        /// <summary>
        ///     Initializes a new instance of the <see cref="CenterPanel" /> class.
        /// </summary>
        public CenterPanel() {
            _layoutSettings = new LayoutSettings(this) {
                ContentAlignment = ContentAlignment.MiddleCenter
            };
        }

        public override LayoutEngine LayoutEngine {
            get { return _layoutSettings.Layout; }
        }

        [DefaultValue(ContentAlignment.MiddleCenter)]
        public ContentAlignment ContentAlignment {
            get { return _layoutSettings.ContentAlignment; }
            set { _layoutSettings.ContentAlignment = value; }
        }

        /// <summary>
        /// Ignores proposedSize and returns the size from the last Layout call, which is empty
        /// before any layout has run.
        /// </summary>
        public override System.Drawing.Size GetPreferredSize(System.Drawing.Size proposedSize) {
            var size = _layoutSettings.PreferredSize;
            return size;
        }

        private class LayoutSettings {
            readonly PanelLayout _layout;
            readonly Control _parent;
            private ContentAlignment _contentAlignment = ContentAlignment.MiddleCenter;

            public LayoutSettings(Control parent) {
                _parent = parent;
                _layout = new PanelLayout(this);
            }

            public Size PreferredSize {
                get { return _layout.PreferredSize; }
            }

            public ContentAlignment ContentAlignment {
                get { return _contentAlignment; }
                set {
                    // The layout reruns only when the alignment actually changes.
                    if (!Infrastructure.Bindings.PropertyChangedNotifier.SetField(ref _contentAlignment, value))
                        return;

                    _layout.Layout(_parent, new LayoutEventArgs(_parent, ""));
                }
            }

            public LayoutEngine Layout {
                get { return _layout; }
            }

            class PanelLayout : LayoutEngine {
                private readonly LayoutSettings _settings;
                Size _preferredSize;

                public PanelLayout(LayoutSettings settings) {
                    _settings = settings;
                }

                public Size PreferredSize {
                    get { return _preferredSize; }
                }

                /// <summary>
                /// Each child is positioned on its own, so several visible children are stacked on
                /// the same spot.
                /// </summary>
                public override bool Layout(object container, LayoutEventArgs layoutEventArgs) {
                    var parent = (Control) container;
                    Rectangle displayRectangle = parent.DisplayRectangle;
                    Rectangle clientRectangle = parent.ClientRectangle;
                    // The preferred size is rebuilt from zero on every pass.
                    _preferredSize = new Size();

                    foreach (Control child in parent.Controls) {
                        if (!child.Visible)
                            continue;
                        // AutoSize children are first sized to their preferred size within the
                        // display area, then placed.
                        if (child.AutoSize)
                            child.Size = child.GetPreferredSize(displayRectangle.Size);
                        // Only TopLeft and MiddleCenter move children; any other alignment leaves
                        // each child where it is.
                        switch (_settings.ContentAlignment) {
                            case ContentAlignment.TopLeft:
                                child.Location = displayRectangle.Location +
                                                 new Size(parent.Padding.Left, parent.Padding.Top);
                                break;

                            case ContentAlignment.MiddleCenter:
                                // Padding is not applied here. Example: a client width of 201 and
                                // a child width of 100 give x = 50 by integer division, and a
                                // child wider than the area gets a negative offset.
                                child.Location = new Point((clientRectangle.Width - child.Width)/2,
                                    (clientRectangle.Height - child.Height)/2);
                                break;
                        }
                        // The largest width and height, including margin and padding, win.
                        // Example: a 100x40 child with a margin of 3 and a padding of 5 on every
                        // side needs 116x56.
                        _preferredSize = new Size(
                            Math.Max(child.Width + child.Margin.Horizontal + parent.Padding.Horizontal,
                                _preferredSize.Width),
                            Math.Max(child.Height + child.Margin.Vertical + parent.Padding.Vertical,
                                _preferredSize.Height));
                    }
                    // Returning AutoSize tells WinForms whether the panel's own parent should run
                    // its layout again.
                    return parent.AutoSize;
                }
            }
        }
    }
}
