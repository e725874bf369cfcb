/*
 * Builds a channel detail page: a single-column grid of text boxes and icon edit boxes, wired to a
 * ChannelDetailViewModel. The ViewModel setter stores the model, and OnLoad binds every control to
 * it and then attaches a shared error manager. The model must be assigned before the view loads,
 * because BindViewModel reads command properties from it directly. The icon boxes are read-only,
 * so their values change only through their buttons' commands.
 */
using System.Drawing;
using System.Linq.Expressions;
using Garvanex.Controls.Editors.CustomIconTextEdit;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using Garvanex.Data;
using Garvanex.Shell.Properties;

using DevExpress.XtraEditors;

namespace Garvanex.Shell.Views.DetailViews.Channel
{
	public class ChannelDetailView : DetailPageView
	{
	    /// <summary>
	    /// Null until the ViewModel setter runs; every binding and the error manager read this
	    /// field.
	    /// </summary>
	    private ChannelDetailViewModel _viewModel;

        private System.ComponentModel.IContainer components;
        private GarvanexTableLayoutPanel garvanexTableLayoutPanel1;
        private GarvanexTextBox _titleDetailedTextbox;
        private GarvanexIconEditBox _recordingConfig;
        private GarvanexIconEditBox _organization;
        private GarvanexIconEditBox _substreamStorage;
        private GarvanexIconEditBox _mainstreamStorage;
        private GarvanexIconEditBox _substreamRecordingConfig;
        private GarvanexIconEditBox _edgeStreamStorage;
        private GarvanexIconEditBox _edgeStreamRecordingConfiguration;
        private GarvanexTextBox _videoLostTime;
        private GarvanexTextBox _sourceGuid;

        public ChannelDetailView()
        {
            this.InitializeComponent();
        }

        public override object ViewModel
        {
            get { return this._viewModel; }
            set
            {
                // A model of any other type throws InvalidCastException here, while null passes
                // the cast and is stored as null.
                this._viewModel = (ChannelDetailViewModel)value;
            }
        }

        /// <summary>
        /// Runs after the designer has created the controls, so every field used by the bindings
        /// already exists.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // If no model was set, this throws NullReferenceException at the first command access,
            // such as SelectRecordingConfigCommand.
            this.BindViewModel();

            // One manager backed by the model serves both editors; only the title and
            // video-lost-time editors are left editable in the designer, so only they get an error
            // provider.
            var dxErrorManager = new DxPropertyErrorManager(this) { DataSource = this._viewModel };
            DxBiningUtils.SetupErrorProvider(this._titleDetailedTextbox.TextEdit, dxErrorManager);
            DxBiningUtils.SetupErrorProvider(this._videoLostTime.TextEdit, dxErrorManager);
        }

