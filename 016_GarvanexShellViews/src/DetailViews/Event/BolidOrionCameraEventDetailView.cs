/*
 * Shows and edits one Orion camera event in a DevExpress form whose fields are event type, title,
 * source, code and the linked Bolid Orion device. The constructor builds the layout, sets up the
 * editors and subscribes to the binding events. On binding, the view fills the event-type list
 * from the parent EventViewModel and wires editors to BolidOrionCameraEventDetailViewModel and its
 * BolidOrionId property. It then maps captions for validation and registers an error manager.
 * Unbinding clears the bindings and the combo items, so a later binding starts from empty lists
 * instead of adding duplicate entries.
 */
using System;
using System.Drawing;
using System.Linq.Expressions;
using System.Windows.Forms;
using CentralServer;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Garvanex.Controls;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Editors.CustomIconTextEdit;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using Garvanex.Data.Localization;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Properties;
using DevExpress.XtraEditors;
using ValidatableViewModel = Garvanex.Infrastructure.Bindings.ValidatableViewModel;

namespace Garvanex.Shell.Views.DetailViews.Event
{
    public class BolidOrionCameraEventDetailView : GarvanexXtraView
    {
        private System.ComponentModel.IContainer components;
        private GarvanexScrollableControl Scrollable;
        private GarvanexPanel Panel;
        private GarvanexTableLayoutPanel Table;
        private GarvanexIconEditBox _source;
        private GarvanexTextBox _title;
        protected GarvanexImageComboBox _eventType;
        private GarvanexLookupEditBox _code;
        private GarvanexIconEditBox _bolidOrion;

        public BolidOrionCameraEventDetailView()
        {
            // The controls must exist before the editor properties below are configured.
            InitializeComponent();
            Ui.DefaultUi(_eventType.ImageComboBoxEdit.Properties);
            LookupHelpers.DefaultUi(_code.LookUpEdit.Properties);
            LookupHelpers.FormatForLookupEntry(_code.LookUpEdit.Properties);
            _code.LookUpEdit.HandleEmptyText = true;
            _code.LookUpEdit.HandleNotInList = true;

            ViewModelBinding += BolidOrionEventDetailView_ViewModelBinding;
            ViewModelUnbinding += BolidOrionEventDetailView_ViewModelUnbinding;
        }
        private void BolidOrionEventDetailView_ViewModelUnbinding(object sender, EventArgs e)
        {
            ControlBindings.Clear();
            // Binding adds items with Add, so without this clear each rebind would append a second
            // copy of every event type.
            _eventType.ImageComboBoxEdit.Properties.Items.Clear();
        }

        private void BolidOrionEventDetailView_ViewModelBinding(object sender, EventArgs e)
        {
            // Both this cast and the ParentViewModel cast throw InvalidCastException if a
            // different view-model type is bound.
            var viewModel = (BolidOrionCameraEventDetailViewModel)ViewModel;

            // Event Types
            var knownTypes = viewModel.IsNew
                ? ((EventViewModel)viewModel.ParentViewModel).KnownNewEventTypes
                : ((EventViewModel)viewModel.ParentViewModel).KnownEventTypes;

            foreach (var type in knownTypes)
            {
                // The enum value itself is the item value, so the EditValue binding to EventType
                // round-trips directly, and an image index of -1 gives the item no icon.
                _eventType.ImageComboBoxEdit.Properties.Items.Add(
                    new ImageComboBoxItem(type.GetDisplayName(), type, -1));
            }
            ControlBindings.AddBinding(
                _eventType.ImageComboBoxEdit,
                x => x.EditValue,
                viewModel,
                x => x.EventType);

            // The event type can only be chosen while the event is new; for existing events the
            // combo is disabled.
            ControlBindings.AddBinding(_eventType.ImageComboBoxEdit, x => x.Enabled, viewModel, x => x.IsNew);
            _eventType.ImageComboBoxEdit.Properties.NullValuePrompt = Resources.EventDetailView_BindViewModel_NullValuePrompt;

            // Title
            ControlBindings.AddBinding(_title.TextEdit, x => x.EditValue, viewModel, x => x.Title);

            //Source
            ControlBindings.AddOneWayBinding(_source.GarvanexIconTextEditButton.IconTextEdit, x => x.Text, viewModel,
                x => x.SourceTitle);
            ControlBindings.AddOneWayBinding(_source.GarvanexIconTextEditButton.IconTextEdit, x => x.Image, viewModel,
                x => x.SourceImage);
            // The button only pushes clicks to ChangeTargetCommand; no state flows back from the
            // command.
            ControlBindings.AddCommandBinding(_source.GarvanexIconTextEditButton.SimpleButton, viewModel.ChangeTargetCommand,
                BindingOptions.OneWayToSource);

            // The entries come from the Codes values, each shown through the enum display-name
            // formatter, and are set before the EditValue binding so the bound Code can find a
            // matching entry.
            _code.LookUpEdit.Properties.DataSource =
              viewModel.Codes.ToLookupEntryList<OrionCameraEventCodes>(
                  Globals.Formatters.EnumDisplayNameFormatter);

            ControlBindings.AddBinding(
                _code.LookUpEdit,
                 x => x.EditValue,
                viewModel,
                x => x.Code);

            // These bind to the nested BolidOrionId property object, not to the view model itself.
            ControlBindings.AddOneWayBinding(_bolidOrion.GarvanexIconTextEditButton.IconTextEdit, x => x.Text, viewModel.BolidOrionId,
               x => x.Text);

            ControlBindings.AddOneWayBinding(_bolidOrion.GarvanexIconTextEditButton.IconTextEdit, x => x.Image, viewModel.BolidOrionId,
               x => x.Image);

            ControlBindings.AddCommandBinding(
                _bolidOrion.GarvanexIconTextEditButton.SimpleButton,
                viewModel,
                x => x.SelectBolidOrionIdCommand,
                BindingOptions.VisibilityDependentEnablesCommand);

            // Keys are property names taken from expressions, so renaming Code keeps this mapping
            // valid and lets the view model refer to the field by its on-screen caption.
            viewModel.FieldNames[
                ReflectionHelpers.GetPropertyName<BolidOrionCameraEventDetailViewModel, OrionCameraEventCodes>(x => x.Code)] =
              _code.Caption;

            viewModel.BolidOrionId.FieldNames[
                ReflectionHelpers.GetPropertyName<ImageTextProperty, string>(x => x.Text)] =
              _bolidOrion.Caption;

            // Registered after all the bindings, this links property errors from ViewModel to the
            // controls for display.
            ControlBindings.Register(
                new DxPropertyErrorManager(this)
                {
                    DataSource = ViewModel
                });
        }

