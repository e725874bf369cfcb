/*
 * Edits a camera alarm event, defined by a selected device resource id and an event code taken
 * from OrionCameraEventCodes. The constructor builds the list of allowed codes and adds validation
 * rules: the code must be in that list and the device id must be non-zero. Load takes the device
 * id from the event's ResourceParameterId and decodes the code from the event parameters. Save
 * writes both back after the base class has saved its own state.
 */
#region Usings

using System;
using System.ComponentModel;
using System.Linq;
using Garvanex.Data;
using Garvanex.Data.Localization;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Validation;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;
using CentralServer;
using Utils = Garvanex.Data.Localization.Utils;

#endregion

namespace Garvanex.Shell.Views.DetailViews.Event
{
    #region Using directives.

    using System;

    #endregion

    public class BolidOrionCameraEventDetailViewModel : EventDetailViewModel
    {
        /// <summary>
        /// Every OrionCameraEventCodes value except OrionCommunicationProtocolError, serving both
        /// as the offered choices and as the set Code is validated against.
        /// </summary>
        public readonly BindingList<OrionCameraEventCodes> Codes;

        private OrionCameraEventCodes _code;
        private BolidOrionData _data;

        public BolidOrionCameraEventDetailViewModel()
            : base(EventTypes.BolidOrionCameraAlarm, UseOption.Optional)
        {
            Codes = new BindingList<OrionCameraEventCodes>(Enum.GetValues(typeof(OrionCameraEventCodes)).Cast<OrionCameraEventCodes>().Where(x => x != OrionCameraEventCodes.OrionCommunicationProtocolError).ToList());

            AssignSubmodel(this, x => x.BolidOrionId, new ResourceIdImageTextProperty());

            SetCommand(this, x => x.SelectBolidOrionIdCommand, new HardCommand(ExecuteSelectBolidOrionIdCommand, CanExecuteSelectBolidOrionIdCommand));

            // A loaded code outside Codes, including the excluded protocol-error value, is
            // reported as a validation error.
            AddValidationRule(() => Code, () => this, x => Codes.Contains(x.Code), x => string.Format(Resources.GenericValidation_FieldValueNotInList_ErrorFormat));

            // An id of 0 means no device is selected.
            BolidOrionId.AddValidationRule(x => x.Text, () => BolidOrionId, x => !Equals(x.Value, 0), x => string.Format(Resources.GenericValidation_FieldValueIsNotSelected_ErrorFormat));
        }

        [TrackChanges(TrackChangesDetectionOptions.DetectChangable)]
        public ImageTextProperty BolidOrionId { get; private set; }

        [TrackChanges, NotifyPropertyChanged(false)]
        public OrionCameraEventCodes Code
        {
            get
            {
                return _code;
            }

            set
            {
                SetField2(ref _code, value);
            }
        }

        [NotifyPropertyChanged(false)]
        public ICommand SelectBolidOrionIdCommand { get; private set; }

        public bool CanExecuteSelectBolidOrionIdCommand()
        {
            return true;
        }

        public void ExecuteSelectBolidOrionIdCommand()
        {
            // The current id, or 0 when unset, is passed by reference so the selector can start
            // from it and return the chosen resource.
            IResource resource = new Resource() {Id = (int)(BolidOrionId.Value ?? 0)};

            // The id changes only when the selection returns true.
            if (Garvanex.Shell.Views.Common.Utils.SelectBolidOrion(ref resource))
            {
                BolidOrionId.Value = resource.Id;
            }
        }

        public override void Load(ICSObject resource, ObjectResult response)
        {
            var ev = (CentralServer.Event)resource;

            // An existing event of a different type is left unloaded, while a new event is always
            // loaded.
            if (resource.IsNew() == false && ev.EventType != _eventType)
            {
                return;
            }

            base.Load(resource, response);

            // The device id is kept in the event's own ResourceParameterId field, not in the
            // encoded parameter data.
            BolidOrionId.Value = ev.ResourceParameterId;
            _data = ev.EventType == _eventType ? ParameterHelper.DecodeAsBolidOrionData(ev) : new BolidOrionData();
            // The stored integer is cast straight to the enum, and any value not in Codes is then
            // flagged by the validation rule.
            Code = (OrionCameraEventCodes)_data.Code;

            // Clears change tracking so loaded values do not count as user edits.
            ResetChanges();
            UpdateState();
        }

        public override void Save(ICSObject resource, UpdateRequest request)
        {
            base.Save(resource, request);

            var ev = (CentralServer.Event)resource;

            ev.ResourceParameterId = (int)BolidOrionId.Value;
            
            // Only the code goes into the encoded parameters, because the device id was already
            // written to ResourceParameterId.
            var data = new BolidOrionData
                       {
                           Code = (int)Code,
                       };
            ParameterHelper.Encode(data, ev);
        }

        #region Overrides of EventDetailViewModel

        protected override string GenerateTitle()
        {
            // The Source title is used only when Source exists and has a non-zero Id.
            var resurceName = Source != null && Source.Id != 0 ? Source.Title : string.Empty;
            var eventName = Utils.GetDisplayName(_eventType);

            return string.Format(
                Resources.BolidOrionCameraEventDetailViewModel_GenerateTitle_Format,
                resurceName,
                eventName);
        }

        #endregion
    }
}
