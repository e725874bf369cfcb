/*
 * Wraps one event-action rule as a grid row: the constructor keeps an unchanged baseline clone
 * beside the editable clone exposed as Rule, and IsChanged compares the two field by field.
 * CalculateFields must run with an entity set before the display properties are read. It resolves
 * each nonzero id to its resource or action and builds the Event and Action HTML cells from
 * titles, icons, condition, schedule, pause timer and action parameter. GetParamType maps the
 * resolved action to the kind of parameter it takes. Nested comparers and CompareTo match and
 * order rows by rule id or by all rule fields.
 */
using System;
using System.Collections.Generic;
using Garvanex.Controls;
using Garvanex.Infrastructure.Tools;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Views.TableViews;
using CentralServer;
using Garvanex.Shell.Views.Common;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Data;
using Garvanex.Infrastructure.Utililities.Controls;
using Garvanex.Infrastructure.Extensions;
using System.Linq;
using Action = CentralServer.Action;
using ActionTypes = CentralServer.ActionTypes;

namespace Garvanex.Shell.Views.Wizards.EventActionRules
{
	/// <summary>
	/// A <see cref="RuleGridItem"/> is the view, and therefore, all data in the grid is <see cref="RuleGridItem"/> objects.
	/// </summary>
	public class RuleGridItem : TableItem, IChangeable, ICloneable, ICalculatable
	{
		#region Static Fields

		/// <summary>
		/// Shared comparer that treats two rows as equal when they have the same source and event
		/// ids.
		/// </summary>
		public static readonly RuleGridItemEventComparer EventComparer = new RuleGridItemEventComparer();
		#endregion

		#region Fields

		/// <summary>
		/// Both fields come from separate Clone calls. This one is never written after construction
		/// and is the baseline that IsChanged and Clone read.
		/// </summary>
		private readonly EventActionRule _originalRule;
		/// <summary>
		/// The editable copy; all edits made through Rule land here.
		/// </summary>
		private readonly EventActionRule _rule;
		#endregion

		public RuleGridItem(EventActionRule eventActionRule)
		{
			_originalRule = (EventActionRule)eventActionRule.Clone();
			_rule = (EventActionRule)eventActionRule.Clone();
		}
		#region Properties

		public EventActionRule Rule
		{
			get { return _rule; }
		}

		/// <summary>
		/// These resolved values are set only by CalculateFields, so they stay null until it runs,
		/// and they are also null for any id that is zero.
		/// </summary>
		public IResource Source { get; private set; }
		public IResource Event { get; private set; }
		public Action Action { get; private set; }
		public IResource Target { get; private set; }
		public IResource Condition { get; private set; }
		public IResource Schedule { get; private set; }
		public IResource ActionParameter { get; private set; }
		public string EventHtml { get; private set; }
		public string ActionHtml { get; private set; }
		public string PauseTimeDisplayText { get; private set; }
		#endregion

		#region Methods

