/*
 * Holds the editable state of a BolidOrion action, which here is a single camera action code. Load
 * decodes the code from a server action and resets change tracking. Save encodes the current code
 * back into the action. A validation rule accepts only codes from Codes, and the action's title is
 * built from the target's title and the action type's display name.
 */
#region Usings

using System;
using System.ComponentModel;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Validation;
using Garvanex.Data.Localization;

#endregion

namespace Garvanex.Shell.Views.DetailViews.Action
{
    public class BolidOrionActionDetailViewModel : ActionDetailViewModel
    {
        /// <summary>
        /// Contains every OrionCameraActionCodes value except Unknown. The view uses it as the
        /// lookup list, and the validation rule uses it as the set of allowed codes.
        /// </summary>
        public readonly BindingList<OrionCameraActionCodes> Codes = new BindingList<OrionCameraActionCodes>(Enum.GetValues(typeof(OrionCameraActionCodes)).Cast<OrionCameraActionCodes>().Where(x => x != OrionCameraActionCodes.Unknown).ToList());

        public BolidOrionActionDetailViewModel()
            : base(ActionTypes.BolidOrion, Garvanex.Infrastructure.Validation.UseOption.Required)
        {
            // Code fails validation whenever its value is not in Codes, for example Unknown.
            AddValidationRule<BolidOrionActionDetailViewModel, OrionCameraActionCodes>(() => Code, () => this, model => Codes.Contains(model.Code), x => string.Format(Properties.Resources.GenericValidation_FieldValueNotInList_ErrorFormat));
        }

        [TrackChanges]
        [NotifyPropertyChanged(false)]
        public OrionCameraActionCodes Code
        {
            get { return _code; }
            set { SetField2(ref _code, value); }
        }

        private OrionCameraActionCodes _code;

        /// <summary>
        /// The data decoded by the most recent Load.
        /// </summary>
        private BolidOrionData _data;

        public override void Load(ICSObject resource, ObjectResult response)
        {
            var action = (CentralServer.Action)resource;
            // An existing action of a different type is ignored entirely. A new action always goes
            // on to load.
            if (!resource.IsNew() && action.ActionType != _actionType)
                return;

            base.Load(resource, response);

            // When the action's type does not match, a fresh BolidOrionData is used. The integer
            // code is cast to the enum as is, so a value outside Codes will fail validation.
            _data = action.ActionType == _actionType ? action.DecodeAsBolidOrionData() : new BolidOrionData();
            Code = (OrionCameraActionCodes)_data.Code;

            // Resetting after Code is assigned keeps the load itself from counting as a user
            // change.
            ResetChanges();
            UpdateState();
        }

        public override void Save(ICSObject resource, UpdateRequest request)
        {
            base.Save(resource, request);
            var action = (CentralServer.Action)resource;

            // The data is rebuilt from Code alone, not from _data.
            var data = new BolidOrionData
                           {
                               Code = (int)Code,
                           };
            data.Encode(action);
        }

        protected override string GenerateTitle()
        {
            // The target part of the title is empty when there is no target or its Id is 0.
            var targetName = Target != null && Target.Id != 0 ? Target.Title : string.Empty;
            var actionName = _actionType.GetDisplayName();
            return string.Format(Properties.Resources.BolidOrionActionDetailViewModel_GenerateTitle_Format, targetName, actionName);
        }
    }
}
