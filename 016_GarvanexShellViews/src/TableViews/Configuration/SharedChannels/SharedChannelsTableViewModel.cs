/*
 * Lists shared channels and offers create, edit, delete, enable and disable actions, plus two
 * filters that split rows by enabled state. GetData asks the session's data reader for shared
 * channels and resources, and wraps each shared channel entry in a table item. Enable and disable
 * pick the selected channels in the opposite state, pass their CloneEx results to
 * Utils.UpdateEnabled, and reload the table only when that call returns true. Editing works on a
 * single selected shared channel and reloads the table only when the editor reports the change as
 * applied.
 */
namespace Garvanex.Shell.Views.TableViews.Configuration.SharedChannels
{
    #region Usings

    using CentralServer;

    using Garvanex.Data;
    using Garvanex.Infrastructure.Annotations;
    using Garvanex.Infrastructure.Bindings.Commands;
    using Garvanex.Shell.Data;
    using Garvanex.Shell.Properties;
    using Garvanex.Shell.Views.Common;
    using Garvanex.Shell.Views.DetailViews;

    using System.Collections.Generic;
    using System.Linq;

    #endregion

    [Id("{EC8EDD8F-D0C5-4A9E-918E-EB1B6A235D40}")]
    public class SharedChannelsTableViewModel : VersionableCsObjectTableViewModel<SharedChannelsTableItem>
    {
        public SharedChannelsTableViewModel()
        {
            // The create action is the default action, and its CanExecute check always returns
            // true.
            this.Actions.Add(
                new UserAction(this.ExecuteCreateNewSharedChannelCommand, this.CanExecuteCreateNewSharedChannnelCommand)
                {
                    Text = ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.SharedChannel).NewItemCommandTitle,
                    ActionType = UserActionType.Create,
                    IsDefault = true,
                    Restrictions = { new ObjectTypesRestriction(CSObjectTypes.SharedChannel) }
                });

            this.AddDefaultEditAction();

            this.Actions.Add(
                new UserAction(this.ExecuteDeleteSelectedCommand, this.CanExecuteDeleteSelectedCommand)
                {
                    ActionType = UserActionType.Delete,
                    Text = Properties.Resources.ResourceTableViewModel_Actions_Delete,
                    Restrictions = { new ObjectTypesRestriction(CSObjectTypes.SharedChannel) }
                });

            // Disable is also gated by the session mode in its CanExecute check. Enable,
            // registered next, has no such gate.
            this.Actions.Add(
                new UserAction(this.ExecuteDisableChannelCommand, this.CanExecuteDisableChannelCommand)
                {
                    Text = Resources.SharedChannelsTableViewModel_Actions_DisableChannel_Text,
                    ActionType = UserActionType.Other,
                    BindingOption =BindingOptions.Command | BindingOptions.Button,
                    Restrictions = { new ObjectTypesRestriction(CSObjectTypes.SharedChannel) }
                });

            this.Actions.Add(
                new UserAction(this.ExecuteEnableChannelCommand, this.CanExecuteEnableChannelCommand)
                {
                    Text = Resources.SharedChannelsTableViewModel_Actions_EnableChannel_Text,
                    ActionType = UserActionType.Other,
                    BindingOption = BindingOptions.Command | BindingOptions.Button,
                    Restrictions = { new ObjectTypesRestriction(CSObjectTypes.SharedChannel) }
                });

            // The two filters are complementary, so every row falls under exactly one of them.
            // Each filter formats its row count into the label text.
            this.Filters.Add(
                new TableFilter<SharedChannelsTableItem>
                {
                    GetIsVisible = x => x.SharedChannel.Enabled,
                    ComposeText = count => string.Format(Resources.SharedChannelsTableViewModel_Filters_IsEnabled_Format, count)
                });

            this.Filters.Add(
                new TableFilter<SharedChannelsTableItem>
                {
                    GetIsVisible = x => !x.SharedChannel.Enabled,
                    ComposeText = count => string.Format(Resources.SharedChannelsTableViewModel_Filters_IsDisabled_Format, count)
                });

            // Called once, after both filters are registered.
            UpdateFilters();
        }

        private bool CanExecuteEnableChannelCommand()
        {
            // True when at least one selected shared channel is disabled. For example, with two
            // selected rows of which one is disabled, Any returns true.
            return this.Items.Any(x => x.ObjectType == CSObjectTypes.SharedChannel && x.IsSelected && !x.SharedChannel.Enabled);
        }

