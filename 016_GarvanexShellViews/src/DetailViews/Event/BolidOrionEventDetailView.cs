/*
 * Edit form for a Bolid Orion event, driven by a BolidOrionEventDetailViewModel. The constructor
 * styles the event-type combo and the code lookup, then subscribes to the view's bind and unbind
 * events. On binding, the combo is refilled from the parent EventViewModel's new-event or
 * existing-event type list. Each editor is then wired two-way, one-way or to a command, and the
 * code lookup is fed from the view model's Codes. On unbinding, ControlBindings is cleared, so
 * every bind must be followed by an unbind before the next view model is bound.
 */
using System;
using System.Windows.Forms;
using Garvanex.Controls;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Data;
using Garvanex.Data.Localization;
using Garvanex.Controls.Editors.CustomIconTextEdit;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Shell.Properties;
using CentralServer;

namespace Garvanex.Shell.Views.DetailViews.Event {
    public partial class BolidOrionEventDetailView : GarvanexXtraView {

        public BolidOrionEventDetailView() {
            InitializeComponent();
            
            Ui.DefaultUi(_eventType.ImageComboBoxEdit.Properties);
            LookupHelpers.DefaultUi(_code.LookUpEdit.Properties);
            LookupHelpers.FormatForLookupEntry(_code.LookUpEdit.Properties);

            _code.LookUpEdit.HandleEmptyText = true;
            _code.LookUpEdit.HandleNotInList = true;

            // The handlers run on each view-model bind and unbind, so the work is redone for every
            // event shown, not once per control.
            ViewModelBinding += BolidOrionEventDetailView_ViewModelBinding;
            ViewModelUnbinding += BolidOrionEventDetailView_ViewModelUnbinding;
        }

        private void BolidOrionEventDetailView_ViewModelBinding(object sender, EventArgs e) {
            var viewModel = (BolidOrionEventDetailViewModel) ViewModel;

            // Insert known or unknown event types enum based on if we are viewing existing or new event
            var parentViewModel = (EventViewModel) viewModel.ParentViewModel;
            // New events offer KnownNewEventTypes and existing ones offer KnownEventTypes, so the
            // combo's items depend on the bound view model.
            var knownEventTypes = viewModel.IsNew ? parentViewModel.KnownNewEventTypes : parentViewModel.KnownEventTypes;
            // Clearing first keeps items from an earlier binding from piling up when the view is
            // rebound.
            _eventType.ImageComboBoxEdit.Properties.Items.Clear();
            foreach (var eventType in knownEventTypes) {
                _eventType.ImageComboBoxEdit.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(eventType.GetDisplayName(), eventType));
            }

            // Bind properties
            ControlBindings.AddBinding(_eventType.ImageComboBoxEdit, x => x.EditValue, viewModel, x => x.EventType);
            // The event type can only be changed while the event is new; for an existing event the
            // combo is disabled.
            ControlBindings.AddBinding(_eventType.ImageComboBoxEdit, x => x.Enabled, viewModel, x => x.IsNew);
            _eventType.ImageComboBoxEdit.Properties.NullValuePrompt = Properties.Resources.EventDetailView_BindViewModel_NullValuePrompt;

            ControlBindings.AddBinding(_title.TextEdit, x => x.EditValue, viewModel, x => x.Title);
            // The source is shown one-way in a read-only edit (set in the designer); it is changed
            // only through the button's ChangeTargetCommand.
            ControlBindings.AddOneWayBinding(_source.GarvanexIconTextEditButton.IconTextEdit, x => x.Text, viewModel, x => x.SourceTitle);
            ControlBindings.AddOneWayBinding(_source.GarvanexIconTextEditButton.IconTextEdit, x => x.Image, viewModel, x => x.SourceImage);

            ControlBindings.AddCommandBinding(_source.GarvanexIconTextEditButton.SimpleButton, viewModel.ChangeTargetCommand, Garvanex.Infrastructure.Bindings.Commands.BindingOptions.None);

            // The list is built from Codes, which leaves out Off, so the lookup never offers Off.
            _code.LookUpEdit.Properties.DataSource = viewModel.Codes.ToLookupEntryList(Globals.Formatters.EnumDisplayNameFormatter);
            ControlBindings.AddBinding(_code.LookUpEdit, x => x.EditValue, viewModel, x => x.Code);
            // The lookup's caption is stored in FieldNames under the Code property's name.
            viewModel.FieldNames[Garvanex.Infrastructure.Utililities.ReflectionHelpers.GetPropertyName<BolidOrionEventDetailViewModel, OrionEventCodes>(x => x.Code)] = _code.Caption;

            // Registered after all bindings, with the bound view model as its data source.
            ControlBindings.Register(new DxPropertyErrorManager(this) { DataSource = ViewModel });


        }

        private void BolidOrionEventDetailView_ViewModelUnbinding(object sender, EventArgs e) {
            ControlBindings.Clear();
        }
    }
}
