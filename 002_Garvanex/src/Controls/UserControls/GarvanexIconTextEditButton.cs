/*
 * A user control that puts an icon text editor and a button side by side in a two-column table. It
 * exposes the editor, the button, the button's visibility and text, and the editor's properties.
 * OnLayout limits the table's width to the editor's maximum width plus the visible button.
 * GetPreferredSize replaces the height with the style's height when one is set. On each text
 * change the caret moves to the end, and a one-shot Enter handler is attached that does the same
 * on the next focus.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Controls.Editors.CustomIconTextEdit;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Garvanex.Controls.Helpers;
using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.Editors;
using GarvanexControlProperties = Garvanex.Controls.Controls.GarvanexControlProperties;

namespace Garvanex.Controls.UserControls {
    public partial class GarvanexIconTextEditButton : XtraUserControl, IGarvanexControl {
        /// <summary>
        /// True while the one-shot Enter handler is attached, so repeated text changes do not
        /// attach it twice.
        /// </summary>
        private bool _isSubscribed;

        [UsedImplicitly]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GarvanexControlProperties GarvanexControlProperties { get; private set; }

        public GarvanexIconTextEdit IconTextEdit {
            get { return _garvanexIconTextEdit; }
        }

        public GarvanexSimpleButton SimpleButton {
            get { return _garvanexSimpleButton; }
        }

        [Category("Appearance")]
        public bool IsButtonVisible {
            get { return _garvanexSimpleButton.Visible; }
            set { _garvanexSimpleButton.Visible = value; }
        }

        [Category("Appearance")]
        public string ButtonText {
            get { return _garvanexSimpleButton.Text; }
            set { _garvanexSimpleButton.Text = value; }
        }

        public GarvanexIconTextEditButton() {
            InitializeComponent();
            GarvanexControlProperties = new GarvanexControlProperties(this) {
                ControlStyle = ControlStyleKind.DefaultEditor
            };
            _garvanexIconTextEdit.TextChanged += IconTextEdit_TextChanged;
        }

        protected override void OnLayout(LayoutEventArgs e) {
            base.OnLayout(e);

            // The width limit is not computed until the window handle exists.
            if (!IsHandleCreated)
                return;

            // Example: editor maximum width 300, button width 87 with margin 5+0, table padding 0
            // gives a table maximum of 392 wide; a height of 0 leaves the height unlimited.
            if (IconTextEdit.MaximumSize.Width > 0) {
                var buttonWidth = _garvanexSimpleButton.Visible
                    ? _garvanexSimpleButton.Width + _garvanexSimpleButton.Margin.Horizontal
                    : 0;
                _table.MaximumSize = new Size(IconTextEdit.MaximumSize.Width + buttonWidth + _table.Padding.Horizontal, 0);
            }
            else {
                // Without an editor maximum width, the table has no width limit.
                _table.MaximumSize = new Size(0, 0);
            }
        }

        public override Size GetPreferredSize(Size proposedSize) {
            var size = base.GetPreferredSize(proposedSize);
            // Only the height comes from the style; the width stays as the base computed it.
            var uiStyle = GarvanexControlProperties.GetControlStyle();
            if (uiStyle != null) {
                if (uiStyle.Height != null)
                    size.Height = uiStyle.Height.Value;
            }
            return size;
        }

        private void IconTextEdit_TextChanged(object sender, EventArgs e) {
            // Select(length, 0) puts the caret after the last character with nothing selected.
            IconTextEdit.Select(IconTextEdit.Text.Length, 0);

            if (!_isSubscribed) {
                _isSubscribed = true;
                IconTextEdit.Enter += IconTextEdit_Enter;
            }
        }

        private void IconTextEdit_Enter(object sender, EventArgs e) {
            IconTextEdit.Select(IconTextEdit.Text.Length, 0);
            // The handler removes itself, so only the first focus after a text change moves the
            // caret.
            IconTextEdit.Enter -= IconTextEdit_Enter;
            _isSubscribed = false;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DXCategory("Properties")]
        public RepositoryItemCustomIconTextEdit IconTextEditProperties {
            get {
                return IconTextEdit.Properties;
            }
        }
    }
}