		/// <summary>
		/// Reads the Rule ids at call time, so it has to be called again after Rule is edited for
		/// the display text to follow. A zero id maps to null instead of a map lookup.
		/// </summary>
		public void CalculateFields(EntitySet entitySet)
		{
			EntityMap<Resource> resourceMap = entitySet.GetEntityMap<Resource>();
			Source = Rule.SourceId != 0 ? resourceMap[Rule.SourceId] : null;
			Event = Rule.EventId != 0 ? resourceMap[Rule.EventId] : null;
			Action = Rule.ActionId != 0 ? entitySet.GetEntityMap<Action>()[Rule.ActionId] : null;
			Target = Rule.TargetId != 0 ? resourceMap[Rule.TargetId] : null;
			Condition = Rule.ConditionId != 0 ? resourceMap[Rule.ConditionId] : null;
			Schedule = Rule.ScheduleId != 0 ? resourceMap[Rule.ScheduleId] : null;
			ActionParameter = Rule.ActionParameterId != 0 ? resourceMap[Rule.ActionParameterId] : null;

			// Calculate display of Event.
			ImageType eventImageType = Source.GetImageType();
			// The source icon is added only when the 16-pixel image store holds it; titles are
			// HTML-escaped. For example, Source "Cam 1" and Event "Motion" give "Cam 1 >> Motion".
			this.EventHtml = UiGlobals.ImageStore16.Contains(eventImageType)
				? DxHtmlTools.AppendImageTag(String.Empty, eventImageType) + " " + DxHtmlTools.EscapeHtmlTags(this.JoinTitles(Source, Event))
				: DxHtmlTools.EscapeHtmlTags(this.JoinTitles(Source, Event));

			// Calculate display for the Action.
			ImageType actionImageType = Target.GetImageType();
			string actionText = UiGlobals.ImageStore16.Contains(actionImageType)
				? DxHtmlTools.AppendImageTag(String.Empty, actionImageType) + " " + DxHtmlTools.EscapeHtmlTags(this.JoinTitles(Target, Action))
				: DxHtmlTools.EscapeHtmlTags(this.JoinTitles(Target, Action));

			// Stays null until the first piece is added; the ComposeText overloads use that null
			// to decide whether to add a separator. With both condition and schedule set, the
			// result is the condition, two spaces, then the schedule.
			string otherActionText = null;
			this.ComposeText(Condition, ref otherActionText, "  ");
			this.ComposeText(Schedule, ref otherActionText, "  ");
			// Built even when PauseTime is zero, but appended to the action text only for a
			// nonzero pause.
			this.PauseTimeDisplayText = CsObjectHelpers.GetTimerString(_rule.PauseTime, _rule.PauseMode);
			if (Rule.PauseTime != 0)
			{
				if (otherActionText != null)
				{
					otherActionText += "  ";
				}
				if (UiGlobals.ImageStore16.Contains(ImageType.Timer24))
				{
					otherActionText += DxHtmlTools.AppendImageTag(String.Empty, ImageType.Timer24) + " " +
						   DxHtmlTools.Italize(DxHtmlTools.EscapeHtmlTags(this.PauseTimeDisplayText));
				}
				else
				{
					otherActionText += DxHtmlTools.Italize(DxHtmlTools.EscapeHtmlTags(this.PauseTimeDisplayText));
				}
			}

			// The parameter-kind label goes first, then the chosen parameter after one space. When
			// the action expects a parameter but none is set, the italic "not specified" is shown
			// in its place.
			var paramType = this.GetParamType();
			this.ComposeActionParameterText(paramType, ref otherActionText);

			if (paramType != ParamType.None && this.ActionParameter == null)
			{
				this.ComposeText("not specified", ref otherActionText, " ");
			}
			else
			{
				// Also reached when paramType is None; a null ActionParameter adds nothing here.
				this.ComposeText(ActionParameter, ref otherActionText, " ");
			}

			if (!string.IsNullOrEmpty(otherActionText))
			{
				// Starts a second line after a small spacer line, indented, so condition,
				// schedule, pause and parameter sit under the target and action.
				actionText += "<br><size=4> <br></size>        " + otherActionText;
			}

			this.ActionHtml = actionText;
		}

		/// <summary>
		/// Adds nothing for None; otherwise appends the lower-cased display name of the enum
		/// member, in italics, with its icon when the store has it.
		/// </summary>
		private void ComposeActionParameterText(ParamType type, ref string text)
		{
			if (type == ParamType.None)
			{
				return;
			}
			if (text != null)
			{
				text += "  ";
			}
			// An enum member without an ImageTypeAttribute falls back to ImageType.None.
			var deviceImageType = type.GetEnumAttributes<ImageTypeAttribute>()
				.FirstOrDefault().Get(x => x.ImageType, ImageType.None);
			var str = type.GetEnumDisplayName()
				.ToLower();
			if (UiGlobals.ImageStore16.Contains(deviceImageType))
			{
				text += DxHtmlTools.AppendImageTag(String.Empty, deviceImageType) + " " +
						DxHtmlTools.Italize(DxHtmlTools.EscapeHtmlTags(str));
			}
			else
			{
				text += DxHtmlTools.Italize(DxHtmlTools.EscapeHtmlTags(str));
			}
		}

		/// <summary>
		/// A null resource leaves text unchanged. The separator is placed only between pieces,
		/// never before the first one.
		/// </summary>
		private void ComposeText(IResource resource, ref string text, string separator)
		{
			if (resource != null)
			{
				if (text != null)
				{
					text += separator;
				}
				var deviceImageType = resource.GetImageType();
				if (UiGlobals.ImageStore16.Contains(deviceImageType))
				{
					text += DxHtmlTools.AppendImageTag(String.Empty, deviceImageType) + " " +
						   DxHtmlTools.Italize(DxHtmlTools.EscapeHtmlTags(resource.Title));
				}
				else
				{
					text += DxHtmlTools.Italize(DxHtmlTools.EscapeHtmlTags(resource.Title));
				}
			}
		}

		/// <summary>
		/// Same joining rule as the resource overload, but with no icon.
		/// </summary>
		private void ComposeText(string part, ref string text, string separator)
		{
			if (part != null)
			{
				if (text != null)
				{
					text += separator;
				}
				text += DxHtmlTools.Italize(DxHtmlTools.EscapeHtmlTags(part));
			}
		}
		#endregion

		#region IChangeable Members

		/// <summary>
		/// Compares field values, not references, so setting an edited field back to its original
		/// value makes the row unchanged again.
		/// </summary>
		public bool IsChanged
		{
			get { return !AreEventActionRulesEqual(_originalRule, _rule); }
		}

