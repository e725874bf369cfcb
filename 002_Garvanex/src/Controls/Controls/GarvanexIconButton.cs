/*
 * Image button that recolours both its icon and its caption with the UiGlobals icon-button colours
 * for each state. The Image setter derives four tinted state images: normal, disabled, pressed and
 * hover. The nested painter picks the matching text colour from the current view state, so caption
 * and glyph agree. CreatePainter installs this painter in place of the stock label painter.
 */
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Drawing;

namespace Garvanex.Controls.Controls
{
    [ToolboxItem(true)]
    public class GarvanexIconButton : GarvanexImageButton
    {
        /// <summary>
        /// Hot, Pressed and Disabled each get their own colour; every other state uses the plain
        /// icon-button colour.
        /// </summary>
        class GarvanexLabelControlPainter : LabelControlPainter
        {
            protected override void DrawContent(ControlGraphicsInfoArgs info)
            {
                var vi = info.ViewInfo;

                switch (vi.State)
                {
                    case ObjectState.Hot:
                        vi.PaintAppearance.ForeColor = UiGlobals.IconButtonHoverColor;
                        break;
                    case ObjectState.Pressed:
                        vi.PaintAppearance.ForeColor = UiGlobals.IconButtonPressedColor;
                        break;
                    case ObjectState.Disabled:
                        vi.PaintAppearance.ForeColor = UiGlobals.IconButtonDisabledColor;
                        break;
                    default:
                        vi.PaintAppearance.ForeColor = UiGlobals.IconButtonColor;
                        break;
                }

                // The base draw runs after ForeColor is set, so the text comes out in the state
                // colour.
                base.DrawContent(info);
            }
        }

        private Image _image;

        protected override BaseControlPainter CreatePainter()
        {
            return new GarvanexLabelControlPainter();
        }

        [Category("Appearance")]
        public Image Image
        {
            get { return _image; }
            set
            {
                // Holds the original image, so reading Image back does not return a tinted copy.
                _image = value;

                // Clearing Image also clears every state image.
                if (_image == null)
                {
                    Appearance.Image = null;
                    Appearance.DisabledImage = null;
                    Appearance.PressedImage = null;
                    Appearance.HoverImage = null;
                }
                else
                {
                    // Normalising to black first makes each state tint depend only on the target
                    // colour, not on the source image's colours.
                    var black = ImageColorizer.GetColoredImage(_image, Color.Black);
                    Appearance.Image = ImageColorizer.GetColoredImage(black, UiGlobals.IconButtonColor);
                    Appearance.DisabledImage = ImageColorizer.GetColoredImage(black, UiGlobals.IconButtonDisabledColor);
                    Appearance.PressedImage = ImageColorizer.GetColoredImage(black, UiGlobals.IconButtonPressedColor);
                    Appearance.HoverImage = ImageColorizer.GetColoredImage(black, UiGlobals.IconButtonHoverColor);
                }

                // Triggers a repaint so the new state images show.
                OnPropertiesChanged();
            }
        }
    }
}
