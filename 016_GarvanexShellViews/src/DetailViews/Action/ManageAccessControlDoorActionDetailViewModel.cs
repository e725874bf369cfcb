/*
 * Edits an action that manages an access-control door: a target is required, and the user picks a
 * door code. Load ignores existing actions of another type; otherwise it decodes the code from the
 * action, or starts from empty data when the stored type differs. It then resets change tracking
 * so the loaded values count as unchanged. Save writes the base fields and then encodes the code
 * into the action.
 */
using System;
using System.ComponentModel;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Data.Localization;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Validation;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.DetailViews.Action
{
    public class ManageAccessControlDoorActionDetailViewModel : ActionDetailViewModel
    {
        /// <summary>
        /// The default code is left out of the list, so a Code still at its default fails the
        /// validation rule in the constructor.
        /// </summary>
        public readonly BindingList<AccessControlDoorActionCodes> Codes = new BindingList<AccessControlDoorActionCodes>(Enum.GetValues(typeof(AccessControlDoorActionCodes)).Cast<AccessControlDoorActionCodes>().Where(x => x != default(AccessControlDoorActionCodes)).ToList());
        private AccessControlDoorActionCodes _code;
        private AccessControlActionData _data;

        public ManageAccessControlDoorActionDetailViewModel()
            : base(ActionTypes.ManageAccessControlDoor, UseOption.Required)
        {
            AddValidationRule(() => Code, () => this, x => Codes.Contains(x.Code), x => string.Format(Garvanex.Shell.Properties.Resources.GenericValidation_FieldValueNotInList_ErrorFormat));
        }

        [NotifyPropertyChanged(false), TrackChanges]
        public AccessControlDoorActionCodes Code
        {
            get { return _code; }
            set { SetField2(ref _code, value); }
        }

        public override void Load(ICSObject resource, ObjectResult response)
        {
            var action = (CentralServer.Action)resource;

            // A stored action of another type is left untouched and loads no state; a new action
            // continues even if its type differs.
            if (!resource.IsNew() && action.ActionType != _actionType)
            {
                return;
            }

            base.Load(resource, response);

            // Another type's payload is not decoded as door data, so a new action that changes
            // type starts from empty data.
            _data = action.ActionType == _actionType ? action.DecodeAsAccessControlActionData() : new AccessControlActionData();
            Code = (AccessControlDoorActionCodes)_data.Code;

            // Called after Code is set so that loading is not reported as a user edit.
            ResetChanges();
            UpdateState();
        }

        public override void Save(ICSObject resource, UpdateRequest request)
        {
            base.Save(resource, request);

            var action = (CentralServer.Action)resource;

            // The encoded data is built from Code alone, not from the _data decoded in Load.
            var data = new AccessControlActionData { Code = (int)Code };
            data.Encode(action);
        }

        protected override string GenerateTitle()
        {
            // With no target, or a target whose Id is 0, the target part of the title is empty.
            var targetValue = Target != null && Target.Id != 0 ? Target.Title : string.Empty;
            var actionValue = _actionType.GetDisplayName();
            return string.Format(Garvanex.Shell.Properties.Resources.ManageAccessControlDoorActionDetailViewModel_GenerateTitle_Format, targetValue, actionValue);
        }
    }
}
