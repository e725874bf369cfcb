/*
 * Builds the lookup lists for the rule pickers from the data set passed in, then turns the chosen
 * event, source, action and target ids into new enabled EventActionRule objects, each added both
 * to the data set and to the bound Rules list. Removal takes a rule out of both again, and the
 * remove command accepts only rules whose IsNew is true. Adding needs an event and an action
 * (non-zero ids); source and target may stay at 0, the None entry. OK copies the configurator flag
 * into the dialog result and closes with true; Cancel closes with false.
 */
using System.ComponentModel;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Data.Local;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Bindings.Commands.Generic;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Shell.Views.Wizards.InitialSetup.EventsActions
{
    /// <summary>
    /// Makes event-action rules for the setup wizard: an event (with an optional source) joined to
    /// an action (with an optional target). New rules go into the wizard's data set, which the
    /// wizard sends to the server; rule ids come from the object factory.
    /// </summary>
    public class EventsActionsWizardViewModel : DialogViewModel
    {
        private int _eventId;
        private int _sourceId;
        private int _actionId;
        private int _targetId;
        private bool _isOpenConfigurator;

        public EventsActionsWizardViewModel(CsObjectDataSet dataSet)
        {
            DataSet = dataSet;
            Caption = Garvanex.Shell.Properties.Resources.SmallBusinessWizardViewModel_EventsActions_Caption;
            Result = new EventActionsWizardViewDialogResult();

            // Keys are object ids and texts are their titles, taken once into new lists, so later
            // changes to the data set's events and actions do not show here.
            Events = new BindingList<LookupEntry<int>>(dataSet.Events.Select(x => new LookupEntry<int>(x.CsObject.Id, x.CsObject.Title)).ToList());
            Actions = new BindingList<LookupEntry<int>>(dataSet.Actions.Select(x => new LookupEntry<int>(x.CsObject.Id, x.CsObject.Title)).ToList());
            // Id 0 means no choice; it leads both lists so a picker can be set to None, and
            // AddRule then stores 0 as the source or target.
            var none = new LookupEntry<int>(0, Garvanex.Shell.Properties.Resources.Utils_AssignServer_Title_None);
            // Only devices and device channels are offered as sources or targets.
            Sources = new BindingList<LookupEntry<int>>(new[] { none }.Concat(dataSet.Resources
                .Where(x => x.CsObject.Type == ResourceType.DeviceChannel || x.CsObject.Type == ResourceType.Device)
                .Select(x => new LookupEntry<int>(x.CsObject.Id, x.CsObject.Title))).ToList());
            // Targets gets its own list of the same entries, so the two pickers are bound to
            // different list objects.
            Targets = new BindingList<LookupEntry<int>>(Sources.ToList());
            // Starts from the rule objects already in the data set; AddRule and the remove command
            // keep it in step with DataSet.EventActionRules.
            Rules = new BindingList<EventActionRule>(dataSet.EventActionRules.Select(x => x.CsObject).ToList());

            // CanExecute stays false until both an event and an action are picked, since 0 is
            // their unset value.
            var addRuleCommand = new HardCommand(ExecuteAddRuleCommand, () => EventId != 0 && ActionId != 0);
            AddRuleCommand = addRuleCommand;
            RegisterCommand(addRuleCommand);

            // Only non-null rules whose IsNew returns true may be removed.
            var removeRuleCommand = new HardCommand<EventActionRule>(ExecuteRemoveRuleCommand, x => x != null && x.IsNew());
            RemoveRuleCommand = removeRuleCommand;
            RegisterCommand(removeRuleCommand);

            var okCommand = new HardCommand(ExecuteOkCommand);
            OkCommand = okCommand;
            RegisterCommand(okCommand);

            var cancelCommand = new HardCommand(() => Close(false));
            CancelCommand = cancelCommand;
            RegisterCommand(cancelCommand);
        }

        public CsObjectDataSet DataSet { get; private set; }

        public EventActionsWizardViewDialogResult EventActionsWizardViewDialogResult
        {
            get { return (EventActionsWizardViewDialogResult)Result; }
        }

        public BindingList<LookupEntry<int>> Events { get; private set; }
        public BindingList<LookupEntry<int>> Sources { get; private set; }
        public BindingList<LookupEntry<int>> Actions { get; private set; }
        public BindingList<LookupEntry<int>> Targets { get; private set; }

        /// <summary>The rules of the data set, those made here included.</summary>
        public BindingList<EventActionRule> Rules { get; private set; }

        public ICommand AddRuleCommand { get; private set; }
        public ICommand RemoveRuleCommand { get; private set; }
        public ICommand OkCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }

        public int EventId
        {
            get { return _eventId; }
            // Update is called after every set of EventId or ActionId, the two ids the add
            // command's CanExecute reads.
            set { SetProperty2(ref _eventId, value, "EventId"); Update(); }
        }

        public int SourceId
        {
            get { return _sourceId; }
            set { SetProperty2(ref _sourceId, value, "SourceId"); }
        }

        public int ActionId
        {
            get { return _actionId; }
            set { SetProperty2(ref _actionId, value, "ActionId"); Update(); }
        }

        public int TargetId
        {
            get { return _targetId; }
            set { SetProperty2(ref _targetId, value, "TargetId"); }
        }

        /// <summary>Whether the rule configurator opens once the rules are saved.</summary>
        public bool IsOpenConfigurator
        {
            get { return _isOpenConfigurator; }
            set { SetProperty2(ref _isOpenConfigurator, value, "IsOpenConfigurator"); }
        }

        private static string TitleOf(BindingList<LookupEntry<int>> list, int id)
        {
            // Keys are compared through object Equals; an id with no entry falls back to its
            // number, e.g. 42 gives "42".
            var entry = list.FirstOrDefault(x => Equals(x.Key, id));
            return entry != null ? entry.Text : id.ToString();
        }

        /// <summary>
        /// A rule of the chosen event, source, action and target, enabled, on the first server of
        /// the data set (the session's server when the set has none).
        /// </summary>
        public EventActionRule AddRule()
        {
            // FirstOrDefault yields null when the data set has no servers, and then the session's
            // server id is used below.
            var server = DataSet.Servers.FirstOrDefault();
            var rule = new EventActionRule
            {
                Id = Globals.CurrentSession.ObjectFactory.GetNextId(),
                Title = string.Format("{0} - {1}", TitleOf(Events, EventId), TitleOf(Actions, ActionId)),
                EventId = EventId,
                SourceId = SourceId,
                ActionId = ActionId,
                TargetId = TargetId,
                ServerId = server != null ? server.CsObject.Id : Globals.CurrentSession.Server.Id,
                Enabled = true,
            };
            // The same rule object goes into the data set row and into Rules, so the list and the
            // set refer to one object.
            DataSet.EventActionRules.Add((ICsObjectRow<EventActionRule>)DataSet.GetNewRow(rule));
            Rules.Add(rule);
            Update();
            return rule;
        }

        private void ExecuteAddRuleCommand()
        {
            AddRule();
        }

        private void ExecuteRemoveRuleCommand(EventActionRule rule)
        {
            // The row is found by id because the data set holds rows rather than the rule itself;
            // when no row matches, the rule is still taken out of Rules.
            var row = DataSet.EventActionRules.FirstOrDefault(x => x.CsObject.Id == rule.Id);
            if (row != null)
            {
                DataSet.EventActionRules.Remove(row);
            }
            Rules.Remove(rule);
        }

        private void ExecuteOkCommand()
        {
            // The flag is copied before Close, so the caller can read it from the result once the
            // dialog ends.
            EventActionsWizardViewDialogResult.IsOpenConfigurator = IsOpenConfigurator;
            Close(true);
        }
    }
}
