/*
 * Builds the editing form for an action of the BolidOrion type and wires it to a
 * BolidOrionActionDetailViewModel. The designer code stacks four editors in a table inside a
 * scrollable panel: action type, title, source and code. When a view model is bound, the view
 * fills the type and code lists, binds each editor to the matching view-model property and
 * registers an error manager. When it is unbound, every binding is cleared.
 */
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.DetailViews.Action
{
    #region Usings

    using System;
    using System.ComponentModel;
    using Garvanex.Controls.Helpers;
    using Garvanex.Controls.UserControls;
    using CentralServer;
    using Garvanex.Data.Localization;
    using Garvanex.Infrastructure.Extensions;
    using Garvanex.Infrastructure.Utililities;

    #endregion

    public class BolidOrionActionDetailView : Garvanex.Controls.Controls.GarvanexXtraView
    {
        #region Constructor / destructor

        /// <summary>
        /// InitializeComponent must run first because it creates the editors that the following
        /// lines configure. The two handlers then attach and detach all data bindings each time a
        /// view model is bound or unbound.
        /// </summary>
        public BolidOrionActionDetailView()
        {
            InitializeComponent();
            _actionType.ImageComboBoxEdit.Properties.DefaultUi();
            _code.LookUpEdit.Properties.DefaultUi();
            _code.LookUpEdit.Properties.FormatForLookupEntry();
            _code.LookUpEdit.HandleEmptyText = true;
            _code.LookUpEdit.HandleNotInList = true;
            ViewModelBinding += BolidOrionActionDetailView_ViewModelBinding;
            ViewModelUnbinding += BolidOrionActionDetailView_ViewModelUnbinding;
        }

        private void BolidOrionActionDetailView_ViewModelBinding(object sender, EventArgs e)
        {
            // The casts expect the bound view model to be a BolidOrionActionDetailViewModel whose
            // parent is an ActionViewModel. Any other type throws InvalidCastException here.
            var viewModel = (BolidOrionActionDetailViewModel)ViewModel;
            // A new action offers KnownNewActionTypes, while an existing one offers
            // KnownActionTypes.
            var knownActionTypes = viewModel.IsNew
                                       ? ((ActionViewModel)viewModel.ParentViewModel).KnownNewActionTypes
                                       : ((ActionViewModel)viewModel.ParentViewModel).KnownActionTypes;
            // Clearing first stops the list from gaining duplicate entries when a view model is
            // bound again.
            _actionType.ImageComboBoxEdit.Properties.Items.Clear();
            foreach (ActionTypes action in knownActionTypes)
            {
                // Each item shows the enum's display name and carries the enum value itself as the
                // edit value. The -1 image index means no image.
                _actionType.ImageComboBoxEdit.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(action.GetDisplayName(), action, -1));
            }
            ControlBindings.AddBinding(_actionType.ImageComboBoxEdit, x => x.EditValue, viewModel, x => x.ActionType);
            // The type editor is enabled only while the action is new, so an existing action's
            // type cannot be changed here.
            ControlBindings.AddBinding(_actionType.ImageComboBoxEdit, x => x.Enabled, viewModel, x => x.IsNew);
            _actionType.ImageComboBoxEdit.Properties.NullValuePrompt = Resources.ActionDetailView_ActionType_NullValuePrompt;

            ControlBindings.AddBinding(_title.TextEdit, x => x.EditValue, viewModel, x => x.Title);
            // These bindings are one-way because the read-only source box only displays the
            // target. The target is changed only through ChangeTargetCommand on the button.
            ControlBindings.AddOneWayBinding(_source.GarvanexIconTextEditButton.IconTextEdit, x => x.Text, viewModel, x => x.TargetTitle);
            ControlBindings.AddOneWayBinding(_source.GarvanexIconTextEditButton.IconTextEdit, x => x.Image, viewModel, x => x.TargetImage);
            ControlBindings.AddCommandBinding(_source.GarvanexIconTextEditButton.SimpleButton, viewModel.ChangeTargetCommand);
            // The lookup's data source is filled before its EditValue is bound to Code.
            _code.LookUpEdit.Properties.DataSource = viewModel.Codes.ToLookupEntryList(Globals.Formatters.EnumDisplayNameFormatter);
            ControlBindings.AddBinding(_code.LookUpEdit, x => x.EditValue, viewModel, x => x.Code);
            // Stores the code editor's caption in FieldNames under the Code property's name.
            viewModel.FieldNames[ReflectionHelpers.GetPropertyName<BolidOrionActionDetailViewModel, OrionCameraActionCodes>(x => x.Code)] = _code.Caption;
            ControlBindings.Register(new DxPropertyErrorManager(this) { DataSource = ViewModel });
        }

        private void BolidOrionActionDetailView_ViewModelUnbinding(object sender, EventArgs e)
        {
            // Removes the bindings that the binding handler added, so the next bind starts from
            // none.
            ControlBindings.Clear();
        }
        #endregion

        #region Components
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer's component container only on explicit disposal, not from a
        /// finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while the controls are created and nested, then resumed at the end.
        /// Sizes and positions are applied from the view's resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Garvanex.Shell.Views.DetailViews.Action.BolidOrionActionDetailView));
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
            this.Scrollable.Controls.Add(this.Panel);
            resources.ApplyResources(this.Scrollable, "Scrollable");
            this.Scrollable.Name = "Scrollable";
            this.Scrollable.TabStop = false;
            // 
            // Panel
            // 
            resources.ApplyResources(this.Panel, "Panel");
            this.Panel.BorderStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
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
            this._source.IconTextEditProperties.ImageHorizontalAlignment = Garvanex.Controls.Editors.CustomIconTextEdit.ImageHorizontalAlignment.Left;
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
            // BolidOrionActionDetailView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Scrollable);
            this.Name = "BolidOrionActionDetailView";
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
        private Garvanex.Controls.Controls.GarvanexScrollableControl Scrollable;
        private Garvanex.Controls.Controls.GarvanexPanel Panel;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel Table;
        private Garvanex.Controls.UserControls.GarvanexIconEditBox _source;
        private Garvanex.Controls.UserControls.GarvanexTextBox _title;
        /// <summary>
        /// _actionType is protected, unlike the other editors, so derived views can reach it.
        /// </summary>
        protected Garvanex.Controls.UserControls.GarvanexImageComboBox _actionType;
        private Garvanex.Controls.UserControls.GarvanexLookupEditBox _code;
        #endregion
    }
}
