namespace Garvanex.Controls.Map
{
    partial class GarvanexImageMapEditor
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GarvanexImageMapEditor));
            this._topPanel = new System.Windows.Forms.Panel();
            this._topTableLayout = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._delete = new Garvanex.Controls.Controls.GarvanexIconButton();
            this.garvanexFlowLayoutPanel1 = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            this._bottomPanel = new System.Windows.Forms.Panel();
            this._bottomTableLayout = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._resetButton = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._fitButton = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._map = new Garvanex.Controls.Map.GarvanexMap();
            this.garvanexLine2 = new Garvanex.Controls.UserControls.GarvanexLine();
            this.garvanexLine1 = new Garvanex.Controls.UserControls.GarvanexLine();
            this._splitter = new Garvanex.Controls.Controls.GarvanexSplitterControl();
            this._rightTableLayout = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._propertyGrid = new Garvanex.Controls.Grids.CustomPropertyGrid.GarvanexPropertyGridControl();
            this._propertiesLabel = new Garvanex.Controls.Controls.GarvanexLabel();
            this._topPanel.SuspendLayout();
            this._topTableLayout.SuspendLayout();
            this._bottomPanel.SuspendLayout();
            this._bottomTableLayout.SuspendLayout();
            this._rightTableLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._propertyGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // _topPanel
            // 
            this._topPanel.AutoSize = true;
            this._topPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._topPanel.Controls.Add(this._topTableLayout);
            this._topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._topPanel.Location = new System.Drawing.Point(0, 0);
            this._topPanel.Name = "_topPanel";
            this._topPanel.Size = new System.Drawing.Size(595, 50);
            this._topPanel.TabIndex = 3;
            // 
            // _topTableLayout
            // 
            this._topTableLayout.AutoSize = true;
            this._topTableLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._topTableLayout.ColumnCount = 2;
            this._topTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._topTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._topTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._topTableLayout.Controls.Add(this._delete, 1, 0);
            this._topTableLayout.Controls.Add(this.garvanexFlowLayoutPanel1, 0, 0);
            this._topTableLayout.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelStyle2;
            this._topTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._topTableLayout.Location = new System.Drawing.Point(0, 0);
            this._topTableLayout.Margin = new System.Windows.Forms.Padding(0);
            this._topTableLayout.Name = "_topTableLayout";
            this._topTableLayout.Padding = new System.Windows.Forms.Padding(10, 5, 10, 5);
            this._topTableLayout.RowCount = 1;
            this._topTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._topTableLayout.Size = new System.Drawing.Size(595, 50);
            this._topTableLayout.TabIndex = 2;
            // 
            // _delete
            // 
            this._delete.Appearance.DisabledImage = ((System.Drawing.Image)(resources.GetObject("_delete.Appearance.DisabledImage")));
            this._delete.Appearance.HoverImage = ((System.Drawing.Image)(resources.GetObject("_delete.Appearance.HoverImage")));
            this._delete.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("_delete.Appearance.Image")));
            this._delete.Appearance.PressedImage = ((System.Drawing.Image)(resources.GetObject("_delete.Appearance.PressedImage")));
            this._delete.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelButtonStyle2;
            this._delete.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Default;
            this._delete.DialogResult = System.Windows.Forms.DialogResult.None;
            this._delete.Image = Images.icon_16_delete;
            this._delete.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.RightCenter;
            this._delete.Inflate = 0;
            this._delete.IsRounded = false;
            this._delete.Location = new System.Drawing.Point(539, 10);
            this._delete.Margin = new System.Windows.Forms.Padding(5);
            this._delete.MinimumSize = new System.Drawing.Size(0, 30);
            this._delete.Name = "_delete";
            this._delete.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this._delete.Size = new System.Drawing.Size(41, 30);
            this._delete.TabIndex = 2;
            // 
            // garvanexFlowLayoutPanel1
            // 
            this.garvanexFlowLayoutPanel1.AutoSize = true;
            this.garvanexFlowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.garvanexFlowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.garvanexFlowLayoutPanel1.Location = new System.Drawing.Point(10, 5);
            this.garvanexFlowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.garvanexFlowLayoutPanel1.Name = "garvanexFlowLayoutPanel1";
            this.garvanexFlowLayoutPanel1.Size = new System.Drawing.Size(524, 40);
            this.garvanexFlowLayoutPanel1.TabIndex = 3;
            // 
            // _bottomPanel
            // 
            this._bottomPanel.AutoSize = true;
            this._bottomPanel.Controls.Add(this._bottomTableLayout);
            this._bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._bottomPanel.Location = new System.Drawing.Point(0, 476);
            this._bottomPanel.Name = "_bottomPanel";
            this._bottomPanel.Size = new System.Drawing.Size(595, 50);
            this._bottomPanel.TabIndex = 4;
            // 
            // _bottomTableLayout
            // 
            this._bottomTableLayout.AutoSize = true;
            this._bottomTableLayout.ColumnCount = 3;
            this._bottomTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._bottomTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._bottomTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._bottomTableLayout.Controls.Add(this._resetButton, 0, 0);
            this._bottomTableLayout.Controls.Add(this._fitButton, 1, 0);
            this._bottomTableLayout.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelStyle2;
            this._bottomTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._bottomTableLayout.Location = new System.Drawing.Point(0, 0);
            this._bottomTableLayout.Name = "_bottomTableLayout";
            this._bottomTableLayout.Padding = new System.Windows.Forms.Padding(10, 5, 10, 5);
            this._bottomTableLayout.RowCount = 1;
            this._bottomTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._bottomTableLayout.Size = new System.Drawing.Size(595, 50);
            this._bottomTableLayout.TabIndex = 5;
            // 
            // _resetButton
            // 
            this._resetButton.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelButtonStyle2;
            this._resetButton.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
            this._resetButton.Location = new System.Drawing.Point(15, 10);
            this._resetButton.Margin = new System.Windows.Forms.Padding(5);
            this._resetButton.MinimumSize = new System.Drawing.Size(0, 30);
            this._resetButton.Name = "_resetButton";
            this._resetButton.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this._resetButton.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            this._resetButton.Size = new System.Drawing.Size(64, 30);
            this._resetButton.TabIndex = 0;
            this._resetButton.Text = "Reset";
            // 
            // _fitButton
            // 
            this._fitButton.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelButtonStyle2;
            this._fitButton.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
            this._fitButton.Location = new System.Drawing.Point(89, 10);
            this._fitButton.Margin = new System.Windows.Forms.Padding(5);
            this._fitButton.MinimumSize = new System.Drawing.Size(0, 30);
            this._fitButton.Name = "_fitButton";
            this._fitButton.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this._fitButton.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            this._fitButton.Size = new System.Drawing.Size(46, 30);
            this._fitButton.TabIndex = 4;
            this._fitButton.Text = "Fit";
            // 
            // _map
            // 
            this._map.Dock = System.Windows.Forms.DockStyle.Fill;
            this._map.IsScrollbarsVisible = false;
            this._map.Location = new System.Drawing.Point(0, 51);
            this._map.Name = "_map";
            this._map.Size = new System.Drawing.Size(595, 424);
            this._map.TabIndex = 5;
            // 
            // garvanexLine2
            // 
            this.garvanexLine2.AutoSize = true;
            this.garvanexLine2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.garvanexLine2.LineWidth = 1;
            this.garvanexLine2.Location = new System.Drawing.Point(0, 475);
            this.garvanexLine2.Name = "garvanexLine2";
            this.garvanexLine2.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
            this.garvanexLine2.Size = new System.Drawing.Size(595, 1);
            this.garvanexLine2.TabIndex = 8;
            // 
            // garvanexLine1
            // 
            this.garvanexLine1.AutoSize = true;
            this.garvanexLine1.Dock = System.Windows.Forms.DockStyle.Top;
            this.garvanexLine1.LineWidth = 1;
            this.garvanexLine1.Location = new System.Drawing.Point(0, 50);
            this.garvanexLine1.Name = "garvanexLine1";
            this.garvanexLine1.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
            this.garvanexLine1.Size = new System.Drawing.Size(595, 1);
            this.garvanexLine1.TabIndex = 7;
            // 
            // _splitter
            // 
            this._splitter.Dock = System.Windows.Forms.DockStyle.Right;
            this._splitter.Location = new System.Drawing.Point(595, 0);
            this._splitter.Name = "_splitter";
            this._splitter.Size = new System.Drawing.Size(1, 526);
            this._splitter.TabIndex = 2;
            this._splitter.TabStop = false;
            // 
            // _rightTableLayout
            // 
            this._rightTableLayout.ColumnCount = 1;
            this._rightTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._rightTableLayout.Controls.Add(this._propertyGrid, 0, 1);
            this._rightTableLayout.Controls.Add(this._propertiesLabel, 0, 0);
            this._rightTableLayout.Dock = System.Windows.Forms.DockStyle.Right;
            this._rightTableLayout.Location = new System.Drawing.Point(596, 0);
            this._rightTableLayout.Margin = new System.Windows.Forms.Padding(0);
            this._rightTableLayout.Name = "_rightTableLayout";
            this._rightTableLayout.RowCount = 2;
            this._rightTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._rightTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._rightTableLayout.Size = new System.Drawing.Size(306, 526);
            this._rightTableLayout.TabIndex = 6;
            // 
            // _propertyGrid
            // 
            this._propertyGrid.AutoGenerateRows = true;
            this._propertyGrid.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._propertyGrid.Location = new System.Drawing.Point(0, 40);
            this._propertyGrid.Margin = new System.Windows.Forms.Padding(0);
            this._propertyGrid.Name = "_propertyGrid";
            this._propertyGrid.OptionsBehavior.PropertySort = DevExpress.XtraVerticalGrid.PropertySort.NoSort;
            this._propertyGrid.OptionsView.AutoScaleBands = true;
            this._propertyGrid.OptionsView.FixedLineWidth = 1;
            this._propertyGrid.OptionsView.MinRowAutoHeight = 30;
            this._propertyGrid.OptionsView.ShowHorzLines = false;
            this._propertyGrid.OptionsView.ShowRootCategories = false;
            this._propertyGrid.OptionsView.ShowVertLines = false;
            this._propertyGrid.Size = new System.Drawing.Size(306, 486);
            this._propertyGrid.TabIndex = 1;
            // 
            // _propertiesLabel
            // 
            this._propertiesLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelLabelStyle2;
            this._propertiesLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Heading2;
            this._propertiesLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this._propertiesLabel.Location = new System.Drawing.Point(5, 5);
            this._propertiesLabel.Margin = new System.Windows.Forms.Padding(5);
            this._propertiesLabel.MinimumSize = new System.Drawing.Size(0, 30);
            this._propertiesLabel.Name = "_propertiesLabel";
            this._propertiesLabel.Size = new System.Drawing.Size(70, 30);
            this._propertiesLabel.TabIndex = 2;
            this._propertiesLabel.Text = "Properties";
            // 
            // GarvanexMapEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._map);
            this.Controls.Add(this.garvanexLine2);
            this.Controls.Add(this.garvanexLine1);
            this.Controls.Add(this._bottomPanel);
            this.Controls.Add(this._topPanel);
            this.Controls.Add(this._splitter);
            this.Controls.Add(this._rightTableLayout);
            this.Name = "GarvanexMapEditor";
            this.Size = new System.Drawing.Size(902, 526);
            this._topPanel.ResumeLayout(false);
            this._topPanel.PerformLayout();
            this._topTableLayout.ResumeLayout(false);
            this._topTableLayout.PerformLayout();
            this._bottomPanel.ResumeLayout(false);
            this._bottomPanel.PerformLayout();
            this._bottomTableLayout.ResumeLayout(false);
            this._rightTableLayout.ResumeLayout(false);
            this._rightTableLayout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._propertyGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private Garvanex.Controls.Grids.CustomPropertyGrid.GarvanexPropertyGridControl _propertyGrid;
        private Garvanex.Controls.Controls.GarvanexSplitterControl _splitter;
        private System.Windows.Forms.Panel _topPanel;
        private System.Windows.Forms.Panel _bottomPanel;
        private GarvanexMap _map;
        private Garvanex.Controls.Controls.GarvanexSimpleButton _fitButton;
        private Garvanex.Controls.Controls.GarvanexSimpleButton _resetButton;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _bottomTableLayout;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _rightTableLayout;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _topTableLayout;
        private Garvanex.Controls.UserControls.GarvanexLine garvanexLine1;
        private Garvanex.Controls.UserControls.GarvanexLine garvanexLine2;
        private Garvanex.Controls.Controls.GarvanexLabel _propertiesLabel;
        protected Garvanex.Controls.Controls.GarvanexIconButton _delete;
        private Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel garvanexFlowLayoutPanel1;
    }
}
