namespace Garvanex.Shell.Views.MainView
{
    partial class MainView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainView));
            this._topPanel = new Garvanex.Controls.Controls.GarvanexPanel();
            this._topTableLayoutPanel = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._backForwardTable = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._backForward = new Controls.BackForwardControl();
            this._labelWrapper = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._breadCrumb = new Controls.BreadCrumbControl();
            this._exitOrganizationWrapper = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._exitOrganization = new Garvanex.Controls.Controls.GarvanexHeaderIconButton();
            this._refreshWrapper = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._refresh = new Garvanex.Controls.Controls.GarvanexHeaderIconButton();
            this._searchWrapper = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._searchControl = new Garvanex.Controls.Controls.GarvanexSearchControl();
            this._menuWrapper = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._info = new Garvanex.Controls.Controls.GarvanexHeaderIconButton();
            this._tableLayoutUserInfo = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._userInfo = new Garvanex.Controls.Controls.GarvanexHeaderIconButton();
            this._navigatableViewsControl = new Garvanex.Views.NavigatableViewsControl();
            ((System.ComponentModel.ISupportInitialize)(this._topPanel)).BeginInit();
            this._topPanel.SuspendLayout();
            this._topTableLayoutPanel.SuspendLayout();
            this._backForwardTable.SuspendLayout();
            this._labelWrapper.SuspendLayout();
            this._exitOrganizationWrapper.SuspendLayout();
            this._refreshWrapper.SuspendLayout();
            this._searchWrapper.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._searchControl.Properties)).BeginInit();
            this._menuWrapper.SuspendLayout();
            this._tableLayoutUserInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // _topPanel
            // 
            this._topPanel.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_topPanel.Appearance.BackColor")));
            this._topPanel.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this._topPanel, "_topPanel");
            this._topPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._topPanel.ContentImageOffset = new System.Drawing.Point(0, 0);
            this._topPanel.Controls.Add(this._topTableLayoutPanel);
            this._topPanel.Name = "_topPanel";
            // 
            // _topTableLayoutPanel
            // 
            resources.ApplyResources(this._topTableLayoutPanel, "_topTableLayoutPanel");
            this._topTableLayoutPanel.Controls.Add(this._backForwardTable, 0, 0);
            this._topTableLayoutPanel.Controls.Add(this._labelWrapper, 1, 0);
            this._topTableLayoutPanel.Controls.Add(this._exitOrganizationWrapper, 2, 0);
            this._topTableLayoutPanel.Controls.Add(this._refreshWrapper, 4, 0);
            this._topTableLayoutPanel.Controls.Add(this._searchWrapper, 5, 0);
            this._topTableLayoutPanel.Controls.Add(this._menuWrapper, 6, 0);
            this._topTableLayoutPanel.Controls.Add(this._tableLayoutUserInfo, 3, 0);
            this._topTableLayoutPanel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.NoPaint;
            this._topTableLayoutPanel.Name = "_topTableLayoutPanel";
            // 
            // _backForwardTable
            // 
            resources.ApplyResources(this._backForwardTable, "_backForwardTable");
            this._backForwardTable.Controls.Add(this._backForward, 1, 1);
            this._backForwardTable.Name = "_backForwardTable";
            // 
            // _backForward
            // 
            resources.ApplyResources(this._backForward, "_backForward");
            this._backForward.BackColor = System.Drawing.Color.Transparent;
            this._backForward.Name = "_backForward";
            // 
            // _labelWrapper
            // 
            resources.ApplyResources(this._labelWrapper, "_labelWrapper");
            this._labelWrapper.Controls.Add(this._breadCrumb, 1, 1);
            this._labelWrapper.Name = "_labelWrapper";
            // 
            // _breadCrumb
            // 
            this._breadCrumb.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_breadCrumb.Appearance.BackColor")));
            this._breadCrumb.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this._breadCrumb, "_breadCrumb");
            this._breadCrumb.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this._breadCrumb.LookAndFeel.UseDefaultLookAndFeel = false;
            this._breadCrumb.Name = "_breadCrumb";
            // 
            // _exitOrganizationWrapper
            // 
            resources.ApplyResources(this._exitOrganizationWrapper, "_exitOrganizationWrapper");
            this._exitOrganizationWrapper.Controls.Add(this._exitOrganization, 1, 1);
            this._exitOrganizationWrapper.Name = "_exitOrganizationWrapper";
            // 
            // _exitOrganization
            // 
            this._exitOrganization.Appearance.DisabledImage = ((System.Drawing.Image)(resources.GetObject("_exitOrganization.Appearance.DisabledImage")));
            this._exitOrganization.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("_exitOrganization.Appearance.ForeColor")));
            this._exitOrganization.Appearance.HoverImage = ((System.Drawing.Image)(resources.GetObject("_exitOrganization.Appearance.HoverImage")));
            this._exitOrganization.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("_exitOrganization.Appearance.Image")));
            this._exitOrganization.Appearance.PressedImage = ((System.Drawing.Image)(resources.GetObject("_exitOrganization.Appearance.PressedImage")));
            resources.ApplyResources(this._exitOrganization, "_exitOrganization");
            this._exitOrganization.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Button;
            this._exitOrganization.DialogResult = System.Windows.Forms.DialogResult.None;
            this._exitOrganization.Image = global::Garvanex.Images.icon_16_exit_organization;
            this._exitOrganization.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this._exitOrganization.IndentBetweenImageAndText = 5;
            this._exitOrganization.Inflate = 0;
            this._exitOrganization.IsRounded = false;
            this._exitOrganization.Name = "_exitOrganization";
            // 
            // _refreshWrapper
            // 
            resources.ApplyResources(this._refreshWrapper, "_refreshWrapper");
            this._refreshWrapper.Controls.Add(this._refresh, 1, 1);
            this._refreshWrapper.Name = "_refreshWrapper";
            // 
            // _refresh
            // 
            this._refresh.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.False;
            this._refresh.Appearance.DisabledImage = ((System.Drawing.Image)(resources.GetObject("_refresh.Appearance.DisabledImage")));
            this._refresh.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("_refresh.Appearance.ForeColor")));
            this._refresh.Appearance.HoverImage = ((System.Drawing.Image)(resources.GetObject("_refresh.Appearance.HoverImage")));
            this._refresh.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("_refresh.Appearance.Image")));
            this._refresh.Appearance.PressedImage = ((System.Drawing.Image)(resources.GetObject("_refresh.Appearance.PressedImage")));
            this._refresh.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._refresh.DialogResult = System.Windows.Forms.DialogResult.None;
            this._refresh.Image = global::Garvanex.Images.icon_16_refresh;
            this._refresh.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.RightCenter;
            this._refresh.Inflate = 2;
            this._refresh.IsRounded = true;
            resources.ApplyResources(this._refresh, "_refresh");
            this._refresh.Name = "_refresh";
            // 
            // _searchWrapper
            // 
            resources.ApplyResources(this._searchWrapper, "_searchWrapper");
            this._searchWrapper.Controls.Add(this._searchControl, 1, 1);
            this._searchWrapper.Name = "_searchWrapper";
            // 
            // _searchControl
            // 
            this._searchControl.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Button;
            this._searchControl.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Search;
            resources.ApplyResources(this._searchControl, "_searchControl");
            this._searchControl.Name = "_searchControl";
            this._searchControl.Properties.AutoHeight = ((bool)(resources.GetObject("_searchControl.Properties.AutoHeight")));
            this._searchControl.Properties.Image = this._searchControl.ImageInactive;
            this._searchControl.Properties.ImageHorizontalAlignment = Garvanex.Controls.Editors.CustomIconTextEdit.ImageHorizontalAlignment.Right;
            this._searchControl.Properties.NullValuePrompt = resources.GetString("_searchControl.Properties.NullValuePrompt");
            this._searchControl.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("_searchControl.Properties.NullValuePromptShowForEmptyValue")));
            // 
            // _menuWrapper
            // 
            resources.ApplyResources(this._menuWrapper, "_menuWrapper");
            this._menuWrapper.Controls.Add(this._info, 1, 1);
            this._menuWrapper.Name = "_menuWrapper";
            // 
            // _info
            // 
            this._info.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.False;
            this._info.Appearance.DisabledImage = ((System.Drawing.Image)(resources.GetObject("_info.Appearance.DisabledImage")));
            this._info.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("_info.Appearance.ForeColor")));
            this._info.Appearance.HoverImage = ((System.Drawing.Image)(resources.GetObject("_info.Appearance.HoverImage")));
            this._info.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("_info.Appearance.Image")));
            this._info.Appearance.PressedImage = ((System.Drawing.Image)(resources.GetObject("_info.Appearance.PressedImage")));
            this._info.DialogResult = System.Windows.Forms.DialogResult.None;
            this._info.Image = ((System.Drawing.Image)(resources.GetObject("_info.Image")));
            this._info.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.RightCenter;
            this._info.Inflate = 0;
            this._info.IsRounded = false;
            resources.ApplyResources(this._info, "_info");
            this._info.Name = "_info";
            this._info.MouseClick += new System.Windows.Forms.MouseEventHandler(this._info_MouseClick);
            // 
            // _tableLayoutUserInfo
            // 
            resources.ApplyResources(this._tableLayoutUserInfo, "_tableLayoutUserInfo");
            this._tableLayoutUserInfo.Controls.Add(this._userInfo, 1, 1);
            this._tableLayoutUserInfo.Name = "_tableLayoutUserInfo";
            // 
            // _userInfo
            // 
            this._userInfo.Appearance.DisabledImage = ((System.Drawing.Image)(resources.GetObject("_userInfo.Appearance.DisabledImage")));
            this._userInfo.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("_userInfo.Appearance.ForeColor")));
            this._userInfo.Appearance.HoverImage = ((System.Drawing.Image)(resources.GetObject("_userInfo.Appearance.HoverImage")));
            this._userInfo.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("_userInfo.Appearance.Image")));
            this._userInfo.Appearance.PressedImage = ((System.Drawing.Image)(resources.GetObject("_userInfo.Appearance.PressedImage")));
            resources.ApplyResources(this._userInfo, "_userInfo");
            this._userInfo.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Button;
            this._userInfo.DialogResult = System.Windows.Forms.DialogResult.None;
            this._userInfo.Image = global::Garvanex.Images.icon_16_users;
            this._userInfo.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.RightCenter;
            this._userInfo.IndentBetweenImageAndText = 5;
            this._userInfo.Inflate = 0;
            this._userInfo.IsRounded = false;
            this._userInfo.Name = "_userInfo";
            this._userInfo.MouseClick += new System.Windows.Forms.MouseEventHandler(this._userInfo_MouseClick);
            // 
            // _navigatableViewsControl
            // 
            this._navigatableViewsControl.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_navigatableViewsControl.Appearance.BackColor")));
            this._navigatableViewsControl.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this._navigatableViewsControl, "_navigatableViewsControl");
            this._navigatableViewsControl.Name = "_navigatableViewsControl";
            // 
            // MainView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._navigatableViewsControl);
            this.Controls.Add(this._topPanel);
            this.Name = "MainView";
            ((System.ComponentModel.ISupportInitialize)(this._topPanel)).EndInit();
            this._topPanel.ResumeLayout(false);
            this._topTableLayoutPanel.ResumeLayout(false);
            this._topTableLayoutPanel.PerformLayout();
            this._backForwardTable.ResumeLayout(false);
            this._backForwardTable.PerformLayout();
            this._labelWrapper.ResumeLayout(false);
            this._labelWrapper.PerformLayout();
            this._exitOrganizationWrapper.ResumeLayout(false);
            this._exitOrganizationWrapper.PerformLayout();
            this._refreshWrapper.ResumeLayout(false);
            this._refreshWrapper.PerformLayout();
            this._searchWrapper.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._searchControl.Properties)).EndInit();
            this._menuWrapper.ResumeLayout(false);
            this._menuWrapper.PerformLayout();
            this._tableLayoutUserInfo.ResumeLayout(false);
            this._tableLayoutUserInfo.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Garvanex.Views.NavigatableViewsControl _navigatableViewsControl;
        private Garvanex.Controls.Controls.GarvanexPanel _topPanel;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _topTableLayoutPanel;
        private Controls.BreadCrumbControl _breadCrumb;
        private Controls.BackForwardControl _backForward;
        private Garvanex.Controls.Controls.GarvanexSearchControl _searchControl;
        private Garvanex.Controls.Controls.GarvanexHeaderIconButton _info;
        private Garvanex.Controls.Controls.GarvanexHeaderIconButton _refresh;
        private Garvanex.Controls.Controls.GarvanexHeaderIconButton _exitOrganization;

        #region wrappers
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _backForwardTable;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _labelWrapper;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _exitOrganizationWrapper;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _refreshWrapper;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _searchWrapper;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _menuWrapper;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _tableLayoutUserInfo;
        private Garvanex.Controls.Controls.GarvanexHeaderIconButton _userInfo;
        #endregion
    }
}
