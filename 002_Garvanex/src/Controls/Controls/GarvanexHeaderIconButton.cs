/*
 * Header-bar image button that colours both its icon and its caption with the UiGlobals header
 * icon colours for each state. Setting Image builds four tinted copies into Appearance: normal,
 * disabled, pressed and hover. The nested painter sets the text fore colour for the same states
 * just before drawing, so glyph and caption stay matched. CreatePainter hands this painter to the
 * base label.
 */
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Drawing;

namespace Garvanex.Controls.Controls
{
    [ToolboxItem(true)]
    public class GarvanexHeaderIconButton : GarvanexImageButton
    {
        /// <summary>
        /// Any view state other than Hot, Pressed or Disabled falls back to the normal header
        /// colour.
        /// </summary>
        class GarvanexLabelControlPainter : LabelControlPainter
        {
            protected override void DrawContent(ControlGraphicsInfoArgs info)
            {
                var vi = info.ViewInfo;

                switch (vi.State)
                {
                    case ObjectState.Hot:
                        vi.PaintAppearance.ForeColor = UiGlobals.HeaderIconButtonHoverColor;
                        break;
                    case ObjectState.Pressed:
                        vi.PaintAppearance.ForeColor = UiGlobals.HeaderIconButtonPressedColor;
                        break;
                    case ObjectState.Disabled:
                        vi.PaintAppearance.ForeColor = UiGlobals.HeaderIconButtonDisabledColor;
                        break;
                    default:
                        vi.PaintAppearance.ForeColor = UiGlobals.HeaderIconButtonColor;
                        break;
                }

                // The colour is written into PaintAppearance before the base draw, so the base
                // draw uses it.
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
                // The untinted source is kept, so the getter returns it and not one of the tinted
                // copies.
                _image = value;

                // A null image clears all four state images, so no stale tint from an earlier
                // image remains.
                if (_image == null)
                {
                    Appearance.Image = null;
                    Appearance.DisabledImage = null;
                    Appearance.PressedImage = null;
                    Appearance.HoverImage = null;
                }
                else
                {
                    // The source is first turned black. Each state colour is then applied to that
                    // black copy, so every tint starts from the same base whatever colours the
                    // source had.
                    var black = ImageColorizer.GetColoredImage(_image, Color.Black);
                    Appearance.Image = ImageColorizer.GetColoredImage(black, UiGlobals.HeaderIconButtonColor);
                    Appearance.DisabledImage = ImageColorizer.GetColoredImage(black, UiGlobals.HeaderIconButtonDisabledColor);
                    Appearance.PressedImage = ImageColorizer.GetColoredImage(black, UiGlobals.HeaderIconButtonPressedColor);
                    Appearance.HoverImage = ImageColorizer.GetColoredImage(black, UiGlobals.HeaderIconButtonHoverColor);
                }

                // Requests a repaint with the new images.
                OnPropertiesChanged();
            }
        }
    }
}
