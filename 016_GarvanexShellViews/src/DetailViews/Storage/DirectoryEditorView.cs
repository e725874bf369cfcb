/*
 * Edits one directory entry by binding its controls to a DirectoryEditorViewModel. The constructor
 * sets the quota input mask and hooks two handlers. BindViewModel then wires each field two-way,
 * its changed flag one-way, and the buttons to commands, and UnbindViewModel clears them all.
 * Clicks on the encryption box are routed to view-model methods rather than applied directly.
 * Leaving the view is blocked while the view model reports unsaved changes.
 */
using System.ComponentModel;
using System.Drawing;
using System.Linq.Expressions;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Editors.CustomIconTextEdit;
using Garvanex.Controls.Editors.IconTextEdit;
using Garvanex.Controls.Helpers;
using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Infrastructure.Utililities.Controls;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace Garvanex.Shell.Views.DetailViews.Storage
{
    public partial class DirectoryEditorView : GarvanexXtraView
    {
        public DirectoryEditorView()
        {
            // Must run first: the mask setup and event hookups below dereference controls that
            // InitializeComponent creates.
            InitializeComponent();
            ((RepositoryItemTextEdit)_quota.TextEdit.Properties).Mask.MaskType = MaskType.Regular;
            ((RepositoryItemTextEdit)_quota.TextEdit.Properties).Mask.EditMask = Resources.DirectoryEditorView_TextEdit_EditMask;
            ((RepositoryItemTextEdit)_quota.TextEdit.Properties).Mask.UseMaskAsDisplayFormat = true;
            // Intercepts checkbox edits before they commit, so CheckEdit_EditValueChanging decides
            // what happens.
            _enableEncryption.CheckEdit.EditValueChanging += CheckEdit_EditValueChanging;

            // Raised when focus tries to leave the view; the handler can cancel the move.
            Validating += DirectoryEditorView_Validating;
        }

        public DirectoryEditorViewModel EditorViewModel 
        {
            // Direct cast, so a ViewModel of any other type throws InvalidCastException.
            get { return (DirectoryEditorViewModel)ViewModel; }
        }

        protected override void BindViewModel()
        {
            ControlBindings.Register(new DxPropertyErrorManager(this) { DataSource = EditorViewModel });

            #region General

            // OnPropertyChanged pushes each edit to Path.Value immediately instead of waiting for
            // validation.
            ControlBindings.AddBinding(_path.GarvanexIconTextEditButton.IconTextEdit, (GarvanexIconTextEdit cc) => cc.EditValue, 
                EditorViewModel, x => x.Path.Value, DataSourceUpdateMode.OnPropertyChanged);

            // The browse button runs SelectDirectoryCommand. The text box is read-only in the
            // designer and becomes editable only for Shared drives through the binding at 372.
            ControlBindings.AddCommandBinding(_path.GarvanexIconTextEditButton.SimpleButton, EditorViewModel.SelectDirectoryCommand); 
            

            #endregion

            #region Shared

            ControlBindings.AddBinding(_username.TextEdit, (GarvanexTextEdit cc) => cc.EditValue, 
                EditorViewModel, x => x.Username.Value, DataSourceUpdateMode.OnPropertyChanged);

            // Both password boxes are bound, Password1 here and Password2 below, so the view model
            // holds each entry separately.
            ControlBindings.AddBinding(_password.TextEdit, (GarvanexTextEdit cc)=> cc.EditValue, 
                EditorViewModel, x => x.Password.Password1.Value, DataSourceUpdateMode.OnPropertyChanged);

            ControlBindings.AddBinding(_password.TextEdit2, (GarvanexTextEdit cc) => cc.EditValue,
                EditorViewModel, x => x.Password.Password2.Value, DataSourceUpdateMode.OnPropertyChanged);

            ControlBindings.AddBinding(_quota.TextEdit, (GarvanexTextEdit cc) => cc.EditValue, 
                EditorViewModel, x => x.QuotaGB.Value, DataSourceUpdateMode.OnPropertyChanged);

            #endregion

            #region Common

            // Text and image are bound to the ServerStorage object itself rather than to a path
            // from the root view model.
            ControlBindings.AddBinding(_serverStorage.GarvanexIconTextEditButton.IconTextEdit, (GarvanexIconTextEdit cc) => cc.EditValue, EditorViewModel.ServerStorage, x => x.Text,
                DataSourceUpdateMode.OnPropertyChanged);

            ControlBindings.AddBinding(_serverStorage.GarvanexIconTextEditButton.IconTextEdit, cc => cc.Image, EditorViewModel.ServerStorage, x => x.Image,
                DataSourceUpdateMode.OnPropertyChanged);

            ControlBindings.AddCommandBinding(_serverStorage.GarvanexIconTextEditButton.SimpleButton, EditorViewModel.ChangeServerStorageCommand);

            #endregion

            #region Validation errors

            // The IsChanged flags flow one way from the view model to the editors, which have
            // UseChangedBackColor set in the designer. Both password boxes share
            // Password.IsChanged.
            ControlBindings.AddOneWayBinding(_path.GarvanexIconTextEditButton.IconTextEdit, cc => cc.IsChanged,
                EditorViewModel, x => x.Path.IsChanged, false);

            ControlBindings.AddOneWayBinding(_username.TextEdit, x => x.IsChanged,
                EditorViewModel.Username, x => x.IsChanged, false);

            ControlBindings.AddOneWayBinding(_password.TextEdit, x => x.IsChanged,
                EditorViewModel, x => x.Password.IsChanged, false);

            ControlBindings.AddOneWayBinding(_password.TextEdit2, x => x.IsChanged,
                EditorViewModel, x => x.Password.IsChanged, false);

            ControlBindings.AddOneWayBinding(_quota.TextEdit, x => x.IsChanged,
                EditorViewModel, x => x.QuotaGB.IsChanged, false);

            ControlBindings.AddOneWayBinding(_serverStorage.GarvanexIconTextEditButton.IconTextEdit, (GarvanexIconTextEdit c) => c.IsChanged,
                EditorViewModel, x => x.ServerStorage.IsChanged, false);

            // The encryption checkbox is shown only when IsEncryptionEnabled.IsApplicable is true.
            ControlBindings.AddOneWayBinding(_enableEncryption, x => x.Visible, EditorViewModel, x => x.IsEncryptionEnabled.IsApplicable, false);

            // One-way only, so user clicks never write EditValue back. The handler at 399 cancels
            // each click, and the box shows the new state only after the view model's value
            // changes.
            ControlBindings.AddOneWayBinding(_enableEncryption.CheckEdit, x => x.EditValue, EditorViewModel, x => x.IsEncryptionEnabled.Value, false);
            ControlBindings.AddOneWayBinding(_enableEncryption.CheckEdit, x => x.IsChanged, EditorViewModel.IsEncryptionEnabled, x => x.IsChanged, false);

            // The change-password link appears only while encryption is on.
            ControlBindings.AddOneWayBinding(_changePassword, x => x.Visible,
                EditorViewModel, x => x.IsEncryptionEnabled.Value, false);
            ControlBindings.AddCommandBinding(_changePassword, EditorViewModel.ChangeEncryptionPasswordCommand);

            // Reruns whenever StorageDriveType changes. Username and password are visible only for
            // Shared drives, and both are toggled inside one NoLayout scope of the table.
            var uiBinding = ControlBindings.AddActionBinding(this, EditorViewModel, x => x.StorageDriveType, (c, p) =>
                                                           {
                                                               using (_innerTableLayout.NoLayout())
                                                               {
                                                                   _username.Visible = p.StorageDriveType == StorageDriveType.Shared;
                                                                   _password.Visible = p.StorageDriveType == StorageDriveType.Shared;
                                                               }
                                                           });


            #endregion
            
            #region Controls Common Properties

            // ReadOnly is true for every drive type except Shared. For example, Shared gives
            // false, so the path can be typed.
            ControlBindings.AddOneWayBinding(_path.GarvanexIconTextEditButton.IconTextEdit, cc => cc.ReadOnly, EditorViewModel, x => x.StorageDriveType,
                x => x != StorageDriveType.Shared);

            // Two-way, so ticking the box sets Password.IsPasswordSet.Value and the view model can
            // tick it back.
            ControlBindings.AddBinding(_password.CheckEdit, cc => cc.Checked, EditorViewModel, x => x.Password.IsPasswordSet.Value,
                DataSourceUpdateMode.OnPropertyChanged);
            #endregion

            // The Apply caption switches between the add text and the save text whenever IsNew
            // changes.
            ControlBindings.AddActionBinding(_apply, EditorViewModel, x => x.IsNew, (c, vm) => c.Text =
                                                                                               vm.IsNew
                                                                                                   ? Resources
                                                                                                         .DirectoryEditorView_AddButtonText_IsNew
                                                                                                   : Resources
                                                                                                         .DirectoryEditorView_AddButtonText_IsNotNew);

            ControlBindings.Register(new ValidationErrorUiInformer(this) {DataSource = ViewModel});

            ControlBindings.AddCommandBinding(_apply, EditorViewModel.ApplyCommand);
            ControlBindings.AddCommandBinding(_cancel, EditorViewModel.CanceCommand);

            // The whole view is hidden while the view model has no item.
            ControlBindings.AddOneWayBinding(this, x => x.Visible, EditorViewModel, x => x.HasItem, false);
        }

        protected override void UnbindViewModel()
        {
            // Empties everything BindViewModel added, so a later bind starts fresh.
            ControlBindings.Clear();
        }

        private void CheckEdit_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            // With no view model bound, the click is neither routed nor cancelled.
            if (!IsBound)
                return;

            var viewModel = EditorViewModel;
            // Toggles based on the view model's current value and ignores e.NewValue. For example,
            // if the value is false, EnableEncryption is called.
            if (!viewModel.IsEncryptionEnabled.ValueT)
            {
                viewModel.EnableEncryption();
            }
            else
            {
                viewModel.DisableEncryption();
            }

            // The click is always cancelled, so the box changes only through the binding at 351.
            // If the view model leaves the value as it was, the box stays unchanged.
            e.Cancel = true;
        }

        private void DirectoryEditorView_Validating(object sender, CancelEventArgs e)
        {
            if (!IsBound) return;

            // detect changes.
            EditorViewModel.DetectChanges();

            // if not changed we return.
            if (!EditorViewModel.IsChanged)
                return;

            // Reached only when changes are pending after DetectChanges.
            Infrastructure.Bindings.DialogUtils.ShowWarning("Directory is not saved.", "You need to complete the editing of the selected directory to proceed. ", "Warning");
            // Keeps focus in this view until a later check finds IsChanged false.
            e.Cancel = true;
        }
    }
}
