/*
 * Builds one configuration table that lists Bolid Orion configs, access control configs and door
 * configs together. Per-type filters and create actions are added only when the session has the
 * matching feature. GetResourceData loads all three object types in one read, wraps each entity in
 * a table item and sorts the rows. Its resource overload narrows that list to items tied to one
 * access control config. Door creation takes its access control id from the context or from a
 * single selected row. Enable and disable actions send clones of the selected objects through
 * Utils.UpdateEnabled and reload the table when that succeeds.
 */
namespace Garvanex.Shell.Views.TableViews.Configuration.AccessControl
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using Garvanex.Data;
    using Garvanex.Infrastructure.Annotations;
    using Garvanex.Infrastructure.Bindings.Commands;
    using Garvanex.Shell.Data;
    using Garvanex.Shell.Properties;
    using Garvanex.Shell.Views.Common;
    using Garvanex.Shell.Views.DetailViews;
    using CentralServer;

    [Id("{A8774A2B-F098-4A15-A3B1-A443AB0DDD69}")]
    public class AccessControlTableViewModel : ConfigurationResourceTableViewModel<AccessControlTableItem>
    {
        #region Constructors

        public AccessControlTableViewModel()
        {
            // Each filter keeps rows of a single object type, and ComposeText turns the number of
            // matching rows into the filter label.
            if (Globals.CurrentSession.Features.Contains(Feature.BolidOrion))
            {
                Filters.Add(new TableFilter<AccessControlTableItem>
                {
                    GetIsVisible = x => x.ObjectType == CSObjectTypes.BolidOrionConfig,
                    ComposeText = count => string.Format(Resources.AccessControlTableViewModel_Filters_BolidOrion_Format, count)
                });
            }

            if (Globals.CurrentSession.Features.Contains(Feature.AccessControl))
            {
                Filters.Add(new TableFilter<AccessControlTableItem>
                {
                    GetIsVisible = x => x.ObjectType == CSObjectTypes.AccessControlConfig,
                    ComposeText = count => string.Format(Resources.AccessControlTableViewModel_Filters_AccessControl_Format, count)
                });
            }

            // Door rows depend on the AccessControl feature, the same gate as access control
            // configs, so both filters appear or neither does.
            if (Globals.CurrentSession.Features.Contains(Feature.AccessControl))
            {
                Filters.Add(new TableFilter<AccessControlTableItem>
                {
                    GetIsVisible = x => x.ObjectType == CSObjectTypes.DoorConfig,
                    ComposeText = count => string.Format(Resources.AccessControlTableViewModel_Filters_Door_Format, count)
                });
            }

            // Called once after every conditional filter has been added, so it works over
            // whichever filters the session's features allowed.
            UpdateFilters();

            if (Globals.CurrentSession.Features.Contains(Feature.BolidOrion))
            {
                // Each create action is restricted to its own object type through
                // ObjectTypesRestriction.
                Actions.Add(new UserAction(ExecuteCreateBolidOrionCommand)
                {
                    Text = ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.BolidOrionConfig).NewItemCommandTitle,
                    ActionType = UserActionType.Create,
                    IsDefault = true,
                    Restrictions = { new ObjectTypesRestriction(CSObjectTypes.BolidOrionConfig) }
                });
            }

            if (Globals.CurrentSession.Features.Contains(Feature.AccessControl))
            {
                Actions.Add(new UserAction(ExecuteCreateAccessControlCommand)
                {
                    Text = ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.AccessControlConfig).NewItemCommandTitle,
                    ActionType = UserActionType.Create,
                    IsDefault = true,
                    Restrictions = { new ObjectTypesRestriction(CSObjectTypes.AccessControlConfig) }
                });
            }

            if (Globals.CurrentSession.Features.Contains(Feature.AccessControl))
            {
                // Door creation carries a FeatureRestriction on AccessControl in addition to the
                // object type restriction.
                Actions.Add(new UserAction(ExecuteCreateDoorCommand)
                {
                    Text = ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.DoorConfig).NewItemCommandTitle,
                    ActionType = UserActionType.Create,
                    IsDefault = true,
                    Restrictions = { new ObjectTypesRestriction(CSObjectTypes.DoorConfig), new FeatureRestriction(Feature.AccessControl) }
                });
            }

            // The default delete and edit actions are added after the create actions, so they
            // follow them in Actions.
            AddDefaultDeleteAction();
            AddDefaultEditAction();

            // Disable and enable work on the selection, and each is executable only while some
            // selected row has an Enableable object in the opposite state.
            Actions.Add(new UserAction(ExecuteDisableAccessControlCommand, CanExecuteDisableAccessControlCommand)
            {
                Text = Resources.TableViewModel_Actions_Disable_Text,
                ActionType = UserActionType.Other,
                BindingOption = BindingOptions.ForSelection
            });

            Actions.Add(new UserAction(ExecuteEnableAccessControlCommand, CanExecuteEnableAccessControlCommand)
            {
                Text = Resources.TableViewModel_Actions_Enable_Text,
                ActionType = UserActionType.Other,
                BindingOption = BindingOptions.ForSelection
            });

            // Whether the view is enabled is checked against Globals.Features, not the session's
            // feature set used above.
            IsEnabled = Globals.Features.Contains(Feature.SecurityObjectsSubsystem);
        }

        #endregion

        #region Methods

        #region Command Processing

        public void ExecuteCreateAccessControlCommand()
        {
            // The new resource is placed in the current context's parent group, and the outcome
            // goes to ProcessResult.
            var result = Utils.CreateResource<AccessControlConfig>(new ResourceContext { ParentGroup = Context.ParentGroup });
            ProcessResult(result);
        }

        public void ExecuteCreateBolidOrionCommand()
        {
            var result = Utils.CreateResource<BolidOrionConfig>(new ResourceContext { ParentGroup = Context.ParentGroup });
            ProcessResult(result);
        }

        public void ExecuteCreateDoorCommand()
        {
            var result = Utils.CreateResource<DoorConfig>(new ResourceContext
            {
                ParentGroup = Context.ParentGroup,
                AfterCreate = x =>
                {
                    // If neither the context nor the selection supplies a parent, the new door
                    // keeps AccessControlId 0.
                    var accessControlId = 0;
                    if (Context.Parent != null)
                    {
                        accessControlId = Context.Parent.Id;
                    }
                    else
                    {
                        // Example: with no context parent and one selected KeyReader config with
                        // Id 7, the door gets 7. One selected door linked to 7 also gives 7. Two
                        // selected rows leave it at 0.
                        var selectedItems = GetSelectedItems().ToList();
                        if (selectedItems.Count == 1)
                        {
                            var selectedItem = selectedItems[0];
                            // A selected access control config is used directly only if its type
                            // is KeyReader. Any other selected row falls back to its own
                            // AccessControlId when it has one.
                            if (selectedItem.CsObject.ObjectType == CSObjectTypes.AccessControlConfig
                                && selectedItem.AccessControlType.Equals(AccessControlTypes.KeyReader))
                            {
                                accessControlId = selectedItem.Id;
                            }
                            else if (selectedItem.AccessControlId != null)
                            {
                                accessControlId = selectedItem.AccessControlId.Value;
                            }
                        }
                    }

                    ((DoorConfig)x).AccessControlId = accessControlId;
                }
            });

            ProcessResult(result);
        }

        #endregion

        #region Overrides

        public override IList<AccessControlTableItem> GetResourceData()
        {
            // All three object types are fetched in a single DataReader call.
            var entities = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes>
            {
                CSObjectTypes.BolidOrionConfig,
                CSObjectTypes.AccessControlConfig,
                CSObjectTypes.DoorConfig
            });

            // A null result from the reader is passed on as null instead of as an empty list.
            if (entities == null)
            {
                return null;
            }

            // Each entity map is enumerated by its values, and every entity becomes one table
            // item.
            var boliOrionConfigs = entities.GetEntityMap<BolidOrionConfig>();
            var accessControlConfigs = entities.GetEntityMap<AccessControlConfig>();
            var doorConfigs = entities.GetEntityMap<DoorConfig>();

            var list = new List<AccessControlTableItem>();
            list.AddRange(boliOrionConfigs.Select(x => new AccessControlTableItem(x.Value)));
            list.AddRange(accessControlConfigs.Select(x => new AccessControlTableItem(x.Value)));
            list.AddRange(doorConfigs.Select(x => new AccessControlTableItem(x.Value)));

            // Rows are grouped by ItemType first and then ordered by Title within each group.
            var orderResult = list
                .OrderBy(x => x.ItemType)
                .ThenBy(x => x.Title)
                .ToList();

            return orderResult;
        }

        public override IList<AccessControlTableItem> GetResourceData(IResource resource)
        {
            // For an access control config resource, the full list is loaded and only items whose
            // AccessControlId equals the resource id are kept. Items without an AccessControlId
            // never match. All other resource types use the base lookup.
            if (resource.Type == ResourceType.AccessControlConfig)
            {
                var allObjects = GetResourceData();
                if (allObjects == null) return null;
                var result = allObjects.Where(x => x.AccessControlId.Equals(resource.Id))
                    .ToList();

                return result;
            }
            else
            {
                return base.GetResourceData(resource);
            }
        }

        protected override ViewType GetViewTypeForItem(AccessControlTableItem item)
        {
            // Only KeyReader access control configs open the AccessControl view, and every other
            // item uses the base view choice.
            if (item.ObjectType == CSObjectTypes.AccessControlConfig)
            {
                if (item.AccessControlType.Equals(AccessControlTypes.KeyReader))
                {
                    return ViewType.AccessControl;
                }
            }

            return base.GetViewTypeForItem(item);
        }

        private bool CanExecuteDisableAccessControlCommand()
        {
            // The same condition is used to pick the items in ExecuteDisableAccessControlCommand,
            // so the command never runs on an empty selection from this check.
            return Items.Any(x => x.IsSelected && x.Enableable != null && x.Enableable.Enabled);
        }

        private bool CanExecuteEnableAccessControlCommand()
        {
            return Items.Any(x => x.IsSelected && x.Enableable != null && !x.Enableable.Enabled);
        }

        private async void ExecuteDisableAccessControlCommand()
        {
            // The update is applied to clones, not to the objects the rows hold. The rows show the
            // new state only after RefreshDataAsync reloads them.
            var selectedConfigs = Items
                .Where(x => x.IsSelected && x.Enableable != null && x.Enableable.Enabled)
                .Select(x => (IEnableableCsObject)x.Enableable.Clone())
                .ToList();

            // When UpdateEnabled reports failure, the refresh is skipped and the table keeps its
            // current rows.
            if (!Utils.UpdateEnabled(selectedConfigs, false)) return;

            await RefreshDataAsync();
        }

        private async void ExecuteEnableAccessControlCommand()
        {
            // Selects only rows that are currently disabled, the mirror of the disable command's
            // filter.
            var selectedConfigs = Items
                .Where(x => x.IsSelected && x.Enableable != null && !x.Enableable.Enabled)
                .Select(x => (IEnableableCsObject)x.Enableable.Clone())
                .ToList();

            if (!Utils.UpdateEnabled(selectedConfigs, true)) return;

            await RefreshDataAsync();
        }

        #endregion

        #endregion
    }
}
