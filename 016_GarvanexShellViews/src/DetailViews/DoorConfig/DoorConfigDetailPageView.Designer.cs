#region

using System;
using Garvanex.Controls;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Editors.CustomTextEdit;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.DetailViews.Report;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;

#endregion

namespace Garvanex.Shell.Views.DetailViews.DoorConfig
{
    /// <summary>
    /// Summary description for DoorConfigDetailPageView.
    /// </summary>
    public class DoorConfigDetailPageView : GarvanexXtraView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The container
        /// </summary>
        private GarvanexScrollableControl _container;
        /// <summary>
        /// The table
        /// </summary>
        private GarvanexTableLayoutPanel _table;
        /// <summary>
        /// Gets or sets the header.
        /// </summary>
        /// <value>
        /// The header.
        /// </value>
        public GarvanexViewHeaderControl Header;
        /// <summary>
        /// The title
        /// </summary>
        private GarvanexTextBox _title;
        private GarvanexIconEditBox _accessControl;
        private GarvanexIconEditBox _systemId;
        private GarvanexIconEditBox _channel;

        /// <summary>
        /// Initializes a new instance of the <see cref="DoorConfigDetailPageView" /> class.
        /// </summary>
        public DoorConfigDetailPageView()
        {
            InitializeComponent();

            ViewModelType = typeof(GarvanexPageViewModel);

            ViewModelBinding += OnViewModelBinding;
            ViewModelUnbinding += ReportDetailPageView_ViewModelUnbinding;
        }

