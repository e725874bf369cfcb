namespace Garvanex.Migration.Views.Devices
{
    partial class DeviceDetailView
    {
        /// <summary> 
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Обязательный метод для поддержки конструктора - не изменяйте 
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceDetailView));
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this.garvanexLabel1 = new Garvanex.Controls.Controls.GarvanexLabel();
            this.garvanexLabel2 = new Garvanex.Controls.Controls.GarvanexLabel();
            this.garvanexLabel3 = new Garvanex.Controls.Controls.GarvanexLabel();
            this.garvanexLabel4 = new Garvanex.Controls.Controls.GarvanexLabel();
            this.garvanexLabel5 = new Garvanex.Controls.Controls.GarvanexLabel();
            this.garvanexLabel6 = new Garvanex.Controls.Controls.GarvanexLabel();
            this._ipAddress = new Garvanex.Controls.Controls.GarvanexTextEdit();
            this._port = new Garvanex.Controls.Controls.GarvanexTextEdit();
            this._vendor = new Garvanex.Controls.Controls.GarvanexTextEdit();
            this._model = new Garvanex.Controls.Controls.GarvanexTextEdit();
            this._user = new Garvanex.Controls.Controls.GarvanexTextEdit();
            this._pass = new Garvanex.Controls.Controls.GarvanexTextEdit();
            this.garvanexLabel7 = new Garvanex.Controls.Controls.GarvanexLabel();
            this._title = new Garvanex.Controls.Controls.GarvanexTextEdit();
            this._scrollable = new Garvanex.Controls.Controls.GarvanexScrollableControl();
            this._detailsHeader = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
            this._line = new Garvanex.Controls.UserControls.GarvanexLine();
            this._table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ipAddress.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._port.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._vendor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._model.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._user.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._pass.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._title.Properties)).BeginInit();
            this._scrollable.SuspendLayout();
            this.SuspendLayout();

            resources.ApplyResources(this._table, "_table");
            this._table.Controls.Add(this.garvanexLabel1, 0, 1);
            this._table.Controls.Add(this.garvanexLabel2, 0, 2);
            this._table.Controls.Add(this.garvanexLabel3, 0, 3);
            this._table.Controls.Add(this.garvanexLabel4, 0, 4);
            this._table.Controls.Add(this.garvanexLabel5, 0, 5);
            this._table.Controls.Add(this.garvanexLabel6, 0, 6);
            this._table.Controls.Add(this._ipAddress, 1, 1);
            this._table.Controls.Add(this._port, 1, 2);
            this._table.Controls.Add(this._vendor, 1, 3);
            this._table.Controls.Add(this._model, 1, 4);
            this._table.Controls.Add(this._user, 1, 5);
            this._table.Controls.Add(this._pass, 1, 6);
            this._table.Controls.Add(this.garvanexLabel7, 0, 0);
            this._table.Controls.Add(this._title, 1, 0);
            this._table.Name = "_table";
            // 
            // garvanexLabel1
            // 
            this.garvanexLabel1.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultProperty;
            this.garvanexLabel1.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.EditorCaption;
            resources.ApplyResources(this.garvanexLabel1, "garvanexLabel1");
            this.garvanexLabel1.Name = "garvanexLabel1";
            // 
            // garvanexLabel2
            // 
            this.garvanexLabel2.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultProperty;
            this.garvanexLabel2.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.EditorCaption;
            resources.ApplyResources(this.garvanexLabel2, "garvanexLabel2");
            this.garvanexLabel2.Name = "garvanexLabel2";
            // 
            // garvanexLabel3
            // 
            this.garvanexLabel3.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultProperty;
            this.garvanexLabel3.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.EditorCaption;
            resources.ApplyResources(this.garvanexLabel3, "garvanexLabel3");
            this.garvanexLabel3.Name = "garvanexLabel3";
            // 
            // garvanexLabel4
            // 
            this.garvanexLabel4.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultProperty;
            this.garvanexLabel4.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.EditorCaption;
            resources.ApplyResources(this.garvanexLabel4, "garvanexLabel4");
            this.garvanexLabel4.Name = "garvanexLabel4";
            // 
            // garvanexLabel5
            // 
            this.garvanexLabel5.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultProperty;
            this.garvanexLabel5.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.EditorCaption;
            resources.ApplyResources(this.garvanexLabel5, "garvanexLabel5");
            this.garvanexLabel5.Name = "garvanexLabel5";
            // 
            // garvanexLabel6
            // 
            this.garvanexLabel6.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultProperty;
            this.garvanexLabel6.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.EditorCaption;
            resources.ApplyResources(this.garvanexLabel6, "garvanexLabel6");
            this.garvanexLabel6.Name = "garvanexLabel6";
            // 
            // _ipAddress
            // 
            this._ipAddress.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultPropertyEditor;
            this._ipAddress.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Editor;
            resources.ApplyResources(this._ipAddress, "_ipAddress");
            this._ipAddress.Name = "_ipAddress";
            this._ipAddress.Properties.ReadOnly = true;
            // 
            // _port
            // 
            this._port.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultPropertyEditor;
            this._port.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Editor;
            resources.ApplyResources(this._port, "_port");
            this._port.Name = "_port";
            this._port.Properties.ReadOnly = true;
            // 
            // _vendor
            // 
            this._vendor.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultPropertyEditor;
            this._vendor.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Editor;
            resources.ApplyResources(this._vendor, "_vendor");
            this._vendor.Name = "_vendor";
            this._vendor.Properties.ReadOnly = true;
            // 
            // _model
            // 
            this._model.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultPropertyEditor;
            this._model.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Editor;
            resources.ApplyResources(this._model, "_model");
            this._model.Name = "_model";
            this._model.Properties.ReadOnly = true;
            // 
            // _user
            // 
            this._user.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultPropertyEditor;
            this._user.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Editor;
            resources.ApplyResources(this._user, "_user");
            this._user.Name = "_user";
            this._user.Properties.ReadOnly = true;
            // 
            // _pass
            // 
            this._pass.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultPropertyEditor;
            this._pass.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Editor;
            resources.ApplyResources(this._pass, "_pass");
            this._pass.Name = "_pass";
            this._pass.Properties.ReadOnly = true;
            // 
            // garvanexLabel7
            // 
            this.garvanexLabel7.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultProperty;
            this.garvanexLabel7.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.EditorCaption;
            resources.ApplyResources(this.garvanexLabel7, "garvanexLabel7");
            this.garvanexLabel7.Name = "garvanexLabel7";
            // 
            // _title
            // 
            this._title.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultPropertyEditor;
            this._title.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Editor;
            resources.ApplyResources(this._title, "_title");
            this._title.Name = "_title";
            this._title.Properties.ReadOnly = true;
            // 
            // _scrollable
            // 
            this._scrollable.Controls.Add(this._table);
            this._scrollable.Controls.Add(this._line);
            this._scrollable.Controls.Add(this._detailsHeader);
            resources.ApplyResources(this._scrollable, "_scrollable");
            this._scrollable.Name = "_scrollable";
            this._scrollable.TabStop = false;
            // 
            // _detailsHeader
            // 
            resources.ApplyResources(this._detailsHeader, "_detailsHeader");
            this._detailsHeader.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.Heading;
            this._detailsHeader.IsFormHeader = false;
            this._detailsHeader.Name = "_detailsHeader";
            // 
            // _line
            // 
            resources.ApplyResources(this._line, "_line");
            this._line.LineWidth = 1;
            this._line.Name = "_line";
            this._line.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
            // 
            // DeviceDetailView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._scrollable);
            this.Name = "DeviceDetailView";
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ipAddress.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._port.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._vendor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._model.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._user.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._pass.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._title.Properties)).EndInit();
            this._scrollable.ResumeLayout(false);
            this._scrollable.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
        private Controls.Layouts.GarvanexTableLayoutPanel _table;
        private Controls.Controls.GarvanexLabel garvanexLabel1;
        private Controls.Controls.GarvanexLabel garvanexLabel2;
        private Controls.Controls.GarvanexLabel garvanexLabel3;
        private Controls.Controls.GarvanexLabel garvanexLabel4;
        private Controls.Controls.GarvanexLabel garvanexLabel5;
        private Controls.Controls.GarvanexLabel garvanexLabel6;
        private Controls.Controls.GarvanexTextEdit _ipAddress;
        private Controls.Controls.GarvanexTextEdit _port;
        private Controls.Controls.GarvanexTextEdit _vendor;
        private Controls.Controls.GarvanexTextEdit _model;
        private Controls.Controls.GarvanexTextEdit _user;
        private Controls.Controls.GarvanexTextEdit _pass;
        private Controls.Controls.GarvanexScrollableControl _scrollable;
        private Controls.Controls.GarvanexLabel garvanexLabel7;
        private Controls.Controls.GarvanexTextEdit _title;
        private Controls.UserControls.GarvanexViewHeaderControl _detailsHeader;
        private Controls.UserControls.GarvanexLine _line;
    }
}
