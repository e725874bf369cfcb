using Garvanex.Controls.Editors;
using static Garvanex.Controls.Helpers.StyleControllers;

namespace Garvanex.Migration.Views.Users
{
    partial class UserDetailView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserDetailView));
            this._scrollable = new Garvanex.Controls.Controls.GarvanexScrollableControl();
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._login = new Garvanex.Controls.Controls.GarvanexTextEdit();
            this.garvanexLabel7 = new Garvanex.Controls.Controls.GarvanexLabel();
            this._fullname = new Garvanex.Controls.Controls.GarvanexTextEdit();
            this.garvanexLabel1 = new Garvanex.Controls.Controls.GarvanexLabel();
            this._line = new Garvanex.Controls.UserControls.GarvanexLine();
            this._detailsHeader = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
            this._scrollable.SuspendLayout();
            this._table.SuspendLayout();
            this._login.Properties.BeginInit();
            this._fullname.Properties.BeginInit();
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
            this._table.Controls.Add(this._login, 1, 0);
            this._table.Controls.Add(this.garvanexLabel7, 0, 1);
            this._table.Controls.Add(this._fullname, 1, 1);
            this._table.Controls.Add(this.garvanexLabel1, 0, 0);
            this._table.Name = "_table";
            // 
            // _login
            // 
            this._login.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Default;
            this._login.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Heading2;
            resources.ApplyResources(this._login, "_login");
            this._login.Name = "_login";
            this._login.Properties.ReadOnly = true;
            // 
            // garvanexLabel7
            // 
            this.garvanexLabel7.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Default;
            this.garvanexLabel7.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Default;
            resources.ApplyResources(this.garvanexLabel7, "garvanexLabel7");
            this.garvanexLabel7.Name = "garvanexLabel7";
            // 
            // _fullname
            // 
            this._fullname.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Default;
            this._fullname.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Heading2;
            resources.ApplyResources(this._fullname, "_fullname");
            this._fullname.Name = "_fullname";
            this._fullname.Properties.ReadOnly = true;
            // 
            // garvanexLabel1
            // 
            this.garvanexLabel1.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Default;
            this.garvanexLabel1.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Default;
            resources.ApplyResources(this.garvanexLabel1, "garvanexLabel1");
            this.garvanexLabel1.Name = "garvanexLabel1";
            // 
            // _line
            // 
            resources.ApplyResources(this._line, "_line");
            this._line.LineWidth = 1;
            this._line.Name = "_line";
            this._line.Orientation = Orientation.Horizontal;
            // 
            // _detailsHeader
            // 
            resources.ApplyResources(this._detailsHeader, "_detailsHeader");
            resources.ApplyResources(this._detailsHeader.ControlPanel, "_detailsHeader.Panel");
            this._detailsHeader.ControlPanel.Name = "Panel";
            this._detailsHeader.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.Heading;
            this._detailsHeader.IsFormHeader = false;
            this._detailsHeader.Name = "_detailsHeader";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._scrollable);
            this.Name = "UserDetailView";
            this._scrollable.ResumeLayout(false);
            this._scrollable.PerformLayout();
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            this._login.Properties.EndInit();
            this._fullname.Properties.EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private Garvanex.Controls.Controls.GarvanexScrollableControl _scrollable;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
        private Garvanex.Controls.Controls.GarvanexTextEdit _login;
        private Garvanex.Controls.Controls.GarvanexLabel garvanexLabel7;
        private Garvanex.Controls.Controls.GarvanexTextEdit _fullname;
        private Garvanex.Controls.Controls.GarvanexLabel garvanexLabel1;
        private Garvanex.Controls.UserControls.GarvanexLine _line;
        private Garvanex.Controls.UserControls.GarvanexViewHeaderControl _detailsHeader;
    }
}
