namespace Garvanex.Shell.Views.DetailViews.Event {
    partial class BolidOrionEventDetailView {

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BolidOrionEventDetailView));
            this.Scrollable = new Garvanex.Controls.Controls.GarvanexScrollableControl();
            this.Panel = new Garvanex.Controls.Controls.GarvanexPanel();
            this.Table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._code = new Garvanex.Controls.UserControls.GarvanexLookupEditBox();
            this._source = new Garvanex.Controls.UserControls.GarvanexIconEditBox();
            this._title = new Garvanex.Controls.UserControls.GarvanexTextBox();
            this._eventType = new Garvanex.Controls.UserControls.GarvanexImageComboBox();
            this.Scrollable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Panel)).BeginInit();
            this.Panel.SuspendLayout();
            this.Table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._source.IconTextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._title.TextEditProperties)).BeginInit();
            this.SuspendLayout();
            // 
            // Scrollable
            // 
            this.Scrollable.Controls.Add(this.Panel);
            resources.ApplyResources(this.Scrollable, "Scrollable");
            this.Scrollable.Name = "Scrollable";
            this.Scrollable.TabStop = false;
            // 
            // Panel
            // 
            resources.ApplyResources(this.Panel, "Panel");
            this.Panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.Panel.ContentImageOffset = new System.Drawing.Point(0, 0);
            this.Panel.Controls.Add(this.Table);
            this.Panel.Name = "Panel";
            // 
            // Table
            // 
            resources.ApplyResources(this.Table, "Table");
            this.Table.Controls.Add(this._code, 0, 3);
            this.Table.Controls.Add(this._source, 0, 2);
            this.Table.Controls.Add(this._title, 0, 1);
            this.Table.Controls.Add(this._eventType, 0, 0);
            this.Table.Name = "Table";
            // 
            // _code
            // 
            resources.ApplyResources(this._code, "_code");
            this._code.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._code.Name = "_code";
            // 
            // _source
            // 
            resources.ApplyResources(this._source, "_source");
            this._source.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._source.IconTextEditButtonMaximumSize = new System.Drawing.Size(0, 0);
            this._source.IconTextEditProperties.Image = null;
            this._source.IconTextEditProperties.ImageHorizontalAlignment = Garvanex.Controls.Editors.CustomIconTextEdit.ImageHorizontalAlignment.Left;
            this._source.IconTextEditProperties.ReadOnly = true;
            this._source.IsButtonVisible = true;
            this._source.Name = "_source";
            // 
            // _title
            // 
            resources.ApplyResources(this._title, "_title");
            this._title.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._title.Name = "_title";
            // 
            // _eventType
            // 
            resources.ApplyResources(this._eventType, "_eventType");
            this._eventType.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._eventType.Name = "_eventType";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Scrollable);
            this.Name = "BolidOrionEventDetailView";
            this.Scrollable.ResumeLayout(false);
            this.Scrollable.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Panel)).EndInit();
            this.Panel.ResumeLayout(false);
            this.Panel.PerformLayout();
            this.Table.ResumeLayout(false);
            this.Table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._source.IconTextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._title.TextEditProperties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private Garvanex.Controls.Controls.GarvanexScrollableControl Scrollable;
        private Garvanex.Controls.Controls.GarvanexPanel Panel;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel Table;
        private Controls.UserControls.GarvanexIconEditBox _source;
        private Controls.UserControls.GarvanexTextBox _title;
        protected Controls.UserControls.GarvanexImageComboBox _eventType;
        private Controls.UserControls.GarvanexLookupEditBox _code;

    }
}
