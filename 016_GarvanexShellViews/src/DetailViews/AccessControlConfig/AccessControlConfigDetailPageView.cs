/*
 * Provides the WinForms detail page for editing one access-control configuration: a header above a
 * single-column table holding title, type, host, port, username and password editors inside a
 * scrollable container. When a view model is bound, the page fills the type lookup and binds each
 * editor two-way to the parent view model, with the password going to its PasswordBlock. When the
 * view model is unbound, it drops the lookup data and all bindings. The constructor has to run
 * InitializeComponent first, because every control it configures is created there.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq.Expressions;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Helpers;

#endregion

namespace Garvanex.Shell.Views.DetailViews.AccessControlConfig
{
    public class AccessControlConfigDetailPageView : GarvanexXtraView
    {
        #region Fields

        private IContainer components;
        private GarvanexScrollableControl _container;
        private GarvanexTableLayoutPanel _table;
        public GarvanexViewHeaderControl Header;
        private GarvanexTextBox _title;
        private GarvanexLookupEditBox _type;
        private GarvanexTextBox _host;
        private GarvanexTextBox _port;
        private GarvanexTextBox _username;
        private GarvanexCheckedPasswordBox2 _password;

        #endregion

        #region Constructors & Finalizers

        public AccessControlConfigDetailPageView()
        {
            InitializeComponent();

            // OnViewModelBinding casts ViewModel to GarvanexPageViewModel, so this declared type
            // matches that cast.
            ViewModelType = typeof (GarvanexPageViewModel);

            // The binding and unbinding handlers are a pair: everything added when a model is
            // bound is removed when it is unbound.
            ViewModelBinding += OnViewModelBinding;
            ViewModelUnbinding += ReportDetailPageView_ViewModelUnbinding;

            // The lookup formatting is applied to _type only after InitializeComponent has created
            // it.
            LookupHelpers.DefaultUi(_type.LookUpEdit.Properties);
            LookupHelpers.FormatForLookupEntry(_type.LookUpEdit.Properties);
            _type.LookUpEdit.HandleEmptyText = true;
            _type.LookUpEdit.HandleNotInList = true;
        }

        #endregion

        #region Event Handling

        private void OnViewModelBinding(object sender, EventArgs e)
        {
            // The page's ViewModel must be a GarvanexPageViewModel whose ParentViewModel is an
            // AccessControlConfigViewModel, or this cast throws. All fields bind to that parent
            // model, not to the page model.
            AccessControlConfigViewModel parentModel = (AccessControlConfigViewModel) ((GarvanexPageViewModel) ViewModel).ParentViewModel;

            // The list of choices comes from the parent model and is shown through the enum
            // display-name formatter; it is assigned before the EditValue binding on the next
            // lines.
            _type.LookUpEdit.Properties.DataSource = parentModel.AccesControlTypeList.ToLookupEntryList(Globals.Formatters.EnumDisplayNameFormatter);

            ControlBindings.AddBinding(_title.TextEdit, x => x.EditValue, parentModel, x => x.Title, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_type.LookUpEdit, x => x.EditValue, parentModel, x => x.AccessControlType, DataSourceUpdateMode.OnPropertyChanged);
            // Enabled follows IsNew, so the type can be changed only while the configuration is
            // new.
            ControlBindings.AddBinding(_type.LookUpEdit, x => x.Enabled, parentModel, x => x.IsNew, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_host.TextEdit, x => x.EditValue, parentModel, x => x.Host, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_port.TextEdit, x => x.EditValue, parentModel, x => x.Port, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_username.TextEdit, x => x.EditValue, parentModel, x => x.Username, DataSourceUpdateMode.OnPropertyChanged);
            // The check box binds IsPasswordSet.Value and the text box binds Password1.Value; the
            // designer turns off the re-enter box, so no second password value is bound.
            ControlBindings.AddBinding(_password.CheckEdit, x => x.EditValue, parentModel.PasswordBlock, x => x.IsPasswordSet.Value, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_password.TextEdit, x => x.EditValue, parentModel.PasswordBlock, x => x.Password1.Value, DataSourceUpdateMode.OnPropertyChanged);

            // Maps the Title property name to the caption shown on _title; Title is the only field
            // mapped here.
            parentModel.FieldNames[ReflectionHelpers.GetPropertyName((AccessControlConfigViewModel x) => x.Title)] = _title.Caption;
            ControlBindings.Register(new DxPropertyErrorManager(this) {DataSource = parentModel});
        }

        private void ReportDetailPageView_ViewModelUnbinding(object sender, EventArgs e)
        {
            // Removing the data source and the bindings leaves no control pointing at the old
            // parent model.
            _type.LookUpEdit.Properties.DataSource = null;
            ControlBindings.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Table rows 0 to 5 hold title, type, host, port, username and password, and each editor
        /// is limited to 380 pixels wide.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AccessControlConfigDetailPageView));
            this.Header = new GarvanexViewHeaderControl();
            this._container = new GarvanexScrollableControl();
            this._table = new GarvanexTableLayoutPanel();
            this._type = new GarvanexLookupEditBox();
            this._title = new GarvanexTextBox();
            this._host = new GarvanexTextBox();
            this._port = new GarvanexTextBox();
            this._username = new GarvanexTextBox();
            this._password = new GarvanexCheckedPasswordBox2();
            this._container.SuspendLayout();
            this._table.SuspendLayout();
            ((ISupportInitialize)(this._title.TextEditProperties)).BeginInit();
            ((ISupportInitialize)(this._host.TextEditProperties)).BeginInit();
            ((ISupportInitialize)(this._port.TextEditProperties)).BeginInit();
            ((ISupportInitialize)(this._username.TextEditProperties)).BeginInit();
            ((ISupportInitialize)(this._password.CheckEditProperties)).BeginInit();
            ((ISupportInitialize)(this._password.TextEdit1Properties)).BeginInit();
            ((ISupportInitialize)(this._password.TextEdit2Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // Header
            // 
            resources.ApplyResources(this.Header, "Header");
            // 
            // Header.Panel
            // 
            resources.ApplyResources(this.Header.ControlPanel, "Header.Panel");
            this.Header.ControlPanel.Name = "Panel";
            this.Header.HeaderMode = GarvanexViewHeaderControl.ViewHeaderControlMode.Simple;
            this.Header.IsFormHeader = true;
            this.Header.Name = "Header";
            // 
            // _container
            // 
            this._container.Control = this._table;
            this._container.ControlDockStyle = DockStyle.Top;
            this._container.Controls.Add(this._table);
            this._container.Controls.Add(this.Header);
            resources.ApplyResources(this._container, "_container");
            this._container.Name = "_container";
            this._container.TabStop = false;
            // 
            // _table
            // 
            resources.ApplyResources(this._table, "_table");
            this._table.BackColor = Color.Transparent;
            this._table.Controls.Add(this._host, 0, 2);
            this._table.Controls.Add(this._port, 0, 3);
            this._table.Controls.Add(this._username, 0, 4);
            this._table.Controls.Add(this._password, 0, 5);
            this._table.Controls.Add(this._type, 0, 1);
            this._table.Controls.Add(this._title, 0, 0);
            this._table.Name = "_table";
            // 
            // _type
            // 
            resources.ApplyResources(this._type, "_type");
            this._type.EditMaximumSize = new Size(380, 0);
            this._type.Name = "_type";
            // 
            // _title
            // 
            resources.ApplyResources(this._title, "_title");
            this._title.EditMaximumSize = new Size(380, 0);
            this._title.Name = "_title";
            // 
            // _host
            // 
            resources.ApplyResources(this._host, "_host");
            this._host.EditMaximumSize = new Size(380, 0);
            this._host.Name = "_host";
            // 
            // _port
            // 
            resources.ApplyResources(this._port, "_port");
            this._port.EditMaximumSize = new Size(380, 0);
            this._port.Name = "_port";
            // 
            // _username
            // 
            resources.ApplyResources(this._username, "_username");
            this._username.EditMaximumSize = new Size(380, 0);
            this._username.Name = "_username";
            // 
            // _password
            // 
            resources.ApplyResources(this._password, "_password");
            this._password.CheckEditProperties.Caption = resources.GetString("_password.CheckEditProperties.Caption");
            this._password.EditMaximumSize = new Size(380, 0);
            this._password.IsDescriptionVisible = true;
            this._password.IsPanelAutoDisabled = false;
            this._password.IsReenterPasswordEnabled = false;
            this._password.Name = "_password";
            this._password.TextEdit1Properties.UseChangedBackColor = true;
            this._password.TextEdit2Properties.UseChangedBackColor = true;
            // 
            // AccessControlConfigDetailPageView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._container);
            this.Name = "AccessControlConfigDetailPageView";
            this._container.ResumeLayout(false);
            this._container.PerformLayout();
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            ((ISupportInitialize)(this._title.TextEditProperties)).EndInit();
            ((ISupportInitialize)(this._host.TextEditProperties)).EndInit();
            ((ISupportInitialize)(this._port.TextEditProperties)).EndInit();
            ((ISupportInitialize)(this._username.TextEditProperties)).EndInit();
            ((ISupportInitialize)(this._password.CheckEditProperties)).EndInit();
            ((ISupportInitialize)(this._password.TextEdit1Properties)).EndInit();
            ((ISupportInitialize)(this._password.TextEdit2Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
