/*
 * Builds the OPC client configuration table. Its rows come from the session's OpcClientConfig
 * entities, and its actions cover create, delete, edit, test, disable and enable. Test runs
 * asynchronously against the server that owns the selected client and shows the returned code in a
 * dialog; the _busy flag keeps the test action unavailable while a test runs. Disable and enable
 * pass cloned enableable objects of the selected rows to a shared update helper and reload the
 * table only when that helper reports success. The whole view is enabled only when the session's
 * feature set contains Feature.Opc.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Data;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Views.DetailViews;
using Garvanex.Shell.Views.TableViews.Configuration;

namespace Garvanex.Shell.Views.TableViews.EventsActions.Opc
{
    /// <summary>
    /// Класс, представляющий модель отображения данных данных о плагинах OPC-клиентов и действиях с ними.
    /// </summary>
    [Id("{A5BC56B0-73FF-4B8E-8334-5F5FB7FD3187}")]
    public class OpcTableViewModel : ConfigurationResourceTableViewModel<OpcTableItem>
    {
        #region Constructors

        public OpcTableViewModel()
        {
            UpdateFilters();

            // Create is the default action and is restricted to the OpcClientConfig object type.
            // Its caption is taken from that type's object info.
            Actions.Add(new UserAction(ExecuteCreateOpcClientCommand, null)
            {
                Text = Garvanex.Shell.Data.ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.OpcClientConfig).NewItemCommandTitle,
                ActionType = UserActionType.Create,
                IsDefault = true,
                Restrictions =
                {
                    new ObjectTypesRestriction(CSObjectTypes.OpcClientConfig)
                }
            });
            AddDefaultDeleteAction();
            AddDefaultEditAction();
            // Test, disable and enable re-check their availability when the selection or this
            // table type changes.
            Actions.Add(new UserAction(ExecuteTestOpcClientCommand, CanExecuteTestOpcClientCommand)
            {
                Text = Resources.TableViewModel_Actions_Test_Text,
                ActionType = UserActionType.Other,
                BindingOption = BindingOptions.SelectionChanged | BindingOptions.ThisTypeChanged
            });
            Actions.Add(new UserAction(ExecuteDisableOpcClientCommand, CanExecuteDisableOpcClientCommand)
            {
                Text = Resources.TableViewModel_Actions_Disable_Text,
                ActionType = UserActionType.Other,
                BindingOption = BindingOptions.SelectionChanged | BindingOptions.ThisTypeChanged
            });
            Actions.Add(new UserAction(ExecuteEnableOpcClientCommand, CanExecuteEnableOpcClientCommand)
            {
                Text = Resources.TableViewModel_Actions_Enable_Text,
                ActionType = UserActionType.Other,
                BindingOption = BindingOptions.SelectionChanged | BindingOptions.ThisTypeChanged
            });
            IsEnabled = Globals.Features.Contains(Feature.Opc);
        }

        #endregion

        #region Test actions

        /// <summary>
        /// Определяет наличие возможности выполнения команды Test
        /// </summary>
        private bool CanExecuteTestOpcClientCommand()
        {
            // Test needs exactly one selected row, a current item and no test already running.
            // With two rows selected the action stays disabled even when Current is set.
            return Current != null &&
                   SelectedCount == 1 &&
                   !_busy;
        }

        /// <summary>
        /// Set for the whole duration of a test so that CanExecuteTestOpcClientCommand returns
        /// false. It is cleared in the finally block even if the call throws.
        /// </summary>
        private bool _busy;

        /// <summary>
        /// Выполняет команду Test
        /// </summary>
        private async void ExecuteTestOpcClientCommand()
        {
            _busy = true;
            try
            {
                // The config is read from the session cache using the current row's Id. Its
                // ServerId then selects which server connection to open.
                OpcClientConfig opcClient = Globals.CurrentSession.DataReader.GetCachedItem<OpcClientConfig>(Current.Id);
                int result;
                GarvanexConnection csconn = Globals.OpenConnection(opcClient.ServerId);
                // The object returned by UseRef is disposed as soon as the awaited call finishes,
                // before any dialog is shown.
                using (csconn.UseRef())
                {
                    // CancellationToken.None is passed, so the test cannot be cancelled from this
                    // method.
                    result = await csconn.DataManager.DoAsync(x => x.TestOpcClient(opcClient.Id), System.Threading.CancellationToken.None);
                }
                // Zero counts as a pass. Any other value is shown twice: as the raw number and as
                // its result-formatter text. For example, a result of 5 fills the format string's
                // first argument with 5 and its second argument with the formatted form of 5.
                if (result == 0)
                {
                    DialogUtils.ShowInformation(Resources.OpcTableViewModel_ExecuteTestOpcClientCommand_OPC_client_test,
                                                Resources.OpcTableViewModel_ExecuteTestOpcClientCommand_OPC_client_test_passed,
                                                Resources.Strings_Information,
                                                MessageBoxIcon.Information);
                }
                else
                {
                    DialogUtils.ShowInformation(Resources.OpcTableViewModel_ExecuteTestOpcClientCommand_OPC_client_test,
                                                String.Format(Resources.OpcTableViewModel_ExecuteTestOpcClientCommand_OPC_client_test_returned_format, result, result.FormatWith(Globals.Formatters.ResultFormatter)),
                                                Resources.Strings_Information,
                                                MessageBoxIcon.Information);
                }
            }
            finally
            {
                // Clearing the flag and calling UpdateState makes the test action available again
                // once the result has been reported, or after an exception has escaped.
                _busy = false;
                UpdateState();
            }
        }
        #endregion

        #region Create action

        public void ExecuteCreateOpcClientCommand()
        {
            // The new resource is created in the parent group of the current context, and
            // ProcessResult then handles the outcome.
            var result = Utils.CreateResource<OpcClientConfig>(new ResourceContext { ParentGroup = Context.ParentGroup });
            ProcessResult(result);
        }
        #endregion

        public override IList<OpcTableItem> GetResourceData()
        {
            EntitySet entitySet = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes>
			                                                                {
			                                                                    CSObjectTypes.OpcClientConfig
			                                                                });
            // A null entity set returns null rather than an empty list, so callers must handle
            // null.
            if (entitySet == null)
            {
                return null;
            }

            EntityMap<OpcClientConfig> opcClients = entitySet.GetEntityMap<OpcClientConfig>();
            var items = new List<OpcTableItem>();
            items.AddRange(opcClients.Select(x => new OpcTableItem(x.Value)));
            // Rows are ordered by item type and then by title using the default string comparison.
            var list = items.OrderBy(x => x.ItemType).ThenBy(x => x.Title).ToList();
            return list;
        }

        #region Disable action

        /// <summary>
        /// Определяет наличие возможности выполнения команды Disable
        /// </summary>
        private bool CanExecuteDisableOpcClientCommand()
        {
            // Disable is available when at least one selected row is enableable and currently
            // enabled. A mixed selection makes both Disable and Enable available.
            return Items.Any(x => x.IsSelected && x.Enableable != null && x.Enableable.Enabled);
        }

        /// <summary>
        /// Выполняет команду Disable
        /// </summary>
        private async void ExecuteDisableOpcClientCommand()
        {
            // Only selected rows that are currently enabled are passed on. Each object handed to
            // UpdateEnabled is the result of Clone rather than the row's own object.
            List<IEnableableCsObject> resources = Items.Where(x => x.IsSelected && x.Enableable != null && x.Enableable.Enabled).Select(x => (IEnableableCsObject)x.Enableable.Clone()).ToList();
            if (Common.Utils.UpdateEnabled(resources, false))
            {
                // The table reloads only if UpdateEnabled returns true.
                await RefreshDataAsync();
            }
        }
        #endregion

        #region Enable action

        /// <summary>
        /// Определяет наличие возможности выполнения команды Enable
        /// </summary>
        private bool CanExecuteEnableOpcClientCommand()
        {
            return Items.Any(x => x.IsSelected && x.Enableable != null && !x.Enableable.Enabled);
        }

        /// <summary>
        /// Выполняет команду Enable
        /// </summary>
        private async void ExecuteEnableOpcClientCommand()
        {
            // This mirrors disable: only selected rows that are currently disabled are passed on,
            // with the enabled state set to true.
            List<IEnableableCsObject> resources = Items.Where(x => x.IsSelected && x.Enableable != null && !x.Enableable.Enabled).Select(x => (IEnableableCsObject)x.Enableable.Clone()).ToList();
            if (Common.Utils.UpdateEnabled(resources, true))
            {
                await RefreshDataAsync();
            }
        }
        #endregion
    }
}
