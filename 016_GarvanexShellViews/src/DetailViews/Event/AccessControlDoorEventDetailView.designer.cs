using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Data.Localization;
using Garvanex.Shell.Properties;
using Garvanex.Controls.Controls;


using CentralServer;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Controls.Helpers;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Garvanex.Shell.Views.DetailViews.Event
{
	public class AccessControlDoorEventDetailView : GarvanexXtraView
	{
		private IContainer components;

		private GarvanexScrollableControl Scrollable;

		private GarvanexPanel Panel;

		private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel Table;

		private Garvanex.Controls.UserControls.GarvanexIconEditBox _source;

		private Garvanex.Controls.UserControls.GarvanexTextBox _title;

		protected Garvanex.Controls.UserControls.GarvanexImageComboBox _eventType;

		private Garvanex.Controls.UserControls.GarvanexIconEditBox _code;

		public AccessControlDoorEventDetailView() : base()
		{
			this.InitializeComponent();
			Garvanex.Controls.Helpers.Ui.DefaultUi(this._eventType.ImageComboBoxEdit.Properties);
			base.ViewModelBinding += new EventHandler(this.BolidOrionEventDetailView_ViewModelBinding);
			base.ViewModelUnbinding += new EventHandler(this.BolidOrionEventDetailView_ViewModelUnbinding);
		}

		private void BolidOrionEventDetailView_ViewModelUnbinding(object sender, EventArgs e)
		{
			((ComponentBindings)base.ControlBindings).Clear();
		}

		private void BolidOrionEventDetailView_ViewModelBinding(object sender, EventArgs e)
		{
			AccessControlDoorEventDetailViewModel viewModel = (AccessControlDoorEventDetailViewModel)ViewModel;
			IEnumerable<CentralServer.EventTypes> types = (viewModel.IsNew ? ((EventViewModel)viewModel.ParentViewModel).KnownNewEventTypes : ((EventViewModel)viewModel.ParentViewModel).KnownEventTypes);
			this._eventType.ImageComboBoxEdit.Properties.Items.Clear();
			foreach (CentralServer.EventTypes type in types)
			{
				this._eventType.ImageComboBoxEdit.Properties.Items.Add(new ImageComboBoxItem(Garvanex.Data.Localization.Utils.GetDisplayName(type), type, -1));
			}
			((ComponentBindings)base.ControlBindings).AddBinding<ImageComboBoxEdit, object, AccessControlDoorEventDetailViewModel, object>(this._eventType.ImageComboBoxEdit, (ImageComboBoxEdit x) => x.EditValue, viewModel, (AccessControlDoorEventDetailViewModel x) => x.EventType, DataSourceUpdateMode.OnPropertyChanged);
			((ComponentBindings)base.ControlBindings).AddBinding<ImageComboBoxEdit, bool, AccessControlDoorEventDetailViewModel, bool>(this._eventType.ImageComboBoxEdit, (ImageComboBoxEdit x) => x.Enabled, viewModel, (AccessControlDoorEventDetailViewModel x) => x.IsNew, DataSourceUpdateMode.OnPropertyChanged);
			this._eventType.ImageComboBoxEdit.Properties.NullValuePrompt = Garvanex.Shell.Properties.Resources.EventDetailView_BindViewModel_NullValuePrompt;
			((ComponentBindings)base.ControlBindings).AddBinding<GarvanexTextEdit, object, AccessControlDoorEventDetailViewModel, string>(this._title.TextEdit, (GarvanexTextEdit x) => x.EditValue, viewModel, (AccessControlDoorEventDetailViewModel x) => x.Title, DataSourceUpdateMode.OnPropertyChanged);
			((ComponentBindings)base.ControlBindings).AddOneWayBinding<GarvanexIconTextEdit, string, AccessControlDoorEventDetailViewModel, string>(this._source.GarvanexIconTextEditButton.IconTextEdit, (GarvanexIconTextEdit x) => x.Text, viewModel, (AccessControlDoorEventDetailViewModel x) => x.SourceTitle, false);
			((ComponentBindings)base.ControlBindings).AddOneWayBinding<GarvanexIconTextEdit, object, AccessControlDoorEventDetailViewModel, Image>(this._source.GarvanexIconTextEditButton.IconTextEdit, (GarvanexIconTextEdit x) => x.Image, viewModel, (AccessControlDoorEventDetailViewModel x) => x.SourceImage, false);
			base.ControlBindings.AddCommandBinding(this._source.GarvanexIconTextEditButton.SimpleButton, viewModel.ChangeTargetCommand, BindingOptions.ExecutionImpossibleIfDisabled, null);
			((ComponentBindings)base.ControlBindings).AddOneWayBinding<GarvanexIconTextEdit, string, ImageTextProperty, string>(this._code.GarvanexIconTextEditButton.IconTextEdit, (GarvanexIconTextEdit x) => x.Text, viewModel.Code, (ImageTextProperty x) => x.Text, false);
			((ComponentBindings)base.ControlBindings).AddOneWayBinding<GarvanexIconTextEdit, object, ImageTextProperty, Image>(this._code.GarvanexIconTextEditButton.IconTextEdit, (GarvanexIconTextEdit x) => x.Image, viewModel.Code, (ImageTextProperty x) => x.Image, false);
			((ComponentBindings)base.ControlBindings).AddCommandBinding(this._code.GarvanexIconTextEditButton.SimpleButton, viewModel, (AccessControlDoorEventDetailViewModel x) => x.SelectAccessControlCodeCommand, BindingOptions.CommandParameterFromControl, BindingOptions.ExecutionImpossibleIfDisabled);
			viewModel.Code.FieldNames[ReflectionHelpers.GetPropertyName<ImageTextProperty, string>((ImageTextProperty x) => x.Text)] = this._code.Caption;
			((ComponentBindings)base.ControlBindings).Register(new DxPropertyErrorManager(this)
			{
				DataSource = base.ViewModel
			});
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccessControlDoorEventDetailView));
			this.Scrollable = new Garvanex.Controls.Controls.GarvanexScrollableControl();
			this.Panel = new Garvanex.Controls.Controls.GarvanexPanel();
			this.Table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
			this._code = new Garvanex.Controls.UserControls.GarvanexIconEditBox();
			this._source = new Garvanex.Controls.UserControls.GarvanexIconEditBox();
			this._title = new Garvanex.Controls.UserControls.GarvanexTextBox();
			this._eventType = new Garvanex.Controls.UserControls.GarvanexImageComboBox();
			this.Scrollable.SuspendLayout();
			((ISupportInitialize)this.Panel).BeginInit();
			this.Panel.SuspendLayout();
			this.Table.SuspendLayout();
			this._code.IconTextEditProperties.BeginInit();
			this._source.IconTextEditProperties.BeginInit();
			this._title.TextEditProperties.BeginInit();
			base.SuspendLayout();
			this.Scrollable.Controls.Add(this.Panel);
			resources.ApplyResources(this.Scrollable, "Scrollable");
			this.Scrollable.Name = "Scrollable";
			this.Scrollable.TabStop = false;
			resources.ApplyResources(this.Panel, "Panel");
			this.Panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.Panel.ContentImageOffset = new Point(0, 0);
			this.Panel.Controls.Add(this.Table);
			this.Panel.Name = "Panel";
			resources.ApplyResources(this.Table, "Table");
			this.Table.Controls.Add(this._code, 0, 3);
			this.Table.Controls.Add(this._source, 0, 2);
			this.Table.Controls.Add(this._title, 0, 1);
			this.Table.Controls.Add(this._eventType, 0, 0);
			this.Table.Name = "Table";
			resources.ApplyResources(this._code, "_code");
			this._code.EditMaximumSize = new System.Drawing.Size(380, 0);
			this._code.IconTextEditButtonMaximumSize = new System.Drawing.Size(0, 0);
			this._code.IconTextEditProperties.Image = null;
			this._code.IconTextEditProperties.ImageHorizontalAlignment = Garvanex.Controls.Editors.CustomIconTextEdit.ImageHorizontalAlignment.Left;
			this._code.IconTextEditProperties.ReadOnly = true;
			this._code.IsButtonVisible = true;
			this._code.Name = "_code";
			resources.ApplyResources(this._source, "_source");
			this._source.EditMaximumSize = new System.Drawing.Size(380, 0);
			this._source.IconTextEditButtonMaximumSize = new System.Drawing.Size(0, 0);
			this._source.IconTextEditProperties.Image = null;
			this._source.IconTextEditProperties.ImageHorizontalAlignment = Garvanex.Controls.Editors.CustomIconTextEdit.ImageHorizontalAlignment.Left;
			this._source.IconTextEditProperties.ReadOnly = true;
			this._source.IsButtonVisible = true;
			this._source.Name = "_source";
			resources.ApplyResources(this._title, "_title");
			this._title.EditMaximumSize = new System.Drawing.Size(380, 0);
			this._title.Name = "_title";
			resources.ApplyResources(this._eventType, "_eventType");
			this._eventType.EditMaximumSize = new System.Drawing.Size(380, 0);
			this._eventType.Name = "_eventType";
			resources.ApplyResources(this, "$this");
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this.Scrollable);
			base.Name = "AccessControlDoorEventDetailView";
			this.Scrollable.ResumeLayout(false);
			this.Scrollable.PerformLayout();
			((ISupportInitialize)this.Panel).EndInit();
			this.Panel.ResumeLayout(false);
			this.Panel.PerformLayout();
			this.Table.ResumeLayout(false);
			this.Table.PerformLayout();
			this._code.IconTextEditProperties.EndInit();
			this._source.IconTextEditProperties.EndInit();
			this._title.TextEditProperties.EndInit();
			base.ResumeLayout(false);
		}
	}
}
