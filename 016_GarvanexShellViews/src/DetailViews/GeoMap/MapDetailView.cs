/*
 * A WinForms detail page for a map that edits the title and organization of a MapDetailViewModel.
 * The view model must be assigned through ViewModel before the page loads, because OnLoad creates
 * all bindings against it. The organization editor is enabled only for new maps and is visible
 * only when the ExtraLayer feature is on.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Controls.Helpers;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace Garvanex.Shell.Views.DetailViews.GeoMap
{
	public partial class MapDetailView : DetailPageView
	{
		public MapDetailView()
		{
			InitializeComponent();
		}

		#region Overrides of PageView.
		protected override void OnLoad(EventArgs e)
		{
			// In the designer there is no view model, so binding is skipped there.
			if (DesignMode) return;
			base.OnLoad(e);

			BindViewModel();
		}

		#endregion.

		//-------------------------------------------------------------------------
		#region Properties.

		public override object ViewModel
		{
			get
			{
				return _viewModel;
			}
			set
			{
				// A view model of any other type fails here with an invalid cast.
				_viewModel = (MapDetailViewModel)value;
			}
		}
		private MapDetailViewModel _viewModel;

		#endregion.

		//-------------------------------------------------------------------------
		#region Bindings.

		private void BindViewModel()
		{
			ControlBindings.AddBinding(_titleDetailedTextbox.TextEdit,
				x => x.Text,
				_viewModel,
				x => x.Title,
				DataSourceUpdateMode.OnPropertyChanged);

			// The organization can only be changed while the map is new, following the view
			// model's IsNew flag.
			ControlBindings.AddBinding(_organizationEdit, x => x.Enabled, _viewModel, x => x.IsNew, DataSourceUpdateMode.OnPropertyChanged);
			ControlBindings.AddBinding(_organizationEdit.GarvanexIconTextEditButton.IconTextEdit, x => x.EditValue, _viewModel, x => x.OrganizationId.Text, DataSourceUpdateMode.OnPropertyChanged);
			ControlBindings.AddBinding(_organizationEdit.GarvanexIconTextEditButton.IconTextEdit, x => x.Image, _viewModel, x => x.OrganizationId.Image, DataSourceUpdateMode.OnPropertyChanged);
			ControlBindings.AddCommandBinding(_organizationEdit.GarvanexIconTextEditButton.SimpleButton, _viewModel.ChangeOrganizationCommand);

			// Shows the view model's validation errors on the bound controls, such as a blank
			// title.
			ControlBindings.Register(new DxPropertyErrorManager(this) { DataSource = _viewModel });

			_organizationEdit.Visible = Globals.Features.Contains(Garvanex.Data.Feature.ExtraLayer);
		}

		#endregion.
	}
}
