/*
 * A DevExpress button with the shared Garvanex style properties and the button style-controller
 * style. It exposes AutoSize to the designer and can reserve width for an image that is not
 * assigned. CalcBestSize adds the horizontal padding to the base size. When Image is null and
 * ImageSize is non-empty, it also adds the image width plus the indent chosen by GetIndent.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Helpers;
using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Infrastructure.Annotations;
using DevExpress.XtraEditors;
using Style = Garvanex.Controls.Helpers.StyleControllers.Style;

namespace Garvanex.Controls.Controls {
    [ToolboxItem(true)]
    public class GarvanexSimpleButton : SimpleButton, IGarvanexBaseControl {
        /// <summary>
        /// Width to reserve in CalcBestSize when no Image is set; the default empty size reserves
        /// nothing.
        /// </summary>
        private Size _imageSize;

        public GarvanexSimpleButton() {
            GarvanexControlProperties = new GarvanexBaseControlProperties(this) {
                ControlStyle = ControlStyleKind.Default,
                UiStyleConrtollerStyle = Style.Button
            };
        }

        [UsedImplicitly]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GarvanexBaseControlProperties GarvanexControlProperties { get; private set; }

        /// <summary>
        /// Overridden only to change attributes, so AutoSize appears in the property grid, is
        /// serialized and is bindable.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Bindable(true)]
        public override bool AutoSize {
            get { return base.AutoSize; }
            set { base.AutoSize = value; }
        }

        [Category("Appearance")]
        [DefaultValue(typeof (Size), "0, 0")]
        [Browsable(true)]
        public Size ImageSize {
            get { return _imageSize; }
            set {
                _imageSize = value;
                // Every assignment calls OnPropertiesChanged, even when the value is unchanged.
                OnPropertiesChanged();
            }
        }

        public override Size CalcBestSize() {
            var bestSize = base.CalcBestSize();
            bestSize.Width += Padding.Horizontal;
            // Example: base width 60, Padding 10+10, no Image, ImageSize 16x16, indent 4 gives 60
            // + 20 + 16 + 4 = 100.
            if (Image == null && !ImageSize.IsEmpty)
                bestSize.Width += ImageSize.Width + GetIndent();
            return bestSize;
        }

        private int GetIndent() {
            // Falls back to the painter's TextGlyphIndent when there is no image-to-text alignment
            // or the indent is zero or negative.
            if (ImageToTextAlignment == ImageAlignToText.None || ImageToTextIndent <= 0)
                return ViewInfo.ButtonPainter.TextGlyphIndent;
            return ImageToTextIndent;
        }
    }
}
