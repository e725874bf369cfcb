/*
 * A user control that shows one icon id as an HTML image inside a label, with a button beside it.
 * The constructor loads the 16x16 bitmaps from the shared bitmap cache into the label's image
 * collection, so the label's markup can draw them. A button click, or a double-click on the label
 * or the table, runs Edit. Edit asks Common.Utils.SelectBuiltInIcon for a new id and, only when
 * that call returns true, stores the id, redraws through UpdateControl and raises
 * EditValueChanged. Setting EditValue, IsReadOnly or ShowButton only redraws the control.
 */
using System;
using System.Linq;
using Garvanex.Controls.Controls;
using Garvanex.Controls.CustomRepositoryItem;
using Garvanex.Infrastructure.Tools;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace Garvanex.Shell.Views.DetailViews.Map.Editors {
    public partial class DynamicIconEditor: GarvanexXtraUserControl, IEditValue {
        #region Fields
        protected GarvanexSimpleButton _garvanexSimpleButton;
        protected GarvanexLabel _label;
        protected Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
        private string _iconId;
        private bool _isReadOnly;
        private bool _showButton = true;
        #endregion //Fields

        #region Constructors

        public DynamicIconEditor() {
            InitializeComponent();
            {
                // Only cached bitmaps whose size equals this 16x16 are added, each under its cache
                // key, so an id whose bitmap has another size finds no image in the label.
                var imageCollection = new ImageCollection() { ImageSize = new System.Drawing.Size(16, 16) };
                foreach(var bitmapInfo in Garvanex.Controls.UiGlobals.BitmapCache.Where(
                    x => x.Value.Size == imageCollection.ImageSize)) {
                    imageCollection.AddImage(bitmapInfo.Value, bitmapInfo.Key);
                }
                _label.HtmlImages = imageCollection;
            }
            _garvanexSimpleButton.Click += SimpleButton_Click;
            _label.DoubleClick += DynamicIconEditor_DoubleClick;
            _table.DoubleClick += _table_DoubleClick;
        }

        #endregion //Constructors

        #region Properties
        /// <summary>
        /// When true, Edit returns at once and UpdateControl disables the button. Assigning the
        /// value already held skips the redraw.
        /// </summary>
        public bool IsReadOnly {
            get { return _isReadOnly; }
            set {
                if (_isReadOnly == value)
                    return;
                _isReadOnly = value;
                UpdateControl();
            }
        }

        public bool ShowButton {
            get { return _showButton; }
            set {
                if (_showButton == value)
                    return;
                _showButton = value;
                UpdateControl();
            }
        }


        #endregion //Properties

        #region Methods
        /// <summary>
        /// Any value that is not a string is stored as null. Setting this property redraws but
        /// never raises EditValueChanged; only a successful Edit does.
        /// </summary>
        public object EditValue {
            get { return _iconId; }
            set {
                _iconId = value as string;
                UpdateControl();
            }
        }

        public event EventHandler EditValueChanged;
        protected virtual void OnEditValueChanged() {
            EventHandler handlers = EditValueChanged;
            if(handlers != null)
                handlers(this, EventArgs.Empty);
        }

        void _table_DoubleClick(object sender, EventArgs e) {
            Edit();
        }

        private void DynamicIconEditor_DoubleClick(object sender, EventArgs e) {
            Edit();
        }

        private void Edit() {
            if(IsReadOnly)
                return;
            // A local copy goes in by ref, so _iconId changes only when SelectBuiltInIcon returns
            // true and a cancelled pick leaves it as it was.
            string builtInIconId = _iconId;
            if(Common.Utils.SelectBuiltInIcon(ref builtInIconId)) {
                _iconId = builtInIconId;
                UpdateControl();
                OnEditValueChanged();
            }
        }

        #endregion //Methods

        #region Event Handlers
        private void SimpleButton_Click(object sender, EventArgs e) {
            Edit();
        }

        private void UpdateControl() {
            // Visibility follows ShowButton and Enabled follows IsReadOnly separately, so a
            // read-only editor can still show the button, disabled.
            _garvanexSimpleButton.Visible = ShowButton;
            _garvanexSimpleButton.Enabled = !_isReadOnly;
            _label.Text = DxHtmlTools.AppendImageTag(null, _iconId, DxHtmlTools.ImageVerticalAlignment.Center);
        }
        #endregion //Event Handlers
    }
}
