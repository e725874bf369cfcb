namespace Garvanex.Wizards.BackupRestore
{
    partial class BackupFailedView
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BackupFailedView));
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._caption = new Garvanex.Controls.Controls.GarvanexLabel();
            this._description = new Garvanex.Controls.Controls.GarvanexLabel();
            this._restart = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._footer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._panel)).BeginInit();
            this._panel.SuspendLayout();
            this._table.SuspendLayout();
            this.SuspendLayout();
            // 
            // _header
            // 
            resources.ApplyResources(this._header, "_header");
            // 
            // _footer
            // 
            resources.ApplyResources(this._footer, "_footer");
            // 
            // _footer.Panel
            // 
            resources.ApplyResources(this._footer.Panel, "_footer.Panel");
            // 
            // _panel
            // 
            this._panel.Controls.Add(this._table);
            resources.ApplyResources(this._panel, "_panel");
            // 
            // _table
            // 
            resources.ApplyResources(this._table, "_table");
            this._table.BackColor = System.Drawing.Color.Transparent;
            this._table.Controls.Add(this._caption, 1, 1);
            this._table.Controls.Add(this._description, 1, 2);
            this._table.Controls.Add(this._restart, 1, 3);
            this._table.Name = "_table";
            // 
            // _caption
            // 
            this._table.SetColumnSpan(this._caption, 2);
            this._caption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.CaptionLabel;
            this._caption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.timelog_caption;
            this._caption.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this._caption, "_caption");
            this._caption.Name = "_caption";
            // 
            // _description
            // 
            resources.ApplyResources(this._description, "_description");
            this._table.SetColumnSpan(this._description, 2);
            this._description.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.BoldLabel;
            this._description.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.main_caption;
            this._description.Name = "_description";
            // 
            // _restart
            // 
            resources.ApplyResources(this._restart, "_restart");
            this._restart.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Button;
            this._restart.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.medieum_medieum_gradient;
            this._restart.Name = "_restart";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.IsCancelVisible = false;
            this.IsNextVisible = false;
            this.IsPreviousVisible = false;
            this.Name = "BackupFailedView";
            this._footer.ResumeLayout(false);
            this._footer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._panel)).EndInit();
            this._panel.ResumeLayout(false);
            this._panel.PerformLayout();
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Controls.Layouts.GarvanexTableLayoutPanel _table;
        private Controls.Controls.GarvanexLabel _caption;
        private Controls.Controls.GarvanexLabel _description;
        private Controls.Controls.GarvanexSimpleButton _restart;
    }
}
