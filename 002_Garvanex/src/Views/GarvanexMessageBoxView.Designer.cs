namespace Garvanex.Views
{
    public partial class GarvanexMessageBoxView
    {
      #region Methods
      protected override void Dispose(bool disposing)
      {
        if (disposing && (components != null))
        {
          components.Dispose();
        }
        base.Dispose(disposing);
      }
      #endregion
      #region Initialization
      private void InitializeComponent()
      {
        _panel = new Garvanex.Controls.Controls.GarvanexPanel();
        _table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
        _simpleInfo = new Garvanex.Controls.UserControls.GarvanexSimpleInfoImageButton();
        _header = new Garvanex.Controls.Controls.GarvanexLabel();
        _info = new Garvanex.Controls.Controls.GarvanexLabel();
        _footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
        _bottomTableLayout = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
        RightCommandPanel = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
        _button1 = new Garvanex.Controls.Controls.GarvanexSimpleButton();
        _button2 = new Garvanex.Controls.Controls.GarvanexSimpleButton();
        _button3 = new Garvanex.Controls.Controls.GarvanexSimpleButton();
        _leftBottomPanel = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
        _neverShowAgain = new Garvanex.Controls.Controls.GarvanexCheckEdit();
        _stripe = new Garvanex.Controls.UserControls.GarvanexStripe();
        ((System.ComponentModel.ISupportInitialize)(_panel)).BeginInit();
        _panel.SuspendLayout();
        _table.SuspendLayout();
        _footer.Panel.SuspendLayout();
        _footer.SuspendLayout();
        _bottomTableLayout.SuspendLayout();
        RightCommandPanel.SuspendLayout();
        _leftBottomPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(_neverShowAgain.Properties)).BeginInit();
        SuspendLayout();
        // 
        // Panel
        // 
        _panel.AutoSize = true;
        _panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        _panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        _panel.ContentImage = Garvanex.Images.bg_150_alert;
        _panel.ContentImageAlignment = System.Drawing.ContentAlignment.TopLeft;
        _panel.ContentImageOffset = new System.Drawing.Point(-25, 15);
        _panel.Controls.Add(_table);
        _panel.Controls.Add(_footer);
        _panel.Dock = System.Windows.Forms.DockStyle.Fill;
        _panel.Location = new System.Drawing.Point(0, 5);
        _panel.Margin = new System.Windows.Forms.Padding(0);
        _panel.Name = "_panel";
        _panel.Size = new System.Drawing.Size(571, 242);
        _panel.TabIndex = 1;
        // 
        // _table
        // 
        _table.AutoSize = true;
        _table.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        _table.BackColor = System.Drawing.Color.Transparent;
        _table.ColumnCount = 4;
        _table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
        _table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        _table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        _table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
        _table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
        _table.Controls.Add(_simpleInfo, 2, 1);
        _table.Controls.Add(_header, 1, 1);
        _table.Controls.Add(_info, 1, 2);
        _table.Dock = System.Windows.Forms.DockStyle.Fill;
        _table.Location = new System.Drawing.Point(0, 0);
        _table.Name = "_table";
        _table.RowCount = 5;
        _table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
        _table.RowStyles.Add(new System.Windows.Forms.RowStyle());
        _table.RowStyles.Add(new System.Windows.Forms.RowStyle());
        _table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        _table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
        _table.Size = new System.Drawing.Size(571, 181);
        _table.TabIndex = 0;
        // 
        // _simpleInfo
        // 
        _simpleInfo.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
        _simpleInfo.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.EditorCaption;
        _simpleInfo.DialogResult = System.Windows.Forms.DialogResult.None;
        _simpleInfo.Dock = System.Windows.Forms.DockStyle.Top;
        _simpleInfo.Location = new System.Drawing.Point(500, 55);
        _simpleInfo.Margin = new System.Windows.Forms.Padding(0, 5, 0, 5);
        _simpleInfo.MinimumSize = new System.Drawing.Size(0, 30);
        _simpleInfo.Name = "_simpleInfo";
        _simpleInfo.Size = new System.Drawing.Size(21, 30);
        _simpleInfo.TabIndex = 6;
        _simpleInfo.Visible = false;
        // 
        // _header
        // 
        _header.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
        _header.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
        _header.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Heading2;
        _header.Dock = System.Windows.Forms.DockStyle.Fill;
        _header.Location = new System.Drawing.Point(105, 55);
        _header.Margin = new System.Windows.Forms.Padding(5);
        _header.MinimumSize = new System.Drawing.Size(0, 30);
        _header.Name = "_header";
        _header.Size = new System.Drawing.Size(390, 30);
        _header.TabIndex = 0;
        _header.Text = "_header";
        // 
        // _info
        // 
        _info.AllowHtmlString = true;
        _info.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
        _info.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.AutoHeightLabelStyle;
        _info.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Default;
        _info.Dock = System.Windows.Forms.DockStyle.Fill;
        _info.Location = new System.Drawing.Point(105, 105);
        _info.Margin = new System.Windows.Forms.Padding(5, 15, 5, 5);
        _info.Name = "_info";
        _info.OpenHyperlinks = true;
        _info.Padding = new System.Windows.Forms.Padding(0, 1, 0, 1);
        _info.Size = new System.Drawing.Size(390, 21);
        _info.TabIndex = 0;
        _info.Text = "_info";
        // 
        // _footer
        // 
        _footer.AutoSize = true;
        _footer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        _footer.Dock = System.Windows.Forms.DockStyle.Bottom;
        _footer.Location = new System.Drawing.Point(0, 181);
        _footer.Name = "_footer";
        // 
        // Panel
        // 
        _footer.Panel.AutoSize = true;
        _footer.Panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        _footer.Panel.BackColor = System.Drawing.Color.WhiteSmoke;
        _footer.Panel.Controls.Add(_bottomTableLayout);
        _footer.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
        _footer.Panel.Location = new System.Drawing.Point(0, 1);
        _footer.Panel.Margin = new System.Windows.Forms.Padding(0);
        _footer.Panel.Name = "Panel";
        _footer.Panel.Size = new System.Drawing.Size(571, 60);
        _footer.Panel.TabIndex = 1;
        _footer.Size = new System.Drawing.Size(571, 61);
        _footer.TabIndex = 16;
        // 
        // _bottomTableLayout
        // 
        _bottomTableLayout.AutoSize = true;
        _bottomTableLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        _bottomTableLayout.BackColor = System.Drawing.Color.Transparent;
        _bottomTableLayout.ColumnCount = 2;
        _bottomTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        _bottomTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        _bottomTableLayout.Controls.Add(RightCommandPanel, 1, 0);
        _bottomTableLayout.Controls.Add(_leftBottomPanel, 0, 0);
        _bottomTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
        _bottomTableLayout.Location = new System.Drawing.Point(0, 0);
        _bottomTableLayout.Name = "_bottomTableLayout";
        _bottomTableLayout.RowCount = 1;
        _bottomTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
        _bottomTableLayout.Size = new System.Drawing.Size(571, 60);
        _bottomTableLayout.TabIndex = 13;
        // 
        // _rightCommandPanel
        // 
        RightCommandPanel.AutoSize = true;
        RightCommandPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        RightCommandPanel.Controls.Add(_button1);
        RightCommandPanel.Controls.Add(_button2);
        RightCommandPanel.Controls.Add(_button3);
        RightCommandPanel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelStyle1;
        RightCommandPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        RightCommandPanel.Location = new System.Drawing.Point(211, 0);
        RightCommandPanel.Margin = new System.Windows.Forms.Padding(0);
        RightCommandPanel.Name = "RightCommandPanel";
        RightCommandPanel.Padding = new System.Windows.Forms.Padding(15, 10, 15, 10);
        RightCommandPanel.Size = new System.Drawing.Size(360, 60);
        RightCommandPanel.TabIndex = 0;
        RightCommandPanel.WrapContents = false;
        // 
        // _button1
        // 
        _button1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        _button1.AutoSize = true;
        _button1.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelOkCancelButtonStyle;
        _button1.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
        _button1.Location = new System.Drawing.Point(20, 15);
        _button1.Margin = new System.Windows.Forms.Padding(5);
        _button1.MinimumSize = new System.Drawing.Size(100, 30);
        _button1.Name = "_button1";
        _button1.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
        _button1.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
        _button1.Size = new System.Drawing.Size(100, 30);
        _button1.TabIndex = 0;
        _button1.Text = "Yes";
        // 
        // _button2
        // 
        _button2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        _button2.AutoSize = true;
        _button2.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelOkCancelButtonStyle;
        _button2.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
        _button2.Location = new System.Drawing.Point(130, 15);
        _button2.Margin = new System.Windows.Forms.Padding(5);
        _button2.MinimumSize = new System.Drawing.Size(100, 30);
        _button2.Name = "_button2";
        _button2.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
        _button2.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
        _button2.Size = new System.Drawing.Size(100, 30);
        _button2.TabIndex = 1;
        _button2.Text = "No";
        // 
        // _button3
        // 
        _button3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        _button3.AutoSize = true;
        _button3.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelOkCancelButtonStyle;
        _button3.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
        _button3.Location = new System.Drawing.Point(240, 15);
        _button3.Margin = new System.Windows.Forms.Padding(5);
        _button3.MinimumSize = new System.Drawing.Size(100, 30);
        _button3.Name = "_button3";
        _button3.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
        _button3.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
        _button3.Size = new System.Drawing.Size(100, 30);
        _button3.TabIndex = 2;
        _button3.Text = "Cancel";
        // 
        // _leftBottomPanel
        // 
        _leftBottomPanel.AutoSize = true;
        _leftBottomPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        _leftBottomPanel.Controls.Add(_neverShowAgain);
        _leftBottomPanel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelStyle1;
        _leftBottomPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        _leftBottomPanel.Location = new System.Drawing.Point(0, 0);
        _leftBottomPanel.Margin = new System.Windows.Forms.Padding(0);
        _leftBottomPanel.Name = "_leftBottomPanel";
        _leftBottomPanel.Padding = new System.Windows.Forms.Padding(15, 10, 15, 10);
        _leftBottomPanel.Size = new System.Drawing.Size(211, 60);
        _leftBottomPanel.TabIndex = 1;
        // 
        // _neverShowAgain
        // 
        _neverShowAgain.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelOkCancelButtonStyle;
        _neverShowAgain.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Default;
        _neverShowAgain.Location = new System.Drawing.Point(20, 15);
        _neverShowAgain.Margin = new System.Windows.Forms.Padding(5);
        _neverShowAgain.MinimumSize = new System.Drawing.Size(100, 30);
        _neverShowAgain.Name = "_neverShowAgain";
        _neverShowAgain.Properties.AutoWidth = true;
        _neverShowAgain.Properties.Caption = "Please don\'t show this again";
        _neverShowAgain.Size = new System.Drawing.Size(195, 23);
        _neverShowAgain.TabIndex = 0;
        // 
        // _stripe
        // 
        _stripe.AutoSize = true;
        _stripe.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        _stripe.Dock = System.Windows.Forms.DockStyle.Top;
        _stripe.LineWidth = 5;
        _stripe.Location = new System.Drawing.Point(0, 0);
        _stripe.Margin = new System.Windows.Forms.Padding(0);
        _stripe.Name = "_stripe";
        _stripe.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
        _stripe.Size = new System.Drawing.Size(571, 5);
        _stripe.TabIndex = 0;
        // 
        // GarvanexMessageBoxView
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        AutoSize = true;
        AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        Controls.Add(_panel);
        Controls.Add(_stripe);
        Name = "GarvanexMessageBoxView";
        Size = new System.Drawing.Size(571, 247);
        ((System.ComponentModel.ISupportInitialize)(_panel)).EndInit();
        _panel.ResumeLayout(false);
        _panel.PerformLayout();
        _table.ResumeLayout(false);
        _table.PerformLayout();
        _footer.Panel.ResumeLayout(false);
        _footer.Panel.PerformLayout();
        _footer.ResumeLayout(false);
        _footer.PerformLayout();
        _bottomTableLayout.ResumeLayout(false);
        _bottomTableLayout.PerformLayout();
        RightCommandPanel.ResumeLayout(false);
        RightCommandPanel.PerformLayout();
        _leftBottomPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(_neverShowAgain.Properties)).EndInit();
        ResumeLayout(false);
        PerformLayout();
      }
      #endregion
      #region Fields
      private System.ComponentModel.IContainer components;
      #endregion
      #region Controls
      private Garvanex.Controls.UserControls.GarvanexStripe _stripe;
      private Controls.Controls.GarvanexPanel _panel;
      private Controls.Layouts.GarvanexTableLayoutPanel _table;
      private Garvanex.Controls.UserControls.GarvanexViewFooterControl _footer;
      internal protected Controls.Layouts.GarvanexTableLayoutPanel _bottomTableLayout;
      protected Controls.Layouts.GarvanexFlowLayoutPanel RightCommandPanel;
      protected Controls.Controls.GarvanexSimpleButton _button1;
      protected Controls.Controls.GarvanexSimpleButton _button2;
      private Controls.Controls.GarvanexLabel _header;
      private Controls.Controls.GarvanexLabel _info;
      protected Controls.Controls.GarvanexSimpleButton _button3;
      private Garvanex.Controls.UserControls.GarvanexSimpleInfoImageButton _simpleInfo;
      private Controls.Layouts.GarvanexFlowLayoutPanel _leftBottomPanel;
      private Controls.Controls.GarvanexCheckEdit _neverShowAgain;

      #endregion
    }
}
