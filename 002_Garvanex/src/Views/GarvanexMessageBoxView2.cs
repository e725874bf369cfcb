/*
 * Shows a message box whose header, image, detail text, style and up to three buttons come from a
 * GarvanexMessageBoxViewModel. BindViewModel connects controls to view-model properties and
 * commands, and UnbindViewModel clears all of those bindings. Each button passes its own index (0,
 * 1 or 2) as the command parameter, and GetButton maps the view model's default and cancel indices
 * back to those same buttons. The detail text sits in a scrollable area that starts hidden.
 * Clicking the more button toggles the area, and the VisibleChanged handler then sets the more
 * button's caption and clamps the area's height. When ShowExpandButton is false, the setter shows
 * the details directly instead.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities.Controls;
using DevExpress.XtraEditors;
using Garvanex.Properties;

namespace Garvanex.Views
{
    public class GarvanexMessageBoxView2 : GarvanexXtraView, IDialogView
    {
        /// <summary>
        /// Owns the popup menu and bar manager that are created with it, and Dispose releases them
        /// through it.
        /// </summary>
        private IContainer components;
        private Garvanex.Controls.UserControls.GarvanexStripe _stripe;
        private GarvanexPanel _panel;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
        private Garvanex.Controls.UserControls.GarvanexViewFooterControl _footer;
        protected internal Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _bottomTableLayout;
        protected Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel RightCommandPanel;
        protected GarvanexSimpleButton _button1;
        protected GarvanexSimpleButton _button2;
        private GarvanexLabel _header;
        protected GarvanexSimpleButton _button3;
        private Garvanex.Controls.UserControls.GarvanexSimpleInfoImageButton _simpleInfo;
        private GarvanexScrollableControl _scrollable;
        private GarvanexLabel _info;
        protected GarvanexSimpleButton _more;
        private DevExpress.XtraBars.PopupMenu _infoMenu;
        private DevExpress.XtraBars.BarButtonItem _copyToClipbard;
        private DevExpress.XtraBars.BarManager _barManager;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;

        public GarvanexMessageBoxView2()
        {
            InitializeComponent();
            ViewModelType = typeof(GarvanexMessageBoxViewModel);

            // The detail area starts hidden, so the details are revealed only by the more button
            // or by setting ShowExpandButton to false.
            _scrollable.VisibleChanged += _scrollable_VisibleChanged;
            _scrollable.AutoSize = true;
            _scrollable.Visible = false;
            _more.Click += _more_Click;
        }

        public GarvanexMessageBoxViewModel GarvanexMessageBoxViewModel
        {
            get { return (GarvanexMessageBoxViewModel) ViewModel; }
        }

        public bool ShowExpandButton
        {
            get { return _showExpandButton; }
            set
            {
                // SetField returns false when the value is unchanged, and then the visibility
                // update and redraw are skipped.
                if (!PropertyChangedNotifier.SetField(ref _showExpandButton, value))
                {
                    return;
                }
                using (this.NoRedraw())
                {
                    // For example, ShowExpandButton false with Info "Disk full" shows the area.
                    // Blank or whitespace Info keeps it hidden whatever the flag is.
                    _scrollable.Visible =
                        !_showExpandButton
                        && !string.IsNullOrWhiteSpace(_info.Text);
                }
            }
        }

        /// <summary>
        /// The default of true keeps the details collapsed behind the more button.
        /// </summary>
        private bool _showExpandButton = true;

        IDialogViewModel IDialogView.DialogViewModel { get { return (IDialogViewModel) ViewModel; } }

        public IButtonControl AcceptButton
        {
            // The view never provides an accept button, whatever the view model holds.
            get { return null; }
        }

        public IButtonControl CancelButton
        {
            get
            {
                // Before binding there is no view model to read, so null is returned. Afterwards a
                // negative CancelButtonIndex also gives null through GetButton.
                return IsBound
                    ? GetButton(GarvanexMessageBoxViewModel.CancelButtonIndex)
                    : null;
            }
        }

        private void _scrollable_VisibleChanged(object sender, System.EventArgs e)
        {
            using (this.NoRedraw())
            {
                _more.Text = _scrollable.Visible
                    ? Resources.GarvanexMessageBoxView2_Visible_Text
                    : Resources.GarvanexMessageBoxView2_NonVisible_Text;
                // The height is set only when the area is shown. A bound of 0 counts as unset, so
                // only positive minimum and maximum heights are applied.
                if (_scrollable.Visible)
                {
                    // With the designer bounds of 100 and 300, a 21-pixel label gives 100, a
                    // 450-pixel label gives 300, and a 180-pixel label stays 180.
                    var height = _info.Height;
                    if (_scrollable.MinimumSize.Height > 0 && _scrollable.MinimumSize.Height > height)
                    {
                        height = _scrollable.MinimumSize.Height;
                    }
                    if (_scrollable.MaximumSize.Height > 0 && _scrollable.MaximumSize.Height < height)
                    {
                        height = _scrollable.MaximumSize.Height;
                    }
                    _scrollable.Height = height;
                }
            }
        }

        private void _more_Click(object sender, System.EventArgs e)
        {
            using (this.NoRedraw())
            {
                // Changing Visible raises VisibleChanged, which updates the caption and height.
                _scrollable.Visible = !_scrollable.Visible;
            }
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            var size = base.GetPreferredSize(proposedSize);
            // Only the height follows content. The width is pinned to the designed 571 pixels.
            return new Size(571, size.Height);
        }

        private SimpleButton GetButton(int index)
        {
            if (index >= 0)
            {
                // Indices 0 to 2 map to the three buttons in footer order. An index above 2 throws
                // IndexOutOfRangeException.
                return new[] { _button1, _button2, _button3 }[index];
            }
            return null;
        }

        protected override void BindViewModel()
        {
            ControlBindings.AddBinding(_panel, x => x.ContentImage, GarvanexMessageBoxViewModel, x => x.Image);
            ControlBindings.AddBinding(_header, x => x.Text, GarvanexMessageBoxViewModel, x => x.Header);
            ControlBindings.AddBinding(_info, x => x.Text, GarvanexMessageBoxViewModel, x => x.Info);
            ControlBindings.AddCommandBinding(_simpleInfo, GarvanexMessageBoxViewModel.InfoCommand);

            // This is recomputed whenever Info changes and reads the current _showExpandButton.
            // The more button appears only when expansion is allowed and the text is not blank.
            ControlBindings.AddActionBinding(this, GarvanexMessageBoxViewModel, x => x.Info,
                (view2, model) => { _more.Visible = _showExpandButton && !string.IsNullOrWhiteSpace(model.Info); });
            ControlBindings.AddActionBinding(this, GarvanexMessageBoxViewModel, x => x.Mode, (view, model) =>
            {
                // Warning gets the warning stripe and header style. Every other mode falls back to
                // the defaults.
                switch (model.Mode)
                {
                    case GarvanexMessageBoxViewModel.MessageBoxMode.Warning:
                        _stripe.StripeKind = Garvanex.Controls.UserControls.StripeKind.Warning;
                        _header.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Heading2Warning;
                        break;
                    default:
                        _stripe.StripeKind = Garvanex.Controls.UserControls.StripeKind.Default;
                        _header.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Heading2;
                        break;
                }
            });

            // A single command serves all buttons, and the parameter tells it which one was
            // pressed. These indices match GetButton and the view model's button indices.
            ControlBindings.AddParameterizedCommandBinding(_button1, GarvanexMessageBoxViewModel.Command, BindingOptions.WithParameter, 0);
            ControlBindings.AddParameterizedCommandBinding(_button2, GarvanexMessageBoxViewModel.Command, BindingOptions.WithParameter, 1);
            ControlBindings.AddParameterizedCommandBinding(_button3, GarvanexMessageBoxViewModel.Command, BindingOptions.WithParameter, 2);

            ControlBindings.AddBinding(_button1, x => x.Text, GarvanexMessageBoxViewModel, x => x.Command1Text);
            ControlBindings.AddBinding(_button2, x => x.Text, GarvanexMessageBoxViewModel, x => x.Command2Text);
            ControlBindings.AddBinding(_button3, x => x.Text, GarvanexMessageBoxViewModel, x => x.Command3Text);
            // Focuses the default button. A negative index gives null and clears the active
            // control.
            ControlBindings.AddActionBinding(this, GarvanexMessageBoxViewModel, x => x.DefaultButtonIndex, (view, model) => { ActiveControl = GetButton(GarvanexMessageBoxViewModel.DefaultButtonIndex); });
        }

        protected override void UnbindViewModel()
        {
            ControlBindings.Clear();
        }

        private void _copyToClipbard_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Copies the label's full text, not a selection.
            Clipboard.SetText(_info.Text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Column 1 of the main table stacks the header, the detail area and the more button. The
        /// info button in column 2 starts hidden. The three buttons sit in a non-wrapping flow
        /// panel in the footer, and the bar manager supplies the right-click copy menu on the
        /// detail label.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            _panel = new GarvanexPanel();
            _table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            _simpleInfo = new Garvanex.Controls.UserControls.GarvanexSimpleInfoImageButton();
            _header = new GarvanexLabel();
            _scrollable = new GarvanexScrollableControl();
            _info = new GarvanexLabel();
            _more = new GarvanexSimpleButton();
            _footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
            _bottomTableLayout = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            RightCommandPanel = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            _button1 = new GarvanexSimpleButton();
            _button2 = new GarvanexSimpleButton();
            _button3 = new GarvanexSimpleButton();
            _stripe = new Garvanex.Controls.UserControls.GarvanexStripe();
            _infoMenu = new DevExpress.XtraBars.PopupMenu(components);
            _barManager = new DevExpress.XtraBars.BarManager(components);
            barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            _copyToClipbard = new DevExpress.XtraBars.BarButtonItem();
            ((ISupportInitialize) _panel).BeginInit();
            _panel.SuspendLayout();
            _table.SuspendLayout();
            _scrollable.SuspendLayout();
            _footer.Panel.SuspendLayout();
            _footer.SuspendLayout();
            _bottomTableLayout.SuspendLayout();
            RightCommandPanel.SuspendLayout();
            ((ISupportInitialize) _infoMenu).BeginInit();
            ((ISupportInitialize) _barManager).BeginInit();
            SuspendLayout();
            // 
            // _panel
            // 
            _panel.AutoSize = true;
            _panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            _panel.ContentImage = Images.bg_150_alert;
            _panel.ContentImageAlignment = ContentAlignment.TopLeft;
            _panel.ContentImageOffset = new Point(-25, 15);
            _panel.Controls.Add(_table);
            _panel.Controls.Add(_footer);
            _panel.Dock = DockStyle.Fill;
            _panel.Location = new Point(0, 5);
            _panel.Margin = new Padding(0);
            _panel.Name = "_panel";
            _panel.Size = new Size(571, 316);
            _panel.TabIndex = 1;
            // 
            // _table
            // 
            _table.AutoSize = true;
            _table.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _table.BackColor = Color.Transparent;
            _table.ColumnCount = 4;
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            _table.ColumnStyles.Add(new ColumnStyle());
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50F));
            _table.Controls.Add(_simpleInfo, 2, 1);
            _table.Controls.Add(_header, 1, 1);
            _table.Controls.Add(_scrollable, 1, 2);
            _table.Controls.Add(_more, 1, 4);
            _table.Dock = DockStyle.Fill;
            _table.Location = new Point(0, 0);
            _table.Name = "_table";
            _table.RowCount = 6;
            _table.RowStyles.Add(new RowStyle(SizeType.Absolute, 50F));
            _table.RowStyles.Add(new RowStyle());
            _table.RowStyles.Add(new RowStyle());
            _table.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            _table.RowStyles.Add(new RowStyle());
            _table.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            _table.Size = new Size(571, 255);
            _table.TabIndex = 0;
            // 
            // _simpleInfo
            // 
            _simpleInfo.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
            _simpleInfo.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.EditorCaption;
            _simpleInfo.DialogResult = DialogResult.None;
            _simpleInfo.Dock = DockStyle.Top;
            _simpleInfo.Location = new Point(500, 55);
            _simpleInfo.Margin = new Padding(0, 5, 0, 5);
            _simpleInfo.MinimumSize = new Size(0, 30);
            _simpleInfo.Name = "_simpleInfo";
            _simpleInfo.Size = new Size(21, 30);
            _simpleInfo.TabIndex = 6;
            _simpleInfo.Visible = false;
            // 
            // _header
            // 
            _header.AutoSizeMode = LabelAutoSizeMode.Vertical;
            _header.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
            _header.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Heading2;
            _header.Dock = DockStyle.Fill;
            _header.Location = new Point(105, 55);
            _header.Margin = new Padding(5);
            _header.MinimumSize = new Size(0, 30);
            _header.Name = "_header";
            _header.Size = new Size(390, 30);
            _header.TabIndex = 0;
            _header.Text = "_header";
            // 
            // _scrollable
            // 
            _scrollable.Controls.Add(_info);
            _scrollable.Dock = DockStyle.Top;
            _scrollable.Location = new Point(100, 90);
            _scrollable.Margin = new Padding(0);
            _scrollable.MaximumSize = new Size(0, 300);
            _scrollable.MinimumSize = new Size(0, 100);
            _scrollable.Name = "_scrollable";
            _scrollable.Size = new Size(400, 100);
            _scrollable.TabIndex = 7;
            _scrollable.TabStop = false;
            // 
            // _info
            // 
            _info.AutoSizeMode = LabelAutoSizeMode.Vertical;
            _info.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.AutoHeightLabelStyle;
            _info.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Default;
            _info.Dock = DockStyle.Top;
            _info.Location = new Point(0, 0);
            _info.Margin = new Padding(5, 15, 5, 5);
            _info.Name = "_info";
            _info.Padding = new Padding(0, 1, 0, 1);
            _barManager.SetPopupContextMenu(_info, _infoMenu);
            _info.Size = new Size(400, 21);
            _info.TabIndex = 1;
            _info.Text = "_info";
            // 
            // _more
            // 
            _more.AutoSize = true;
            _more.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
            _more.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
            _more.Location = new Point(100, 205);
            _more.Margin = new Padding(0, 15, 0, 0);
            _more.MinimumSize = new Size(100, 30);
            _more.Name = "_more";
            _more.Padding = new Padding(10, 0, 10, 0);
            _more.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            _more.Size = new Size(100, 30);
            _more.TabIndex = 8;
            _more.Text = "More ...";
            // 
            // _footer
            // 
            _footer.AutoSize = true;
            _footer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _footer.Dock = DockStyle.Bottom;
            _footer.Location = new Point(0, 255);
            _footer.Name = "_footer";
            // 
            // _footer.Panel
            // 
            _footer.Panel.AutoSize = true;
            _footer.Panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _footer.Panel.BackColor = Color.WhiteSmoke;
            _footer.Panel.Controls.Add(_bottomTableLayout);
            _footer.Panel.Dock = DockStyle.Fill;
            _footer.Panel.Location = new Point(0, 1);
            _footer.Panel.Margin = new Padding(0);
            _footer.Panel.Name = "Panel";
            _footer.Panel.Size = new Size(571, 60);
            _footer.Panel.TabIndex = 1;
            _footer.Size = new Size(571, 61);
            _footer.TabIndex = 16;
            // 
            // _bottomTableLayout
            // 
            _bottomTableLayout.AutoSize = true;
            _bottomTableLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _bottomTableLayout.BackColor = Color.Transparent;
            _bottomTableLayout.ColumnCount = 2;
            _bottomTableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            _bottomTableLayout.ColumnStyles.Add(new ColumnStyle());
            _bottomTableLayout.Controls.Add(RightCommandPanel, 1, 0);
            _bottomTableLayout.Dock = DockStyle.Fill;
            _bottomTableLayout.Location = new Point(0, 0);
            _bottomTableLayout.Name = "_bottomTableLayout";
            _bottomTableLayout.RowCount = 1;
            _bottomTableLayout.RowStyles.Add(new RowStyle());
            _bottomTableLayout.Size = new Size(571, 60);
            _bottomTableLayout.TabIndex = 13;
            // 
            // RightCommandPanel
            // 
            RightCommandPanel.AutoSize = true;
            RightCommandPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            RightCommandPanel.Controls.Add(_button1);
            RightCommandPanel.Controls.Add(_button2);
            RightCommandPanel.Controls.Add(_button3);
            RightCommandPanel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelStyle1;
            RightCommandPanel.Dock = DockStyle.Bottom;
            RightCommandPanel.Location = new Point(211, 0);
            RightCommandPanel.Margin = new Padding(0);
            RightCommandPanel.Name = "RightCommandPanel";
            RightCommandPanel.Padding = new Padding(15, 10, 15, 10);
            RightCommandPanel.Size = new Size(360, 60);
            RightCommandPanel.TabIndex = 0;
            RightCommandPanel.WrapContents = false;
            // 
            // _button1
            // 
            _button1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _button1.AutoSize = true;
            _button1.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelOkCancelButtonStyle;
            _button1.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
            _button1.Location = new Point(20, 15);
            _button1.Margin = new Padding(5);
            _button1.MinimumSize = new Size(100, 30);
            _button1.Name = "_button1";
            _button1.Padding = new Padding(10, 0, 10, 0);
            _button1.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            _button1.Size = new Size(100, 30);
            _button1.TabIndex = 0;
            _button1.Text = "Yes";
            // 
            // _button2
            // 
            _button2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _button2.AutoSize = true;
            _button2.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelOkCancelButtonStyle;
            _button2.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
            _button2.Location = new Point(130, 15);
            _button2.Margin = new Padding(5);
            _button2.MinimumSize = new Size(100, 30);
            _button2.Name = "_button2";
            _button2.Padding = new Padding(10, 0, 10, 0);
            _button2.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            _button2.Size = new Size(100, 30);
            _button2.TabIndex = 1;
            _button2.Text = "No";
            // 
            // _button3
            // 
            _button3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _button3.AutoSize = true;
            _button3.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelOkCancelButtonStyle;
            _button3.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
            _button3.Location = new Point(240, 15);
            _button3.Margin = new Padding(5);
            _button3.MinimumSize = new Size(100, 30);
            _button3.Name = "_button3";
            _button3.Padding = new Padding(10, 0, 10, 0);
            _button3.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            _button3.Size = new Size(100, 30);
            _button3.TabIndex = 2;
            _button3.Text = "Cancel";
            // 
            // _stripe
            // 
            _stripe.AutoSize = true;
            _stripe.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _stripe.Dock = DockStyle.Top;
            _stripe.LineWidth = 5;
            _stripe.Location = new Point(0, 0);
            _stripe.Margin = new Padding(0);
            _stripe.Name = "_stripe";
            _stripe.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
            _stripe.Size = new Size(571, 5);
            _stripe.TabIndex = 0;
            // 
            // _infoMenu
            // 
            _infoMenu.LinksPersistInfo.AddRange(new[] { new DevExpress.XtraBars.LinkPersistInfo(_copyToClipbard) });
            _infoMenu.Manager = _barManager;
            _infoMenu.Name = "_infoMenu";
            // 
            // _barManager
            // 
            _barManager.DockControls.Add(barDockControlTop);
            _barManager.DockControls.Add(barDockControlBottom);
            _barManager.DockControls.Add(barDockControlLeft);
            _barManager.DockControls.Add(barDockControlRight);
            _barManager.Form = this;
            _barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] { _copyToClipbard });
            _barManager.MaxItemId = 1;
            // 
            // barDockControlTop
            // 
            barDockControlTop.CausesValidation = false;
            barDockControlTop.Dock = DockStyle.Top;
            barDockControlTop.Location = new Point(0, 0);
            barDockControlTop.Size = new Size(571, 0);
            // 
            // barDockControlBottom
            // 
            barDockControlBottom.CausesValidation = false;
            barDockControlBottom.Dock = DockStyle.Bottom;
            barDockControlBottom.Location = new Point(0, 321);
            barDockControlBottom.Size = new Size(571, 0);
            // 
            // barDockControlLeft
            // 
            barDockControlLeft.CausesValidation = false;
            barDockControlLeft.Dock = DockStyle.Left;
            barDockControlLeft.Location = new Point(0, 0);
            barDockControlLeft.Size = new Size(0, 321);
            // 
            // barDockControlRight
            // 
            barDockControlRight.CausesValidation = false;
            barDockControlRight.Dock = DockStyle.Right;
            barDockControlRight.Location = new Point(571, 0);
            barDockControlRight.Size = new Size(0, 321);
            // 
            // _copyToClipbard
            // 
            _copyToClipbard.Caption = "Copy to clipboard";
            _copyToClipbard.Id = 0;
            _copyToClipbard.Name = "_copyToClipbard";
            _copyToClipbard.ItemClick += _copyToClipbard_ItemClick;
            // 
            // GarvanexMessageBoxView2
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoSize = true;
            AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            Controls.Add(_panel);
            Controls.Add(_stripe);
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            Name = "GarvanexMessageBoxView2";
            Size = new Size(571, 321);
            ((ISupportInitialize) _panel).EndInit();
            _panel.ResumeLayout(false);
            _panel.PerformLayout();
            _table.ResumeLayout(false);
            _table.PerformLayout();
            _scrollable.ResumeLayout(false);
            _scrollable.PerformLayout();
            _footer.Panel.ResumeLayout(false);
            _footer.Panel.PerformLayout();
            _footer.ResumeLayout(false);
            _footer.PerformLayout();
            _bottomTableLayout.ResumeLayout(false);
            _bottomTableLayout.PerformLayout();
            RightCommandPanel.ResumeLayout(false);
            RightCommandPanel.PerformLayout();
            ((ISupportInitialize) _infoMenu).EndInit();
            ((ISupportInitialize) _barManager).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
