/*
 * View model for the rule grid: commands that act on the selected rows, either writing a new
 * condition, schedule, pause timer or action parameter into each rule or resetting them. The Set
 * commands open a picker prefilled when the selection shares a single nonzero value, and apply the
 * result to every selected rule only when the picker returns true. After an edit they requery the
 * parent and reset the item bindings so the rows are recomputed. Param1 changes its label and icon
 * to match the parameter kind that the whole selection has in common.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Views.Common;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Utililities.Controls;
using CentralServer;
using Garvanex.Data;

namespace Garvanex.Shell.Views.Wizards.EventActionRules
{
	public class RulesViewModel : ItemSourceViewModel<RuleGridItem>
	{
		#region Constructors

		public RulesViewModel()
		{
			// The handler is attached before Reset, so any Updating event raised by Reset is
			// already handled.
			this.RegisterCommand(SetConditionCommand = new HardCommand(ExecuteSetConditionCommand, CanExecuteSetConditionCommand));
			this.RegisterCommand(SetScheduleCommand = new HardCommand(ExecuteSetScheduleCommand, CanExecuteSetScheduleCommand));
			this.RegisterCommand(SetDelayTimerCommand = new HardCommand(ExecuteSetTimerCommand, CanExecuteSetTimerCommand));
			this.RegisterCommand(ResetCommand = new HardCommand(ExecuteResetCommand, CanExecuteResetCommand));
			this.RegisterCommand(Param1Command = new HardCommand(ExecuteParam1Command, CanExecuteParam1Command));
			this.Param1CommandProperty = new ImageTextProperty(ParamType.None);
			this.Param1CommandProperty.Updating += Param1CommandProperty_Updating;
			this.Param1CommandProperty.Reset(ParamType.None);
		}

		#endregion

		#region Properties

		public ICommand Param1Command { get; private set; }
		public ImageTextProperty Param1CommandProperty { get; private set; }		
		public EventsActionRulesConfiguratorViewModel ParentViewModel { get; set; }

		public ICommand ResetCommand { get; private set; }
		public ICommand SetConditionCommand { get; private set; }
		public ICommand SetDelayTimerCommand { get; private set; }
		public ICommand SetScheduleCommand { get; private set; }
		#endregion

		#region Methods

		public override void AddItems(IEnumerable<RuleGridItem> items)
		{
			// Turns the sequence into an array once, reusing it when it is already one, before
			// handing it to the base.
			RuleGridItem[] rules = items as RuleGridItem[] ?? items.ToArray();
			base.AddItems(rules);
		}

		/// <summary>
		/// Has a side effect: it stores the common parameter kind in Param1CommandProperty, whose
		/// Updating handler derives the button text and image from that value.
		/// </summary>
		public bool CanExecuteParam1Command()
		{
			var items = this.GetSelectedItems().ToList();
			var type = this.GetParamType(items);
			this.Param1CommandProperty.Value = type;
			return type != ParamType.None;
		}

		public bool CanExecuteResetCommand()
		{
			return this.GetSelectedItems().Any();
		}

		public bool CanExecuteSetConditionCommand()
		{
			return this.GetSelectedItems().Any();
		}

		public bool CanExecuteSetScheduleCommand()
		{
			return this.GetSelectedItems().Any();
		}

		public bool CanExecuteSetTimerCommand()
		{
			return this.GetSelectedItems().Any();
		}

		public void ExecuteParam1Command()
		{
			var items = this.GetSelectedItems().ToList();
			var type = this.GetParamType(items);
			bool changed = false;
			switch (type)
			{
				// Snapshot channels are limited to the parent's server, send-to-client and
				// bookmark channels have no server limit, and Bolid Orion camera channels are
				// server-limited with no "none" choice.
				case ParamType.ChannelForSnapshot:
					changed = this.UpdateChannel(items, this.ParentViewModel.Server.Id);
					break;
				case ParamType.ChannelForSendEventToClient:
				case ParamType.ChannelForCreateBookmark:
					changed = this.UpdateChannel(items, null);
					break;
				case ParamType.ChannelForBolidOrionCamera:
					changed = this.UpdateChannel(items, this.ParentViewModel.Server.Id, false);
					break;
				case ParamType.DoorForManageAccessControlDoor:
					changed = this.UpdateDoor(items);
					break;
				default:
					break;
			}

			// A cancelled picker leaves rules and bindings as they were.
			if (!changed)
			{
				return;
			}
			this.ParentViewModel.Requery();
			this.Items.ResetBindings();
		}

		/// <summary>
		/// Leaves source, event, action and target alone. The parameter goes back to the rule's
		/// default from the parent's entity set rather than to zero.
		/// </summary>
		public void ExecuteResetCommand()
		{
			var rules = GetSelectedItems().ToList();
			foreach (var ruleGridItem in rules)
			{
				ruleGridItem.Rule.ConditionId = 0;
				ruleGridItem.Rule.ScheduleId = 0;
				ruleGridItem.Rule.PauseTime = 0;
				ruleGridItem.Rule.ActionParameterId = ruleGridItem.Rule.GetDefaultActionParameterId(this.ParentViewModel.EntitySet);
			}
			this.Items.ResetBindings();
		}

		public void ExecuteSetConditionCommand()
		{
			IResource resource = null;
			var rules = GetSelectedItems().ToList();
			// Zero means no condition and is left out. For example, ids 0, 5 and 5 give [5], so
			// condition 5 is preselected, while ids 5 and 7 give two values and the picker opens
			// empty.
			var distinctConditionIds = rules.Where(x => !x.Rule.ConditionId.Equals(0)).Select(x => x.Rule.ConditionId).Distinct().ToList();
			if (distinctConditionIds.Count == 1)
			{
				resource = Globals.CurrentSession.DataReader.GetCachedItem<Resource>(distinctConditionIds[0]);
			}
			if (!Utils.SelectEventCondition(ref resource, this.ParentViewModel.Server))
			{
				return;
			}

			foreach (var ruleGridItem in rules)
			{
				// Every selected rule is updated, including those that had a different condition
				// or none.
				ruleGridItem.Rule.ConditionId = resource.Id;
			}
			this.ParentViewModel.Requery();
			this.Items.ResetBindings();
		}

		public void ExecuteSetScheduleCommand()
		{
			IResource resource = null;
			var rules = GetSelectedItems().ToList();
			var distinctScheduleIds = rules.Where(x => !x.Rule.ScheduleId.Equals(0)).Select(x => x.Rule.ScheduleId).Distinct().ToList();
			if (distinctScheduleIds.Count == 1)
			{
				resource = Globals.CurrentSession.DataReader.GetCachedItem<Resource>(distinctScheduleIds[0]);
			}
			if (!Utils.SelectEventSchedule(ref resource))
			{
				return;
			}

			foreach (var ruleGridItem in rules)
			{
				ruleGridItem.Rule.ScheduleId = resource.Id;
			}
			this.ParentViewModel.Requery();
			this.Items.ResetBindings();
		}

		public void ExecuteSetTimerCommand()
		{
			var rules = GetSelectedItems().ToList();
			// Only rules with a nonzero pause feed the prefill, but the chosen values are written
			// to every selected rule. The list below holds distinct pause times in milliseconds.
			var selectedRules = rules.Where(x => !x.Rule.PauseTime.Equals(0)).ToList();
			var distinctScheduleIds = selectedRules.Select(x => x.Rule.PauseTime).Distinct().ToList();
			var distinctPauseModes = selectedRules.Select(x => x.Rule.PauseMode).Distinct().ToList();
			// The picker takes the duration as DateTime ticks. For example, 90000 ms becomes
			// TimeSpan 00:01:30, and then a DateTime with the same ticks; it is turned back into
			// 90000 after the picker closes.
			var pauseTimeSpan = new DateTime(0);
			if (distinctScheduleIds.Count == 1)
			{
				var time = TimeSpan.FromMilliseconds(distinctScheduleIds[0]);
				pauseTimeSpan = new DateTime(time.Ticks);
			}
			// Resets is the preselected mode unless every rule with a pause shares one mode.
			var pauseMode = EventActionRulePauseMode.Resets;
			if (distinctPauseModes.Count == 1)
			{
				pauseMode = distinctPauseModes[0];
			}
			if (!Utils.SetDelayTimer(ref pauseTimeSpan, ref pauseMode))
			{
				return;
			}
			var pauseTime = (int)new TimeSpan(pauseTimeSpan.Ticks).TotalMilliseconds;
			foreach (var ruleGridItem in rules)
			{
				ruleGridItem.Rule.PauseTime = pauseTime;
				ruleGridItem.Rule.PauseMode = pauseMode;
			}
			this.Items.ResetBindings();
		}

		/// <summary>
		/// Runs with list-changed events suspended. Cleared rows keep their source and event but
		/// lose action, target, condition, schedule, pause and parameter, and this parameter is set
		/// to zero rather than to a default.
		/// </summary>
		public void RemoveAndClear(IList<RuleGridItem> itemsToRemove, IList<RuleGridItem> itemsToClear)
		{
			using (this.Items.SuspendListChangedEvents())
			{
				this.RemoveItems(itemsToRemove);
				foreach (var item in itemsToClear)
				{
					item.Rule.ActionId = 0;
					item.Rule.TargetId = 0;
					item.Rule.ConditionId = 0;
					item.Rule.ScheduleId = 0;
					item.Rule.PauseTime = 0;
					item.Rule.ActionParameterId = 0;
				}
			}
		}

		/// <summary>
		/// Returns None for an empty selection or for mixed kinds. For doors, all rows must also
		/// share the same target id, because UpdateDoor opens the door picker for the first row's
		/// target.
		/// </summary>
		private ParamType GetParamType(IList<RuleGridItem> selection)
		{
			if (!selection.Any())
			{
				return ParamType.None;
			}
			var type = selection.First().GetParamType();
			if (selection.Any(x => x.GetParamType() != type))
			{
				return ParamType.None;
			}
			if (type == ParamType.DoorForManageAccessControlDoor)
			{
				var accessControl = selection.First().Target.Id;
				if (selection.Any(x => x.Target.Id != accessControl))
				{
					return ParamType.None;
				}
			}
			return type;
		}

		private void Param1CommandProperty_Updating(object sender, EventArgs e)
		{
			var type = (ParamType) this.Param1CommandProperty.Value;
			this.Param1CommandProperty.Text = type.GetEnumDisplayName();
			// Every ParamType value that reaches this handler, None included, needs an
			// ImageTypeAttribute, because First throws on an empty sequence.
			this.Param1CommandProperty.Image = ImageHelper.GetImage16(type.GetEnumAttributes<ImageTypeAttribute>().First().ImageType);
		}

		/// <summary>
		/// Prefill follows the same rule as the condition picker. serverId and allowNone are passed
		/// on to the channel picker, and the chosen channel becomes each rule's action parameter.
		/// </summary>
		private bool UpdateChannel(IEnumerable<RuleGridItem> selection, int? serverId, bool allowNone = true)
		{
			var items = selection.ToList();
			IResource resource = null;
			var distinctCamaraIds = items
				.Where(x => !x.Rule.ActionParameterId.Equals(0))
				.Select(x => x.Rule.ActionParameterId)
				.Distinct()
				.ToList();
			if (distinctCamaraIds.Count == 1)
			{
				resource = Globals.CurrentSession.DataReader.GetCachedItem<Resource>(distinctCamaraIds[0]);
			}
			if (!Utils.SelectChannel(ref resource, serverId, allowNone))
			{
				return false;
			}

			foreach (var ruleGridItem in items)
			{
				ruleGridItem.Rule.ActionParameterId = resource.Id;
			}
			return true;
		}

		/// <summary>
		/// Picks doors for the first row's target, which GetParamType has made shared across the
		/// selection before this command can run.
		/// </summary>
		private bool UpdateDoor(IEnumerable<RuleGridItem> selection)
		{
			var items = selection.ToList();
			var firstItem = items.First();
			IResource resource = null;
			var distinctDoorIds = items
				.Where(x => !x.Rule.ActionParameterId.Equals(0))
				.Select(x => x.Rule.ActionParameterId)
				.Distinct()
				.ToList();
			if (distinctDoorIds.Count == 1)
			{
				resource = Globals.CurrentSession.DataReader.GetCachedItem<Resource>(distinctDoorIds[0]);
			}
			if (!Utils.SelectDoorConfig(ref resource, firstItem.Target.Id))
			{
				return false;
			}
			foreach (var ruleGridItem in items)
			{
				ruleGridItem.Rule.ActionParameterId = resource.Id;
			}
			return true;
		}
		#endregion
	}
}