		public void ResetChanges()
		{
		}

		public void RevertChanges()
		{
		}
		#endregion

		#region ICloneable Members

		/// <summary>
		/// Built from the baseline, so edits made through Rule are not carried over and the copy
		/// reports IsChanged as false.
		/// </summary>
		public object Clone()
		{
			return new RuleGridItem(_originalRule);
		}
		#endregion

		/// <summary>
		/// True when either an action or a target id is set, even if the other is zero.
		/// </summary>
		public bool GetHasAction()
		{
			return Rule.ActionId != 0 || Rule.TargetId != 0;
		}

		/// <summary>
		/// Null arguments are skipped: both null gives an empty string, and one null gives the
		/// other title alone.
		/// </summary>
		private string JoinTitles(IResource resource1, IResource resource2)
		{
			var titles = new List<string>();
			if (resource1 != null)
			{
				titles.Add(resource1.Title);
			}
			if (resource2 != null)
			{
				titles.Add(resource2.Title);
			}
			return string.Join(" >> ", titles);
		}

		#region Static Methods

		/// <summary>
		/// Rows match when their rule ids match, whatever their other fields hold.
		/// </summary>
		public static IEqualityComparer<RuleGridItem> GetKeyEqualityComparer()
		{
			return new RuleGridItemKeyEqualityComparer();
		}

		/// <summary>
		/// Rows match only when all compared rule fields match. Hashing by Id alone stays
		/// consistent, because equal rules always share an Id.
		/// </summary>
		public static IEqualityComparer<RuleGridItem> GetUpdateEqualityComparer()
		{
			return new RuleGridItemUpdateEqualityComparer();
		}

		#endregion

		#region Classes

		public class RuleGridItemKeyEqualityComparer : IEqualityComparer<RuleGridItem>
		{
			#region IEqualityComparer<RuleGridItem> Members

			public bool Equals(RuleGridItem x, RuleGridItem y)
			{
				return x.Rule.Id.Equals(y.Rule.Id);
			}

			public int GetHashCode(RuleGridItem obj)
			{
				return obj.Rule.Id.GetHashCode();
			}
			#endregion
		}

		public class RuleGridItemUpdateEqualityComparer : IEqualityComparer<RuleGridItem>
		{
			#region IEqualityComparer<RuleGridItem> Members

			public bool Equals(RuleGridItem x, RuleGridItem y)
			{
				return AreEventActionRulesEqual(x.Rule, y.Rule);
			}

			public int GetHashCode(RuleGridItem obj)
			{
				return obj.Rule.Id.GetHashCode();
			}
			#endregion
		}
		#endregion
		/// <summary>
		/// Compares the eleven stored rule fields only; resolved resources and the HTML text play
		/// no part.
		/// </summary>
		public static bool AreEventActionRulesEqual(EventActionRule x, EventActionRule y)
		{
			return x.Id == y.Id
					&& x.SourceId == y.SourceId
					&& x.EventId == y.EventId
					&& x.TargetId == y.TargetId
					&& x.ActionId == y.ActionId
					&& x.ScheduleId == y.ScheduleId
					&& x.ConditionId == y.ConditionId
					&& x.PauseTime == y.PauseTime
					&& x.PauseMode == y.PauseMode
					&& x.ServerId == y.ServerId
					&& x.ActionParameterId == y.ActionParameterId;
		}

		/// <summary>
		/// Orders by rule id. A null or a non-RuleGridItem argument gives -1.
		/// </summary>
		public override int CompareTo(object obj)
		{
			var item = obj as RuleGridItem;
			if (item == null)
			{
				return -1;
			}
			return Rule.Id.CompareTo(item.Rule.Id);
		}
		/// <summary>
		/// Depends on Action having been resolved by CalculateFields; before that, or for a rule
		/// without an action, it returns None. Both snapshot action types share ChannelForSnapshot.
		/// </summary>
		public ParamType GetParamType()
		{
			if (this.Action == null)
			{
				return ParamType.None;
			}
			switch (this.Action.ActionType)
			{
				case ActionTypes.CreateVideoSnapshotAndStoreToArchive:
				case ActionTypes.CreateVideoSnapshotAndSendToRecipient:
					return ParamType.ChannelForSnapshot;
				case ActionTypes.SendEventAndInterestingPictureToClients:
					return ParamType.ChannelForSendEventToClient;
				case ActionTypes.CreateBookmarkInArchive:
					return ParamType.ChannelForCreateBookmark;
				case ActionTypes.ControlBolidOrionCamera:
					return ParamType.ChannelForBolidOrionCamera;
				case ActionTypes.ControlAIManageAccessControlDoorAction:
					return ParamType.DoorForManageAccessControlDoor;
				default:
					return ParamType.None;				
			}
		}
	}
}
