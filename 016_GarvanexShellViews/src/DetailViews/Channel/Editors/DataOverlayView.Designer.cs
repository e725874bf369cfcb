namespace Garvanex.Shell.Views.DetailViews.Channel.Editors {
    partial class DataOverlayView {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataOverlayView));
            this.garvanexViewFooterControl1 = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
            this._bottomTableLayout = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this.RightCommandPanel = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            this._resetToDefaults = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._apply = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._ok = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._cancel = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._commandPanel = new System.Windows.Forms.Panel();
            this.LeftCommandPanel = new System.Windows.Forms.Panel();
            this._header = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
            this._container = new Garvanex.Controls.Controls.GarvanexSplitContainer();
            this._videoContainer = new System.Windows.Forms.Panel();
            this._video = new Garvanex.Controls.Controls.CustomDrawControl();
            this._topPanel = new System.Windows.Forms.Panel();
            this.garvanexLine1 = new Garvanex.Controls.UserControls.GarvanexLine();
            this._topTableLayout = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._delete = new Garvanex.Controls.Controls.GarvanexIconButton();
            this.garvanexFlowLayoutPanel1 = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            this._videoControls = new Garvanex.Controls.Controls.GarvanexPanel();
            this._bottomLine = new Garvanex.Controls.UserControls.GarvanexLine();
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._aspect = new Garvanex.Controls.Controls.GarvanexCheckEdit();
            this._propertiesPlaceHolder = new Garvanex.Views.PlaceHolderView();
            this.garvanexViewFooterControl1.Panel.SuspendLayout();
            this.garvanexViewFooterControl1.SuspendLayout();
            this._bottomTableLayout.SuspendLayout();
            this.RightCommandPanel.SuspendLayout();
            this._commandPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._container)).BeginInit();
            this._container.SuspendLayout();
            this._videoContainer.SuspendLayout();
            this._topPanel.SuspendLayout();
            this._topTableLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._videoControls)).BeginInit();
            this._videoControls.SuspendLayout();
            this._table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._aspect.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // garvanexViewFooterControl1
            // 
            resources.ApplyResources(this.garvanexViewFooterControl1, "garvanexViewFooterControl1");
            this.garvanexViewFooterControl1.Name = "garvanexViewFooterControl1";
            // 
            // garvanexViewFooterControl1.Panel
            // 
            resources.ApplyResources(this.garvanexViewFooterControl1.Panel, "garvanexViewFooterControl1.Panel");
            this.garvanexViewFooterControl1.Panel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.garvanexViewFooterControl1.Panel.Controls.Add(this._bottomTableLayout);
            this.garvanexViewFooterControl1.Panel.Name = "Panel";
            // 
            // _bottomTableLayout
            // 
            resources.ApplyResources(this._bottomTableLayout, "_bottomTableLayout");
            this._bottomTableLayout.BackColor = System.Drawing.Color.Transparent;
            this._bottomTableLayout.Controls.Add(this.RightCommandPanel, 1, 1);
            this._bottomTableLayout.Controls.Add(this._commandPanel, 0, 1);
            this._bottomTableLayout.Name = "_bottomTableLayout";
            // 
            // RightCommandPanel
            // 
            resources.ApplyResources(this.RightCommandPanel, "RightCommandPanel");
            this.RightCommandPanel.Controls.Add(this._resetToDefaults);
            this.RightCommandPanel.Controls.Add(this._apply);
            this.RightCommandPanel.Controls.Add(this._ok);
            this.RightCommandPanel.Controls.Add(this._cancel);
            this.RightCommandPanel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.TransparentFormArea;
            this.RightCommandPanel.Name = "RightCommandPanel";
            // 
            // _resetToDefaults
            // 
            resources.ApplyResources(this._resetToDefaults, "_resetToDefaults");
            this._resetToDefaults.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Cancel;
            this._resetToDefaults.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.FormButton;
            this._resetToDefaults.Name = "_resetToDefaults";
            // 
            // _apply
            // 
            resources.ApplyResources(this._apply, "_apply");
            this._apply.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Cancel;
            this._apply.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.FormButton;
            this._apply.Name = "_apply";
            this._apply.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _ok
            // 
            resources.ApplyResources(this._ok, "_ok");
            this._ok.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Cancel;
            this._ok.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.FormButton;
            this._ok.Name = "_ok";
            this._ok.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _cancel
            // 
            resources.ApplyResources(this._cancel, "_cancel");
            this._cancel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Cancel;
            this._cancel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.FormButton;
            this._cancel.Name = "_cancel";
            this._cancel.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _commandPanel
            // 
            resources.ApplyResources(this._commandPanel, "_commandPanel");
            this._commandPanel.Controls.Add(this.LeftCommandPanel);
            this._commandPanel.Name = "_commandPanel";
            // 
            // LeftCommandPanel
            // 
            resources.ApplyResources(this.LeftCommandPanel, "LeftCommandPanel");
            this.LeftCommandPanel.BackColor = System.Drawing.Color.Transparent;
            this.LeftCommandPanel.Name = "LeftCommandPanel";
            // 
            // _header
            // 
            resources.ApplyResources(this._header, "_header");
            // 
            // _header.Panel
            // 
            resources.ApplyResources(this._header.ControlPanel, "_header.Panel");
            this._header.ControlPanel.Name = "Panel";
            this._header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.TitleAndToolsAreaLeaveRightSpace;
            this._header.IsFormHeader = true;
            this._header.Name = "_header";
            // 
            // _container
            // 
            resources.ApplyResources(this._container, "_container");
            this._container.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.None;
            this._container.Name = "_container";
            // 
            // _container.Panel1
            // 
            resources.ApplyResources(this._container.Panel1, "_container.Panel1");
            this._container.Panel1.Controls.Add(this._videoContainer);
            this._container.Panel1.Controls.Add(this._topPanel);
            this._container.Panel1.Controls.Add(this._videoControls);
            // 
            // _container.Panel2
            // 
            resources.ApplyResources(this._container.Panel2, "_container.Panel2");
            this._container.Panel2.Controls.Add(this._propertiesPlaceHolder);
            this._container.Panel2.MinSize = 160;
            this._container.SplitterPosition = 496;
            // 
            // _videoContainer
            // 
            this._videoContainer.Controls.Add(this._video);
            resources.ApplyResources(this._videoContainer, "_videoContainer");
            this._videoContainer.Name = "_videoContainer";
            // 
            // _video
            // 
            resources.ApplyResources(this._video, "_video");
            this._video.Name = "_video";
            // 
            // _topPanel
            // 
            resources.ApplyResources(this._topPanel, "_topPanel");
            this._topPanel.Controls.Add(this.garvanexLine1);
            this._topPanel.Controls.Add(this._topTableLayout);
            this._topPanel.Name = "_topPanel";
            // 
            // garvanexLine1
            // 
            resources.ApplyResources(this.garvanexLine1, "garvanexLine1");
            this.garvanexLine1.LineWidth = 1;
            this.garvanexLine1.Name = "garvanexLine1";
            this.garvanexLine1.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
            // 
            // _topTableLayout
            // 
            resources.ApplyResources(this._topTableLayout, "_topTableLayout");
            this._topTableLayout.Controls.Add(this._delete, 1, 0);
            this._topTableLayout.Controls.Add(this.garvanexFlowLayoutPanel1, 0, 0);
            this._topTableLayout.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Transparent;
            this._topTableLayout.Name = "_topTableLayout";
            // 
            // _delete
            // 
            this._delete.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.ImageButton2;
            this._delete.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.ControlStyleController;
            this._delete.DialogResult = System.Windows.Forms.DialogResult.None;
            ((DevExpress.XtraEditors.LabelControl)this._delete).Appearance.DisabledImage = ((System.Drawing.Image)(resources.GetObject("_delete.Appearance.DisabledImage")));
            ((DevExpress.XtraEditors.LabelControl)this._delete).Appearance.HoverImage = ((System.Drawing.Image)(resources.GetObject("_delete.Appearance.HoverImage")));
            ((DevExpress.XtraEditors.LabelControl)this._delete).Appearance.Image = ((System.Drawing.Image)(resources.GetObject("_delete.Appearance.Image")));
            ((DevExpress.XtraEditors.LabelControl)this._delete).Appearance.PressedImage = ((System.Drawing.Image)(resources.GetObject("_delete.Appearance.PressedImage")));
            this._delete.Image = global::Garvanex.Images.icon_16_delete;
            ((DevExpress.XtraEditors.LabelControl)this._delete).ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.RightCenter;
            this._delete.Inflate = 0;
            this._delete.IsRounded = false;
            resources.ApplyResources(this._delete, "_delete");
            this._delete.Name = "_delete";
            // 
            // garvanexFlowLayoutPanel1
            // 
            resources.ApplyResources(this.garvanexFlowLayoutPanel1, "garvanexFlowLayoutPanel1");
            this.garvanexFlowLayoutPanel1.Name = "garvanexFlowLayoutPanel1";
            // 
            // _videoControls
            // 
            resources.ApplyResources(this._videoControls, "_videoControls");
            this._videoControls.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._videoControls.ContentImageOffset = new System.Drawing.Point(0, 0);
            this._videoControls.Controls.Add(this._bottomLine);
            this._videoControls.Controls.Add(this._table);
            this._videoControls.Name = "_videoControls";
            // 
            // _bottomLine
            // 
            resources.ApplyResources(this._bottomLine, "_bottomLine");
            this._bottomLine.LineWidth = 1;
            this._bottomLine.Name = "_bottomLine";
            this._bottomLine.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
            // 
            // _table
            // 
            resources.ApplyResources(this._table, "_table");
            this._table.Controls.Add(this._aspect, 0, 0);
            this._table.Name = "_table";
            // 
            // _aspect
            // 
            this._aspect.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.CheckEdit;
            resources.ApplyResources(this._aspect, "_aspect");
            this._aspect.Name = "_aspect";
            this._aspect.Properties.AutoWidth = true;
            this._aspect.Properties.Caption = resources.GetString("_aspect.Properties.Caption");
            // 
            // _propertiesPlaceHolder
            // 
            resources.ApplyResources(this._propertiesPlaceHolder, "_propertiesPlaceHolder");
            this._propertiesPlaceHolder.Name = "_propertiesPlaceHolder";
            // 
            // DataOverlayView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._container);
            this.Controls.Add(this.garvanexViewFooterControl1);
            this.Controls.Add(this._header);
            this.Name = "DataOverlayView";
            this.garvanexViewFooterControl1.Panel.ResumeLayout(false);
            this.garvanexViewFooterControl1.Panel.PerformLayout();
            this.garvanexViewFooterControl1.ResumeLayout(false);
            this.garvanexViewFooterControl1.PerformLayout();
            this._bottomTableLayout.ResumeLayout(false);
            this._bottomTableLayout.PerformLayout();
            this.RightCommandPanel.ResumeLayout(false);
            this.RightCommandPanel.PerformLayout();
            this._commandPanel.ResumeLayout(false);
            this._commandPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._container)).EndInit();
            this._container.ResumeLayout(false);
            this._videoContainer.ResumeLayout(false);
            this._topPanel.ResumeLayout(false);
            this._topPanel.PerformLayout();
            this._topTableLayout.ResumeLayout(false);
            this._topTableLayout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._videoControls)).EndInit();
            this._videoControls.ResumeLayout(false);
            this._videoControls.PerformLayout();
            this._table.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._aspect.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Garvanex.Controls.UserControls.GarvanexViewHeaderControl _header;
        private Garvanex.Controls.UserControls.GarvanexViewFooterControl garvanexViewFooterControl1;
        protected internal Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _bottomTableLayout;
        protected Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel RightCommandPanel;
        protected Garvanex.Controls.Controls.GarvanexSimpleButton _ok;
        protected Garvanex.Controls.Controls.GarvanexSimpleButton _cancel;
        protected internal System.Windows.Forms.Panel _commandPanel;
        protected internal System.Windows.Forms.Panel LeftCommandPanel;
        protected Garvanex.Controls.Controls.GarvanexSimpleButton _apply;
        private Garvanex.Controls.Controls.GarvanexSplitContainer _container;
        private System.Windows.Forms.Panel _videoContainer;
        private Garvanex.Controls.Controls.CustomDrawControl _video;
        private Garvanex.Controls.Controls.GarvanexSimpleButton _resetToDefaults;
        private Garvanex.Views.PlaceHolderView _propertiesPlaceHolder;
        private Garvanex.Controls.Controls.GarvanexPanel _videoControls;
        private Garvanex.Controls.UserControls.GarvanexLine _bottomLine;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
        private Garvanex.Controls.Controls.GarvanexCheckEdit _aspect;
        private System.Windows.Forms.Panel _topPanel;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _topTableLayout;
        protected Garvanex.Controls.Controls.GarvanexIconButton _delete;
        private Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel garvanexFlowLayoutPanel1;
        private Garvanex.Controls.UserControls.GarvanexLine garvanexLine1;
    }
}
