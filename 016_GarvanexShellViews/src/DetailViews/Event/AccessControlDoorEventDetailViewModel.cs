/*
 * Edits an event raised when an access-control door opens, holding one numeric access-control code
 * plus the description that goes with it. Load decodes the code and description from the event's
 * stored parameters, and Save encodes them back after the base class has saved its own state. The
 * selection command looks up the door configuration of the current Source and asynchronously
 * fetches the event list of the access control that owns the door. It then shows a selector dialog
 * and stores the chosen entry. The _description field is shared by the Code text formatter, the
 * dialog result, Load and Save, and a change of Source clears both values.
 */
#region Usings

using System;
using System.Linq;
using Garvanex.Controls.UserControls;
using Garvanex.D2D;
using Garvanex.Data;
using Garvanex.Data.Localization;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Tools.Formatters;
using Garvanex.Infrastructure.Validation;
using Garvanex.Shell.Properties;
using Resources = Garvanex.Shell.Properties.Resources;
using Garvanex.Shell.Views.Common;
using Garvanex.Views;
using CentralServer;
using DialogUtils = Garvanex.Infrastructure.Bindings.DialogUtils;
using Utils = Garvanex.Data.Localization.Utils;

#endregion

namespace Garvanex.Shell.Views.DetailViews.Event
{
    public class AccessControlDoorEventDetailViewModel : EventDetailViewModel
    {
        /// <summary>
        /// Stays true while the selection command runs, so CanExecuteSelectAccessControlCodeCommand
        /// returns false and the command cannot start again during the lookup or while the dialog
        /// is open.
        /// </summary>
        private bool _busy;
        private AccessControlEventData _data;

        /// <summary>
        /// Never edited directly; it is always set together with Code.Value and is shown only
        /// through Code's text formatter.
        /// </summary>
        [TrackChanges]
        private string _description;

        public AccessControlDoorEventDetailViewModel()
            : base(EventTypes.AccessControlDoorOpen, UseOption.Optional)
        {
            // Code's text is built as "value description", so code 12 with description "Door
            // forced" shows "12 Door forced"; a null value shows no text.
            AssignSubmodel(this, x => x.Code, new ObjectImageTextProperty(null)
            {
                TextFormatter = new UniversalDelegateFormatter((s, o) => o == null ? null : string.Format("{0} {1}", o, _description)),
            });

            SetCommand(this, x => x.SelectAccessControlCodeCommand, new HardCommand(ExecuteSelectAccessControlCodeCommand, CanExecuteSelectAccessControlCodeCommand));

            Code.AddValidationRule(x => x.Text, () => Code, x => x.HasValue, x => string.Format(Resources.GenericValidation_FieldValueIsNotSelected_ErrorFormat));
        }

        [TrackChanges(TrackChangesDetectionOptions.DetectChangable)]
        public ImageTextProperty Code { get; private set; }

        [NotifyPropertyChanged(false)]
        public ICommand SelectAccessControlCodeCommand { get; private set; }

        public bool CanExecuteSelectAccessControlCodeCommand()
        {
            // A Source is required because the door configuration lookup below is keyed on it.
            return !_busy && Source != null;
        }

        public async void ExecuteSelectAccessControlCodeCommand()
        {
            _busy = true;

            try
            {
                // The code selected before the dialog opens, used to preselect the matching entry
                // in the list.
                var code = (int?)Code.Value;

                var request = new ObjectRequestEx();
                request.Resources.Add(Source);
                var result = Globals.CurrentSession.DataManager.GetObjects(request);
                // Single() throws unless the result holds exactly one DoorConfig for Source.
                var doorConfig = result.GetCsObjects<CentralServer.DoorConfig>().Single();
                var accessControlId = doorConfig.AccessControlId;

                var list = await Globals.CurrentSession.DataManager.DoAsync(x => x.GetAccessControlEvents(accessControlId), System.Threading.CancellationToken.None);
                // If no entry has the previous code, current is null and nothing is preselected.
                var current = code == null ? null : list.FirstOrDefault(x => x.Code == code);
                var crtl = new SingleItemSelectorViewModel<AccessControlEventRaw>(() => list)
                {
                    Current = current
                };
                var view = new ViewWrapper
                {
                    View = new AccessControlCodeSelectorView
                    {
                        ViewModel = crtl, 
                        TableCaption =
                            Resources
                            .AccessControlDoorEventDetailViewModel_ExecuteSelectAccessControlCodeCommand_TableCation
                    },
                    ViewHeaderControlMode = GarvanexViewHeaderControl.ViewHeaderControlMode.OnlyHintZone,
                };

                // Code and _description change only when the dialog is confirmed with an item
                // chosen, and cancelling leaves both as they were.
                if (DialogUtils.ShowDialogView(view))
                {
                    if (crtl.Current != null)
                    {
                        Code.Value = crtl.Current.Code;
                        _description = crtl.Current.Description;
                    }
                }
            }
            finally
            {
                // Runs even if the lookup throws, so the command is enabled again and UpdateState
                // refreshes the view.
                _busy = false;
                UpdateState();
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

            // Parameters are decoded only when the event type matches, and otherwise an empty data
            // object is used.
            _data = ev.EventType == _eventType ? ParameterHelper.DecodeAsAccessControlEventData(ev) : new AccessControlEventData();
            if (resource.IsNew())
            {
                Code.Value = null;
                _description = null;
            }
            else
            {
                Code.Value = _data.Code;
                _description = _data.Description;
            }

            // Clears change tracking after the fields are filled, so loaded values do not count as
            // user edits.
            ResetChanges();
            UpdateState();
        }

        public override void Save(ICSObject resource, UpdateRequest request)
        {
            base.Save(resource, request);

            var ev = (CentralServer.Event)resource;

            var data = new AccessControlEventData
            {
                Code = (int)Code.Value,
                Description = _description
            };
            ParameterHelper.Encode(data, ev);
        }

        #region Overrides of EventDetailViewModel

        protected override string GenerateTitle()
        {
            // The Source title is used only when Source exists and has a non-zero Id, and
            // otherwise the resource part of the title is empty.
            var resurceName = Source != null && Source.Id != 0 ? Source.Title : string.Empty;
            var eventName = Utils.GetDisplayName(_eventType);

            return string.Format(
                Resources.AccessControlDoorEventDetailViewModel_GenerateTitle_Format,
                resurceName,
                eventName);
        }

        /// <summary>
        /// A new Source has its own door configuration and code list, so the previous selection is
        /// cleared.
        /// </summary>
        protected override void OnSourceChanged()
        {
            Code.Value = null;
            _description = null;
        }

        #endregion
    }
}