        protected override void Dispose(bool disposing)
        {
            // Owned components are freed only on an explicit Dispose, not during finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Table rows from 0 to 4 are event type, title, source, code and device. Layout stays
        /// suspended until every control is configured, to avoid repeated relayouts.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(BolidOrionCameraEventDetailView));
            Scrollable = new GarvanexScrollableControl();
            Panel = new GarvanexPanel();
            Table = new GarvanexTableLayoutPanel();
            _code = new GarvanexLookupEditBox();
            _source = new GarvanexIconEditBox();
            _title = new GarvanexTextBox();
            _eventType = new GarvanexImageComboBox();
            _bolidOrion = new GarvanexIconEditBox();
            Scrollable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)Panel).BeginInit();
            Panel.SuspendLayout();
            Table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_source.IconTextEditProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_title.TextEditProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_bolidOrion.IconTextEditProperties).BeginInit();
            SuspendLayout();
            // 
            // Scrollable
            // 
            Scrollable.Controls.Add(Panel);
            resources.ApplyResources(Scrollable, "Scrollable");
            Scrollable.Name = "Scrollable";
            Scrollable.TabStop = false;
            // 
            // Panel
            // 
            resources.ApplyResources(Panel, "Panel");
            Panel.BorderStyle = BorderStyles.NoBorder;
            Panel.ContentImageOffset = new Point(0, 0);
            Panel.Controls.Add(Table);
            Panel.Name = "Panel";
            // 
            // Table
            // 
            resources.ApplyResources(Table, "Table");
            Table.Controls.Add(_bolidOrion, 0, 4);
            Table.Controls.Add(_code, 0, 3);
            Table.Controls.Add(_source, 0, 2);
            Table.Controls.Add(_title, 0, 1);
            Table.Controls.Add(_eventType, 0, 0);
            Table.Name = "Table";
            // 
            // _code
            // 
            resources.ApplyResources(_code, "_code");
            _code.EditMaximumSize = new Size(380, 0);
            _code.Name = "_code";
            // 
            // _source
            // 
            resources.ApplyResources(_source, "_source");
            _source.EditMaximumSize = new Size(380, 0);
            _source.IconTextEditButtonMaximumSize = new Size(0, 0);
            _source.IconTextEditProperties.Image = null;
            _source.IconTextEditProperties.ImageHorizontalAlignment = ImageHorizontalAlignment.Left;
            _source.IconTextEditProperties.ReadOnly = true;
            _source.IsButtonVisible = true;
            _source.Name = "_source";
            // 
            // _title
            // 
            resources.ApplyResources(_title, "_title");
            _title.EditMaximumSize = new Size(380, 0);
            _title.Name = "_title";
            // 
            // _eventType
            // 
            resources.ApplyResources(_eventType, "_eventType");
            _eventType.EditMaximumSize = new Size(380, 0);
            _eventType.Name = "_eventType";
            // 
            // _bolidOrion
            // 
            resources.ApplyResources(_bolidOrion, "_bolidOrion");
            _bolidOrion.EditMaximumSize = new Size(380, 0);
            _bolidOrion.IconTextEditButtonMaximumSize = new Size(0, 0);
            _bolidOrion.IconTextEditProperties.Image = null;
            _bolidOrion.IconTextEditProperties.ImageHorizontalAlignment = ImageHorizontalAlignment.Left;
            _bolidOrion.IconTextEditProperties.ReadOnly = true;
            _bolidOrion.IsButtonVisible = true;
            _bolidOrion.Name = "_bolidOrion";
            // 
            // BolidOrionCameraEventDetailView
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(Scrollable);
            Name = "BolidOrionCameraEventDetailView";
            Scrollable.ResumeLayout(false);
            Scrollable.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)Panel).EndInit();
            Panel.ResumeLayout(false);
            Panel.PerformLayout();
            Table.ResumeLayout(false);
            Table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)_source.IconTextEditProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)_title.TextEditProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)_bolidOrion.IconTextEditProperties).EndInit();
            ResumeLayout(false);
        }
    }
}
