namespace Garvanex.Shell.Views.DetailViews.Storage
{
    partial class DirectoryEditorView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DirectoryEditorView));
            this._scrollable = new Garvanex.Controls.Controls.GarvanexScrollableControl();
            this._innerTableLayout = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._serverStorage = new Garvanex.Controls.UserControls.GarvanexIconEditBox();
            this._username = new Garvanex.Controls.UserControls.GarvanexTextBox();
            this._password = new Garvanex.Controls.UserControls.GarvanexCheckedPasswordBox2();
            this._quota = new Garvanex.Controls.UserControls.GarvanexTextBox();
            this._path = new Garvanex.Controls.UserControls.GarvanexIconEditBox();
            this._enableEncryption = new Garvanex.Controls.UserControls.GarvanexCheckBox();
            this._changePassword = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._botomLine = new Garvanex.Controls.UserControls.GarvanexLine();
            this._commandFlowLayout = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            this._apply = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._cancel = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this.garvanexLine1 = new Garvanex.Controls.UserControls.GarvanexLine();
            this._leftActionLayout = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            this._caption = new Garvanex.Controls.Controls.GarvanexLabel();
            this._scrollable.SuspendLayout();
            this._innerTableLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._serverStorage.IconTextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._username.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._password.CheckEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._password.TextEdit1Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._password.TextEdit2Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._quota.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._path.IconTextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._enableEncryption.CheckEditProperties)).BeginInit();
            this._commandFlowLayout.SuspendLayout();
            this._leftActionLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // _scrollable
            // 
            this._scrollable.Control = this._innerTableLayout;
            this._scrollable.Controls.Add(this._innerTableLayout);
            resources.ApplyResources(this._scrollable, "_scrollable");
            this._scrollable.Name = "_scrollable";
            this._scrollable.TabStop = false;
            // 
            // _innerTableLayout
            // 
            resources.ApplyResources(this._innerTableLayout, "_innerTableLayout");
            this._innerTableLayout.Controls.Add(this._serverStorage, 0, 4);
            this._innerTableLayout.Controls.Add(this._username, 0, 1);
            this._innerTableLayout.Controls.Add(this._password, 0, 2);
            this._innerTableLayout.Controls.Add(this._quota, 0, 3);
            this._innerTableLayout.Controls.Add(this._path, 0, 0);
            this._innerTableLayout.Controls.Add(this._enableEncryption, 0, 5);
            this._innerTableLayout.Controls.Add(this._changePassword, 0, 6);
            this._innerTableLayout.Name = "_innerTableLayout";
            // 
            // _serverStorage
            // 
            resources.ApplyResources(this._serverStorage, "_serverStorage");
            this._serverStorage.EditMaximumSize = new System.Drawing.Size(0, 0);
            this._serverStorage.IconTextEditButtonMaximumSize = new System.Drawing.Size(0, 0);
            this._serverStorage.IconTextEditProperties.Image = null;
            this._serverStorage.IconTextEditProperties.ImageHorizontalAlignment = Garvanex.Controls.Editors.CustomIconTextEdit.ImageHorizontalAlignment.Left;
            this._serverStorage.IconTextEditProperties.ReadOnly = true;
            this._serverStorage.IconTextEditProperties.UseChangedBackColor = true;
            this._serverStorage.IsButtonVisible = true;
            this._serverStorage.Name = "_serverStorage";
            // 
            // _username
            // 
            resources.ApplyResources(this._username, "_username");
            this._username.EditMaximumSize = new System.Drawing.Size(0, 0);
            this._username.IsDescriptionVisible = false;
            this._username.Name = "_username";
            this._username.TextEditProperties.UseChangedBackColor = true;
            // 
            // _password
            // 
            resources.ApplyResources(this._password, "_password");
            this._password.CheckEditProperties.Caption = resources.GetString("_password.CheckEditProperties.Caption");
            this._password.CheckEditProperties.UseChangedBackColor = true;
            this._password.EditMaximumSize = new System.Drawing.Size(0, 0);
            this._password.IsDescriptionVisible = false;
            this._password.IsPanelAutoDisabled = false;
            this._password.IsReenterPasswordEnabled = false;
            this._password.Name = "_password";
            this._password.TextEdit1Properties.UseChangedBackColor = true;
            this._password.TextEdit2Properties.UseChangedBackColor = true;
            // 
            // _quota
            // 
            resources.ApplyResources(this._quota, "_quota");
            this._quota.EditMaximumSize = new System.Drawing.Size(0, 0);
            this._quota.Name = "_quota";
            this._quota.TextEditProperties.UseChangedBackColor = true;
            // 
            // _path
            // 
            resources.ApplyResources(this._path, "_path");
            this._path.EditMaximumSize = new System.Drawing.Size(0, 0);
            this._path.IconTextEditButtonMaximumSize = new System.Drawing.Size(0, 0);
            this._path.IconTextEditProperties.Image = null;
            this._path.IconTextEditProperties.ImageHorizontalAlignment = Garvanex.Controls.Editors.CustomIconTextEdit.ImageHorizontalAlignment.Left;
            this._path.IconTextEditProperties.ReadOnly = true;
            this._path.IconTextEditProperties.UseChangedBackColor = true;
            this._path.IsButtonVisible = true;
            this._path.Name = "_path";
            // 
            // _enableEncryption
            // 
            this._enableEncryption.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_enableEncryption.Appearance.BackColor")));
            this._enableEncryption.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this._enableEncryption, "_enableEncryption");
            this._enableEncryption.Checked = false;
            this._enableEncryption.CheckEditProperties.AutoHeight = ((bool)(resources.GetObject("_enableEncryption.CheckEditProperties.AutoHeight")));
            this._enableEncryption.CheckEditProperties.AutoWidth = true;
            this._enableEncryption.CheckEditProperties.Caption = resources.GetString("_enableEncryption.CheckEditProperties.Caption");
            this._enableEncryption.CheckEditProperties.FullFocusRect = true;
            this._enableEncryption.CheckEditProperties.UseChangedBackColor = true;
            this._enableEncryption.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(-2));
            this._enableEncryption.IsDescriptionVisible = true;
            this._enableEncryption.Name = "_enableEncryption";
            // 
            // _changePassword
            // 
            resources.ApplyResources(this._changePassword, "_changePassword");
            this._changePassword.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.LinkButton;
            this._changePassword.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
            this._changePassword.Name = "_changePassword";
            // 
            // _botomLine
            // 
            resources.ApplyResources(this._botomLine, "_botomLine");
            this._botomLine.LineWidth = 1;
            this._botomLine.Name = "_botomLine";
            this._botomLine.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
            // 
            // _commandFlowLayout
            // 
            resources.ApplyResources(this._commandFlowLayout, "_commandFlowLayout");
            this._commandFlowLayout.Controls.Add(this._apply);
            this._commandFlowLayout.Controls.Add(this._cancel);
            this._commandFlowLayout.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.CommandPanel;
            this._commandFlowLayout.Name = "_commandFlowLayout";
            // 
            // _apply
            // 
            resources.ApplyResources(this._apply, "_apply");
            this._apply.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.CommandButton;
            this._apply.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
            this._apply.Name = "_apply";
            this._apply.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _cancel
            // 
            resources.ApplyResources(this._cancel, "_cancel");
            this._cancel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.CommandButton;
            this._cancel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
            this._cancel.Name = "_cancel";
            this._cancel.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // garvanexLine1
            // 
            resources.ApplyResources(this.garvanexLine1, "garvanexLine1");
            this.garvanexLine1.LineWidth = 1;
            this.garvanexLine1.Name = "garvanexLine1";
            this.garvanexLine1.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
            // 
            // _leftActionLayout
            // 
            resources.ApplyResources(this._leftActionLayout, "_leftActionLayout");
            this._leftActionLayout.Controls.Add(this._caption);
            this._leftActionLayout.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.CommandPanel;
            this._leftActionLayout.Name = "_leftActionLayout";
            // 
            // _caption
            // 
            this._caption.AutoEllipsis = true;
            resources.ApplyResources(this._caption, "_caption");
            this._caption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.ViewCaption;
            this._caption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Caption;
            this._caption.Name = "_caption";
            // 
            // DirectoryEditorView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._scrollable);
            this.Controls.Add(this._botomLine);
            this.Controls.Add(this._commandFlowLayout);
            this.Controls.Add(this.garvanexLine1);
            this.Controls.Add(this._leftActionLayout);
            this.Name = "DirectoryEditorView";
            this._scrollable.ResumeLayout(false);
            this._scrollable.PerformLayout();
            this._innerTableLayout.ResumeLayout(false);
            this._innerTableLayout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._serverStorage.IconTextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._username.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._password.CheckEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._password.TextEdit1Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._password.TextEdit2Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._quota.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._path.IconTextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._enableEncryption.CheckEditProperties)).EndInit();
            this._commandFlowLayout.ResumeLayout(false);
            this._commandFlowLayout.PerformLayout();
            this._leftActionLayout.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel _leftActionLayout;
        private Garvanex.Controls.Controls.GarvanexLabel _caption;
        private Garvanex.Controls.UserControls.GarvanexLine garvanexLine1;
        private Garvanex.Controls.Controls.GarvanexScrollableControl _scrollable;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _innerTableLayout;
        private Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel _commandFlowLayout;
        private Garvanex.Controls.Controls.GarvanexSimpleButton _apply;
        private Garvanex.Controls.Controls.GarvanexSimpleButton _cancel;
        private Garvanex.Controls.UserControls.GarvanexLine _botomLine;
        private Garvanex.Controls.UserControls.GarvanexTextBox _quota;
        private Garvanex.Controls.UserControls.GarvanexTextBox _username;
        private Garvanex.Controls.UserControls.GarvanexCheckedPasswordBox2 _password;
        private Garvanex.Controls.UserControls.GarvanexIconEditBox _serverStorage;
        private Garvanex.Controls.UserControls.GarvanexIconEditBox _path;
        private Garvanex.Controls.UserControls.GarvanexCheckBox _enableEncryption;
        private Garvanex.Controls.Controls.GarvanexSimpleButton _changePassword;
    }
}
