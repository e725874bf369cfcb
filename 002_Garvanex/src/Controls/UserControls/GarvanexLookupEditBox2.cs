/*
 * A captioned editor box that places a lookup editor in the label layout inherited from
 * DetailedLabel, with a caption above it and a grey description below. The editor is exposed for
 * code through LookUpEdit. Its maximum size and its repository properties are forwarded so the
 * designer can edit them directly on the box.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.BaseUserControls;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Editors;
using Garvanex.Controls.Helpers;
using DevExpress.XtraEditors;
using Garvanex.Infrastructure.Annotations;

namespace Garvanex.Controls.UserControls {
    /// <summary>
    /// <see cref="GarvanexLookupEditBox"/>.
    /// </summary>
    [SuppressMessage("ReSharper", "LocalizableElement")]
    public class GarvanexLookupEditBox2 : DetailedLabel {
        private IContainer components;
        private GarvanexLookupEdit _garvanexLookupEdit;

        /// <summary>
        /// Inicjalizuje obiekt.
        /// </summary>
        public GarvanexLookupEditBox2() {
            InitializeComponent();
        }

        /// <summary>
        /// The designer does not serialize the editor itself; its settings are stored through
        /// LookUpEditProperties and EditMaximumSize instead.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GarvanexLookupEdit LookUpEdit {
            get {
                return _garvanexLookupEdit;
            }
        }

        /// <summary>
        /// A size of 0,0 means no maximum in Windows Forms, so the designer leaves the default
        /// unwritten.
        /// </summary>
        [UsedImplicitly]
        [Category("Appearance")]
        [DefaultValue("0,0")]
        public Size EditMaximumSize {
            get {
                return _garvanexLookupEdit.MaximumSize;
            }
            set {
                _garvanexLookupEdit.MaximumSize = value;
            }
        }

        [DXCategory("Properties")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GarvanexRepositoryItemLookUpEdit LookUpEditProperties {
            get {
                return _garvanexLookupEdit.Properties;
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AutoHeight is off and the minimum height is 30, so the editor keeps a fixed 30-pixel
        /// height. Each SetChildIndex call moves a control to the front, which leaves the order
        /// description, editor, caption.
        /// </summary>
        private void InitializeComponent() {
            _garvanexLookupEdit = new GarvanexLookupEdit();
            ((ISupportInitialize)(_garvanexLookupEdit.Properties)).BeginInit();
            SuspendLayout();

            _descriptionLabel.GarvanexControlProperties.ControlStyle = ControlStyleKind.AutoHeightLabelStyle;
            _descriptionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = StyleControllers.Style.DescriptionGray;
            _descriptionLabel.Location = new Point(0, 60);
            _descriptionLabel.Size = new Size(390, 15);

            _captionLabel.Appearance.Font = new Font("Segoe UI", 11.25F);
            _captionLabel.GarvanexControlProperties.ControlStyle = ControlStyleKind.DefaultEditor;
            _captionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = StyleControllers.Style.EditorCaption;

            _garvanexLookupEdit.GarvanexControlProperties.ControlStyle = ControlStyleKind.DefaultEditor;
            _garvanexLookupEdit.GarvanexControlProperties.UiStyleConrtollerStyle = StyleControllers.Style.Editor;
            _garvanexLookupEdit.Dock = DockStyle.Top;
            _garvanexLookupEdit.Location = new Point(0, 30);
            _garvanexLookupEdit.MinimumSize = new Size(0, 30);
            _garvanexLookupEdit.Name = "_garvanexLookupEdit";
            _garvanexLookupEdit.Properties.AutoHeight = false;
            _garvanexLookupEdit.Size = new Size(390, 30);
            _garvanexLookupEdit.TabIndex = 12;

            AutoScaleMode = AutoScaleMode.Inherit;
            Controls.Add(_garvanexLookupEdit);
            Name = "GarvanexLookupEditBox2";
            Size = new Size(390, 113);
            Controls.SetChildIndex(_captionLabel, 0);
            Controls.SetChildIndex(_garvanexLookupEdit, 0);
            Controls.SetChildIndex(_descriptionLabel, 0);
            ((ISupportInitialize)(_garvanexLookupEdit.Properties)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
