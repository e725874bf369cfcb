namespace Garvanex.Controls.UserControls
{
    partial class GarvanexViewHeaderControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._headerLine = new GarvanexLine();
            this._topPanel = new Garvanex.Controls.Controls.GarvanexPanel();
            this._topTableLayout = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._innerPanel = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._search = new Garvanex.Controls.Controls.GarvanexSearchControl();
            this._controlPanel = new System.Windows.Forms.Panel();
            this._innerTable = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this.garvanexPanel1 = new Garvanex.Controls.Controls.GarvanexPanel();
            this._captionLabel = new Garvanex.Controls.Controls.GarvanexLabel();
            this._stripe = new GarvanexStripe();
            ((System.ComponentModel.ISupportInitialize)(this._topPanel)).BeginInit();
            this._topPanel.SuspendLayout();
            this._topTableLayout.SuspendLayout();
            this._innerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._search.Properties)).BeginInit();
            this._innerTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.garvanexPanel1)).BeginInit();
            this.garvanexPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _headerLine
            // 
            this._headerLine.AutoSize = true;
            this._headerLine.Dock = System.Windows.Forms.DockStyle.Top;
            this._headerLine.LineWidth = 1;
            this._headerLine.Location = new System.Drawing.Point(0, 55);
            this._headerLine.Name = "_headerLine";
            this._headerLine.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
            this._headerLine.Size = new System.Drawing.Size(473, 1);
            this._headerLine.TabIndex = 13;
            // 
            // _topPanel
            // 
            this._topPanel.AutoSize = true;
            this._topPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._topPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._topPanel.ContentImageOffset = new System.Drawing.Point(0, 0);
            this._topPanel.Controls.Add(this._topTableLayout);
            this._topPanel.Controls.Add(this._stripe);
            this._topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._topPanel.Location = new System.Drawing.Point(0, 0);
            this._topPanel.Margin = new System.Windows.Forms.Padding(0);
            this._topPanel.Name = "_topPanel";
            this._topPanel.Size = new System.Drawing.Size(473, 55);
            this._topPanel.TabIndex = 16;
            // 
            // _topTableLayout
            // 
            this._topTableLayout.AutoSize = true;
            this._topTableLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._topTableLayout.BackColor = System.Drawing.Color.Transparent;
            this._topTableLayout.ColumnCount = 2;
            this._topTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._topTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._topTableLayout.Controls.Add(this._innerPanel, 0, 0);
            this._topTableLayout.Controls.Add(this._innerTable, 0, 0);
            this._topTableLayout.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.TablePanelStyle2;
            this._topTableLayout.Dock = System.Windows.Forms.DockStyle.Top;
            this._topTableLayout.Location = new System.Drawing.Point(0, 5);
            this._topTableLayout.Margin = new System.Windows.Forms.Padding(0);
            this._topTableLayout.Name = "_topTableLayout";
            this._topTableLayout.Padding = new System.Windows.Forms.Padding(15, 10, 15, 10);
            this._topTableLayout.RowCount = 1;
            this._topTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._topTableLayout.Size = new System.Drawing.Size(473, 50);
            this._topTableLayout.TabIndex = 8;
            // 
            // _innerPanel
            // 
            this._innerPanel.AutoSize = true;
            this._innerPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._innerPanel.ColumnCount = 2;
            this._innerPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._innerPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._innerPanel.Controls.Add(this._search, 1, 0);
            this._innerPanel.Controls.Add(this._controlPanel, 0, 0);
            this._innerPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this._innerPanel.Location = new System.Drawing.Point(148, 10);
            this._innerPanel.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this._innerPanel.Name = "_innerPanel";
            this._innerPanel.RowCount = 1;
            this._innerPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._innerPanel.Size = new System.Drawing.Size(310, 30);
            this._innerPanel.TabIndex = 19;
            // 
            // _search
            // 
            this._search.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
            this._search.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Editor;
            this._search.Dock = System.Windows.Forms.DockStyle.Fill;
            this._search.Location = new System.Drawing.Point(10, 0);
            this._search.Margin = new System.Windows.Forms.Padding(0);
            this._search.MinimumSize = new System.Drawing.Size(0, 30);
            this._search.Name = "_search";
            this._search.Properties.AutoHeight = false;
            this._search.Properties.Image = this._search.ImageInactive;
            this._search.Properties.ImageHorizontalAlignment = Garvanex.Controls.Editors.CustomIconTextEdit.ImageHorizontalAlignment.Right;
            this._search.Size = new System.Drawing.Size(300, 30);
            this._search.TabIndex = 7;
            // 
            // _controlPanel
            // 
            this._controlPanel.AutoSize = true;
            this._controlPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._controlPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._controlPanel.Location = new System.Drawing.Point(0, 0);
            this._controlPanel.Margin = new System.Windows.Forms.Padding(0);
            this._controlPanel.MinimumSize = new System.Drawing.Size(10, 0);
            this._controlPanel.Name = "_controlPanel";
            this._controlPanel.Size = new System.Drawing.Size(10, 30);
            this._controlPanel.TabIndex = 17;
            // 
            // _innerTable
            // 
            this._innerTable.AutoSize = true;
            this._innerTable.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._innerTable.ColumnCount = 1;
            this._innerTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._innerTable.Controls.Add(this.garvanexPanel1, 0, 1);
            this._innerTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this._innerTable.Location = new System.Drawing.Point(15, 10);
            this._innerTable.Margin = new System.Windows.Forms.Padding(0);
            this._innerTable.Name = "_innerTable";
            this._innerTable.RowCount = 3;
            this._innerTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._innerTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._innerTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._innerTable.Size = new System.Drawing.Size(37, 30);
            this._innerTable.TabIndex = 7;
            // 
            // garvanexPanel1
            // 
            this.garvanexPanel1.AutoSize = true;
            this.garvanexPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.garvanexPanel1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.garvanexPanel1.ContentImageOffset = new System.Drawing.Point(0, 0);
            this.garvanexPanel1.Controls.Add(this._captionLabel);
            this.garvanexPanel1.Location = new System.Drawing.Point(0, 0);
            this.garvanexPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.garvanexPanel1.Name = "garvanexPanel1";
            this.garvanexPanel1.Size = new System.Drawing.Size(37, 30);
            this.garvanexPanel1.TabIndex = 17;
            // 
            // _captionLabel
            // 
            this._captionLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this._captionLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
            this._captionLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._captionLabel.Location = new System.Drawing.Point(0, 0);
            this._captionLabel.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this._captionLabel.MinimumSize = new System.Drawing.Size(0, 30);
            this._captionLabel.Name = "_captionLabel";
            this._captionLabel.Size = new System.Drawing.Size(37, 30);
            this._captionLabel.TabIndex = 8;
            this._captionLabel.Text = "Caption";
            // 
            // _stripe
            // 
            this._stripe.AutoSize = true;
            this._stripe.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._stripe.Dock = System.Windows.Forms.DockStyle.Top;
            this._stripe.LineWidth = 5;
            this._stripe.Location = new System.Drawing.Point(0, 0);
            this._stripe.Margin = new System.Windows.Forms.Padding(0);
            this._stripe.Name = "_stripe";
            this._stripe.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
            this._stripe.Size = new System.Drawing.Size(473, 5);
            this._stripe.TabIndex = 15;
            // 
            // GarvanexViewHeaderControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this._headerLine);
            this.Controls.Add(this._topPanel);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "GarvanexViewHeaderControl";
            this.Size = new System.Drawing.Size(473, 169);
            ((System.ComponentModel.ISupportInitialize)(this._topPanel)).EndInit();
            this._topPanel.ResumeLayout(false);
            this._topPanel.PerformLayout();
            this._topTableLayout.ResumeLayout(false);
            this._topTableLayout.PerformLayout();
            this._innerPanel.ResumeLayout(false);
            this._innerPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._search.Properties)).EndInit();
            this._innerTable.ResumeLayout(false);
            this._innerTable.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.garvanexPanel1)).EndInit();
            this.garvanexPanel1.ResumeLayout(false);
            this.garvanexPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Garvanex.Controls.Controls.GarvanexPanel _topPanel;
        private GarvanexStripe _stripe;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _topTableLayout;
        protected GarvanexLine _headerLine;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _innerTable;
        private Garvanex.Controls.Controls.GarvanexPanel garvanexPanel1;
        private Garvanex.Controls.Controls.GarvanexLabel _captionLabel;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _innerPanel;
        public Garvanex.Controls.Controls.GarvanexSearchControl _search;
        private System.Windows.Forms.Panel _controlPanel;
    }
}