        private async void ExecuteEnableChannelCommand()
        {
            // The filter repeats the CanExecute condition, so only selected disabled channels are
            // collected. ToList materialises them before UpdateEnabled is called.
            var objects = this.Items
                .Where(x => x.ObjectType == CSObjectTypes.SharedChannel && x.IsSelected && !x.SharedChannel.Enabled)
                .Select(x => x.SharedChannel.CloneEx())
                .ToList();

            // A false result skips the refresh. On success, RefreshDataAsync reloads the rows so
            // the new state and the row colouring show.
            if (!Utils.UpdateEnabled(objects, true))
            {
                return;
            }

            await this.RefreshDataAsync();
        }

        private bool CanExecuteDisableChannelCommand()
        {
            // Disabling is blocked entirely in organization mode, whatever the selection is.
            return !Globals.CurrentSession.IsOrganizationMode && this.Items.Any(x => x.ObjectType == CSObjectTypes.SharedChannel && x.IsSelected && x.SharedChannel.Enabled);
        }

        private async void ExecuteDisableChannelCommand()
        {
            var objects = this.Items
                .Where(x => x.ObjectType == CSObjectTypes.SharedChannel && x.IsSelected && x.SharedChannel.Enabled)
                .Select(x => x.SharedChannel.CloneEx())
                .ToList();

            if (!Utils.UpdateEnabled(objects, false))
            {
                return;
            }

            await this.RefreshDataAsync();
        }

        #region Methods

        /// <summary>
        /// Four checks run in order: the SharedChannel type must be in Globals.AllowedObjectTypes,
        /// exactly one item must be selected, a single selected row must exist in Items, and that
        /// row must be a shared channel. For example, two selected rows give Count 2, so the method
        /// returns false.
        /// </summary>
        protected override bool CanExecuteEditSelectedItemCommand()
        {
            if (!Globals.AllowedObjectTypes.Contains(CSObjectTypes.SharedChannel))
            {
                return false;
            }

            var items = this.GetSelectedItems().ToList();

            if (items.Count != 1)
            {
                return false;
            }

            // SingleOrDefault looks for the selected row in Items, and a null result means no
            // selected row was found there.
            var item = this.Items.SingleOrDefault(x => x.IsSelected);
            if (item == null)
            {
                return false;
            }

            if (item.CsObject.ObjectType != CSObjectTypes.SharedChannel)
            {
                return false;
            }

            return true;
        }

        protected override async void ExecuteEditSelectedItemCommand()
        {
            // Single relies on the CanExecute check above having confirmed exactly one selected
            // row.
            var selectedItem = this.Items.Single(x => x.IsSelected);

            // The table is refreshed only when the editor result reports IsApplied. A cancelled
            // edit leaves the current rows untouched.
            if (!Utils.EditCSObject(selectedItem.CsObject).IsApplied)
            {
                return;
            }

            await this.RefreshDataAsync();
        }

        private bool CanExecuteCreateNewSharedChannnelCommand()
        {
            return true;
        }

        private void ExecuteCreateNewSharedChannelCommand()
        {
            // The new channel is created in the current context's parent group. The result goes to
            // ProcessResult instead of triggering a refresh here.
            var result = Utils.CreateResource<SharedChannel>(new ResourceContext
            {
                ParentGroup = Context.ParentGroup
            });
            this.ProcessResult(result);
        }

        protected override IList<SharedChannelsTableItem> GetData()
        {
            // Resources are requested together with shared channels. Only the shared channel map
            // below becomes rows.
            var dataEntities = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes>
                    {
                        CSObjectTypes.SharedChannel, CSObjectTypes.Resource
                    });

            // A null read is passed on as null, not as an empty list.
            if (dataEntities == null)
            {
                return null;
            }

            var sharedChannels = dataEntities.GetEntityMap<SharedChannel>();

            List<SharedChannelsTableItem> resultList = new List<SharedChannelsTableItem>();
            // Each entry in the shared channel map yields exactly one row, built from the entry's
            // value.
            resultList.AddRange(sharedChannels.Select(x => new SharedChannelsTableItem(x.Value)));

            return resultList;
        }

        #endregion
    }
}
