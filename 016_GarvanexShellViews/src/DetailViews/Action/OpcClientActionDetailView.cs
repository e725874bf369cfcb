/*
 * A DevExpress WinForms detail view for editing an action. It binds the action type, title,
 * target, variable, value type and first parameter to an OpcClientActionDetailViewModel. The
 * constructor builds the control tree, sets editor defaults and subscribes to the binding events.
 * Binding a view model fills the action-type list from the parent ActionViewModel and registers
 * bindings and an error manager on ControlBindings. Unbinding clears ControlBindings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Shell.Properties;
using DevExpress.XtraEditors.Repository;
using Garvanex.Controls.Helpers;
using Garvanex.Data;
using Garvanex.Data.Localization;
using Utils = Garvanex.Data.Localization.Utils;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Extensions;

namespace Garvanex.Shell.Views.DetailViews.Action
{
    public class OpcClientActionDetailView : Garvanex.Controls.Controls.GarvanexXtraView
    {
        private System.ComponentModel.IContainer components;
        private Garvanex.Controls.Controls.GarvanexScrollableControl Scrollable;
        private Garvanex.Controls.Controls.GarvanexPanel Panel;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel Table;
        private Garvanex.Controls.UserControls.GarvanexIconEditBox _target;
        private Garvanex.Controls.UserControls.GarvanexTextBox _title;
        protected Garvanex.Controls.UserControls.GarvanexImageComboBox _eventType;
        private Garvanex.Controls.Controls.GarvanexLabel garvanexLabel4;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel garvanexTableLayoutPanel1;
        private Garvanex.Controls.UserControls.GarvanexTextBox _parameter1;
        private Garvanex.Controls.UserControls.GarvanexLookupEditBox _operator;
        private Garvanex.Controls.UserControls.GarvanexLookupEditBox _valueType;
        private Garvanex.Controls.UserControls.GarvanexIconEditBox _variable;
        private Garvanex.Controls.UserControls.GarvanexTextBox _parameter2;

        /// <summary>
        /// Konstruktor.
        /// </summary>
        public OpcClientActionDetailView()
        {
            InitializeComponent();
            Ui.DefaultUi(_eventType.ImageComboBoxEdit.Properties);
            LookupHelpers.DefaultUi(_valueType.LookUpEdit.Properties);
            LookupHelpers.FormatForLookupEntry(_valueType.LookUpEdit.Properties);
            _valueType.LookUpEdit.HandleEmptyText = true;
            _valueType.LookUpEdit.HandleNotInList = true;
            // The value type cannot be edited by the user, but the two-way binding set during
            // view-model binding still displays whatever the view model assigns.
            _valueType.LookUpEdit.Properties.ReadOnly = true;

            // The handlers are attached once here, while bindings are created on each bind and
            // cleared on each unbind, so one view can serve successive view models.
            ViewModelBinding += OpcClientEventDetailView_ViewModelBinding;
            ViewModelUnbinding += OpcClientEventDetailView_ViewModelUnbinding;
        }

        /// <summary>
        /// Metoda wykonywana podczas wiązania VM.
        /// </summary>
        void OpcClientEventDetailView_ViewModelBinding(object sender, EventArgs e)
        {
            // The cast throws if the bound view model has another type, and the parent cast below
            // likewise requires an ActionViewModel parent.
            var vm = (OpcClientActionDetailViewModel)ViewModel;

            // A new action offers KnownNewActionTypes and an existing one offers KnownActionTypes;
            // the choice is made once per binding.
            var availableActions = vm.IsNew
                ? ((ActionViewModel)vm.ParentViewModel).KnownNewActionTypes
                : ((ActionViewModel)vm.ParentViewModel).KnownActionTypes;

            // The item list is emptied first, so binding the same view again lists every type once.
            _eventType.ImageComboBoxEdit.Properties.Items.Clear();
            foreach (var item in availableActions)
            {
                // Each item's value is the action type itself, so EditValue maps straight to
                // vm.ActionType; image index -1 shows no image.
                _eventType.ImageComboBoxEdit.Properties.Items.Add(
                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Utils.GetDisplayName(item), item, -1));
            }

            ControlBindings.AddBinding(_eventType.ImageComboBoxEdit, x => x.EditValue, vm, x => x.ActionType, DataSourceUpdateMode.OnPropertyChanged);
            // The type combo is enabled only while vm.IsNew is true, so an existing action's type
            // is shown but cannot be changed here.
            ControlBindings.AddBinding(_eventType.ImageComboBoxEdit, x => x.Enabled, vm, x => x.IsNew, DataSourceUpdateMode.OnPropertyChanged);
            _eventType.ImageComboBoxEdit.Properties.NullValuePrompt = Resources.EventDetailView_BindViewModel_NullValuePrompt;

            ControlBindings.AddBinding(_title.TextEdit, x => x.Text, vm, x => x.Title, DataSourceUpdateMode.OnPropertyChanged);

            // Target text and image flow only from the view model; the button's command is the way
            // to change the target.
            ControlBindings.AddOneWayBinding(_target.GarvanexIconTextEditButton.IconTextEdit, x => x.Text, vm, x => x.TargetTitle, false);
            ControlBindings.AddOneWayBinding(_target.GarvanexIconTextEditButton.IconTextEdit, x => x.Image, vm, x => x.TargetImage, false);
            ControlBindings.AddCommandBinding(_target.GarvanexIconTextEditButton.SimpleButton, vm.ChangeTargetCommand, BindingOptions.Enabled, null);

            // vm.VariableId is read once here, so these bindings follow that object's Text and
            // Image as it was when binding ran.
            ControlBindings.AddOneWayBinding(_variable.GarvanexIconTextEditButton.IconTextEdit, x => x.Text, vm.VariableId, x => x.Text, false);
            ControlBindings.AddOneWayBinding(_variable.GarvanexIconTextEditButton.IconTextEdit, x => x.Image, vm.VariableId, x => x.Image, false);
            ControlBindings.AddCommandBinding(_variable.GarvanexIconTextEditButton.SimpleButton, vm, x => x.SelectVariableIdCommand, BindingOptions.TrackChanges, BindingOptions.Enabled);

            // The list is filled before the EditValue binding so the bound value type can be
            // matched to an entry and shown with its formatted display name.
            _valueType.LookUpEdit.Properties.DataSource = vm.ValueTypes.ToLookupEntryList(
                Globals.Formatters.EnumDisplayNameFormatter);

            ControlBindings.AddBinding(_valueType.LookUpEdit, x => x.EditValue, vm, x => x.ValueType, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_parameter1.TextEdit, x => x.EditValue, vm.Parameter1, x => x.Value, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_parameter1.CaptionLabel, x => x.Text, vm.Parameter1, x => x.Caption, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_parameter1.DescriptionLabel, x => x.Text, vm.Parameter1, x => x.Description, DataSourceUpdateMode.OnPropertyChanged);
            // The whole first-parameter box is shown or hidden by Parameter1.IsVisible, while its
            // caption and description also come from Parameter1.
            ControlBindings.AddBinding(_parameter1, x => x.Visible, vm.Parameter1, x => x.IsVisible, DataSourceUpdateMode.OnPropertyChanged);

            // The error manager takes the whole view model as its data source and is registered
            // last, after every editor is bound.
            ControlBindings.Register(new DxPropertyErrorManager(this) { DataSource = ViewModel });
        }

        /// <summary>
        /// Metoda wykonywana podczas rozwiązywania VM.
        /// </summary>
        void OpcClientEventDetailView_ViewModelUnbinding(object sender, EventArgs e)
        {
            ControlBindings.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose, not from the
            // finalizer path.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout from resources. The outer table stacks type, title, target, a header
        /// label and a nested table in rows 0–4, and the nested table stacks variable, value type,
        /// operator and the two parameters. Each SuspendLayout and BeginInit is paired with
        /// ResumeLayout or EndInit at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpcClientActionDetailView));
            this.Scrollable = new Garvanex.Controls.Controls.GarvanexScrollableControl();
            this.Panel = new Garvanex.Controls.Controls.GarvanexPanel();
            this.Table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._target = new Garvanex.Controls.UserControls.GarvanexIconEditBox();
            this._title = new Garvanex.Controls.UserControls.GarvanexTextBox();
            this._eventType = new Garvanex.Controls.UserControls.GarvanexImageComboBox();
            this.garvanexTableLayoutPanel1 = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._parameter2 = new Garvanex.Controls.UserControls.GarvanexTextBox();
            this._parameter1 = new Garvanex.Controls.UserControls.GarvanexTextBox();
            this._operator = new Garvanex.Controls.UserControls.GarvanexLookupEditBox();
            this._valueType = new Garvanex.Controls.UserControls.GarvanexLookupEditBox();
            this._variable = new Garvanex.Controls.UserControls.GarvanexIconEditBox();
            this.garvanexLabel4 = new Garvanex.Controls.Controls.GarvanexLabel();
            this.Scrollable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Panel)).BeginInit();
            this.Panel.SuspendLayout();
            this.Table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._target.IconTextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._title.TextEditProperties)).BeginInit();
            this.garvanexTableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._parameter2.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._parameter1.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._variable.IconTextEditProperties)).BeginInit();
            this.SuspendLayout();
            // 
            // Scrollable
            // 
            this.Scrollable.Controls.Add(this.Panel);
            resources.ApplyResources(this.Scrollable, "Scrollable");
            this.Scrollable.Name = "Scrollable";
            this.Scrollable.TabStop = false;
            // 
            // Panel
            // 
            resources.ApplyResources(this.Panel, "Panel");
            this.Panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.Panel.ContentImageOffset = new System.Drawing.Point(0, 0);
            this.Panel.Controls.Add(this.Table);
            this.Panel.Name = "Panel";
            // 
            // Table
            // 
            resources.ApplyResources(this.Table, "Table");
            this.Table.Controls.Add(this._target, 0, 2);
            this.Table.Controls.Add(this._title, 0, 1);
            this.Table.Controls.Add(this._eventType, 0, 0);
            this.Table.Controls.Add(this.garvanexTableLayoutPanel1, 0, 4);
            this.Table.Controls.Add(this.garvanexLabel4, 0, 3);
            this.Table.Name = "Table";
            // 
            // _target
            // 
            resources.ApplyResources(this._target, "_target");
            this._target.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._target.IconTextEditButtonMaximumSize = new System.Drawing.Size(0, 0);
            this._target.IconTextEditProperties.Image = null;
            this._target.IconTextEditProperties.ImageHorizontalAlignment = Garvanex.Controls.Editors.CustomIconTextEdit.ImageHorizontalAlignment.Left;
            this._target.IconTextEditProperties.ReadOnly = true;
            this._target.IsButtonVisible = true;
            this._target.Name = "_target";
            // 
            // _title
            // 
            resources.ApplyResources(this._title, "_title");
            this._title.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._title.Name = "_title";
            // 
            // _eventType
            // 
            resources.ApplyResources(this._eventType, "_eventType");
            this._eventType.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._eventType.Name = "_eventType";
            // 
            // garvanexTableLayoutPanel1
            // 
            resources.ApplyResources(this.garvanexTableLayoutPanel1, "garvanexTableLayoutPanel1");
            this.garvanexTableLayoutPanel1.Controls.Add(this._parameter2, 0, 4);
            this.garvanexTableLayoutPanel1.Controls.Add(this._parameter1, 0, 3);
            this.garvanexTableLayoutPanel1.Controls.Add(this._operator, 0, 2);
            this.garvanexTableLayoutPanel1.Controls.Add(this._valueType, 0, 1);
            this.garvanexTableLayoutPanel1.Controls.Add(this._variable, 0, 0);
            this.garvanexTableLayoutPanel1.Name = "garvanexTableLayoutPanel1";
            // 
            // _parameter2
            // 
            resources.ApplyResources(this._parameter2, "_parameter2");
            this._parameter2.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._parameter2.Name = "_parameter2";
            // 
            // _parameter1
            // 
            resources.ApplyResources(this._parameter1, "_parameter1");
            this._parameter1.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._parameter1.Name = "_parameter1";
            // 
            // _operator
            // 
            resources.ApplyResources(this._operator, "_operator");
            this._operator.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._operator.Name = "_operator";
            // 
            // _valueType
            // 
            resources.ApplyResources(this._valueType, "_valueType");
            this._valueType.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._valueType.Name = "_valueType";
            // 
            // _variable
            // 
            resources.ApplyResources(this._variable, "_variable");
            this._variable.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._variable.IconTextEditButtonMaximumSize = new System.Drawing.Size(0, 0);
            this._variable.IconTextEditProperties.Image = null;
            this._variable.IconTextEditProperties.ImageHorizontalAlignment = Garvanex.Controls.Editors.CustomIconTextEdit.ImageHorizontalAlignment.Left;
            this._variable.IconTextEditProperties.ReadOnly = true;
            this._variable.IsButtonVisible = true;
            this._variable.Name = "_variable";
            // 
            // garvanexLabel4
            // 
            this.garvanexLabel4.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Header;
            this.garvanexLabel4.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.GroupHeader;
            resources.ApplyResources(this.garvanexLabel4, "garvanexLabel4");
            this.garvanexLabel4.Name = "garvanexLabel4";
            // 
            // OpcClientActionDetailView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Scrollable);
            this.Name = "OpcClientActionDetailView";
            this.Scrollable.ResumeLayout(false);
            this.Scrollable.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Panel)).EndInit();
            this.Panel.ResumeLayout(false);
            this.Panel.PerformLayout();
            this.Table.ResumeLayout(false);
            this.Table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._target.IconTextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._title.TextEditProperties)).EndInit();
            this.garvanexTableLayoutPanel1.ResumeLayout(false);
            this.garvanexTableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._parameter2.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._parameter1.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._variable.IconTextEditProperties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
