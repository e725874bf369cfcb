using Garvanex.Controls.Grids.CustomGrid;

namespace Garvanex.Shell.Views.Common
{
    partial class ResourceGridControl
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
            if (disposing && components != null)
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
            GridControl = new GarvanexGridControl();
            GridView = new GarvanexGridView();

            ((System.ComponentModel.ISupportInitialize)GridControl).BeginInit();
            ((System.ComponentModel.ISupportInitialize)GridView).BeginInit();
            SuspendLayout();

            // 
            // GridControl
            // 

            GridControl.Cursor = System.Windows.Forms.Cursors.Default;
            GridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            GridControl.Location = new System.Drawing.Point(0, 0);
            GridControl.MainView = GridView;
            GridControl.Name = "GridControl";
            GridControl.Size = new System.Drawing.Size(647, 447);
            GridControl.TabIndex = 0;
            GridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { GridView });

            // 
            // GridView
            // 

            GridView.AllowGroupSelectionWhenNoChildrenSelected = false;
            GridView.GridControl = GridControl;
            GridView.HotTrackBackColor = System.Drawing.Color.Empty;
            GridView.IsAllGroupSelectedOnGroupClick = false;
            GridView.IsGroupHotTrackEnabled = true;
            GridView.IsHotTrackEnabled = true;
            GridView.MinRowHeight = 0;
            GridView.Name = "GridView";

            // 
            // ResourceGridControl
            // 

            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            Controls.Add(GridControl);
            Margin = new System.Windows.Forms.Padding(0);
            Name = "ResourceGridControl";
            Size = new System.Drawing.Size(647, 447);

            ((System.ComponentModel.ISupportInitialize)GridControl).EndInit();
            ((System.ComponentModel.ISupportInitialize)GridView).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
