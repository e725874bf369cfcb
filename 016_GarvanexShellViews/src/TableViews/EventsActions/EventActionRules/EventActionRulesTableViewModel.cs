/*
 * Loads the rules together with all resources in one read, so each row can turn referenced ids
 * into titles. The enable, disable and pause commands edit clones of the rules' Rule objects and
 * send them in one update request. The table reloads only when the server answers with error code
 * 0. The commands read the IsSelected flags of Items, so what they offer and change follows the
 * current selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Shell.Data;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;

namespace Garvanex.Shell.Views.TableViews.EventsActions.EventActionRules
{
    /// <summary>
    /// The rules of the system. New rules are made in the rule configurator; rows can be turned on
    /// and off, and the pause of the selected rules (all rules when none is selected) can be set.
    /// </summary>
    [Id("{5C0E2B7A-3D41-4E8F-9A62-7B1D8C4F2E90}")]
    public class EventActionRulesTableViewModel : EventsActionsTableViewModel<EventActionRulesTableItem>
    {
        public EventActionRulesTableViewModel()
        {
            UpdateFilters();

            // Registered as the default action with the Create type and restricted to
            // EventActionRule objects; it takes the place of a default create action.
            Actions.Add(new UserAction(ExecuteOpenConfiguratorCommand)
            {
                Text = Resources.EventActionRulesTableViewModel_Actions_OpenConfigurator_Text,
                ActionType = UserActionType.Create,
                IsDefault = true,
                Restrictions = { new ObjectTypesRestriction(CSObjectTypes.EventActionRule) }
            });
            AddDefaultEditAction();
            AddDefaultDeleteAction();

            // Disable is offered only when some selected rule is enabled, and Enable only when
            // some selected rule is disabled, so each always has a rule to change.
            Actions.Add(new UserAction(ExecuteDisableCommand, CanExecuteDisableCommand)
            {
                Text = Resources.TableViewModel_Actions_Disable_Text,
                ActionType = UserActionType.Other
            });
            Actions.Add(new UserAction(ExecuteEnableCommand, CanExecuteEnableCommand)
            {
                Text = Resources.TableViewModel_Actions_Enable_Text,
                ActionType = UserActionType.Other
            });
            // Pause needs only some row, selected or not, because with no selection it applies to
            // every row.
            Actions.Add(new UserAction(ExecutePauseCommand, CanExecutePauseCommand)
            {
                Text = Resources.EventActionRulesTableViewModel_Actions_Pause_Text,
                ActionType = UserActionType.Other
            });
        }

        public override IList<EventActionRulesTableItem> GetResourceData()
        {
            // Reading Resource with the rules gives the map the row titles are looked up in. A
            // null set from the reader is passed on as null, and the rows are ordered by item
            // type, then title.
            var data = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes> { CSObjectTypes.EventActionRule, CSObjectTypes.Resource });
            if (data == null)
                return null;

            var resources = data.GetEntityMap<Resource>();
            return data.GetEntityMap<EventActionRule>().Values
                .Select(x => new EventActionRulesTableItem(x, resources))
                .OrderBy(x => x.ItemType).ThenBy(x => x.Title)
                .ToList();
        }

        /// <summary>Opens the rule configurator on the session's server and reloads after it closes.</summary>
        public async void ExecuteOpenConfiguratorCommand()
        {
            // The table reloads only when OpenRuleConfigurator returns true.
            if (Views.Common.Utils.OpenRuleConfigurator(Globals.CurrentSession.Server))
                await RefreshDataAsync();
        }

        /// <summary>
        /// Re-filters Items on every enumeration, so it always reflects the selection at that
        /// moment.
        /// </summary>
        private IEnumerable<EventActionRulesTableItem> Selected
        {
            get { return Items.Where(x => x.IsSelected); }
        }

        private bool CanExecuteDisableCommand()
        {
            return Selected.Any(x => x.Enabled);
        }

        private bool CanExecuteEnableCommand()
        {
            return Selected.Any(x => !x.Enabled);
        }

        private bool CanExecutePauseCommand()
        {
            return Items.Any();
        }

        private void ExecuteDisableCommand()
        {
            SetEnabled(false);
        }

        private void ExecuteEnableCommand()
        {
            SetEnabled(true);
        }

        private async void SetEnabled(bool enabled)
        {
            // Copies are changed and sent; the rows show the new state after the reload.
            var rules = Selected.Where(x => x.Enabled != enabled).Select(x => (EventActionRule)x.Rule.Clone()).ToList();
            foreach (var rule in rules)
                rule.Enabled = enabled;

            // Rules already in the wanted state are skipped. If two rules are selected for
            // disabling and one is already off, one object is sent. If none would change, Update
            // returns false and nothing reloads.
            if (Update(rules))
                await RefreshDataAsync();
        }

        /// <summary>
        /// Sets one pause for the selected rules, or for all rules when none is selected; the
        /// pause is kept in milliseconds, e.g. 00:01:30 gives 90000.
        /// </summary>
        private async void ExecutePauseCommand()
        {
            var items = Selected.ToList();
            if (items.Count == 0)
                items = Items.ToList();

            var pauseTimes = items.Select(x => x.Rule.PauseTime).Distinct().ToList();
            var pauseModes = items.Select(x => x.Rule.PauseMode).Distinct().ToList();
            // A shared pause of 5000 becomes a DateTime 5 seconds past its zero. Pauses of 5000
            // and 10000 differ, so the dialog starts at zero. Mixed modes start at Resets.
            var pauseTime = new DateTime(pauseTimes.Count == 1 ? TimeSpan.FromMilliseconds(pauseTimes[0]).Ticks : 0);
            var pauseMode = pauseModes.Count == 1 ? pauseModes[0] : EventActionRulePauseMode.Resets;

            // Cancelling the dialog leaves every rule untouched.
            if (!Views.Common.Utils.SetDelayTimer(ref pauseTime, ref pauseMode))
                return;

            // Converts back to whole milliseconds; the int cast drops any fraction.
            var milliseconds = (int)new TimeSpan(pauseTime.Ticks).TotalMilliseconds;
            // Every target rule is cloned and sent, even one whose pause already matches.
            var rules = items.Select(x => (EventActionRule)x.Rule.Clone()).ToList();
            foreach (var rule in rules)
            {
                rule.PauseTime = milliseconds;
                rule.PauseMode = pauseMode;
            }

            if (Update(rules))
                await RefreshDataAsync();
        }

        private static bool Update(IList<EventActionRule> rules)
        {
            // An empty list sends no request and reports failure, so callers skip the reload.
            if (rules.Count == 0)
                return false;

            var request = new UpdateRequest();
            foreach (var rule in rules)
                request.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Update, rule));

            var result = Views.Common.Utils.UpdateObjects(request);
            // A null result or a nonzero error code counts as failure, and the table keeps its
            // current rows.
            return result != null && result.ErrorCode == 0;
        }
    }
}
