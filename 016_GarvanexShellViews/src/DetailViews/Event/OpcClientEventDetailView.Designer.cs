namespace Garvanex.Shell.Views.DetailViews.Event
{
    using Garvanex.Controls.Controls;
    using Garvanex.Controls.Editors.CustomIconTextEdit;
    using Garvanex.Controls.Helpers;
    using static Garvanex.Controls.Helpers.StyleControllers;
    using Garvanex.Controls.Layouts;
    using Garvanex.Controls.UserControls;
    using Garvanex.Data.Localization;
    using Garvanex.Infrastructure.Bindings;
    using Garvanex.Infrastructure.Extensions;
    using static CentralServer.ConditionData;
    using DevExpress.XtraEditors.Controls;
    using Properties;
    
    public class OpcClientEventDetailView : GarvanexXtraView
    {
        private System.ComponentModel.IContainer components;

        private GarvanexScrollableControl Scrollable;
        private GarvanexPanel Panel;
        private GarvanexTableLayoutPanel Table;
        private GarvanexIconEditBox _source;
        private GarvanexTextBox _title;
        protected GarvanexImageComboBox _eventType;
        private GarvanexLabel garvanexLabel4;
        private GarvanexTableLayoutPanel garvanexTableLayoutPanel1;
        private GarvanexTextBox _parameter1;
        private GarvanexLookupEditBox _operator;
        private GarvanexLookupEditBox _valueType;
        private GarvanexIconEditBox _variable;
        private GarvanexTextBox _parameter2;

        public OpcClientEventDetailView()
        {
            this.InitializeComponent();

            Ui.DefaultUi(_eventType.ImageComboBoxEdit.Properties);

            LookupHelpers.DefaultUi(this._operator.LookUpEdit.Properties);
            LookupHelpers.FormatForLookupEntry(this._operator.LookUpEdit.Properties);
            this._operator.LookUpEdit.HandleEmptyText  = true;
            this._operator.LookUpEdit.HandleNotInList  = true;

            LookupHelpers.DefaultUi(this._valueType.LookUpEdit.Properties);
            LookupHelpers.FormatForLookupEntry(this._valueType.LookUpEdit.Properties);
            this._valueType.LookUpEdit.HandleEmptyText  = true;
            this._valueType.LookUpEdit.HandleNotInList  = true;
            this._valueType.LookUpEdit.Properties.ReadOnly = true;

            this.ViewModelBinding   += this.OpcClientEventDetailView_ViewModelBinding;
            this.ViewModelUnbinding += this.OpcClientEventDetailView_ViewModelUnbinding;
        }

        //ReSharper disable once FunctionComplexityOverflow
        private void OpcClientEventDetailView_ViewModelBinding(object sender, System.EventArgs e)
        {
            var viewModel = (OpcClientEventDetailViewModel)ViewModel;

            var types = viewModel.IsNew
                ? ((EventViewModel)viewModel.ParentViewModel).KnownNewEventTypes
                : ((EventViewModel)viewModel.ParentViewModel).KnownEventTypes;

            _eventType.ImageComboBoxEdit.Properties.Items.Clear();
            foreach (var type in types)
            {
                _eventType.ImageComboBoxEdit.Properties.Items.Add(new ImageComboBoxItem(type.GetDisplayName(), type, -1));
            }

            //Event Types
            ControlBindings
                .AddBinding(this._eventType.ImageComboBoxEdit, x => x.EditValue, viewModel, x => x.EventType);
                ControlBindings.AddBinding(this._eventType.ImageComboBoxEdit, x => x.Enabled, viewModel, x => x.IsNew);
            this._eventType.ImageComboBoxEdit.Properties.NullValuePrompt = Resources.EventDetailView_BindViewModel_NullValuePrompt;

            ControlBindings.AddBinding(this._title.TextEdit, x => x.Text, viewModel, x => x.Title);

            //Source
            this.ControlBindings.AddOneWayBinding(_source.GarvanexIconTextEditButton.IconTextEdit, x => x.Text, viewModel, x => x.SourceTitle);
                ControlBindings.AddOneWayBinding(_source.GarvanexIconTextEditButton.IconTextEdit, x => x.Image, viewModel, x => x.SourceImage);
            ControlBindings.AddCommandBinding(this._source.GarvanexIconTextEditButton.SimpleButton, viewModel.ChangeTargetCommand);

            //Variable
            this.ControlBindings.AddOneWayBinding(_variable.GarvanexIconTextEditButton.IconTextEdit, x => x.Text, viewModel.VariableId, x => x.Text);
                ControlBindings.AddOneWayBinding(_variable.GarvanexIconTextEditButton.IconTextEdit, x => x.Image, viewModel.VariableId, x => x.Image);
            ControlBindings.AddCommandBinding(_variable.GarvanexIconTextEditButton.SimpleButton, viewModel, x => x.SelectVariableIdCommand);

            //Value Type
            _valueType.LookUpEdit.Properties.DataSource = viewModel.ValueTypes.ToLookupEntryList(Globals.Formatters.EnumDisplayNameFormatter);
            ControlBindings.AddBinding(_valueType.LookUpEdit, x => x.EditValue, viewModel, x => x.ValueType);

            //Operator
            _operator.LookUpEdit.Properties.DataSource = viewModel.Operators.ToLookupEntryList(Globals.Formatters.EnumDisplayNameFormatter);
            ControlBindings.AddBinding(_operator.LookUpEdit, x => x.EditValue, viewModel, x => x.Operator);

            //Parameter1
            ControlBindings
                .AddBinding(_parameter1.TextEdit, x => x.EditValue, viewModel.Parameter1, x => x.Value);
                ControlBindings.AddBinding(_parameter1.CaptionLabel, x => x.Text, viewModel.Parameter1, x => x.Caption);
                ControlBindings.AddBinding(_parameter1.DescriptionLabel, x => x.Text, viewModel.Parameter1, x => x.Description);
                ControlBindings.AddBinding(_parameter1, x => x.Visible, viewModel.Parameter1, x => x.IsVisible);

            //Parameter2
            ControlBindings
                .AddBinding(_parameter2.TextEdit, x => x.EditValue, viewModel.Parameter2, x => x.Value);
                ControlBindings.AddBinding(_parameter2.CaptionLabel, x => x.Text, viewModel.Parameter2, x => x.Caption);
                ControlBindings.AddBinding(_parameter2.DescriptionLabel, x => x.Text, viewModel.Parameter2, x => x.Description);
                ControlBindings.AddBinding(_parameter2, x => x.Visible, viewModel.Parameter2, x => x.IsVisible);
                ControlBindings.Register(new DxPropertyErrorManager(this) { DataSource = ViewModel });
        }

        private void OpcClientEventDetailView_ViewModelUnbinding(object sender, System.EventArgs e)
        {
            ControlBindings.Clear();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpcClientEventDetailView));
            this.Scrollable = new GarvanexScrollableControl();
            this.Panel = new GarvanexPanel();
            this.Table = new GarvanexTableLayoutPanel();
            this._source = new GarvanexIconEditBox();
            this._title = new GarvanexTextBox();
            this._eventType = new GarvanexImageComboBox();
            this.garvanexTableLayoutPanel1 = new GarvanexTableLayoutPanel();
            this._parameter2 = new GarvanexTextBox();
            this._parameter1 = new GarvanexTextBox();
            this._operator = new GarvanexLookupEditBox();
            this._valueType = new GarvanexLookupEditBox();
            this._variable = new GarvanexIconEditBox();
            this.garvanexLabel4 = new GarvanexLabel();
            this.Scrollable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Panel)).BeginInit();
            this.Panel.SuspendLayout();
            this.Table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._source.IconTextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._title.TextEditProperties)).BeginInit();
            this.garvanexTableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._parameter2.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._parameter1.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._variable.IconTextEditProperties)).BeginInit();
            this.SuspendLayout();
            // 
            // Scrollable
            // 
            this.Scrollable.Controls.Add(this.Panel);
            resources.ApplyResources(this.Scrollable, "Scrollable");
            this.Scrollable.Name = "Scrollable";
            this.Scrollable.TabStop = false;
            // 
            // Panel
            // 
            resources.ApplyResources(this.Panel, "Panel");
            this.Panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.Panel.ContentImageOffset = new System.Drawing.Point(0, 0);
            this.Panel.Controls.Add(this.Table);
            this.Panel.Name = "Panel";
            // 
            // Table
            // 
            resources.ApplyResources(this.Table, "Table");
            this.Table.Controls.Add(this._source, 0, 2);
            this.Table.Controls.Add(this._title, 0, 1);
            this.Table.Controls.Add(this._eventType, 0, 0);
            this.Table.Controls.Add(this.garvanexTableLayoutPanel1, 0, 4);
            this.Table.Controls.Add(this.garvanexLabel4, 0, 3);
            this.Table.Name = "Table";
            // 
            // _source
            // 
            resources.ApplyResources(this._source, "_source");
            this._source.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._source.IconTextEditButtonMaximumSize = new System.Drawing.Size(0, 0);
            this._source.IconTextEditProperties.Image = null;
            this._source.IconTextEditProperties.ImageHorizontalAlignment = ImageHorizontalAlignment.Left;
            this._source.IconTextEditProperties.ReadOnly = true;
            this._source.IsButtonVisible = true;
            this._source.Name = "_source";
            // 
            // _title
            // 
            resources.ApplyResources(this._title, "_title");
            this._title.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._title.Name = "_title";
            // 
            // _eventType
            // 
            resources.ApplyResources(this._eventType, "_eventType");
            this._eventType.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._eventType.Name = "_eventType";
            // 
            // garvanexTableLayoutPanel1
            // 
            resources.ApplyResources(this.garvanexTableLayoutPanel1, "garvanexTableLayoutPanel1");
            this.garvanexTableLayoutPanel1.Controls.Add(this._parameter2, 0, 4);
            this.garvanexTableLayoutPanel1.Controls.Add(this._parameter1, 0, 3);
            this.garvanexTableLayoutPanel1.Controls.Add(this._operator, 0, 2);
            this.garvanexTableLayoutPanel1.Controls.Add(this._valueType, 0, 1);
            this.garvanexTableLayoutPanel1.Controls.Add(this._variable, 0, 0);
            this.garvanexTableLayoutPanel1.Name = "garvanexTableLayoutPanel1";
            // 
            // _parameter2
            // 
            resources.ApplyResources(this._parameter2, "_parameter2");
            this._parameter2.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._parameter2.Name = "_parameter2";
            // 
            // _parameter1
            // 
            resources.ApplyResources(this._parameter1, "_parameter1");
            this._parameter1.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._parameter1.Name = "_parameter1";
            // 
            // _operator
            // 
            resources.ApplyResources(this._operator, "_operator");
            this._operator.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._operator.Name = "_operator";
            // 
            // _valueType
            // 
            resources.ApplyResources(this._valueType, "_valueType");
            this._valueType.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._valueType.Name = "_valueType";
            // 
            // _variable
            // 
            resources.ApplyResources(this._variable, "_variable");
            this._variable.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._variable.IconTextEditButtonMaximumSize = new System.Drawing.Size(0, 0);
            this._variable.IconTextEditProperties.Image = null;
            this._variable.IconTextEditProperties.ImageHorizontalAlignment = ImageHorizontalAlignment.Left;
            this._variable.IconTextEditProperties.ReadOnly = true;
            this._variable.IsButtonVisible = true;
            this._variable.Name = "_variable";
            // 
            // garvanexLabel4
            // 
            this.garvanexLabel4.GarvanexControlProperties.ControlStyle = ControlStyleKind.LabelSubtitle;
            this.garvanexLabel4.GarvanexControlProperties.UiStyleConrtollerStyle = Style.Caption;
            resources.ApplyResources(this.garvanexLabel4, "garvanexLabel4");
            this.garvanexLabel4.Name = "garvanexLabel4";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Scrollable);
            this.Name = "OpcClientEventDetailView";
            this.Scrollable.ResumeLayout(false);
            this.Scrollable.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Panel)).EndInit();
            this.Panel.ResumeLayout(false);
            this.Panel.PerformLayout();
            this.Table.ResumeLayout(false);
            this.Table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._source.IconTextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._title.TextEditProperties)).EndInit();
            this.garvanexTableLayoutPanel1.ResumeLayout(false);
            this.garvanexTableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._parameter2.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._parameter1.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._variable.IconTextEditProperties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
