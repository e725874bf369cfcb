using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Data;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.Wizards.EventActionRules
{
	public class EventsActionRulesConfiguratorViewModel : DialogViewModel
	{
		#region Private Fields

		private readonly List<RuleGridItem> _originalItems = new List<RuleGridItem>();

		private IResource _server;
		private EntitySet _entitySet;

		#endregion Private Fields

		/******************************************************************/

		#region Public Constructors

		public EventsActionRulesConfiguratorViewModel(ActionsViewModel actionsViewModel, EventsViewModel eventsViewModel, RulesViewModel rulesViewModel)
		{
			Caption = Resources.EventsActionRulesConfiguratorViewModel_Caption;

			ActionsViewModel = actionsViewModel;
			EventsViewModel = eventsViewModel;
			RulesViewModel = rulesViewModel;

			ActionsViewModel.ParentViewModel = this;
			EventsViewModel.ParentViewModel = this;
			RulesViewModel.ParentViewModel = this;

			// The dialog counts as changed whenever the current rules differ from the loaded
			// baseline, and the OK command is enabled only then.
			RegisterGetIsChangedDelegate(() => !CollectionHelpers.Compare(_originalItems, RulesViewModel.Items));

			var command = new HardCommand(ExecuteOkCommand, CanExecuteOkCommand);
			ICommand c1 = command;
			OkCommand = command;

			RegisterCommand(c1);

			command = new HardCommand(ExecuteCancelCommand, CanExecuteCancelCommand);
			ICommand c2 = command;
			CancelCommand = command;

			RegisterCommand(c2);

			command = new HardCommand(ExecuteAddEventCommand, CanExecuteAddEventCommand);
			ICommand c3 = command;
			AddEventCommand = command;

			RegisterCommand(c3);

			command = new HardCommand(ExecuteRemoveEventCommand, CanExecuteRemoveEventCommand);
			ICommand c4 = command;
			RemoveEventCommand = command;

			RegisterCommand(c4);

			command = new HardCommand(ExecuteAddActionCommand, CanExecuteAddActionCommand);
			ICommand c5 = command;
			AddActionCommand = command;

			RegisterCommand(c5);

			command = new HardCommand(ExecuteReplaceActionCommand, CanExecuteReplaceActionCommand);
			ICommand c6 = command;
			ReplaceActionCommand = command;

			RegisterCommand(c6);

			command = new HardCommand(ExecuteRemoveActionCommand, CanExecuteRemoveActionCommand);
			ICommand c7 = command;
			RemoveActionCommand = command;

			RegisterCommand(c7);

			actionsViewModel.ListChanged += Items_ListChanged;
			eventsViewModel.ListChanged += Items_ListChanged;
			rulesViewModel.ListChanged += Items_ListChanged;

			actionsViewModel.SelectedItemsChanged += actionsViewModel_SelectedItemsChanged;
			eventsViewModel.SelectedItemsChanged += eventsViewModel_SelectedItemsChanged;
			rulesViewModel.SelectedItemsChanged += rulesViewModel_SelectedItemsChanged;
		}

		/// <summary>
		/// If a new row is added (from the client OR this smart view model) then calculate corresponding cells for that row
		/// </summary>
		private void Items_ListChanged(object sender, ListChangedEventArgs e)
		{
			var vm = (IItemList) sender;

			IList gridItems = vm.Items;

			switch (e.ListChangedType)
			{
				case ListChangedType.Reset:
					// On reset every row is recalculated; deleted or moved rows keep their
					// calculated fields, so they are left alone.
					for (int i = 0; i < gridItems.Count; i++)
					{
						var item = (ICalculatable)gridItems[i];
						item.CalculateFields(_entitySet);
					}
					break;
				case ListChangedType.ItemAdded:
				case ListChangedType.ItemChanged:
					// For added and changed rows, NewIndex is the position of the affected row in
					// the sender's list.
					var newItem = (ICalculatable)gridItems[e.NewIndex];
					newItem.CalculateFields(_entitySet);
					break;
				case ListChangedType.ItemDeleted:
				case ListChangedType.ItemMoved:
					break;
			}
		}
		#endregion Public Constructors

		/******************************************************************/

		#region Public Properties

		public ActionsViewModel ActionsViewModel
		{
			get; private set;
		}

		public EventsViewModel EventsViewModel
		{
			get; private set;
		}

		/// <summary>
		/// Rules listing
		/// </summary>
		public RulesViewModel RulesViewModel
		{
			get; private set;
		}

		public ICommand AddEventCommand
		{
			get; private set;
		}

		public ICommand RemoveEventCommand
		{
			get; private set;
		}

		public ICommand AddActionCommand
		{
			get; private set;
		}

		public ICommand ReplaceActionCommand
		{
			get; private set;
		}

		public ICommand RemoveActionCommand
		{
			get; private set;
		}

		/// <summary>
		/// The ok command executed when closing the dialog.
		/// </summary>
		public ICommand OkCommand
		{
			get; private set;
		}

		/// <summary>
		/// The cancel command executed when closing the dialog.
		/// </summary>
		public ICommand CancelCommand
		{
			get; private set;
		}

		/// <summary>
		/// Gets the server.
		/// </summary>
		/// <value>
		/// The server.
		/// </value>
		public IResource Server
		{
			get { return _server; }
			private set
			{
				if (SetProperty(ref _server, value, "Server"))
				{
					OnPropertyChanged(() => ServerName);
					OnPropertyChanged(() => ServerImage);
				}
			}
		}

		/// <summary>
		/// Gets the name of the server.
		/// </summary>
		/// <value>
		/// The name of the server.
		/// </value>
		public string ServerName
		{
			get
			{
				if (Server == null)
				{
					return null;
				}

				return Server.GetDisplayTitle();
			}
		}

		public System.Drawing.Image ServerImage
		{
			get
			{
				return (Server == null || Server.Id == 0)
					? null
					: Helpers.ImageHelper.GetImage16(Server, ImageType.None);
			}
		}
		#endregion Public Properties

		/******************************************************************/

		#region Private Methods

		private void ExecuteAddEventCommand()
		{
			List<EventGridItem> selectedEventItems = EventsViewModel.GetSelectedItems().ToList();
			// A selected event counts as existing when some rule already has the same source id
			// and event id. Such events get no new rule; their current rules are only reselected.
			List<EventGridItem> existingEvents = selectedEventItems.Where(e => RulesViewModel.Items.Any(m => m.Source.Get(x => x.Id) == e.Resource.Get(x => x.Id) && m.Event.Get(x => x.Id) == e.Item.Get(x => x.Id))).ToList();
			IEnumerable<EventGridItem> newEventsToAdd = selectedEventItems.Where(e => !existingEvents.Contains(e));

			IEnumerable<EventActionRule> eventActionRules = newEventsToAdd.Select(eventGridItem => new EventActionRule
			{
				Id = Globals.CurrentSession.ObjectFactory.GetNextId(),
				ServerId = _server.Id,
				SourceId = eventGridItem.Resource.Id,
				EventId = eventGridItem.Item.Id,
				Enabled = true
			});
			var newRules = eventActionRules.Select(item => new RuleGridItem(item)).ToList();

			// Find the existing rules for the selected events that already have rules.
			var existingRules = RulesViewModel.Items.Where(m => existingEvents.Any(item => m.Source.Get(x => x.Id) == item.Resource.Get(x => x.Id) && m.Event.Get(x => x.Id) == item.Item.Get(x => x.Id))).ToList();
			existingRules.AddRange(newRules);

			RulesViewModel.AddItems(newRules);

			RulesViewModel.SetSelectedItems(existingRules);
			// A newly created rule becomes current when there is one; otherwise the first existing
			// rule does. When nothing matched, Current is set to null.
			RulesViewModel.Current = newRules.Any()
									  ? newRules.FirstOrDefault()
									  : existingRules.FirstOrDefault();
		}

		private bool CanExecuteAddEventCommand()
		{
			return EventsViewModel.GetSelectedItems().Any();
		}

		private void ExecuteRemoveEventCommand()
		{
			RulesViewModel.RemoveItems(RulesViewModel.GetSelectedItems().ToList());
		}

		private bool CanExecuteRemoveEventCommand()
		{
			return RulesViewModel.GetSelectedItems().Any();
		}

		private void ExecuteAddActionCommand()
		{
			var activeRules = RulesViewModel.GetSelectedItems().ToList();
			// Single is safe here, because CanExecuteAddActionCommand requires
			// exactly one selected action.
			var action = ActionsViewModel.GetSelectedItems().Single();

			var rulesWithNoActionByEvent = activeRules.Where(x => x.Rule.ActionId == 0).ToList();
			// Rules that already have an action are reduced to one per event, so each event gets
			// exactly one new rule for the chosen action however many of its rules were selected.
			var rulesWithActionByEvent = activeRules.Where(x => x.Rule.ActionId != 0).Distinct(RuleGridItem.EventComparer).ToList();

			foreach (var item in rulesWithNoActionByEvent)
			{
				item.Rule.ActionId = action.Item.Id;
				item.Rule.TargetId = action.Resource.Id;
				// The parameter default depends on the action just assigned, so ActionId must be
				// set before GetDefaultActionParameterId is called.
				item.Rule.ActionParameterId = item.Rule.GetDefaultActionParameterId(_entitySet);
			}

			var templateRules = rulesWithActionByEvent.Select(map => new EventActionRule
																		{
																			Id = Globals.CurrentSession.ObjectFactory.GetNextId(),
																			ServerId = _server.Id,
																			SourceId = map.Rule.SourceId,
																			EventId = map.Rule.EventId,
																			ActionId = action.Item.Id,
																			TargetId = action.Resource.Id,
																			Enabled = true
																		})
															.Select(eventActionRule => new RuleGridItem(eventActionRule)).ToList();

			foreach (var item in templateRules)
			{
				item.Rule.ActionParameterId = item.Rule.GetDefaultActionParameterId(_entitySet);
			}

			RulesViewModel.AddItems(templateRules);

			// Select the updated and the new rules.
			var newSelections = new List<RuleGridItem>();
			newSelections.AddRange(rulesWithNoActionByEvent);
			newSelections.AddRange(templateRules);
			RulesViewModel.SetSelectedItems(newSelections);
			// Rules whose action was filled in place raise no list change, so the bindings are
			// reset to recalculate and redraw their cells.
			RulesViewModel.Items.ResetBindings();
		}

		private bool CanExecuteAddActionCommand()
		{
			return ActionsViewModel.GetSelectedItems().Count() == 1 && RulesViewModel.GetSelectedItems().Any();
		}

		private void ExecuteReplaceActionCommand()
		{
			var activeRules = RulesViewModel.GetSelectedItems().ToList();
			// Single is safe here, because CanExecuteReplaceActionCommand requires
			// exactly one selected action.
			var action = ActionsViewModel.GetSelectedItems().Single();
			foreach (var item in activeRules)
			{
				// The parameter is reset to the default only when the action itself changes, so
				// replacing with the same action on another target keeps the chosen parameter.
				if (item.Rule.ActionId != action.Item.Id)
				{
					item.Rule.ActionId = action.Item.Id;
					item.Rule.ActionParameterId = item.Rule.GetDefaultActionParameterId(_entitySet);
				}

				// The target is set on every selected rule, even when its action is unchanged.
				item.Rule.TargetId = action.ResourceId;
			}

			// Every change here is made in place on existing rules, so the bindings are reset to
			// refresh the grid.
			RulesViewModel.Items.ResetBindings();
		}

		private bool CanExecuteReplaceActionCommand()
		{
			return ActionsViewModel.GetSelectedItems().Count() == 1 && RulesViewModel.GetSelectedItems().Any();
		}

		[Localizable(false)]
		private void ExecuteRemoveActionCommand()
		{
			var activeRules = RulesViewModel.GetSelectedItems().ToList();

			// Add up all event/action occurrences.
			// Keep one for each.  If we remove them all, the event itself might be removed.
			// We need to ensure that no parent event loses its child objects without the user explicitly intending for it to be removed.
			var eventActionCount = RulesViewModel.Items.GroupBy(x => x.Rule.SourceId + "_" + x.Rule.EventId).Select(x => new { x.Key, Value = x.Count() }).ToDictionary(x => x.Key, x => x.Value);
			var rulesToRemoveEntirely = new List<RuleGridItem>();
			var rulesToRemoveAction = new List<RuleGridItem>();

			// Rules are grouped per source and event by the same SourceId_EventId key used for the
			// totals, so every group key is present in eventActionCount.
			foreach (var item in activeRules.GroupBy(x => x.Rule.SourceId + "_" + x.Rule.EventId))
			{
				// Other rules remain for this event, so the selected ones can be removed entirely.
				if (eventActionCount[item.Key] > item.Count())
				{
					rulesToRemoveEntirely.AddRange(item);
				}
				// All rules of this event are selected.  Remove the action from one of them and delete the others.
				else
				{
					// When every rule of an event is selected, the first one keeps the event in
					// the grid with its action cleared, and the rest are deleted outright.
					rulesToRemoveAction.AddRange(item.Take(1));
					rulesToRemoveEntirely.AddRange(item.Skip(1));
				}
			}

			RulesViewModel.RemoveAndClear(rulesToRemoveEntirely, rulesToRemoveAction);
		}

		private bool CanExecuteRemoveActionCommand()
		{
			// Remove Action is enabled only when at least one selected rule has an action.
			return RulesViewModel.GetSelectedItems().Any(x => x.GetHasAction());
		}

		private void actionsViewModel_SelectedItemsChanged(object sender, EventArgs e)
		{
			NotifyCommands();
		}

		private void eventsViewModel_SelectedItemsChanged(object sender, EventArgs e)
		{
			NotifyCommands();
		}

		private void rulesViewModel_SelectedItemsChanged(object sender, EventArgs e)
		{
			NotifyCommands();
		}

		public void Load(IResource server)
		{
			Server = server;

			// QueryData must run before SetItems, because the ListChanged handlers calculate
			// fields from the _entitySet that it fills.
			QueryData(out var eventGridItems, out var actionGridItems, out var ruleGridItems);

			// The baseline is held as clones, so later edits to the grid rules do not change it.
			// Both IsChanged and the update request compare against this copy.
			_originalItems.AddRange(ruleGridItems.Select(x => (RuleGridItem)x.Clone()));

			ActionsViewModel.SetItems(actionGridItems);
			EventsViewModel.SetItems(eventGridItems);
			RulesViewModel.SetItems(ruleGridItems);
		}

		public void Requery()
		{
			QueryData(out var eventGridItems, out var actionGridItems, out var ruleGridItems);

			// This merges the freshly queried rules with the user's unsaved edits, using the old
			// baseline to tell local changes from server changes.
			CollectionHelpers.Merge(RulesViewModel.Items, _originalItems, ruleGridItems, RuleGridItem.GetKeyEqualityComparer(), RuleGridItem.GetUpdateEqualityComparer(), out var itemsToReAdd, out var itemsToKeep);

			// Clone the results so we don't affect them directly.
			_originalItems.Clear();
			// The kept items are cloned so that the new baseline does not share instances with the
			// rules shown in the grid.
			_originalItems.AddRange(itemsToKeep.Select(x => (RuleGridItem)x.Clone()));

			ActionsViewModel.SetItems(actionGridItems);
			EventsViewModel.SetItems(eventGridItems);
			RulesViewModel.SetItems(itemsToReAdd);
		}

		/// <summary>
		///  Gets the is on server.
		/// </summary>
		/// <param name="entitySet">
		/// The entity set.
		/// </param>
		/// <param name="id">
		/// The id.
		/// </param>
		/// <returns>
		/// The is on server.
		/// </returns>
		private bool GetIsOnServer(EntitySet entitySet, int id)
		{
			// An id with no known server id is treated as belonging to this server, so it is
			// included rather than filtered out.
			return !entitySet.TryGetServerId(id, out var serverId) || serverId == _server.Id;
		}

		public EntitySet EntitySet
		{
			get { return _entitySet; }
		}

		/// <summary>
		/// Queries the data.
		/// </summary>
		/// <param name="eventGridItems">
		/// The event items.
		/// </param>
		/// <param name="actionGridItems">
		/// The action items.
		/// </param>
		/// <param name="ruleGridItems"></param>
		private void QueryData(out List<EventGridItem> eventGridItems, out List<ActionGridItem> actionGridItems, out List<RuleGridItem> ruleGridItems)
		{
			var requiredTypes = new List<CSObjectTypes>
								{
									CSObjectTypes.Event,
									CSObjectTypes.Action,
									CSObjectTypes.EventActionRule,
									CSObjectTypes.Resource,
									CSObjectTypes.Server,
									CSObjectTypes.DeviceGroup
								};

			Globals.CurrentSession.DataReader.Refresh(requiredTypes);
			// The dialog edits a copy of the cache, so unsaved changes never touch the shared
			// session data.
			_entitySet = Globals.CurrentSession.DataReader.CopyFromCache(requiredTypes);

			List<Event> events = _entitySet.GetEntityMap<Event>().Values.ToList();
			List<CentralServer.Action> actions = _entitySet.GetEntityMap<CentralServer.Action>().Values.ToList();
			// Only rules whose ServerId matches this server are loaded, and new rules are stamped
			// with the same ServerId.
			List<EventActionRule> rulesOnThisServer = _entitySet.GetEntityMap<EventActionRule>().Values.Where(x => x.ServerId == _server.Id).ToList();
			List<Resource> resources = _entitySet.GetEntityMap<Resource>().Values.ToList();

			// Create a list of events for this server from both resource based and logical source based events.
			eventGridItems = new List<EventGridItem>();
			for (var eventIndex = 0; eventIndex < events.Count; eventIndex++)
			{
				var item = events[eventIndex];

				IEnumerable<Resource> eventSources;

				// If our source is a resource Event, has a valid SourceId and is on our server.  If SourceId != 0, then only grab events
				// that use the event.SourceId.
				if (item.SourceId != 0 && GetIsOnServer(_entitySet, item.SourceId))
				{
					var eventItem = new EventGridItem(item, item.SourceId);
					eventGridItems.Add(eventItem); 
					continue;
				}

				// Event is a logical source type.  Go collect all the resources for the server that are part of that type.
				if (item.SourceId != 0 || !Globals.CurrentSession.EventTypeMap.ContainsKey(item.EventType))
				{
					continue;
				}

				for (var resourceTypeIndex = 0; resourceTypeIndex < Globals.CurrentSession.EventTypeMap[item.EventType].Count; resourceTypeIndex++)
				{
					var resourceType = Globals.CurrentSession.EventTypeMap[item.EventType][resourceTypeIndex];
					eventSources = resources.Where(x => x.Type == resourceType && GetIsOnServer(_entitySet, x.Id));

					var eventItems = eventSources.Select(source => new EventGridItem(item, source.Id)).ToList();
					eventGridItems.AddRange(eventItems);
				}
			}

			// Create a list of actions for this server from both resource based and logical source based actions.
			actionGridItems = new List<ActionGridItem>();
			for (var actionIndex = 0; actionIndex < actions.Count; actionIndex++)
			{
					var action = actions[actionIndex];
				
				IEnumerable<Resource> actionTargets;

				// Target is a resource.  Capture if on our server.
				if (action.TargetId != 0 && GetIsOnServer(_entitySet, action.TargetId))
				{
					{
						var actionItem = new ActionGridItem(action, action.TargetId);
						actionGridItems.Add(actionItem);
					}
					continue;
				}

				// If the action is a logical target type collect the resources that are part of that type.
				if (action.TargetId != 0 || !Globals.CurrentSession.ActionTypeMap.ContainsKey(action.ActionType))
				{
					continue;
				}

				for (var resourceTypeIndex = 0; resourceTypeIndex < Globals.CurrentSession.ActionTypeMap[action.ActionType].Count; resourceTypeIndex++)
				{
					var resourceType = Globals.CurrentSession.ActionTypeMap[action.ActionType][resourceTypeIndex];
					actionTargets = resources.Where(x => x.Type == resourceType && GetIsOnServer(_entitySet, x.Id));

					var actionItems = actionTargets.Select(source => new ActionGridItem(action, source.Id));
					actionGridItems.AddRange(actionItems);
				}
			}


			ruleGridItems = rulesOnThisServer.Select(eventActionRule => new RuleGridItem(eventActionRule)).ToList();
		}

		/// <summary>
		/// Gets a value indicating whether clicking the cancel button can execute.
		/// The default implementation always returns true.  You can override this method
		/// to provide your specific logic for enabling and disabling the cancel button feature.
		/// </summary>
		/// <returns>
		/// True if the cancel button can execute; otherwise, False.
		/// </returns>
		protected virtual bool CanExecuteCancelCommand()
		{
			return true;
		}

		/// <summary>
		/// Executes the cancel command.
		/// The default implementation closes this dialog.
		/// </summary>
		protected virtual void ExecuteCancelCommand()
		{
			Close(false);
		}

		/// <summary>
		/// Gets a value indicating whether clicking the ok button can execute.
		/// The default implementation returns true if the rules changed.
		/// You can override this method to provide
		/// your own evaluation of whether or not the ok button can be enabled.
		/// </summary>
		/// <returns>
		/// True if the ok button can execute; otherwise, False.
		/// </returns>
		protected virtual bool CanExecuteOkCommand()
		{
			return GetHasChanges();
		}

		/// <summary>
		/// Executes the ok command.
		/// The default implementation performs a save (either an update,
		/// a delete, or creation of new objects) and closes the dialog if
		/// the save succeeded, or errors and keeps the dialog open if it failed.
		/// </summary>
		protected virtual void ExecuteOkCommand()
		{
			CancelEventArgs args = new CancelEventArgs();
			// A Saving handler can set Cancel to stop the save before any request is built.
			OnSaving(args);

			if (args.Cancel)
			{
				return;
			}
			try
			{
				var updateRequest = CreateUpdateRequest();
				var updateResult = Common.Utils.UpdateObjects(updateRequest);
				// The dialog stays open when the result is null or reports an error; only
				// exceptions show a message.
				if (updateResult != null && updateResult.ErrorCode == 0)
				{
					Close(true);
				}
			}
			catch (Exception ex)
			{
				DialogUtils.ShowError(ex.Message);
			}
		}

		/// <summary>
		/// Creates the update request.
		/// </summary>
		/// <returns>
		/// The update request.
		/// </returns>
		private UpdateRequest CreateUpdateRequest()
		{
			var uReq = new UpdateRequest();

			// Rules are matched to the baseline by key to work out creates, updates and deletes,
			// and the update comparer decides whether a matched rule has changed.
			CsObjectHelpers.CreateUpdateRequestObjects(uReq, _originalItems, RulesViewModel.Items, x => x.Rule, x => x.Rule, RuleGridItem.GetKeyEqualityComparer(), RuleGridItem.GetUpdateEqualityComparer());

			return uReq;
		}

		/// <summary>
		/// Occurs when [saving].
		/// </summary>
		public event EventHandler<CancelEventArgs> Saving;

		/// <summary>
		/// Called when saving.
		/// </summary>
		/// <param name="e">
		/// The e.
		/// </param>
		protected virtual void OnSaving(CancelEventArgs e)
		{
			EventHandler<CancelEventArgs> handler = Saving;

			handler?.Invoke(this, e);
		}

		#endregion Private Methods

	}
}
