/*
 * Holds optional layout values (font, padding, margin, minimum and maximum size, height) that
 * Apply writes onto a WinForms control, skipping the null ones. A reset style first clears the
 * font, sizes, margin and padding of the control. The copy constructor clones the font, so the
 * copy and its source never share one Font object. ZeroUiStyle and ResetUiStyle are presets with
 * the default height and zero margin and padding. Only ResetUiStyle clears the control first and
 * sets a maximum size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Garvanex.Controls.Helpers {
    public class ControlStyle {
        public ControlStyle() {
        }

        public ControlStyle(ControlStyle source) {
            if (source.Font != null) {
                Font = (Font) source.Font.Clone();
            }
            Padding = source.Padding;
            Margin = source.Margin;
            MinimumSize = source.MinimumSize;
            MaximumSize = source.MaximumSize;
            Height = source.Height;
            IsReset = source.IsReset;
        }

        public Font Font { get; set; }
        public bool IsReset { get; set; }
        /// <summary>
        /// A null value means Apply leaves that control property as it is.
        /// </summary>
        public Padding? Padding { get; set; }
        public Padding? Margin { get; set; }
        public Size? MinimumSize { get; set; }
        public Size? MaximumSize { get; set; }
        public int? Height { get; set; }

        /// <summary>
        /// MaximumSize stays null here, so Apply does not touch the control's maximum size.
        /// </summary>
        public static ControlStyle ZeroUiStyle() {
            return new ControlStyle {
                Font = null,
                Height = ControlStyles.DefaultHeight,
                Margin = new Padding(),
                MinimumSize = new Size(),
                Padding = new Padding(),

                IsReset = false
            };
        }

        public static ControlStyle ResetUiStyle() {
            return new ControlStyle {
                Font = null,
                Height = ControlStyles.DefaultHeight,
                Margin = new Padding(),
                MinimumSize = new Size(),
                MaximumSize = new Size(),
                Padding = new Padding(),
                IsReset = true
            };
        }

        public void Apply(Control control) {
            // The reset runs before the values below, so those values are applied on top of the
            // cleared control and the size limits start from zero.
            if (IsReset) {
                try {
                    control.Font = null;
                }
                catch (Exception) {
                }
                control.MinimumSize = new Size();
                control.Margin = new Padding();
                control.Padding = new Padding();
                control.MaximumSize = new Size();
            }
            if (Font != null) {
                control.Font = Font;
            }
            // The style can only raise the minimum. Example: style 0x30 on a control with minimum
            // 50x20 gives 50x30.
            if (MinimumSize != null) {
                control.MinimumSize = new Size(
                    Math.Max(MinimumSize.Value.Width, control.MinimumSize.Width),
                    Math.Max(MinimumSize.Value.Height, control.MinimumSize.Height)
                    );
            }
            if (MaximumSize != null) {
                // The style can only lower the maximum; zero means no limit. Example: style 400x0
                // on a control with maximum 300x50 gives 300x50.
                control.MaximumSize = new Size(
                    MinLimit(MaximumSize.Value.Width, control.MaximumSize.Width),
                    MinLimit(MaximumSize.Value.Height, control.MaximumSize.Height)
                    );
            }
            if (Margin != null) {
                control.Margin = Margin.Value;
            }
            if (Padding != null) {
                control.Padding = Padding.Value;
            }
            // Height is set last, after the size limits above are already in place.
            if (Height != null) {
                control.Height = Height.Value;
            }
        }

        /// <summary>
        /// Zero means no limit on either side: a single zero returns the other value, both zero
        /// return 0, and otherwise the smaller value is returned.
        /// </summary>
        private static int MinLimit(int a, int b) {
            if (a == 0) {
                return b;
            }
            if (b == 0) {
                return a;
            }
            return Math.Min(a, b);
        }
    }
}
