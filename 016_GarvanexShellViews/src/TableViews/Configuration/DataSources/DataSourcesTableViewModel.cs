/*
 * Builds a table of data sources and data source profiles, with actions to create either kind,
 * edit, delete, and switch selected data sources on or off. GetData reads both object types in one
 * request from the current session's data reader and turns each entity into a row. Four filters
 * then split rows by kind and by the Enabled flag of data sources. The enable and disable commands
 * clone the matching selected data sources, pass the clones to Utils.UpdateEnabled, and reload the
 * table only when that call reports success.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Garvanex.Data;
using Garvanex.Infrastructure.Serialization;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Views.DetailViews;
using CentralServer;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Shell.Views;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Data;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.TableViews.Configuration.DataSources
{
    [Id("{FE391FE7-869B-4B69-BB77-0C058F8E3E4F}")]
    public class DataSourcesTableViewModel : VersionableCsObjectTableViewModel<DataSourcesTableItem>
    {
        #region Constructors
        public DataSourcesTableViewModel()
            : base()
        {
            // The create action for data sources is the default action and is restricted to the
            // DataSource object type; its title comes from the server model metadata for that
            // type.
            Actions.Add(new UserAction(ExecuteCreateNewDataSourceCommand, CanExecuteCreateNewDataSourceCommand)
            {
                Text = ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.DataSource).NewItemCommandTitle,
                ActionType = UserActionType.Create,
                IsDefault = true,
                Restrictions = { new ObjectTypesRestriction(CSObjectTypes.DataSource) }
            });
            // Profiles get a second create action of the same shape, except that it is not marked
            // as default.
            Actions.Add(new UserAction(ExecuteCreateNewDataSourceProfileCommand, CanExecuteCreateNewDataSourceProfileCommand)
            {
                Text = ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.DataSourceProfile).NewItemCommandTitle,
                ActionType = UserActionType.Create,
                Restrictions = { new ObjectTypesRestriction(CSObjectTypes.DataSourceProfile) }
            });
            // The base class helper adds the edit action here, so in Actions it sits after both
            // create actions and before the enable and disable actions.
            AddDefaultEditAction();
            // The disable action is restricted to DataSource rows, so profiles never offer it; its
            // CanExecute also returns false in organization mode.
            Actions.Add(new UserAction(ExecuteDisableDataSourceCommand, CanExecuteDisableDataSourceCommand)
            {
                Text = Resources.DataSourcesTableViewModel_Actions_DisableChannel_Text,
                ActionType = UserActionType.Other,
                BindingOption = BindingOptions.OneTime,
                Restrictions = { new ObjectTypesRestriction(CSObjectTypes.DataSource) }
            });
            Actions.Add(new UserAction(ExecuteEnableDataSourceCommand, CanExecuteEnableDataSourceCommand)
            {
                Text = Resources.DataSourcesTableViewModel_Actions_EnableChannel_Text,
                ActionType = UserActionType.Other,
                BindingOption = BindingOptions.OneTime,
                Restrictions = { new ObjectTypesRestriction(CSObjectTypes.DataSource) }
            });
            Actions.Add(new UserAction(ExecuteDeleteSelectedCommand, CanExecuteDeleteSelectedCommand) { ActionType = UserActionType.Delete, Text = Properties.Resources.ResourceTableViewModel_Actions_Delete });
            // The first two filters split rows by ItemType; ComposeText receives the count of
            // matching rows and formats it into a localized label.
            Filters.Add(new TableFilter<DataSourcesTableItem>()
            {
                GetIsVisible = (x) => x.ItemType == ResourceType.DataSource,
                ComposeText = (count) => string.Format(Resources.DataSourcesTableViewModel_Filters_DataSource_Format, count)
            });
            Filters.Add(new TableFilter<DataSourcesTableItem>()
            {
                GetIsVisible = (x) => x.ItemType == ResourceType.DataSourceProfile,
                ComposeText = (count) => string.Format(Resources.DataSourcesTableViewModel_Filters_DataSourceProfile_Format, count)
            });
            // The Resource.Type test runs before the cast, so the cast only happens on data source
            // rows; profile rows match neither of the two Enabled filters.
            Filters.Add(new TableFilter<DataSourcesTableItem>()
            {
                GetIsVisible = (x) => x.Resource.Type == ResourceType.DataSource && ((DataSource)x.Resource).Enabled,
                ComposeText = (count) => string.Format(Resources.DataSourcesTableViewModel_Filters_IsEnabled_Format, count)
            });
            Filters.Add(new TableFilter<DataSourcesTableItem>()
            {
                GetIsVisible = (x) => x.Resource.Type == ResourceType.DataSource && !((DataSource)x.Resource).Enabled,
                ComposeText = (count) => string.Format(Resources.DataSourcesTableViewModel_Filters_IsDisabled_Format, count)
            });
            // UpdateFilters is called only after all four filters have been added.
            UpdateFilters();

            // The view is enabled only when the HardwareOnlineConnection feature is present.
            IsEnabled = Globals.Features.Contains(Feature.HardwareOnlineConnection);
        }
        #endregion
        #region Метод GetData
        /// <summary>
        /// Returns null when the reader yields no entity set; otherwise data sources come first,
        /// then profiles. For example, 3 data sources and 2 profiles give 5 rows, with the data
        /// source rows at indices 0 to 2.
        /// </summary>
        protected override IList<DataSourcesTableItem> GetData()
        {
            var dataAccessor = Globals.CurrentSession.DataReader;
            var entitySet = dataAccessor.GetData(new List<CSObjectTypes>() { CSObjectTypes.DataSourceProfile, CSObjectTypes.DataSource });
            if (entitySet == null)
                return null;
            var dataSourceMap = entitySet.GetEntityMap<DataSource>();
            var profileMap = entitySet.GetEntityMap<DataSourceProfile>();
            var result = new List<DataSourcesTableItem>();
                        
            result.AddRange(dataSourceMap.Select(x => new DataSourcesTableItem(x.Value)));
            result.AddRange(profileMap.Select(x => new DataSourcesTableItem(x.Value)));

            return result;
        }
        #endregion

        #region Метод CanExecuteCreateNewDataSourceCommand
        private bool CanExecuteCreateNewDataSourceCommand() => true;
        #endregion
        #region Метод ExecuteCreateNewDataSourceCommand
        private void ExecuteCreateNewDataSourceCommand()
        {
            // The new resource is created under the parent group of the current context, and the
            // outcome goes to ProcessResult.
            var result = Utils.CreateResource<DataSource>(new ResourceContext
            {
                ParentGroup = Context.ParentGroup
            });
            ProcessResult(result);
        }
        #endregion

        #region Метод CanExecuteCreateNewDataSourceProfileCommand
        private bool CanExecuteCreateNewDataSourceProfileCommand() => true;
        #endregion
        #region Метод ExecuteCreateNewDataSourceProfileCommand
        private void ExecuteCreateNewDataSourceProfileCommand()
        {
            var result = Utils.CreateResource<DataSourceProfile>(new ResourceContext
            {
                ParentGroup = Context.ParentGroup
            });
            ProcessResult(result);
        }
        #endregion

        #region Метод CanExecuteDisableDataSourceCommand
        /// <summary>
        /// In organization mode, disabling is never offered, whatever rows are selected.
        /// </summary>
        private bool CanExecuteDisableDataSourceCommand()
        {
            if (Globals.CurrentSession.IsOrganizationMode)
                return false;
            // Returns true when at least one selected row is an enabled data source; ObjectType is
            // tested first so the cast only applies to data source rows.
            return Items.Any(x => x.ObjectType == CSObjectTypes.DataSource
                && x.IsSelected
                && ((DataSource)x.Resource).Enabled);
        }
        #endregion
        #region Метод ExecuteDisableDataSourceCommand
        private async void ExecuteDisableDataSourceCommand()
        {
            // Update calls receive clones from ICloneable.Clone rather than the row's own Resource
            // objects, so rows show their old Enabled state until the refresh reloads them.
            var selectedChannelConfigs = Items
                    .Where(x => x.ObjectType == CSObjectTypes.DataSource
                        && x.IsSelected
                        && ((DataSource)x.Resource).Enabled)
                    .Select(x => (DataSource)((ICloneable)x.Resource).Clone())
                    .ToList();
            // When UpdateEnabled returns false, there is no refresh and the table keeps its
            // current rows.
            var isSuccessful = Utils.UpdateEnabled(selectedChannelConfigs, false);
            if (isSuccessful)
                await RefreshDataAsync();
        }
        #endregion

        #region Метод CanExecuteEnableDataSourceCommand
        /// <summary>
        /// Unlike the disable check, this one has no organization mode test; it only needs one
        /// selected data source that is disabled.
        /// </summary>
        private bool CanExecuteEnableDataSourceCommand()
        {
            return Items.Any(x => x.ObjectType == CSObjectTypes.DataSource 
                && x.IsSelected
                && !((DataSource)x.Resource).Enabled);
        }
        #endregion
        #region Метод ExecuteEnableDataSourceCommand
        private async void ExecuteEnableDataSourceCommand()
        {
            // Mirrors the disable command but picks selected data sources whose Enabled flag is
            // false, then sets them to true.
            var selectedChannelConfigs = Items
                .Where(x => x.ObjectType == CSObjectTypes.DataSource
                    && x.IsSelected && !((DataSource)x.Resource).Enabled)
                .Select(x => (DataSource)((ICloneable)x.Resource).Clone())
                .ToList();
            var isSuccessful = Utils.UpdateEnabled(selectedChannelConfigs, true);
            if (isSuccessful)
                await RefreshDataAsync();
        }
        #endregion
    }
}
