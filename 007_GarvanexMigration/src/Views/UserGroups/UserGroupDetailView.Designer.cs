namespace Garvanex.Migration.Views.UserGroups
{
    partial class UserGroupDetailView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserGroupDetailView));
            this._scrollable = new Garvanex.Controls.Controls.GarvanexScrollableControl();
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this.garvanexLabel7 = new Garvanex.Controls.Controls.GarvanexLabel();
            this._title = new Garvanex.Controls.Controls.GarvanexTextEdit();
            this._detailsHeader = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
            this._line = new Garvanex.Controls.UserControls.GarvanexLine();
            this._scrollable.SuspendLayout();
            this._table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._title.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // _scrollable
            // 
            this._scrollable.Controls.Add(this._table);
            this._scrollable.Controls.Add(this._line);
            this._scrollable.Controls.Add(this._detailsHeader);
            resources.ApplyResources(this._scrollable, "_scrollable");
            this._scrollable.Name = "_scrollable";
            this._scrollable.TabStop = false;
            // 
            // _table
            // 
            resources.ApplyResources(this._table, "_table");
            this._table.Controls.Add(this.garvanexLabel7, 0, 0);
            this._table.Controls.Add(this._title, 1, 0);
            this._table.Name = "_table";
            // 
            // garvanexLabel7
            // 
            this.garvanexLabel7.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Default;
            this.garvanexLabel7.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Description;
            resources.ApplyResources(this.garvanexLabel7, "garvanexLabel7");
            this.garvanexLabel7.Name = "garvanexLabel7";
            // 
            // _title
            // 
            this._title.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Default;
            this._title.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Heading1;
            resources.ApplyResources(this._title, "_title");
            this._title.Name = "_title";
            this._title.Properties.ReadOnly = true;
            // 
            // _detailsHeader
            // 
            resources.ApplyResources(this._detailsHeader, "_detailsHeader");
            this._detailsHeader.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.Caption;
            this._detailsHeader.IsFormHeader = false;
            this._detailsHeader.Name = "_detailsHeader";
            // 
            // _line
            // 
            resources.ApplyResources(this._line, "_line");
            this._line.LineWidth = 1;
            this._line.Name = "_line";
            this._line.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._scrollable);
            this.Name = "UserGroupDetailView";
            this._scrollable.ResumeLayout(false);
            this._scrollable.PerformLayout();
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._title.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Garvanex.Controls.Controls.GarvanexScrollableControl _scrollable;
        private Controls.Layouts.GarvanexTableLayoutPanel _table;
        private Controls.Controls.GarvanexLabel garvanexLabel7;
        private Controls.Controls.GarvanexTextEdit _title;
        private Controls.UserControls.GarvanexViewHeaderControl _detailsHeader;
        private Controls.UserControls.GarvanexLine _line;
    }
}
