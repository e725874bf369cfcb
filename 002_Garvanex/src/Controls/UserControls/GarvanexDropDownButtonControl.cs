/*
 * Pairs a main button with a narrow drop-down arrow button, both placed in an overflow panel.
 * After the designer builds the two buttons, the constructor gives the arrow button the glyph of
 * the current default skin's drop-down button element and clears its text. AllowFocus and Image
 * pass through to the main button. Button and DropDown expose both buttons directly but are hidden
 * from designer serialization.
 */
using System.ComponentModel;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Annotations;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.UserControls
{
    public partial class GarvanexDropDownButtonControl : GarvanexXtraUserControl, IGarvanexControl
    {
        public GarvanexDropDownButtonControl()
        {
            InitializeComponent();

            // The skin is read from UserLookAndFeel.Default once, at construction, so the glyph
            // comes from whatever skin is active at that moment.
            var btnSkin = CommonSkins.GetSkin(UserLookAndFeel.Default)[CommonSkins.SkinDropDownButton2];

            _dropDown.ImageList = btnSkin.Glyph.GetImages();
            // Index 0 picks the first image of the skin glyph as the arrow.
            _dropDown.ImageIndex = 0;
            _dropDown.ImageLocation = ImageLocation.MiddleCenter;
            _dropDown.Text = "";

            // The container itself gets style None, while both buttons keep the DefaultEditor
            // style set in the designer.
            GarvanexControlProperties = new GarvanexControlProperties(this) {ControlStyle = Helpers.ControlStyleKind.None};
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GarvanexSimpleButton Button
        {
            get { return _button; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GarvanexSimpleButton DropDown
        {
            get { return _dropDown; }
        }

        /// <summary>
        /// Whether the main button takes the focus when clicked.
        /// </summary>
        [DefaultValue(true)]
        public bool AllowFocus
        {
            get { return _button.AllowFocus; }
            set { _button.AllowFocus = value; }
        }

        /// <summary>
        /// The image shown on the main button.
        /// </summary>
        [DefaultValue(null)]
        public System.Drawing.Image Image
        {
            get { return _button.Image; }
            set { _button.Image = value; }
        }

        [UsedImplicitly]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [System.ComponentModel.Category("Appearance")]
        public GarvanexControlProperties GarvanexControlProperties { get; private set; }
    }
}
