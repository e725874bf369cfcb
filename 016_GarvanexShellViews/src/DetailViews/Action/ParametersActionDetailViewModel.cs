/*
 * Holds an action's parameter text for the action types edited as plain parameters. Load copies
 * Parameters from the CentralServer.Action when its type matches the one given to the constructor,
 * then registers change tracking. Save writes the text back after base.Save. Each subclass fixes
 * the action type and whether a target is required, optional or not used, and passes both to
 * ActionDetailViewModel.
 */
using System;
using CentralServer;
using Garvanex.Data;
using Garvanex.Data.Localization;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Validation;

namespace Garvanex.Shell.Views.DetailViews.Action
{
    /// <summary>
    /// An action page whose settings are the action's parameter text, kept as the action stores it.
    /// </summary>
    public abstract class ParametersActionDetailViewModel : ActionDetailViewModel
    {
        /// <summary>
        /// The text is kept as the action stores it, with no parsing.
        /// </summary>
        private string _parameters;

        protected ParametersActionDetailViewModel(ActionTypes actionType, UseOption targetUse)
            : base(actionType, targetUse)
        {
        }

        public string Parameters
        {
            get { return _parameters; }
            [UsedImplicitly]
            set { SetProperty2(ref _parameters, value, "Parameters"); }
        }

        public override void Load(ICSObject resource, ObjectResult response)
        {
            // The cast throws if the resource is not a CentralServer.Action.
            var action = (CentralServer.Action)resource;

            // An existing action of another type is left to its own page.
            if (!resource.IsNew() && action.ActionType != _actionType)
                return;

            base.Load(resource, response);

            // A new action of a different type starts with empty text rather than another type's
            // parameters. The field is set directly, so no change notification is raised during
            // loading.
            _parameters = action.ActionType == _actionType ? action.Parameters : string.Empty;
            // Tracking is registered after the loaded value is in place.
            TrackChanges(() => Parameters);
            UpdateState();
        }

        public override void Save(ICSObject resource, UpdateRequest request)
        {
            base.Save(resource, request);
            ((CentralServer.Action)resource).Parameters = _parameters;
        }

        protected override string GenerateTitle()
        {
            var actionName = _actionType.GetDisplayName();
            // For an action type named X and a target titled "Gate", the title is "X - Gate".
            // Without a target, it is just X.
            return Target != null ? string.Format("{0} - {1}", actionName, Target.Title) : actionName;
        }
    }

    public class UnknownActionDetailViewModel : ParametersActionDetailViewModel
    {
        public UnknownActionDetailViewModel() : base(ActionTypes.UnknownAction, UseOption.Optional) { }
    }

    public class ActivateRecordingProfileActionDetailViewModel : ParametersActionDetailViewModel
    {
        /// <summary>
        /// The action type comes from the caller, so this class serves whatever type it is built
        /// with.
        /// </summary>
        public ActivateRecordingProfileActionDetailViewModel(ActionTypes actionType) : base(actionType, UseOption.Required) { }
    }

    public class SendMailActionDetailViewModel : ParametersActionDetailViewModel
    {
        public SendMailActionDetailViewModel() : this(ActionTypes.SendMail) { }

        /// <summary>
        /// The protected constructor lets SendMailAndSnapshotDetailViewModel reuse this page's
        /// behaviour under its own type.
        /// </summary>
        protected SendMailActionDetailViewModel(ActionTypes actionType) : base(actionType, UseOption.Optional) { }
    }

    public class SendMailAndSnapshotDetailViewModel : SendMailActionDetailViewModel
    {
        public SendMailAndSnapshotDetailViewModel() : base(ActionTypes.SendMailAndSnapshot) { }
    }

    public class RunProgramActionDetailViewModel : ParametersActionDetailViewModel
    {
        public RunProgramActionDetailViewModel() : base(ActionTypes.RunProgram, UseOption.Optional) { }
    }

    public class ActivatePtzPresetActionDetailViewModel : ParametersActionDetailViewModel
    {
        public ActivatePtzPresetActionDetailViewModel() : base(ActionTypes.ActivatePtzPreset, UseOption.Required) { }
    }

    public class ControlDigitalOutputActionDetailViewModel : ParametersActionDetailViewModel
    {
        public ControlDigitalOutputActionDetailViewModel() : base(ActionTypes.ControlDigitalOutput, UseOption.Required) { }
    }

    public class PopupObjectActionDetailViewModel : ParametersActionDetailViewModel
    {
        public PopupObjectActionDetailViewModel() : base(ActionTypes.PopupObject, UseOption.Required) { }
    }

    public class HighlightOnMapActionDetailViewModel : ParametersActionDetailViewModel
    {
        public HighlightOnMapActionDetailViewModel() : base(ActionTypes.HighlightOnMap, UseOption.Required) { }
    }

    public class SnmpTrapActionDetailViewModel : ParametersActionDetailViewModel
    {
        /// <summary>
        /// UseOption.None means this action type takes no target.
        /// </summary>
        public SnmpTrapActionDetailViewModel() : base(ActionTypes.SnmpTrap, UseOption.None) { }
    }

    public class SendEventToClientActionDetailViewModel : ParametersActionDetailViewModel
    {
        public SendEventToClientActionDetailViewModel() : base(ActionTypes.SendEventToClient, UseOption.Optional) { }
    }

    public class ExternalServiceActionDetailViewModel : ParametersActionDetailViewModel
    {
        public ExternalServiceActionDetailViewModel() : base(ActionTypes.ExternalService, UseOption.Required) { }
    }
}
