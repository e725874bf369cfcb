/*
 * A header strip with a caption label, a search box, a panel for extra controls, a coloured stripe
 * and a separator line. HeaderMode chooses which of these show and which caption style applies,
 * and IsFormHeader chooses between a coloured band and the separator line. Changing either
 * property runs UpdateStyle and then UpdateLayout, and the Load handler runs the same pair once.
 * UpdateLayout always ends by raising Changed. Layout hosts see a height equal to the top panel's
 * height, plus the line's height when the line is visible.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Editors;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.Controls;
using Garvanex.Designers;
using Garvanex.Infrastructure.Ui;
using Garvanex.Infrastructure.Validation;
using DevExpress.Utils.Controls;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.UserControls
{
    [Designer(typeof( PanelHolderDesigner))]
    public partial class GarvanexViewHeaderControl : XtraUserControl, IXtraResizableControl, IPanelHolder
    {
        #region Private fields
        /// <summary>
        /// Starts as CaptionLookup, the enum's first member, which matches the DefaultValue on
        /// HeaderMode.
        /// </summary>
        private ViewHeaderControlMode _mode;
        #endregion

        #region Enums

        /// <summary>
        /// Only the first eight members are tested in UpdateStyle and UpdateLayout. Any other value
        /// shows the caption and button panel, hides the search box and stripe, and keeps the
        /// caption's previous style controller.
        /// </summary>
        public enum ViewHeaderControlMode
        {
            CaptionLookup,
            Caption,
            Lookup,
            StripeHeading,
            Heading,
            HeadingLookup,
            Stripe,
            StripeHeadingLookup,
            AcceptCancel,
            Add,
            All,
            Banner,
            Close,
            Compact,
            DetailView,
            Double,
            Form,
            HeaderAndLine,
            HeaderCaptionAndDescription,
            Normal,
            Notify,
            Object,
            OkCancel,
            OkCancelHelp,
            OneLine,
            OnlyHintZone,
            ReadOnly,
            Simple,
            Standard,
            SubHeader,
            TableHeader,
            Title,
            TitleAndImage,
            TitleAndLogo,
            TitleAndToolsAreaLeaveRightSpace,
            Titlebar,
            ViewHeader,
            WithSelector,
            Wizard
        }
        #endregion

        #region Constructor

        public GarvanexViewHeaderControl()
        {
            InitializeComponent();
            // Styling is deferred to Load because, outside design mode, UpdateStyle returns
            // immediately until the control's handle exists.
            this.Load += new EventHandler(GarvanexViewHeaderControl_Load);

        }

        #endregion

        #region Public properties

        [DefaultValue(ViewHeaderControlMode.CaptionLookup)]
        [Garvanex.Infrastructure.Annotations.UsedImplicitly]
        public ViewHeaderControlMode HeaderMode
        {
            get
            {
                return _mode;
            }
            set
            {
                // Setting the current value again returns early, so no restyle, relayout or
                // Changed event happens.
                if(_mode != value)
                {
                    _mode = value;

                    UpdateStyle();
                    UpdateLayout();
                }
            }
        }

        [Bindable(true)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Localizable(true)]
        [Garvanex.Infrastructure.Annotations.UsedImplicitly]
        public override string Text
        {
            // The text lives on the caption label, so reading or setting the header's Text goes
            // straight to it.
            get { return _captionLabel.Text; }
            set { _captionLabel.Text = value; }
        }

        public GarvanexLine Line 
        { 
            get { return _headerLine; } 
        }

        public GarvanexSearchControl SearchControl
        {
            get { return _search; }
        }

        private bool _isFormHeader = true;
        [Category("Appearance")]
        [Garvanex.Infrastructure.Annotations.UsedImplicitly]
        public bool IsFormHeader
        {
            get
            {
                return _isFormHeader;
            }
            set
            {
                if (_isFormHeader != value)
                {
                    _isFormHeader = value;
                    UpdateStyle();
                    UpdateLayout();
                }
            }
        }

        #endregion

        #region Private methods

        private void GarvanexViewHeaderControl_Load(object sender, EventArgs e)
        {
            // Subscribing here rather than in the constructor means caption resizes that happen
            // before Load do not trigger a relayout.
            this._captionLabel.SizeChanged += _captionLabel_SizeChanged;

            UpdateStyle();
            UpdateLayout();
        }

        /// <summary>
        /// Sets the appropriate caption style and colors for the controls
        /// </summary>
        private void UpdateStyle()
        {
            // Before the handle exists at runtime, property setters only store values and the Load
            // handler applies them later.
            if (!this.IsDesignMode() && !IsHandleCreated)
            {
                return;
            }

            _search.StyleController = Helpers.Ui.StyleControllers[StyleControllers.Style.Editor];
            if (_mode == ViewHeaderControlMode.Caption || _mode == ViewHeaderControlMode.CaptionLookup)
            {
                _captionLabel.StyleController = Helpers.Ui.StyleControllers[StyleControllers.Style.Heading1];
            }

            if (_mode == ViewHeaderControlMode.Heading || _mode == ViewHeaderControlMode.HeadingLookup || _mode == ViewHeaderControlMode.StripeHeading || _mode == ViewHeaderControlMode.StripeHeadingLookup)
            {
                _captionLabel.StyleController = Helpers.Ui.StyleControllers[StyleControllers.Style.Heading2];
            }

            // StripeHeading is excluded, so that mode always gets the separator line and default
            // colours, even in a form header.
            if (_isFormHeader && _mode != ViewHeaderControlMode.StripeHeading)
            {
                _headerLine.Visible = false;
                _topPanel.Appearance.BackColor = UiGlobals.HeaderBackColor;
                _topPanel.Appearance.Options.UseBackColor = true;
                _captionLabel.Appearance.ForeColor = UiGlobals.HeaderForeColor;
                _captionLabel.Appearance.Options.UseForeColor = true;
            }
            else
            {
                // Clearing the Use flags makes the label and panel fall back to their default
                // appearance instead of the header colours.
                _captionLabel.Appearance.Options.UseForeColor = false;
                _topPanel.Appearance.Options.UseBackColor = false;
                _headerLine.Visible = true;
            }

            _stripe.BackColor = UiGlobals.HeaderBackColor;

            // Selectable follows the search box's visibility, which UpdateLayout sets. Callers run
            // this method first, so the value reflects the last layout pass.
            SetStyle(System.Windows.Forms.ControlStyles.Selectable, _search.Visible);
        }

        /// <summary>
        /// Sets the appropriate layout based on the header mode
        /// </summary>
        private void UpdateLayout()
        {
            SuspendLayout();

            // For example, Lookup shows only the search box: it and its panel fill the width, and
            // the caption and button panel are hidden. Stripe hides the whole table and leaves
            // only the 5-pixel stripe.
            _search.Visible = _mode == ViewHeaderControlMode.CaptionLookup || _mode == ViewHeaderControlMode.Lookup || _mode == ViewHeaderControlMode.HeadingLookup || _mode == ViewHeaderControlMode.StripeHeadingLookup;
            _captionLabel.Visible = _mode != ViewHeaderControlMode.Stripe && _mode != ViewHeaderControlMode.Lookup;
            _controlPanel.Visible = _mode != ViewHeaderControlMode.Lookup;
            _innerPanel.Dock = _mode == ViewHeaderControlMode.Lookup ? DockStyle.Fill : DockStyle.Right;
            _stripe.Visible = _mode == ViewHeaderControlMode.Stripe || _mode == ViewHeaderControlMode.StripeHeading || _mode == ViewHeaderControlMode.StripeHeadingLookup;
            _topTableLayout.Visible = _mode != ViewHeaderControlMode.Stripe;
            _search.Dock = _mode == ViewHeaderControlMode.Lookup ? DockStyle.Fill : DockStyle.Right;
            _stripe.Height = 5;

            // force filling out space in design mode
            if (this.IsDesignMode() && !_controlPanel.Visible)
            {
                _controlPanel.AutoSize = true;
                _controlPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            }

            // Changed is raised after layout resumes, so listeners that read the new sizes see
            // them already applied.
            ResumeLayout();
            OnChanged();
        }

        private void _captionLabel_SizeChanged(object sender, EventArgs e)
        {
            UpdateLayout();
        }

        #endregion

        public override Size GetPreferredSize(Size proposedSize)
        {
            // The proposed width is kept. The height is the top panel plus a visible line, for
            // example 55 + 1 = 56, or 55 when a form header hides the line.
            return new Size(proposedSize.Width,
                this._topPanel.Height + (this._headerLine.Visible ? this._headerLine.Height : 0));
        }

        #region IPanelHolder Members

        Panel IPanelHolder.Panel
        {
            get { return this.ControlPanel; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Panel ControlPanel
        {
            get { return this._controlPanel; }
        }

        #endregion

        #region IXtraResizableControl Members

        public Size MinSize
        {
            // MinSize and MaxSize are equal, which pins the height to the top panel's. Unlike
            // GetPreferredSize, they leave out the separator line.
            get { return new Size(0, _topPanel.Height); }
        }

        public Size MaxSize
        {
            get { return new Size(0, _topPanel.Height); }
        }

        public bool IsCaptionVisible
        {
            get { return false; }
        }

        /// <summary>Whether the panel that hosts the extra controls (buttons) shows.</summary>
        [DefaultValue(true)]
        public bool IsButtonPanelVisible
        {
            // UpdateLayout reassigns this visibility on every pass, so a value set here lasts only
            // until the next mode change, IsFormHeader change or caption resize.
            get { return _controlPanel.Visible; }
            set { _controlPanel.Visible = value; }
        }

        #endregion

        #region Event Handlers

        public event EventHandler Changed;
        protected virtual void OnChanged()
        {
            // The delegate is copied first so an unsubscribe between the null check and the call
            // cannot cause a null invocation.
            var handler = Changed;
            if (handler != null) { handler(this, EventArgs.Empty); }
        }

        #endregion
    }
}