		private void BindViewModel()
		{
			// The title box's Enabled state follows IsTitleEditable, so the title can be locked
			// while the box stays visible.
			ControlBindings.AddBinding(this._titleDetailedTextbox,                   x => x.Enabled, _viewModel, x => x.IsTitleEditable);
			ControlBindings.AddBinding(this._titleDetailedTextbox.TextEdit,          x => x.Text, _viewModel, x => x.Title);
			// Each icon box gets three bindings: its text, its image and its button's command. The
			// first box is fed from the model's Mainstream recording-config properties.
			ControlBindings.AddOneWayBinding(this._recordingConfig.GarvanexIconTextEditButton.IconTextEdit, x => x.Text, _viewModel, x => x.MainstreamRecordingConfigName);
			ControlBindings.AddOneWayBinding(this._recordingConfig.GarvanexIconTextEditButton.IconTextEdit, x => x.Image, _viewModel, x => x.MainstreamRecordingConfgImage);
			ControlBindings.AddCommandBinding(this._recordingConfig.GarvanexIconTextEditButton.SimpleButton, this._viewModel.SelectRecordingConfigCommand);
            ControlBindings.AddOneWayBinding(this._substreamRecordingConfig.GarvanexIconTextEditButton.IconTextEdit, x => x.Text, _viewModel, x => x.SubstreamRecordingConfigName);
            ControlBindings.AddOneWayBinding(this._substreamRecordingConfig.GarvanexIconTextEditButton.IconTextEdit, x => x.Image, _viewModel, x => x.SubstreamRecordingConfigImage);
            ControlBindings.AddCommandBinding(this._substreamRecordingConfig.GarvanexIconTextEditButton.SimpleButton, this._viewModel.SelectSubstreamRecordingConfigCommand);
            ControlBindings.AddOneWayBinding(this._mainstreamStorage.GarvanexIconTextEditButton.IconTextEdit, x => x.Text, _viewModel, x => x.MainstreamStorageName);
			ControlBindings.AddOneWayBinding(this._mainstreamStorage.GarvanexIconTextEditButton.IconTextEdit, x => x.Image, _viewModel, x => x.MainstreamStorageImage);
			ControlBindings.AddCommandBinding(this._mainstreamStorage.GarvanexIconTextEditButton.SimpleButton, this._viewModel.SelectStorageCommand);
            ControlBindings.AddOneWayBinding(this._substreamStorage.GarvanexIconTextEditButton.IconTextEdit, x => x.Text, _viewModel, x => x.SubstreamStorageName);
            ControlBindings.AddOneWayBinding(this._substreamStorage.GarvanexIconTextEditButton.IconTextEdit, x => x.Image, _viewModel, x => x.SubstreamStorageImage);
            ControlBindings.AddCommandBinding(this._substreamStorage.GarvanexIconTextEditButton.SimpleButton, this._viewModel.SelectSubstreamStorageCommand);
            ControlBindings.AddOneWayBinding(this._edgeStreamRecordingConfiguration.GarvanexIconTextEditButton.IconTextEdit, x => x.Text, _viewModel, x => x.EdgeStreamRecordingConfigName);
            ControlBindings.AddOneWayBinding(this._edgeStreamRecordingConfiguration.GarvanexIconTextEditButton.IconTextEdit, x => x.Image, _viewModel, x => x.EdgeStreamRecordingConfigImage);
            ControlBindings.AddCommandBinding(this._edgeStreamRecordingConfiguration.GarvanexIconTextEditButton.SimpleButton, this._viewModel.SelectEdgeStreamRecordingConfigCommand);
            ControlBindings.AddOneWayBinding(this._edgeStreamStorage.GarvanexIconTextEditButton.IconTextEdit, x => x.Text, _viewModel, x => x.EdgeStreamStorageName);
            ControlBindings.AddOneWayBinding(this._edgeStreamStorage.GarvanexIconTextEditButton.IconTextEdit, x => x.Image, _viewModel, x => x.EdgeStreamStorageImage);
            ControlBindings.AddCommandBinding(this._edgeStreamStorage.GarvanexIconTextEditButton.SimpleButton, this._viewModel.SelectEdgeStreamStorageCommand);
            // Both edge-stream boxes share one flag, so they appear or hide together.
            ControlBindings.AddOneWayBinding(this._edgeStreamRecordingConfiguration, x => x.Visible, _viewModel, x => x.IsEdgeRecordingSupported);
            ControlBindings.AddOneWayBinding(this._edgeStreamStorage, x => x.Visible, _viewModel, x => x.IsEdgeRecordingSupported);
			ControlBindings.AddOneWayBinding(this._organization.GarvanexIconTextEditButton.IconTextEdit, x => x.Text, _viewModel, x => x.OrganizationName);
			ControlBindings.AddOneWayBinding(this._organization.GarvanexIconTextEditButton.IconTextEdit, x => x.Image, _viewModel, x => x.OrganizationImage);
			ControlBindings.AddCommandBinding(this._organization.GarvanexIconTextEditButton.SimpleButton, _viewModel.ChangeOrganizationCommand);
            // The source here is the session, not the model, and the value is negated: when
            // IsOrganizationMode is true, the whole view is disabled.
            this.ControlBindings.AddOneWayBinding(this, x => x.Enabled, Globals.CurrentSession, x => x.IsOrganizationMode, x => !x);
            // EditValue is bound rather than Text, so the editor passes VideoLostTimeSeconds as a
            // value instead of as a string.
            this.ControlBindings.AddBinding(this._videoLostTime.TextEdit, x => x.EditValue, _viewModel, x => x.VideoLostTimeSeconds);
            this.ControlBindings.AddBinding(this._sourceGuid.TextEdit, x => x.EditValue, _viewModel, x => x.SourceGuid);

            // These two visibilities are read once at bind time and are not bound, unlike the edge
            // boxes' Visible above.
            this._sourceGuid.Visible = Settings.Default.ShowIds;
            this._organization.Visible = Globals.Features.Contains(Feature.IsMultiDomainUser);
		}

        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on explicit disposal; base cleanup runs in both
            // cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the ten boxes in grid rows 0 to 9 in this order: title, organization, recording
        /// config, mainstream storage, substream config, substream storage, edge config, edge
        /// storage, video lost time, source guid. Each edit width is capped at 380, and the
        /// BeginInit and SuspendLayout pairs hold off layout until all properties are set.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChannelDetailView));
            this.garvanexTableLayoutPanel1 = new GarvanexTableLayoutPanel();
            this._sourceGuid = new GarvanexTextBox();
            this._videoLostTime = new GarvanexTextBox();
            this._edgeStreamStorage = new GarvanexIconEditBox();
            this._edgeStreamRecordingConfiguration = new GarvanexIconEditBox();
            this._substreamStorage = new GarvanexIconEditBox();
            this._mainstreamStorage = new GarvanexIconEditBox();
            this._substreamRecordingConfig = new GarvanexIconEditBox();
            this._titleDetailedTextbox = new GarvanexTextBox();
            this._recordingConfig = new GarvanexIconEditBox();
            this._organization = new GarvanexIconEditBox();
            ((System.ComponentModel.ISupportInitialize)(this.Panel)).BeginInit();
            this.Panel.SuspendLayout();
            this.ScrollableControl.SuspendLayout();
            this.garvanexTableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._sourceGuid.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._videoLostTime.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._edgeStreamStorage.IconTextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._edgeStreamRecordingConfiguration.IconTextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._substreamStorage.IconTextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._mainstreamStorage.IconTextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._substreamRecordingConfig.IconTextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._titleDetailedTextbox.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._recordingConfig.IconTextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._organization.IconTextEditProperties)).BeginInit();
            this.SuspendLayout();
            // 
            // Panel
            // 
            this.Panel.Controls.Add(this.garvanexTableLayoutPanel1);
            resources.ApplyResources(this.Panel, "Panel");
            // 
            // ScrollableControl
            // 
            resources.ApplyResources(this.ScrollableControl, "ScrollableControl");
            // 
            // garvanexTableLayoutPanel1
            // 
            resources.ApplyResources(this.garvanexTableLayoutPanel1, "garvanexTableLayoutPanel1");
            this.garvanexTableLayoutPanel1.Controls.Add(this._sourceGuid, 0, 9);
            this.garvanexTableLayoutPanel1.Controls.Add(this._videoLostTime, 0, 8);
            this.garvanexTableLayoutPanel1.Controls.Add(this._edgeStreamStorage, 0, 7);
            this.garvanexTableLayoutPanel1.Controls.Add(this._edgeStreamRecordingConfiguration, 0, 6);
            this.garvanexTableLayoutPanel1.Controls.Add(this._substreamStorage, 0, 5);
            this.garvanexTableLayoutPanel1.Controls.Add(this._mainstreamStorage, 0, 3);
            this.garvanexTableLayoutPanel1.Controls.Add(this._substreamRecordingConfig, 0, 4);
            this.garvanexTableLayoutPanel1.Controls.Add(this._titleDetailedTextbox, 0, 0);
            this.garvanexTableLayoutPanel1.Controls.Add(this._recordingConfig, 0, 2);
            this.garvanexTableLayoutPanel1.Controls.Add(this._organization, 0, 1);
            this.garvanexTableLayoutPanel1.Name = "garvanexTableLayoutPanel1";
            // 
            // _sourceGuid
            // 
            resources.ApplyResources(this._sourceGuid, "_sourceGuid");
            this._sourceGuid.EditMaximumSize = new Size(380, 0);
            this._sourceGuid.Name = "_sourceGuid";
            this._sourceGuid.TextEditProperties.ReadOnly = true;
            // 
            // _videoLostTime
            // 
            resources.ApplyResources(this._videoLostTime, "_videoLostTime");
            this._videoLostTime.EditMaximumSize = new Size(380, 0);
            this._videoLostTime.Name = "_videoLostTime";
            // 
            // _edgeStreamStorage
            // 
            resources.ApplyResources(this._edgeStreamStorage, "_edgeStreamStorage");
            this._edgeStreamStorage.EditMaximumSize = new Size(380, 0);
            this._edgeStreamStorage.IconTextEditButtonMaximumSize = new Size(0, 0);
            this._edgeStreamStorage.IconTextEditProperties.Image = null;
            this._edgeStreamStorage.IconTextEditProperties.ImageHorizontalAlignment = ImageHorizontalAlignment.Left;
            this._edgeStreamStorage.IconTextEditProperties.ReadOnly = true;
            this._edgeStreamStorage.IsButtonVisible = true;
            this._edgeStreamStorage.Name = "_edgeStreamStorage";
            // 
            // _edgeStreamRecordingConfiguration
            // 
            resources.ApplyResources(this._edgeStreamRecordingConfiguration, "_edgeStreamRecordingConfiguration");
            this._edgeStreamRecordingConfiguration.EditMaximumSize = new Size(380, 0);
            this._edgeStreamRecordingConfiguration.IconTextEditButtonMaximumSize = new Size(0, 0);
            this._edgeStreamRecordingConfiguration.IconTextEditProperties.Image = null;
            this._edgeStreamRecordingConfiguration.IconTextEditProperties.ImageHorizontalAlignment = ImageHorizontalAlignment.Left;
            this._edgeStreamRecordingConfiguration.IconTextEditProperties.ReadOnly = true;
            this._edgeStreamRecordingConfiguration.IsButtonVisible = true;
            this._edgeStreamRecordingConfiguration.Name = "_edgeStreamRecordingConfiguration";
            // 
            // _substreamStorage
            // 
            resources.ApplyResources(this._substreamStorage, "_substreamStorage");
            this._substreamStorage.EditMaximumSize = new Size(380, 0);
            this._substreamStorage.IconTextEditButtonMaximumSize = new Size(0, 0);
            this._substreamStorage.IconTextEditProperties.Image = null;
            this._substreamStorage.IconTextEditProperties.ImageHorizontalAlignment = ImageHorizontalAlignment.Left;
            this._substreamStorage.IconTextEditProperties.ReadOnly = true;
            this._substreamStorage.IsButtonVisible = true;
            this._substreamStorage.Name = "_substreamStorage";
            // 
            // _mainstreamStorage
            // 
            resources.ApplyResources(this._mainstreamStorage, "_mainstreamStorage");
            this._mainstreamStorage.EditMaximumSize = new Size(380, 0);
            this._mainstreamStorage.IconTextEditButtonMaximumSize = new Size(0, 0);
            this._mainstreamStorage.IconTextEditProperties.Image = null;
            this._mainstreamStorage.IconTextEditProperties.ImageHorizontalAlignment = ImageHorizontalAlignment.Left;
            this._mainstreamStorage.IconTextEditProperties.ReadOnly = true;
            this._mainstreamStorage.IsButtonVisible = true;
            this._mainstreamStorage.Name = "_mainstreamStorage";
            // 
            // _substreamRecordingConfig
            // 
            resources.ApplyResources(this._substreamRecordingConfig, "_substreamRecordingConfig");
            this._substreamRecordingConfig.EditMaximumSize = new Size(380, 0);
            this._substreamRecordingConfig.IconTextEditButtonMaximumSize = new Size(0, 0);
            this._substreamRecordingConfig.IconTextEditProperties.Image = null;
            this._substreamRecordingConfig.IconTextEditProperties.ImageHorizontalAlignment = ImageHorizontalAlignment.Left;
            this._substreamRecordingConfig.IconTextEditProperties.ReadOnly = true;
            this._substreamRecordingConfig.IsButtonVisible = true;
            this._substreamRecordingConfig.Name = "_substreamRecordingConfig";
            // 
            // _titleDetailedTextbox
            // 
            resources.ApplyResources(this._titleDetailedTextbox, "_titleDetailedTextbox");
            this._titleDetailedTextbox.EditMaximumSize = new Size(380, 0);
            this._titleDetailedTextbox.Name = "_titleDetailedTextbox";
            // 
            // _recordingConfig
            // 
            resources.ApplyResources(this._recordingConfig, "_recordingConfig");
            this._recordingConfig.EditMaximumSize = new Size(380, 0);
            this._recordingConfig.IconTextEditButtonMaximumSize = new Size(0, 0);
            this._recordingConfig.IconTextEditProperties.Image = null;
            this._recordingConfig.IconTextEditProperties.ImageHorizontalAlignment = ImageHorizontalAlignment.Left;
            this._recordingConfig.IconTextEditProperties.ReadOnly = true;
            this._recordingConfig.IsButtonVisible = true;
            this._recordingConfig.Name = "_recordingConfig";
            // 
            // _organization
            // 
            resources.ApplyResources(this._organization, "_organization");
            this._organization.EditMaximumSize = new Size(380, 0);
            this._organization.IconTextEditButtonMaximumSize = new Size(0, 0);
            this._organization.IconTextEditProperties.Image = null;
            this._organization.IconTextEditProperties.ImageHorizontalAlignment = ImageHorizontalAlignment.Left;
            this._organization.IconTextEditProperties.ReadOnly = true;
            this._organization.IsButtonVisible = true;
            this._organization.Name = "_organization";
            // 
            // ChannelDetailView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ChannelDetailView";
            ((System.ComponentModel.ISupportInitialize)(this.Panel)).EndInit();
            this.Panel.ResumeLayout(false);
            this.Panel.PerformLayout();
            this.ScrollableControl.ResumeLayout(false);
            this.ScrollableControl.PerformLayout();
            this.garvanexTableLayoutPanel1.ResumeLayout(false);
            this.garvanexTableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._sourceGuid.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._videoLostTime.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._edgeStreamStorage.IconTextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._edgeStreamRecordingConfiguration.IconTextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._substreamStorage.IconTextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._mainstreamStorage.IconTextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._substreamRecordingConfig.IconTextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._titleDetailedTextbox.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._recordingConfig.IconTextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._organization.IconTextEditProperties)).EndInit();
            this.ResumeLayout(false);
        }
	}
}
