/*
 * Shows a service's events and actions side by side in two read-only, single-select grids, each
 * with one text column. BindViewModel points the grids at the view model's Events and Actions
 * lists, and UnbindViewModel detaches them and clears the control bindings.
 */
using Garvanex.Data;
using Garvanex.Data.Localization;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Views;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Grids.CustomGrid;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.DetailViews.ExternalService
{
    public partial class ExternalServiceEventsAndActionsPageView : GarvanexXtraView
    {
        public ExternalServiceEventsAndActionsPageView()
        {
            InitializeComponent();
            _eventsGridView.DefaultUi();
            ViewModelType = typeof(ExternalServiceEventsAndActionsPageViewModel);

            // The single column shows each ILookupEntry's Text, starting at width 200 before
            // ColumnAutoWidth resizes it.
            new GridViewBinder(_eventsGridView).AddColumn(
                c => c.NewColumn(Resources.DeviceChannelsPageView_TitleColumn_Caption, 200, (ILookupEntry x) => x.Text));
            _eventsGridView.SingleSelect().Readonly().CapitalizeColumnCaptions().ColumnAutoWidth();
            // Sorting is cleared and disabled so rows keep the order in which the view model added
            // them.
            _eventsGridView.ClearSorting();
            _eventsGridView.OptionsCustomization.AllowSort = false;

            _actionsGridView.DefaultUi();
            ViewModelType = typeof(ExternalServiceEventsAndActionsPageViewModel);

            new GridViewBinder(_actionsGridView).AddColumn(
                c => c.NewColumn(Resources.DeviceChannelsPageView_TitleColumn_Caption, 200, (ILookupEntry x) => x.Text));
            _actionsGridView.SingleSelect().Readonly().CapitalizeColumnCaptions().ColumnAutoWidth();
            _actionsGridView.ClearSorting();
            _actionsGridView.OptionsCustomization.AllowSort = false;
        }

        /// <summary>
        /// Casts ViewModel directly, so any other view-model type throws InvalidCastException here.
        /// </summary>
        ExternalServiceEventsAndActionsPageViewModel ExternalServiceEventsAndActionsPageViewModel
        {
            get
            {
                return (ExternalServiceEventsAndActionsPageViewModel)ViewModel;
            }
        }

        protected override void BindViewModel()
        {
            _eventsGrid.DataSource = ExternalServiceEventsAndActionsPageViewModel.Events;
            _actionsGrid.DataSource = ExternalServiceEventsAndActionsPageViewModel.Actions;

        }

        protected override void UnbindViewModel()
        {
            // Nulling the data sources detaches both grids from the view model's lists.
            _eventsGrid.DataSource = null;
            _actionsGrid.DataSource = null;
            ControlBindings.Clear();
        }
    }
}
