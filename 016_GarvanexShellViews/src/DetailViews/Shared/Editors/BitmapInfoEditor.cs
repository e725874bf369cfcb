/*
 * A user control that shows the icon of a BitmapInfoUiProperties object as an HTML image in a
 * label, beside a button. The label is tinted with that object's IconColor. As in the other
 * editor, 16x16 bitmaps from the shared cache feed the label's images. A button click, or a
 * double-click on the label or the table, runs Edit. Edit lets Common.Utils.SelectBuiltInIcon
 * change the id, writes the new id into the held object, redraws and raises EditValueChanged.
 */
using System;
using System.Drawing;
using System.Linq;
using Garvanex.Controls;
using Garvanex.Controls.Controls;
using Garvanex.Controls.CustomRepositoryItem;
using Garvanex.Infrastructure.Tools;
using Garvanex.Infrastructure.Utililities;
using DevExpress.Utils;

namespace Garvanex.Shell.Views.DetailViews.Shared.Editors {
    public partial class BitmapInfoEditor: GarvanexXtraUserControl, IEditValue {
        private BitmapInfoUiProperties _value;

        public BitmapInfoEditor() {
            InitializeComponent();
            {
                var imageCollection = new ImageCollection() { ImageSize = new Size(16, 16) };
                foreach (var bitmapInfo in UiGlobals.BitmapCache.Where(
                    x => x.Value.Size == imageCollection.ImageSize)) {
                    imageCollection.AddImage(bitmapInfo.Value, bitmapInfo.Key);
                }
                _label.HtmlImages = imageCollection;
            }
            _garvanexSimpleButton.Click += SimpleButton_Click;
            _label.DoubleClick += BitmapInfoEditor_DoubleClick;
            _table.DoubleClick += _table_DoubleClick;
        }

        public object EditValue {
            get {
                return _value;
            }
            set {
                // The object is held by reference, not copied, so Edit changes IconId on the
                // caller's own instance. A value of any other type becomes null.
                _value = value as BitmapInfoUiProperties;
                UpdateControl();
            }
        }

        public event EventHandler EditValueChanged;
        protected virtual void OnEditValueChanged() {
            EventHandler handlers = EditValueChanged;
            if(handlers != null)
                handlers(this, EventArgs.Empty);
        }

        void _table_DoubleClick(object sender, System.EventArgs e) {
            Edit();
        }

        private void BitmapInfoEditor_DoubleClick(object sender, EventArgs e) {
            Edit();
        }

        private void Edit() {
            // With no value there is nothing to edit. This editor has no read-only switch, so a
            // non-null value can always be edited.
            if(_value == null)
                return;
            string iconId = _value.IconId;
	        if(!Common.Utils.SelectBuiltInIcon(ref iconId))
		        return;
	        _value.IconId = iconId;
            UpdateControl();
            OnEditValueChanged();
        }

        private void SimpleButton_Click(object sender, System.EventArgs e) {
            Edit();
        }

        private void UpdateControl() {
            // A null value shows an empty label, white text on a white background.
            if(_value == null) {
                _label.BackColor = Color.White;
                _label.ForeColor = Color.White;
                _label.Text = null;
            }
            else {
                var perceivedBrightness = ColorTools.GetPerceivedBrightness(_value.IconColor);
                // A colour whose perceived brightness is above 245 would barely show on white, so
                // it gets a grey background instead. For example, pure white icons fall into this
                // case.
                _label.BackColor = perceivedBrightness > 245
                                       ? Color.FromArgb(110, 113, 114)
                                       : Color.White;
                _label.ForeColor = _value.IconColor;
                _label.Text = DxHtmlTools.AppendImageTag(null, _value.IconId, DxHtmlTools.ImageVerticalAlignment.Center);
            }
        }
    }
}