        /// <summary>
        /// Contexts the view model binding.
        /// </summary>
        private void OnViewModelBinding(object sender, EventArgs e)
        {
            DoorConfigViewModel v = (DoorConfigViewModel)((GarvanexPageViewModel)ViewModel).ParentViewModel;

            ControlBindings.AddBinding(_title.TextEdit, x => x.EditValue, v, x => x.Title,
                System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

            ControlBindings.AddOneWayBinding(_accessControl.GarvanexIconTextEditButton.IconTextEdit, x => x.Text,
                 v.AccessControlConfigId, x => x.Text, false);

            ControlBindings.AddOneWayBinding(_accessControl.GarvanexIconTextEditButton.IconTextEdit, x => x.Image,
                 v.AccessControlConfigId, x => x.Image, false);

            ControlBindings.AddCommandBinding(_accessControl.GarvanexIconTextEditButton.SimpleButton, v, x => x.SelectAccessControlConfigIdCommand,
            BindingOptions.OneWay, BindingOptions.AllowBindingCollectionToAddHandler);

            ControlBindings.AddOneWayBinding(_systemId.GarvanexIconTextEditButton.IconTextEdit, x => x.Text,
                 v.SystemId, x => x.Text, false);

            ControlBindings.AddOneWayBinding(_systemId.GarvanexIconTextEditButton.IconTextEdit, x => x.Image,
                 v.SystemId, x => x.Image, false);

            ControlBindings.AddCommandBinding(_systemId.GarvanexIconTextEditButton.SimpleButton, v, x => x.SelectSystemIdCommand,
            BindingOptions.OneWay, BindingOptions.AllowBindingCollectionToAddHandler);

            ControlBindings.AddOneWayBinding(_channel.GarvanexIconTextEditButton.IconTextEdit, x => x.Text,
                 v.ChannelId, x => x.Text, false);

            ControlBindings.AddOneWayBinding(_channel.GarvanexIconTextEditButton.IconTextEdit, x => x.Image,
                 v.ChannelId, x => x.Image, false);

            ControlBindings.AddCommandBinding(_channel.GarvanexIconTextEditButton.SimpleButton, v, x => x.SelectChannelIdCommand,
            BindingOptions.OneWay, BindingOptions.AllowBindingCollectionToAddHandler);
            // Must set FieldNames  per control based on viewmodel property changed signal before registering DxErrorProvider below. 
            v.FieldNames[ReflectionHelpers.GetPropertyName((ReportViewModel x) => x.Title)] = _title.Caption;
            v.AccessControlConfigId.FieldNames[ReflectionHelpers.GetPropertyName((ImageTextProperty x) => x.Text)] = _accessControl.Caption;
            v.SystemId.FieldNames[ReflectionHelpers.GetPropertyName((ImageTextProperty x) => x.Text)] = _systemId.Caption;

            ControlBindings.Register(new DxPropertyErrorManager(this) { DataSource = v });
        }

        /// <summary>
        /// Reports the detail page view view model unbinding.
        /// </summary>
        private void ReportDetailPageView_ViewModelUnbinding(object sender, EventArgs e)
        {
            ControlBindings.Clear();
        }

        /// <summary>
        /// Disposes the specified disposing.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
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
        /// Required method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DoorConfigDetailPageView));
            this.Header = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
            this._container = new Garvanex.Controls.Controls.GarvanexScrollableControl();
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._systemId = new Garvanex.Controls.UserControls.GarvanexIconEditBox();
            this._accessControl = new Garvanex.Controls.UserControls.GarvanexIconEditBox();
            this._title = new Garvanex.Controls.UserControls.GarvanexTextBox();
            this._channel = new Garvanex.Controls.UserControls.GarvanexIconEditBox();
            this._container.SuspendLayout();
            this._table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._systemId.IconTextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._accessControl.IconTextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._title.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._channel.IconTextEditProperties)).BeginInit();
            this.SuspendLayout();
            // 
            // Header
            // 
            resources.ApplyResources(this.Header, "Header");
            resources.ApplyResources(this.Header.ControlPanel, "Header.Panel");
            this.Header.ControlPanel.Name = "Panel";
            this.Header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.DetailView;
            this.Header.IsFormHeader = true;
            this.Header.Name = "Header";
            // 
            // _container
            // 
            this._container.Control = this._table;
            this._container.ControlDockStyle = System.Windows.Forms.DockStyle.Top;
            this._container.Controls.Add(this._table);
            this._container.Controls.Add(Header);
            resources.ApplyResources(this._container, "_container");
            this._container.Name = "_container";
            this._container.TabStop = false;
            // 
            // _table
            // 
            resources.ApplyResources(this._table, "_table");
            this._table.BackColor = System.Drawing.Color.Transparent;
            this._table.Controls.Add(this._channel, 0, 3);
            this._table.Controls.Add(this._systemId, 0, 2);
            this._table.Controls.Add(this._accessControl, 0, 1);
            this._table.Controls.Add(this._title, 0, 0);
            this._table.Name = "_table";
            // 
            // _systemId
            // 
            resources.ApplyResources(this._systemId, "_systemId");
            this._systemId.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._systemId.IconTextEditButtonMaximumSize = new System.Drawing.Size(0, 0);
            this._systemId.IconTextEditProperties.Image = null;
            this._systemId.IconTextEditProperties.ImageHorizontalAlignment = Garvanex.Controls.Editors.CustomIconTextEdit.ImageHorizontalAlignment.Left;
            this._systemId.IconTextEditProperties.ReadOnly = true;
            this._systemId.IsButtonVisible = true;
            this._systemId.Name = "_systemId";
            // 
            // _accessControl
            // 
            resources.ApplyResources(this._accessControl, "_accessControl");
            this._accessControl.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._accessControl.IconTextEditButtonMaximumSize = new System.Drawing.Size(0, 0);
            this._accessControl.IconTextEditProperties.Image = null;
            this._accessControl.IconTextEditProperties.ImageHorizontalAlignment = Garvanex.Controls.Editors.CustomIconTextEdit.ImageHorizontalAlignment.Left;
            this._accessControl.IconTextEditProperties.ReadOnly = true;
            this._accessControl.IsButtonVisible = true;
            this._accessControl.Name = "_accessControl";
            // 
            // _title
            // 
            resources.ApplyResources(this._title, "_title");
            this._title.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._title.Name = "_title";
            // 
            // _channel
            // 
            resources.ApplyResources(this._channel, "_channel");
            this._channel.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._channel.IconTextEditButtonMaximumSize = new System.Drawing.Size(0, 0);
            this._channel.IconTextEditProperties.Image = null;
            this._channel.IconTextEditProperties.ImageHorizontalAlignment = Garvanex.Controls.Editors.CustomIconTextEdit.ImageHorizontalAlignment.Left;
            this._channel.IconTextEditProperties.ReadOnly = true;
            this._channel.IsButtonVisible = true;
            this._channel.Name = "_channel";
            // 
            // DoorConfigDetailPageView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._container);
            this.Name = "DoorConfigDetailPageView";
            this._container.ResumeLayout(false);
            this._container.PerformLayout();
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._systemId.IconTextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._accessControl.IconTextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._title.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._channel.IconTextEditProperties)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
