/*
 * Edits one access-control door action in a WinForms detail view. The constructor sets up the
 * editors once and subscribes to the view model's bind and unbind events. On binding, the
 * action-type combo is filled from the parent view model's known types, and the title, code,
 * read-only target display and change-target command are bound. A property error manager is also
 * registered at that point. On unbinding, every binding is cleared, so the view can be bound again
 * to another view model.
 */
using System;
using System.Windows.Forms;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using Garvanex.Data.Localization;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Shell.Views.DetailViews.Action
{
    public class ManageAccessControlDoorActionDetailView : Controls.Controls.GarvanexXtraView
    {
        #region Methods (3) 

        public ManageAccessControlDoorActionDetailView()
        {
            InitializeComponent();

            // These editor settings do not depend on the view model, so they are applied once here
            // rather than on each binding.
            _actionType.ImageComboBoxEdit.Properties.DefaultUi();
            _code.LookUpEdit.Properties.DefaultUi();
            _code.LookUpEdit.Properties.FormatForLookupEntry();
            _code.LookUpEdit.HandleEmptyText = true;
            _code.LookUpEdit.HandleNotInList = true;

            ViewModelBinding += ManageAccessControlDoorActionDetailView_ViewModelBinding;
            ViewModelUnbinding += ManageAccessControlDoorActionDetailView_ViewModelUnbinding;
        }

        void ManageAccessControlDoorActionDetailView_ViewModelBinding(object sender, EventArgs e)
        {
            ManageAccessControlDoorActionDetailViewModel vm = (ManageAccessControlDoorActionDetailViewModel)ViewModel;
            // A new action offers KnownNewActionTypes and an existing one offers KnownActionTypes;
            // the cast fails with InvalidCastException if ParentViewModel is not an
            // ActionViewModel.
            System.Collections.Generic.IEnumerable<CentralServer.ActionTypes> types = vm.IsNew ? ((ActionViewModel)vm.ParentViewModel).KnownNewActionTypes : ((ActionViewModel)vm.ParentViewModel).KnownActionTypes; 
            // Binding can run once per attached view model, so the old items are cleared first to
            // avoid duplicates.
            _actionType.ImageComboBoxEdit.Properties.Items.Clear();
            foreach(CentralServer.ActionTypes type in types)
            {
                // An image index of -1 gives an item without an image, showing only the type's
                // display name.
                _actionType.ImageComboBoxEdit.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(type.GetDisplayName(), type, -1));
            }

            // bind values
            this.ControlBindings.AddBinding(_actionType.ImageComboBoxEdit, x => x.EditValue, vm, x => x.ActionType);
            // The action type can only be changed while the action is new.
            this.ControlBindings.AddBinding(_actionType.ImageComboBoxEdit, x => x.Enabled, vm, x => x.IsNew);
            _actionType.ImageComboBoxEdit.Properties.NullValuePrompt = Garvanex.Shell.Properties.Resources.ActionDetailView_ActionType_NullValuePrompt;
            this.ControlBindings.AddBinding(_title.TextEdit, x => x.EditValue, vm, x => x.Title);
            this.ControlBindings.AddOneWayBinding(_source.GarvanexIconTextEditButton.IconTextEdit, x => x.Text, vm, x => x.TargetTitle);
            this.ControlBindings.AddOneWayBinding(_source.GarvanexIconTextEditButton.IconTextEdit, x => x.Image, vm, x => x.TargetImage);
            ControlBindings.AddCommandBinding(_source.GarvanexIconTextEditButton.SimpleButton, vm.ChangeTargetCommand, Infrastructure.Bindings.Commands.BindingOptions.RaiseExecuteChanged);
            // The lookup entries come from vm.Codes, labelled with each enum's display name.
            _code.LookUpEdit.Properties.DataSource = vm.Codes.ToLookupEntryList(Globals.Formatters.EnumDisplayNameFormatter);
            this.ControlBindings.AddBinding(_code.LookUpEdit, x => x.EditValue, vm, x => x.Code);

            // Stores the code editor's caption in vm.FieldNames under the Code property's name.
            vm.FieldNames[Infrastructure.Utililities.ReflectionHelpers.GetPropertyName<ManageAccessControlDoorActionDetailViewModel, CentralServer.AccessControlDoorActionCodes>(x => x.Code)] = _code.Caption;

            // dirty validation stuff
            ControlBindings.Register(new DxPropertyErrorManager(this) { DataSource = ViewModel });
        }

        void ManageAccessControlDoorActionDetailView_ViewModelUnbinding(object sender, EventArgs e)
        {
            // This also removes the error manager registered during binding, so the next binding
            // starts from an empty set.
            ControlBindings.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            // components stays null when the designer added no components, hence the check.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Methods 

        #region Windows Form Designer generated code (1) 

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageAccessControlDoorActionDetailView));
            this.Scrollable = new Garvanex.Controls.Controls.GarvanexScrollableControl();
            this.Panel = new Garvanex.Controls.Controls.GarvanexPanel();
            this.Table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._code = new Garvanex.Controls.UserControls.GarvanexLookupEditBox();
            this._source = new Garvanex.Controls.UserControls.GarvanexIconEditBox();
            this._title = new Garvanex.Controls.UserControls.GarvanexTextBox();
            this._actionType = new Garvanex.Controls.UserControls.GarvanexImageComboBox();
            this.Scrollable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Panel)).BeginInit();
            this.Panel.SuspendLayout();
            this.Table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._source.IconTextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._title.TextEditProperties)).BeginInit();
            this.SuspendLayout();
            // 
            // Scrollable
            // 
            resources.ApplyResources(this.Scrollable, "Scrollable");
            this.Scrollable.Controls.Add(this.Panel);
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
            this.Table.Controls.Add(this._code, 0, 3);
            this.Table.Controls.Add(this._source, 0, 2);
            this.Table.Controls.Add(this._title, 0, 1);
            this.Table.Controls.Add(this._actionType, 0, 0);
            this.Table.Name = "Table";
            // 
            // _code
            // 
            resources.ApplyResources(this._code, "_code");
            this._code.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._code.Name = "_code";
            // 
            // _source
            // 
            resources.ApplyResources(this._source, "_source");
            this._source.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._source.IconTextEditButtonMaximumSize = new System.Drawing.Size(0, 0);
            this._source.IconTextEditProperties.Image = null;
            this._source.IconTextEditProperties.ImageHorizontalAlignment = Garvanex.Controls.Editors.CustomIconTextEdit.ImageHorizontalAlignment.Right;
            this._source.IconTextEditProperties.ReadOnly = true;
            this._source.IsButtonVisible = true;
            this._source.Name = "_source";
            // 
            // _title
            // 
            resources.ApplyResources(this._title, "_title");
            this._title.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._title.Name = "_title";
            // 
            // _actionType
            // 
            resources.ApplyResources(this._actionType, "_actionType");
            this._actionType.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._actionType.Name = "_actionType";
            // 
            // ManageAccessControlDoorActionDetailView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Scrollable);
            this.Name = "ManageAccessControlDoorActionDetailView";
            this.Scrollable.ResumeLayout(false);
            this.Scrollable.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Panel)).EndInit();
            this.Panel.ResumeLayout(false);
            this.Panel.PerformLayout();
            this.Table.ResumeLayout(false);
            this.Table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._source.IconTextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._title.TextEditProperties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion Windows Form Designer generated code 

        #region Fields (6) 

        private System.ComponentModel.IContainer components;
        private Controls.Controls.GarvanexScrollableControl Scrollable;
        private Controls.Controls.GarvanexPanel Panel;
        private GarvanexTableLayoutPanel Table;
        GarvanexIconEditBox _source;
        GarvanexTextBox _title;
        protected GarvanexImageComboBox _actionType;
        GarvanexLookupEditBox _code;

        #endregion Fields 
    }
}
