/*
 * Table of mapping rules with a caption, a create button and a delete button above a grid. The
 * grid lists MappingsTableItem rows as read-only, single-select and in fixed order. When a view
 * model is bound, the buttons bind to its create and delete commands and the grid shows its Items.
 * Unbinding detaches both.
 */
using Garvanex.Controls.Controls;
using Garvanex.Controls.Grids.CustomGrid;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Bindings;
using CentralServer;

namespace Garvanex.Shell.Views.DetailViews.DataSourceProfile
{
	public class MappingsTableView : GarvanexXtraView
	{
		private readonly GridViewBinder _gridViewBinder;
		private readonly GridViewHandler _gridViewHandler;

		private System.ComponentModel.IContainer components;
		protected GarvanexGridControl _grid;
		protected GarvanexGridView _gridView;
		protected GarvanexTableLayoutPanel _topTable;
		protected GarvanexFlowLayoutPanel _rightActionLayout;
		protected GarvanexIconButton _delete;
		protected GarvanexFlowLayoutPanel _leftActionLayout;
		protected GarvanexLabel _caption;
		protected GarvanexLine garvanexLine1;
		private GarvanexLine garvanexLine2;
		protected GarvanexSimpleButton _create;

		public MappingsTableView()
		{
			InitializeComponent();
			_gridView.DefaultUi();

			_gridViewBinder = new GridViewBinder(_gridView);
			// The filler column comes first. The other columns read through each row's RuleEditor:
			// the enum type is shown by display name, and the two flags as yes or no.
			_gridViewBinder.AddColumn(c => c.NewFillerColumn(0, "_dummy"))
				.AddColumn(c => c.NewTextColumn<MappingsTableItem, PosConfigRuleFlags>("Type", 200, x => x.RuleEditor.Type)
					.FormatWith(Globals.Formatters.EnumDisplayNameFormatter))
				.AddColumn(c => c.NewTextColumn<MappingsTableItem, string>("Name", 200, x => x.RuleEditor.Name))
				.AddColumn(c => c.NewTextColumn<MappingsTableItem, string>("Text", 300, x => x.RuleEditor.Text))
				.AddColumn(c => c.NewTextColumn<MappingsTableItem, bool>("Regular expression", 100, x => x.RuleEditor.IsRegExp)
					.FormatWith(Globals.Formatters.YesNoFormatter))
				.AddColumn(c => c.NewTextColumn<MappingsTableItem, bool>("Case sensitive", 100, x => x.RuleEditor.IsCaseSensitive)
					.FormatWith(Globals.Formatters.YesNoFormatter));

			// Sorting is cleared and disabled, so rows stay in the order of the view model's
			// Items.
			_gridView.SingleSelect().Readonly().CapitalizeColumnCaptions();
			_gridView.ClearSorting();
			_gridView.OptionsCustomization.AllowSort = false;
			_gridViewHandler = new GridViewHandler(_gridView);

			ViewModelBinding += WireEvents;
			ViewModelUnbinding += UnWireEvents;
		}

		/// <summary>
		/// Detaching the data sources and bindings keeps the grid and buttons from acting on a view
		/// model that is no longer bound.
		/// </summary>
		private void UnWireEvents(object sender, System.EventArgs e)
		{
			_gridViewHandler.DataSource = null;
			_grid.DataSource = null;
			ControlBindings.Clear();
		}

		private void WireEvents(object sender, System.EventArgs e)
		{
			// The bound view model must be a MappingsTableViewModel, or this cast throws.
			var viewModel = (MappingsTableViewModel)ViewModel;
			_gridViewHandler.DataSource = viewModel;
			ControlBindings.AddCommandBinding(_create, viewModel.CreateCommand);
			ControlBindings.AddCommandBinding(_delete, viewModel.DeleteCommand);
			// The grid shows only Items, while the handler gets the whole view model; column
			// widths are fitted after the data is in place.
			_grid.DataSource = viewModel.Items;
			_gridView.AutoFit();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MappingsTableView));
			this._grid = new GarvanexGridControl();
			this._gridView = new GarvanexGridView();
			this._topTable = new GarvanexTableLayoutPanel();
			this._rightActionLayout = new GarvanexFlowLayoutPanel();
			this._delete = new GarvanexIconButton();
			this._leftActionLayout = new GarvanexFlowLayoutPanel();
			this._create = new GarvanexSimpleButton();
			this._caption = new GarvanexLabel();
			this.garvanexLine1 = new GarvanexLine();
			this.garvanexLine2 = new GarvanexLine();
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
			this._rightActionLayout.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Panel;
			this._rightActionLayout.Name = "_rightActionLayout";
			// 
			// _delete
			// 
			this._delete.Appearance.DisabledImage = ((System.Drawing.Image)(resources.GetObject("_delete.Appearance.DisabledImage")));
			this._delete.Appearance.HoverImage = ((System.Drawing.Image)(resources.GetObject("_delete.Appearance.HoverImage")));
			this._delete.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("_delete.Appearance.Image")));
			this._delete.Appearance.PressedImage = ((System.Drawing.Image)(resources.GetObject("_delete.Appearance.PressedImage")));
			resources.ApplyResources(this._delete, "_delete");
			this._delete.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Button;
			this._delete.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ImageButton;
			this._delete.DialogResult = System.Windows.Forms.DialogResult.None;
			this._delete.Image = Images.icon_16_delete;
			this._delete.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.RightCenter;
			this._delete.Inflate = 0;
			this._delete.IsRounded = false;
			this._delete.Name = "_delete";
			// 
			// _leftActionLayout
			// 
			resources.ApplyResources(this._leftActionLayout, "_leftActionLayout");
			this._leftActionLayout.Controls.Add(this._create);
			this._leftActionLayout.Controls.Add(this._caption);
			this._leftActionLayout.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Panel;
			this._leftActionLayout.Name = "_leftActionLayout";
			// 
			// _create
			// 
			resources.ApplyResources(this._create, "_create");
			this._create.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Button;
			this._create.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ActionButton;
			this._create.Image = Images.icon_16_add;
			this._create.ImageLocation = DevExpress.XtraEditors.ImageLocation.TopCenter;
			this._create.Name = "_create";
			// 
			// _caption
			// 
			resources.ApplyResources(this._caption, "_caption");
			this._caption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Label;
			this._caption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Caption;
			this._caption.Name = "_caption";
			// 
			// garvanexLine1
			// 
			resources.ApplyResources(this.garvanexLine1, "garvanexLine1");
			this.garvanexLine1.LineWidth = 1;
			this.garvanexLine1.Name = "garvanexLine1";
			this.garvanexLine1.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
			// 
			// garvanexLine2
			// 
			resources.ApplyResources(this.garvanexLine2, "garvanexLine2");
			this.garvanexLine2.LineWidth = 1;
			this.garvanexLine2.Name = "garvanexLine2";
			this.garvanexLine2.Orientation = Garvanex.Controls.Editors.Orientation.Vertical;
			// 
			// MappingsTableView
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._grid);
			this.Controls.Add(this.garvanexLine2);
			this.Controls.Add(this.garvanexLine1);
			this.Controls.Add(this._topTable);
			this.Name = "MappingsTableView";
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
	}
}
