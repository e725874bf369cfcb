namespace Garvanex.Migration.Views.UserGroups
{
    partial class UserGroupPageView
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
            this._split = new System.Windows.Forms.SplitContainer();
            this._table = new UserGroupTableView();
            this._detail = new UserGroupDetailView();
            this._members = new RelationTableView();
            this._permissions = new PermissionTableView();
            this._importAction = new Garvanex.Migration.Views.ImportActionView();
            this._line = new Garvanex.Controls.UserControls.GarvanexLine();
            this._right = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this._split)).BeginInit();
            this._split.Panel1.SuspendLayout();
            this._split.Panel2.SuspendLayout();
            this._split.SuspendLayout();
            this._right.SuspendLayout();
            this.SuspendLayout();
            // 
            // _split
            // 
            this._split.Dock = System.Windows.Forms.DockStyle.Fill;
            this._split.Name = "_split";
            this._split.Panel1.Controls.Add(this._table);
            this._split.Panel1.Controls.Add(this._line);
            this._split.Panel1.Controls.Add(this._importAction);
            this._split.Panel2.Controls.Add(this._right);
            this._split.Size = new System.Drawing.Size(800, 500);
            this._split.SplitterDistance = 400;
            // 
            // _table
            // 
            this._table.Dock = System.Windows.Forms.DockStyle.Fill;
            this._table.Name = "_table";
            // 
            // _detail
            // 
            this._detail.Dock = System.Windows.Forms.DockStyle.Top;
            this._detail.Height = 200;
            this._detail.Name = "_detail";
            // 
            // _members
            // 
            this._members.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._members.Height = 200;
            this._members.Name = "_members";
            // 
            // _permissions
            // 
            this._permissions.Dock = System.Windows.Forms.DockStyle.Fill;
            this._permissions.Name = "_permissions";
            // 
            // _line
            // 
            this._line.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._line.Height = 1;
            this._line.LineWidth = 1;
            this._line.Name = "_line";
            this._line.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
            // 
            // _importAction
            // 
            this._importAction.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._importAction.Name = "_importAction";
            // 
            // _right
            // 
            this._right.Controls.Add(this._permissions);
            this._right.Controls.Add(this._members);
            this._right.Controls.Add(this._detail);
            this._right.Dock = System.Windows.Forms.DockStyle.Fill;
            this._right.Name = "_right";
            // 
            // UserGroupPageView
            // 
            this.Controls.Add(this._split);
            this.Name = "UserGroupPageView";
            this.Size = new System.Drawing.Size(800, 500);
            this._right.ResumeLayout(false);
            this._split.Panel1.ResumeLayout(false);
            this._split.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._split)).EndInit();
            this._split.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer _split;
        private System.Windows.Forms.Panel _right;
        private Garvanex.Migration.Views.ImportActionView _importAction;
        private Garvanex.Controls.UserControls.GarvanexLine _line;
        private UserGroupTableView _table;
        private UserGroupDetailView _detail;
        private RelationTableView _members;
        private PermissionTableView _permissions;
    }
}
