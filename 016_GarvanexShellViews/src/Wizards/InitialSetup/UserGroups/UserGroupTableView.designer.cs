using Garvanex.Controls.Controls;
using Garvanex.Controls.Grids.CustomGrid;
using Garvanex.Controls.Layouts;

namespace Garvanex.Shell.Views.Wizards.InitialSetup.UserGroups
{
	partial class UserGroupTableView
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">Pass true if managed resources should be disposed; otherwise, false.</param>
		override protected void Dispose(bool disposing)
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserGroupTableView));
			this._grid = new Garvanex.Controls.Grids.CustomGrid.GarvanexGridControl();
			this._gridView = new Garvanex.Controls.Grids.CustomGrid.GarvanexGridView();
			this._topTable = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
			this._rightActionLayout = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
			this._delete = new Garvanex.Controls.Controls.GarvanexIconButton();
			this._leftActionLayout = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
			this._create = new Garvanex.Controls.Controls.GarvanexSimpleButton();
			this._caption = new Garvanex.Controls.Controls.GarvanexLabel();
			this._line1 = new Garvanex.Controls.UserControls.GarvanexLine();
			((System.ComponentModel.ISupportInitialize)(this._grid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._gridView)).BeginInit();
			this._topTable.SuspendLayout();
			this._rightActionLayout.SuspendLayout();
			this._leftActionLayout.SuspendLayout();
			this.SuspendLayout();
			// 
			// _grid
			// 
			this._grid.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this._grid, "_grid");
			this._grid.MainView = this._gridView;
			this._grid.Name = "_grid";
			this._grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this._gridView});
			// 
			// _gridView
			// 
			this._gridView.AllowGroupSelectionWhenNoChildrenSelected = false;
			this._gridView.GridControl = this._grid;
			this._gridView.HotTrackBackColor = System.Drawing.Color.Empty;
			this._gridView.IsGroupHotTrackEnabled = true;
			this._gridView.IsHotTrackEnabled = true;
			this._gridView.MinRowHeight = 0;
			this._gridView.Name = "_gridView";
			// 
			// _topTable
			// 
			resources.ApplyResources(this._topTable, "_topTable");
			this._topTable.Controls.Add(this._rightActionLayout, 2, 0);
			this._topTable.Controls.Add(this._leftActionLayout, 0, 0);
			this._topTable.Name = "_topTable";
			// 
			// _rightActionLayout
			// 
			resources.ApplyResources(this._rightActionLayout, "_rightActionLayout");
			this._rightActionLayout.Controls.Add(this._delete);
			this._rightActionLayout.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.GarvanexFlowLayoutPanel_DefaultRightButtonsBlock;
			this._rightActionLayout.Name = "_rightActionLayout";
			// 
			// _delete
			// 
			this._delete.Image = global::Garvanex.Images.icon_16_delete;
			this._delete.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.GarvanexSimpleButton_DefaultNavigationSecondary;
			this._delete.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Default_Navigation_Secondary_SmallRounded;
			this._delete.DialogResult = System.Windows.Forms.DialogResult.None;
			this._delete.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.RightCenter;
			this._delete.Inflate = 0;
			this._delete.IsRounded = false;
			resources.ApplyResources(this._delete, "_delete");
			this._delete.Name = "_delete";
			// 
			// _leftActionLayout
			// 
			resources.ApplyResources(this._leftActionLayout, "_leftActionLayout");
			this._leftActionLayout.Controls.Add(this._create);
			this._leftActionLayout.Controls.Add(this._caption);
			this._leftActionLayout.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.GarvanexFlowLayoutPanel_DefaultLeftButtonsBlock;
			this._leftActionLayout.Name = "_leftActionLayout";
			// 
			// _create
			// 
			resources.ApplyResources(this._create, "_create");
			this._create.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.GarvanexSimpleButton_DefaultMainSplitY;
			this._create.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Default_Main_Accent_Split_Y;
			this._create.Image = global::Garvanex.Images.icon_16_add;
			this._create.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
			this._create.Name = "_create";
			// 
			// _caption
			// 
			this._caption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.GarvanexLabel_DefaultPageTitle;
			this._caption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Default_None_Primary_SemiLarge;
			resources.ApplyResources(this._caption, "_caption");
			this._caption.Name = "_caption";
			// 
			// _line1
			// 
			resources.ApplyResources(this._line1, "_line1");
			this._line1.LineWidth = 1;
			this._line1.Name = "_line1";
			this._line1.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
			// 
			// UserGroupTableView
			// 
			this.Controls.Add(this._grid);
			this.Controls.Add(this._line1);
			this.Controls.Add(this._topTable);
			this.Name = "UserGroupTableView";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this._grid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._gridView)).EndInit();
			this._topTable.ResumeLayout(false);
			this._topTable.PerformLayout();
			this._rightActionLayout.ResumeLayout(false);
			this._rightActionLayout.PerformLayout();
			this._leftActionLayout.ResumeLayout(false);
			this._leftActionLayout.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		protected GarvanexGridControl _grid;
		protected GarvanexGridView _gridView;
		protected GarvanexTableLayoutPanel _topTable;
		protected GarvanexFlowLayoutPanel _rightActionLayout;
		protected GarvanexIconButton _delete;
		protected GarvanexFlowLayoutPanel _leftActionLayout;
		protected GarvanexSimpleButton _create;
		protected GarvanexLabel _caption;
		protected Garvanex.Controls.UserControls.GarvanexLine _line1;


	}
}
