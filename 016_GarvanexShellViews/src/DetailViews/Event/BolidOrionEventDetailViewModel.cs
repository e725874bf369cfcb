/*
 * Holds the editable state of a Bolid Orion event: one Orion event code, the codes allowed for it,
 * and a rule that the code is one of them. Load fills Code from the event's encoded data, and Save
 * writes it back after the base save. The title joins the source's title with the event type's
 * display name.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Data;
using Garvanex.Data.Localization;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Validation;
using Garvanex.Shell.Properties;
using CentralServer;

namespace Garvanex.Shell.Views.DetailViews.Event {
    public class BolidOrionEventDetailViewModel : EventDetailViewModel {

        /// <summary>
        /// Every OrionEventCodes value except Off; the view uses it as the lookup list.
        /// </summary>
        public readonly BindingList<CentralServer.OrionEventCodes> Codes;

        private CentralServer.OrionEventCodes _code;

        private CentralServer.BolidOrionData _data;

        public BolidOrionEventDetailViewModel()
            : base(EventTypes.BolidOrion, UseOption.None) {
            Codes = new BindingList<CentralServer.OrionEventCodes>(Enum.GetValues(typeof(CentralServer.OrionEventCodes)).Cast<CentralServer.OrionEventCodes>().Where(x => x != OrionEventCodes.Off).ToList());

            // Code fails validation when it is not in Codes, such as Off or an integer cast from
            // data that has no enum member.
            AddValidationRule(() => Code, () => this, x => Codes.Contains(x.Code), x =>
                    string.Format(Properties.Resources.GenericValidation_FieldValueNotInList_ErrorFormat));
        }

        [TrackChanges, NotifyPropertyChanged(false)]
        public CentralServer.OrionEventCodes Code {
            get { return _code; }
            set { SetField2(ref _code, value); }
        }

        public override void Load(CentralServer.ICSObject resource, CentralServer.ObjectResult response) {

            var trace = (CentralServer.Event)resource;

            // An existing event of another type returns at once and leaves all state as it was;
            // new events always load.
            if ((!resource.IsNew()) && trace.EventType != _eventType) {
                return;
            }

            base.Load(resource, response);

            // A new event of another type starts from an empty BolidOrionData instead of decoding
            // its parameters.
            _data = trace.EventType == _eventType ? trace.DecodeAsBolidOrionData() : new BolidOrionData();

            Code = (OrionEventCodes)_data.Code;

            // Resetting after Code is assigned keeps the loaded value from counting as a user
            // change.
            ResetChanges();
            UpdateState();
        }

        public override void Save(CentralServer.ICSObject resource, CentralServer.UpdateRequest request) {
            base.Save(resource, request);

            var trace = (CentralServer.Event)resource;

            // A fresh object is encoded, so fields of the loaded data other than Code are not
            // carried over.
            var data = new BolidOrionData {Code = (int) Code};
            ParameterHelper.Encode(data, trace);
           
        }

        protected override string GenerateTitle() {
            // With no source, or a source whose Id is 0, the title's source part is empty.
            var sourceName = Source != null && Source.Id != 0 ? Source.Title : String.Empty;
            var eventDisplayName = _eventType.GetDisplayName();
            return String.Format(Properties.Resources.BolidOrionEventDetailViewModel_GenerateTitle_Format, sourceName, eventDisplayName);
        }


    }
}
