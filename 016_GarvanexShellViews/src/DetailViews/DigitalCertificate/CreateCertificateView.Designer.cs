namespace Garvanex.Shell.Views.DetailViews.DigitalCertificate
{
    partial class CreateCertificateView
    {
        private System.ComponentModel.IContainer components;

        private Garvanex.Controls.UserControls.GarvanexViewHeaderControl _header;
        private Garvanex.Controls.UserControls.GarvanexViewFooterControl _footer;
        private Garvanex.Controls.Controls.GarvanexScrollableControl _container;
        protected Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel RightCommandPanel;
        protected Garvanex.Controls.Controls.GarvanexSimpleButton _cancelButton;
        protected Garvanex.Controls.Controls.GarvanexSimpleButton _okButton;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
        private Garvanex.Controls.UserControls.GarvanexTextBox _cn;
        private Garvanex.Controls.UserControls.GarvanexWrapper _expirationDateWrapper;
        private Garvanex.Controls.Controls.GarvanexDateEdit _expirationDate;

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
            this._header = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
            this._footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
            this.RightCommandPanel = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            this._cancelButton = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._okButton = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._container = new Garvanex.Controls.Controls.GarvanexScrollableControl();
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._cn = new Garvanex.Controls.UserControls.GarvanexTextBox();
            this._expirationDateWrapper = new Garvanex.Controls.UserControls.GarvanexWrapper();
            this._expirationDate = new Garvanex.Controls.Controls.GarvanexDateEdit();
            this._footer.Panel.SuspendLayout();
            this._footer.SuspendLayout();
            this.RightCommandPanel.SuspendLayout();
            this._container.SuspendLayout();
            this._table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._cn.TextEditProperties)).BeginInit();
            this._expirationDateWrapper.Panel.SuspendLayout();
            this._expirationDateWrapper.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._expirationDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._expirationDate.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // _header
            // 
            this._header.AutoSize = true;
            this._header.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            // 
            // _header.ControlPanel
            // 
            this._header.ControlPanel.AutoSize = true;
            this._header.ControlPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._header.ControlPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._header.ControlPanel.Location = new System.Drawing.Point(0, 0);
            this._header.ControlPanel.Margin = new System.Windows.Forms.Padding(0);
            this._header.ControlPanel.MinimumSize = new System.Drawing.Size(10, 0);
            this._header.ControlPanel.Name = "Panel";
            this._header.ControlPanel.Size = new System.Drawing.Size(10, 30);
            this._header.ControlPanel.TabIndex = 17;
            this._header.Dock = System.Windows.Forms.DockStyle.Top;
            this._header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.HeaderCaptionAndDescription;
            this._header.IsFormHeader = true;
            this._header.Location = new System.Drawing.Point(0, 0);
            this._header.Margin = new System.Windows.Forms.Padding(0);
            this._header.Name = "_header";
            this._header.Size = new System.Drawing.Size(400, 56);
            this._header.TabIndex = 0;
            this._header.Text = "Generate digital certificate";
            // 
            // _footer
            // 
            this._footer.AutoSize = true;
            this._footer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._footer.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._footer.Location = new System.Drawing.Point(0, 244);
            this._footer.Name = "_footer";
            // 
            // _footer.Panel
            // 
            this._footer.Panel.AutoSize = true;
            this._footer.Panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._footer.Panel.BackColor = System.Drawing.Color.WhiteSmoke;
            this._footer.Panel.Controls.Add(this.RightCommandPanel);
            this._footer.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._footer.Panel.Location = new System.Drawing.Point(0, 1);
            this._footer.Panel.Margin = new System.Windows.Forms.Padding(0);
            this._footer.Panel.Name = "Panel";
            this._footer.Panel.Size = new System.Drawing.Size(400, 60);
            this._footer.Panel.TabIndex = 1;
            this._footer.Size = new System.Drawing.Size(400, 61);
            this._footer.TabIndex = 1;
            // 
            // RightCommandPanel
            // 
            this.RightCommandPanel.AutoSize = true;
            this.RightCommandPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.RightCommandPanel.Controls.Add(this._cancelButton);
            this.RightCommandPanel.Controls.Add(this._okButton);
            this.RightCommandPanel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.GarvanexFormButtonCollection;
            this.RightCommandPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.RightCommandPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.RightCommandPanel.Location = new System.Drawing.Point(0, 0);
            this.RightCommandPanel.Margin = new System.Windows.Forms.Padding(0);
            this.RightCommandPanel.Name = "RightCommandPanel";
            this.RightCommandPanel.Padding = new System.Windows.Forms.Padding(15, 10, 15, 10);
            this.RightCommandPanel.Size = new System.Drawing.Size(400, 60);
            this.RightCommandPanel.TabIndex = 0;
            this.RightCommandPanel.WrapContents = false;
            // 
            // _cancelButton
            // 
            this._cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._cancelButton.AutoSize = true;
            this._cancelButton.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.GarvanexFormButtonNormal;
            this._cancelButton.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Auto;
            this._cancelButton.Location = new System.Drawing.Point(265, 15);
            this._cancelButton.Margin = new System.Windows.Forms.Padding(5);
            this._cancelButton.MinimumSize = new System.Drawing.Size(100, 30);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this._cancelButton.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            this._cancelButton.Size = new System.Drawing.Size(100, 30);
            this._cancelButton.TabIndex = 1;
            this._cancelButton.Text = "Cancel";
            // 
            // _okButton
            // 
            this._okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._okButton.AutoSize = true;
            this._okButton.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.GarvanexFormButtonNormal;
            this._okButton.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Auto;
            this._okButton.Location = new System.Drawing.Point(155, 15);
            this._okButton.Margin = new System.Windows.Forms.Padding(5);
            this._okButton.MinimumSize = new System.Drawing.Size(100, 30);
            this._okButton.Name = "_okButton";
            this._okButton.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this._okButton.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            this._okButton.Size = new System.Drawing.Size(100, 30);
            this._okButton.TabIndex = 0;
            this._okButton.Text = "OK";
            // 
            // _container
            // 
            this._container.AutoSize = true;
            this._container.Control = this._table;
            this._container.ControlDockStyle = System.Windows.Forms.DockStyle.Fill;
            this._container.Controls.Add(this._table);
            this._container.Dock = System.Windows.Forms.DockStyle.Fill;
            this._container.Location = new System.Drawing.Point(0, 56);
            this._container.Margin = new System.Windows.Forms.Padding(0);
            this._container.Name = "_container";
            this._container.Size = new System.Drawing.Size(400, 188);
            this._container.TabIndex = 2;
            this._container.TabStop = false;
            // 
            // _table
            // 
            this._table.AutoSize = true;
            this._table.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._table.ColumnCount = 1;
            this._table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._table.Controls.Add(this._cn, 0, 0);
            this._table.Controls.Add(this._expirationDateWrapper, 0, 1);
            this._table.Dock = System.Windows.Forms.DockStyle.Top;
            this._table.Location = new System.Drawing.Point(0, 0);
            this._table.Margin = new System.Windows.Forms.Padding(0);
            this._table.MinimumSize = new System.Drawing.Size(400, 0);
            this._table.Name = "_table";
            this._table.Padding = new System.Windows.Forms.Padding(5);
            this._table.RowCount = 2;
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this._table.Size = new System.Drawing.Size(400, 188);
            this._table.TabIndex = 0;
            // 
            // _cn
            // 
            this._cn.AutoSize = true;
            this._cn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._cn.Caption = "Common name";
            this._cn.Description = "Common name (also CN) identifies the host name associated with the certificate";
            this._cn.Dock = System.Windows.Forms.DockStyle.Top;
            this._cn.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._cn.Location = new System.Drawing.Point(10, 10);
            this._cn.Margin = new System.Windows.Forms.Padding(5);
            this._cn.Name = "_cn";
            this._cn.OverridePreferredSize = true;
            this._cn.Size = new System.Drawing.Size(380, 88);
            this._cn.TabIndex = 0;
            this._cn.TextEditProperties.AutoHeight = false;
            // 
            // _expirationDateWrapper
            // 
            this._expirationDateWrapper.AutoSize = true;
            this._expirationDateWrapper.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._expirationDateWrapper.Caption = "Expiration date";
            this._expirationDateWrapper.Description = "Date when the certificate expires";
            this._expirationDateWrapper.Dock = System.Windows.Forms.DockStyle.Top;
            this._expirationDateWrapper.Location = new System.Drawing.Point(8, 106);
            this._expirationDateWrapper.Name = "_expirationDateWrapper";
            // 
            // _expirationDateWrapper.Panel
            // 
            this._expirationDateWrapper.Panel.AutoSize = true;
            this._expirationDateWrapper.Panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._expirationDateWrapper.Panel.Controls.Add(this._expirationDate);
            this._expirationDateWrapper.Panel.Dock = System.Windows.Forms.DockStyle.Top;
            this._expirationDateWrapper.Panel.Location = new System.Drawing.Point(0, 30);
            this._expirationDateWrapper.Panel.Margin = new System.Windows.Forms.Padding(0);
            this._expirationDateWrapper.Panel.Name = "Panel";
            this._expirationDateWrapper.Panel.Size = new System.Drawing.Size(384, 30);
            this._expirationDateWrapper.Panel.TabIndex = 12;
            this._expirationDateWrapper.Size = new System.Drawing.Size(384, 74);
            this._expirationDateWrapper.TabIndex = 1;
            // 
            // _expirationDate
            // 
            this._expirationDate.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.GarvanexManagedDateEdit;
            this._expirationDate.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.GarvanexEdit;
            this._expirationDate.Dock = System.Windows.Forms.DockStyle.Top;
            this._expirationDate.EditValue = null;
            this._expirationDate.Location = new System.Drawing.Point(0, 0);
            this._expirationDate.Margin = new System.Windows.Forms.Padding(0);
            this._expirationDate.MinimumSize = new System.Drawing.Size(0, 30);
            this._expirationDate.Name = "_expirationDate";
            this._expirationDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._expirationDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._expirationDate.Size = new System.Drawing.Size(384, 30);
            this._expirationDate.TabIndex = 0;
            // 
            // CreateCertificateView
            // 
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this._container);
            this.Controls.Add(this._footer);
            this.Controls.Add(this._header);
            this.Name = "CreateCertificateView";
            this.Size = new System.Drawing.Size(400, 305);
            this._footer.Panel.ResumeLayout(false);
            this._footer.Panel.PerformLayout();
            this._footer.ResumeLayout(false);
            this._footer.PerformLayout();
            this.RightCommandPanel.ResumeLayout(false);
            this.RightCommandPanel.PerformLayout();
            this._container.ResumeLayout(false);
            this._container.PerformLayout();
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._cn.TextEditProperties)).EndInit();
            this._expirationDateWrapper.Panel.ResumeLayout(false);
            this._expirationDateWrapper.ResumeLayout(false);
            this._expirationDateWrapper.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._expirationDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._expirationDate.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


    }
}
