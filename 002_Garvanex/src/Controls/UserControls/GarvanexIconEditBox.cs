using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.BaseUserControls;
using Garvanex.Controls.Editors.CustomIconTextEdit;
using Garvanex.Infrastructure.Annotations;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.UserControls
{
    /// <summary>
    /// The control includes control <see cref="GarvanexIconTextEditButton"/> and <see cref="DetailedLabel"/>.
    /// </summary>
    public partial class GarvanexIconEditBox : DetailedLabel
    {
        #region Fields
        /// <summary>
        /// False by default, so GetPreferredSize uses the base calculation.
        /// </summary>
        private bool _overridePreferredSize;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the button text.
        /// </summary>
        [Category("Appearance"), UsedImplicitly, Localizable(true)]
        public string ButtonText
        {
            get
            {
                return this._garvanexIconTextEditButton.ButtonText;
            }
            set
            {
                this._garvanexIconTextEditButton.ButtonText = value;
            }
        }

        /// <summary>
        /// Gets the <see cref="GarvanexIconTextEditButton"/> representing the control.
        /// </summary>
        public GarvanexIconTextEditButton GarvanexIconTextEditButton
        {
            get
            {
                return _garvanexIconTextEditButton;
            }
        }

        /// <summary>
        /// Gets or sets the maximum size for edit object.
        /// </summary>
        [Category("Appearance"), UsedImplicitly, DefaultValue("0,0")]
        public Size EditMaximumSize
        {
            // Caps the read-only icon edit only. GetPreferredSize reads its width when
            // OverridePreferredSize is on.
            get
            {
                return this._garvanexIconTextEditButton.IconTextEdit.MaximumSize;
            }
            set
            {
                this._garvanexIconTextEditButton.IconTextEdit.MaximumSize = value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum size for <see cref="GarvanexIconTextEditButton"/>.
        /// </summary>
        [Category("Appearance"), UsedImplicitly, DefaultValue("0,0")]
        public Size IconTextEditButtonMaximumSize
        {
            // Caps the whole edit-and-button control, not the edit alone.
            get
            {
                return this._garvanexIconTextEditButton.MaximumSize;
            }
            set
            {
                this._garvanexIconTextEditButton.MaximumSize = value;
            }
        }

        /// <summary>
        /// Gets the properties of <see cref="CustomIconTextEdit"/> object.
        /// </summary>
        [DXCategory("Properties"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemCustomIconTextEdit IconTextEditProperties
        {
            get
            {
                return this._garvanexIconTextEditButton.IconTextEditProperties;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the button is visible.
        /// </summary>
        [Category("Appearance"), UsedImplicitly]
        public bool IsButtonVisible
        {
            get
            {
                return this._garvanexIconTextEditButton.IsButtonVisible;
            }
            set
            {
                this._garvanexIconTextEditButton.IsButtonVisible = value;
            }
        }

        /// <summary>
        /// Gets or sets whether preferred size for this control should be overriden.
        /// If set to 'true', then preferred width is calculated basing on current <see cref="GarvanexIconTextEditButton"/> width
        /// (depending on <see cref="EditMaximumSize"/>) and <see cref="IconTextEditButtonMaximumSize"/>.
        /// This allows better custom usage of <see cref="GarvanexIconEditBox"/> in <see cref="TableLayoutPanel"/> or similar containers.
        /// </summary>
        [Category("Appearance"), UsedImplicitly, DefaultValue(false)]
        public bool OverridePreferredSize
        {
            get
            {
                return this._overridePreferredSize;
            }
            set
            {
                this._overridePreferredSize = value;
            }
        }
        #endregion

        #region Control Methods
        /// <summary>
        /// With OverridePreferredSize on, only the width is recomputed. The height always comes
        /// from the base calculation.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            if (!OverridePreferredSize)
            {
                return base.GetPreferredSize(proposedSize);
            }

            var baseSize = base.GetPreferredSize(proposedSize);
            // A zero maximum width means uncapped, so the edit's own preferred width is used
            // instead.
            var width = this._garvanexIconTextEditButton.IconTextEdit.MaximumSize.Width;
            if (width == 0)
            {
                width = this._garvanexIconTextEditButton.IconTextEdit.GetPreferredSize(new Size()).Width;
            }

            // If the edit also reports zero width, 380 is used as the fallback.
            if (width == 0)
            {
                width = 380;
            }
            // A hidden button adds nothing. A visible one adds its preferred width plus both side
            // margins.
            if (this.IsButtonVisible)
            {
                width += this._garvanexIconTextEditButton.SimpleButton.GetPreferredSize(new Size()).Width +
                         this._garvanexIconTextEditButton.SimpleButton.Margin.Horizontal;
            }
            // For example, an edit capped at 300 and a button 75 wide with margins 3 and 3, with
            // padding 0, give 300 + 75 + 6 = 381.
            width += this.Padding.Horizontal;
            var resultSize = new Size(width, baseSize.Height);

            return resultSize;
        }
        #endregion
        #region Constructors
		/// <summary>
        /// Initializes a new instance of the <see cref="GarvanexIconEditBox"/> class.
        /// </summary>
        public GarvanexIconEditBox()
        {
            // The designer sets the button text to "Change...", makes the edit read-only, and lets
            // the control grow and shrink with a minimum height of 30.
            this.InitializeComponent();
            
        }
        #endregion
    }
}
