/*
 * A detail page that edits three settings, each in a text box: title, host and port. The text
 * boxes sit in a table below a header, inside a scrolling container. When a view model is bound,
 * the page reads the actual config view model from its page view model's ParentViewModel. It then
 * ties each editor's EditValue to the matching property, stores each editor's caption under that
 * property's name, and registers an error manager on the same view model. Unbinding clears the
 * control bindings again.
 */
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;
using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Forms;

namespace Garvanex.Shell.Views.DetailViews.BolidOrionConfig
{
    public class BolidOrionConfigDetailPageView : GarvanexXtraView
    {
        // Fields
        private IContainer components;
        /// <summary>
        /// Scrolling host that holds both the header and the table of editors.
        /// </summary>
        private GarvanexScrollableControl _container;
        private Garvanex.Controls.UserControls.GarvanexTextBox _host;
        private Garvanex.Controls.UserControls.GarvanexTextBox _port;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
        private Garvanex.Controls.UserControls.GarvanexTextBox _title;
        /// <summary>
        /// View header control.
        /// </summary>
        public Garvanex.Controls.UserControls.GarvanexViewHeaderControl Header;

        // Methods
        /// <summary>Constructor.</summary>
        public BolidOrionConfigDetailPageView()
        {
            // Layout is built first, so the text boxes exist before the binding handler reaches
            // their TextEdit members.
            this.InitializeComponent();
            base.ViewModelType = typeof(GarvanexPageViewModel);
            this.ViewModelBinding += new EventHandler(this.OnViewModelBinding);
            this.ViewModelUnbinding += new EventHandler(this.ReportDetailPageView_ViewModelUnbinding);
        }

        private void OnViewModelBinding(object sender, EventArgs e)
        {
            // Expects ViewModel to be a GarvanexPageViewModel whose ParentViewModel is a
            // BolidOrionConfigViewModel; either cast failing throws InvalidCastException, and a
            // null parent makes the FieldNames lines below throw.
            BolidOrionConfigViewModel viewModel = (BolidOrionConfigViewModel) ((GarvanexPageViewModel) base.ViewModel).ParentViewModel;
            // OnPropertyChanged pushes each edit into the view model as it happens, not only when
            // focus leaves the editor.
            base.ControlBindings.AddBinding<GarvanexTextEdit, object, BolidOrionConfigViewModel, string>(this._title.TextEdit, (Expression<Func<GarvanexTextEdit, object>>) (x => x.EditValue), viewModel, (Expression<Func<BolidOrionConfigViewModel, string>>) (x => x.Title), DataSourceUpdateMode.OnPropertyChanged);
            base.ControlBindings.AddBinding<GarvanexTextEdit, object, BolidOrionConfigViewModel, string>(this._host.TextEdit, (Expression<Func<GarvanexTextEdit, object>>) (x => x.EditValue), viewModel, (Expression<Func<BolidOrionConfigViewModel, string>>) (x => x.Host), DataSourceUpdateMode.OnPropertyChanged);
            // The editor's EditValue is an object while Port is an int.
            base.ControlBindings.AddBinding<GarvanexTextEdit, object, BolidOrionConfigViewModel, int>(this._port.TextEdit, (Expression<Func<GarvanexTextEdit, object>>) (x => x.EditValue), viewModel, (Expression<Func<BolidOrionConfigViewModel, int>>) (x => x.Port), DataSourceUpdateMode.OnPropertyChanged);
            // The key is the property name taken from the lambda, here "Title", and the value is
            // the caption shown beside the editor.
            viewModel.FieldNames[ReflectionHelpers.GetPropertyName<BolidOrionConfigViewModel, string>((Expression<Func<BolidOrionConfigViewModel, string>>) (x => x.Title))] = this._title.Caption;
            viewModel.FieldNames[ReflectionHelpers.GetPropertyName<BolidOrionConfigViewModel, string>((Expression<Func<BolidOrionConfigViewModel, string>>) (x => x.Host))] = this._host.Caption;
            viewModel.FieldNames[ReflectionHelpers.GetPropertyName<BolidOrionConfigViewModel, int>((Expression<Func<BolidOrionConfigViewModel, int>>) (x => x.Port))] = this._port.Caption;
            // Registered after the three bindings, with the same view model as its DataSource.
            base.ControlBindings.Register(new DxPropertyErrorManager(this) { DataSource = viewModel });
        }

        private void ReportDetailPageView_ViewModelUnbinding(object sender, EventArgs e)
        {
            // Empties the ControlBindings that OnViewModelBinding fills, so a later binding starts
            // from nothing.
            base.ControlBindings.Clear();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Grid rows 0, 1 and 2 hold title, host and port, each editor capped at 380 pixels wide.
        /// The Suspend/BeginInit calls wrap all property assignments and are matched by
        /// Resume/EndInit at the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(BolidOrionConfigDetailPageView));
            this.Header = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
            this._container = new Garvanex.Controls.Controls.GarvanexScrollableControl();
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._host = new Garvanex.Controls.UserControls.GarvanexTextBox();
            this._title = new Garvanex.Controls.UserControls.GarvanexTextBox();
            this._port = new Garvanex.Controls.UserControls.GarvanexTextBox();
            this._container.SuspendLayout();
            this._table.SuspendLayout();
            this._host.TextEditProperties.BeginInit();
            this._title.TextEditProperties.BeginInit();
            this._port.TextEditProperties.BeginInit();
            this.SuspendLayout();
            componentResourceManager.ApplyResources(this.Header, "Header");
            componentResourceManager.ApplyResources(this.Header.ControlPanel, "Header.Panel");
            this.Header.ControlPanel.Name = "Panel";
            this.Header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.Normal;
            this.Header.IsFormHeader = true;
            this.Header.Name = "Header";
            this._container.Control = this._table;
            this._container.ControlDockStyle = System.Windows.Forms.DockStyle.Top;
            this._container.Controls.Add(this._table);
            this._container.Controls.Add(this.Header);
            componentResourceManager.ApplyResources(this._container, "_container");
            this._container.Name = "_container";
            this._container.TabStop = false;
            componentResourceManager.ApplyResources(this._table, "_table");
            this._table.BackColor = System.Drawing.Color.Transparent;
            this._table.Controls.Add(this._host, 0, 1);
            this._table.Controls.Add(this._port, 0, 2);
            this._table.Controls.Add(this._title, 0, 0);
            this._table.Name = "_table";
            componentResourceManager.ApplyResources(this._host, "_host");
            this._host.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._host.Name = "_host";
            componentResourceManager.ApplyResources(this._title, "_title");
            this._title.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._title.Name = "_title";
            componentResourceManager.ApplyResources(this._port, "_port");
            this._port.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._port.Name = "_port";
            componentResourceManager.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._container);
            this.Name = "BolidOrionConfigDetailPageView";
            this._container.ResumeLayout(false);
            this._container.PerformLayout();
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            this._host.TextEditProperties.EndInit();
            this._title.TextEditProperties.EndInit();
            this._port.TextEditProperties.EndInit();
            this.ResumeLayout(false);
        }
    }
}
