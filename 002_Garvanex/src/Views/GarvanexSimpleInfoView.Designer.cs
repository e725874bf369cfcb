namespace Garvanex.Views
{
    using Garvanex.Properties;

    partial class GarvanexSimpleInfoView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this._bottomPanel = new Garvanex.Controls.Controls.GarvanexPanel();
            this._header = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
            this._panel = new Garvanex.Controls.Controls.GarvanexPanel();
            this._tableLayout = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._heading = new Garvanex.Controls.Controls.GarvanexLabel();
            this._scrollable = new Garvanex.Controls.Controls.GarvanexScrollableControl();
            this._content = new Garvanex.Controls.Controls.GarvanexLabel();
            this._footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
            this._bottomTableLayout = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this.RightCommandPanel = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            this._ok = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this._bottomPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._panel)).BeginInit();
            this._panel.SuspendLayout();
            this._tableLayout.SuspendLayout();
            this._scrollable.SuspendLayout();
            this._footer.Panel.SuspendLayout();
            this._footer.SuspendLayout();
            this._bottomTableLayout.SuspendLayout();
            this.RightCommandPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _bottomPanel
            // 
            this._bottomPanel.AutoSize = true;
            this._bottomPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._bottomPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._bottomPanel.ContentImageOffset = new System.Drawing.Point(0, 0);
            this._bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._bottomPanel.Location = new System.Drawing.Point(0, 387);
            this._bottomPanel.Margin = new System.Windows.Forms.Padding(0);
            this._bottomPanel.Name = "_bottomPanel";
            this._bottomPanel.Size = new System.Drawing.Size(611, 0);
            this._bottomPanel.TabIndex = 13;
            // 
            // _header
            // 
            this._header.AutoSize = true;
            this._header.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._header.Dock = System.Windows.Forms.DockStyle.Top;
            this._header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.Stripe;
            this._header.IsFormHeader = true;
            this._header.Location = new System.Drawing.Point(0, 0);
            this._header.Margin = new System.Windows.Forms.Padding(0);
            this._header.Name = "_header";
            this._header.Size = new System.Drawing.Size(611, 5);
            this._header.TabIndex = 14;
            this._header.Text = "Caption";
            // 
            // _panel
            // 
            this._panel.AutoSize = true;
            this._panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._panel.ContentImage = Images.bg_150_info;
            this._panel.ContentImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            this._panel.ContentImageOffset = new System.Drawing.Point(-25, 15);
            this._panel.Controls.Add(this._tableLayout);
            this._panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panel.Location = new System.Drawing.Point(0, 5);
            this._panel.Margin = new System.Windows.Forms.Padding(0);
            this._panel.Name = "_panel";
            this._panel.Size = new System.Drawing.Size(611, 321);
            this._panel.TabIndex = 17;
            // 
            // _tableLayout
            // 
            this._tableLayout.AutoSize = true;
            this._tableLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tableLayout.BackColor = System.Drawing.Color.Transparent;
            this._tableLayout.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this._tableLayout.ColumnCount = 3;
            this._tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this._tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this._tableLayout.Controls.Add(this._heading, 1, 1);
            this._tableLayout.Controls.Add(this._scrollable, 1, 3);
            this._tableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableLayout.Location = new System.Drawing.Point(0, 0);
            this._tableLayout.Margin = new System.Windows.Forms.Padding(0);
            this._tableLayout.MinimumSize = new System.Drawing.Size(0, 190);
            this._tableLayout.Name = "_tableLayout";
            this._tableLayout.RowCount = 5;
            this._tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this._tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this._tableLayout.Size = new System.Drawing.Size(611, 321);
            this._tableLayout.TabIndex = 15;
            // 
            // _heading
            // 
            this._heading.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this._heading.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
            this._heading.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Heading2;
            this._heading.Cursor = System.Windows.Forms.Cursors.Default;
            this._heading.Location = new System.Drawing.Point(110, 40);
            this._heading.Margin = new System.Windows.Forms.Padding(0);
            this._heading.MinimumSize = new System.Drawing.Size(0, 30);
            this._heading.Name = "_heading";
            this._heading.Size = new System.Drawing.Size(471, 30);
            this._heading.TabIndex = 1;
            this._heading.Text = "[Content]";
            // 
            // _scrollable
            // 
            this._scrollable.Controls.Add(this._content);
            this._scrollable.Dock = System.Windows.Forms.DockStyle.Fill;
            this._scrollable.Location = new System.Drawing.Point(113, 93);
            this._scrollable.Name = "_scrollable";
            this._scrollable.Size = new System.Drawing.Size(465, 185);
            this._scrollable.TabIndex = 3;
            this._scrollable.TabStop = false;
            // 
            // _content
            // 
            this._content.AllowHtmlString = true;
            this._content.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this._content.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this._content.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.AutoHeightLabelStyle;
            this._content.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.EditorCaption;
            this._content.Dock = System.Windows.Forms.DockStyle.Top;
            this._content.Location = new System.Drawing.Point(0, 0);
            this._content.Margin = new System.Windows.Forms.Padding(0);
            this._content.Name = "_content";
            this._content.Padding = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this._content.Size = new System.Drawing.Size(465, 21);
            this._content.TabIndex = 2;
            this._content.Text = "[Info]";
            // 
            // _footer
            // 
            this._footer.AutoSize = true;
            this._footer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._footer.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._footer.Location = new System.Drawing.Point(0, 326);
            this._footer.Name = "_footer";
            // 
            // _footer.Panel
            // 
            this._footer.Panel.AutoSize = true;
            this._footer.Panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._footer.Panel.BackColor = System.Drawing.Color.WhiteSmoke;
            this._footer.Panel.Controls.Add(this._bottomTableLayout);
            this._footer.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._footer.Panel.Location = new System.Drawing.Point(0, 1);
            this._footer.Panel.Margin = new System.Windows.Forms.Padding(0);
            this._footer.Panel.Name = "Panel";
            this._footer.Panel.Size = new System.Drawing.Size(611, 60);
            this._footer.Panel.TabIndex = 1;
            this._footer.Size = new System.Drawing.Size(611, 61);
            this._footer.TabIndex = 18;
            // 
            // _bottomTableLayout
            // 
            this._bottomTableLayout.AutoSize = true;
            this._bottomTableLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._bottomTableLayout.BackColor = System.Drawing.Color.Transparent;
            this._bottomTableLayout.ColumnCount = 2;
            this._bottomTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._bottomTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._bottomTableLayout.Controls.Add(this.RightCommandPanel, 1, 0);
            this._bottomTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._bottomTableLayout.Location = new System.Drawing.Point(0, 0);
            this._bottomTableLayout.Name = "_bottomTableLayout";
            this._bottomTableLayout.RowCount = 1;
            this._bottomTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._bottomTableLayout.Size = new System.Drawing.Size(611, 60);
            this._bottomTableLayout.TabIndex = 13;
            // 
            // RightCommandPanel
            // 
            this.RightCommandPanel.AutoSize = true;
            this.RightCommandPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.RightCommandPanel.Controls.Add(this._ok);
            this.RightCommandPanel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelStyle1;
            this.RightCommandPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.RightCommandPanel.Location = new System.Drawing.Point(471, 0);
            this.RightCommandPanel.Margin = new System.Windows.Forms.Padding(0);
            this.RightCommandPanel.Name = "RightCommandPanel";
            this.RightCommandPanel.Padding = new System.Windows.Forms.Padding(15, 10, 15, 10);
            this.RightCommandPanel.Size = new System.Drawing.Size(140, 60);
            this.RightCommandPanel.TabIndex = 0;
            this.RightCommandPanel.WrapContents = false;
            // 
            // _ok
            // 
            this._ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._ok.AutoSize = true;
            this._ok.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelOkCancelButtonStyle;
            this._ok.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
            this._ok.Location = new System.Drawing.Point(20, 15);
            this._ok.Margin = new System.Windows.Forms.Padding(5);
            this._ok.MinimumSize = new System.Drawing.Size(100, 30);
            this._ok.Name = "_ok";
            this._ok.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this._ok.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            this._ok.Size = new System.Drawing.Size(100, 30);
            this._ok.TabIndex = 0;
            this._ok.Text = "OK";
            // 
            // GarvanexSimpleInfoView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this._panel);
            this.Controls.Add(this._footer);
            this.Controls.Add(this._header);
            this.Controls.Add(this._bottomPanel);
            this.DoubleBuffered = true;
            this.Name = "GarvanexSimpleInfoView";
            this.Size = new System.Drawing.Size(611, 387);
            ((System.ComponentModel.ISupportInitialize)(this._bottomPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._panel)).EndInit();
            this._panel.ResumeLayout(false);
            this._panel.PerformLayout();
            this._tableLayout.ResumeLayout(false);
            this._scrollable.ResumeLayout(false);
            this._footer.Panel.ResumeLayout(false);
            this._footer.Panel.PerformLayout();
            this._footer.ResumeLayout(false);
            this._footer.PerformLayout();
            this._bottomTableLayout.ResumeLayout(false);
            this._bottomTableLayout.PerformLayout();
            this.RightCommandPanel.ResumeLayout(false);
            this.RightCommandPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Garvanex.Controls.Controls.GarvanexPanel _bottomPanel;
        private Garvanex.Controls.UserControls.GarvanexViewHeaderControl _header;
        private Garvanex.Controls.Controls.GarvanexPanel _panel;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _tableLayout;
        private Garvanex.Controls.Controls.GarvanexLabel _heading;
        private Garvanex.Controls.Controls.GarvanexLabel _content;
        private Garvanex.Controls.Controls.GarvanexScrollableControl _scrollable;
        private Garvanex.Controls.UserControls.GarvanexViewFooterControl _footer;
        protected internal Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _bottomTableLayout;
        protected Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel RightCommandPanel;
        protected Garvanex.Controls.Controls.GarvanexSimpleButton _ok;
    }
}
