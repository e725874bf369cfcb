#pragma warning disable 1591

namespace Garvanex.Shell.Views.DetailViews.Event
{
    partial class ConditionEventDetailView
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConditionEventDetailView));
			this.Scrollable = new Garvanex.Controls.Controls.GarvanexScrollableControl();
			this.Panel = new Garvanex.Controls.Controls.GarvanexPanel();
			this.Table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
			this._source = new Garvanex.Controls.UserControls.GarvanexIconEditBox();
			this._title = new Garvanex.Controls.UserControls.GarvanexTextBox();
			this._eventType = new Garvanex.Controls.UserControls.GarvanexImageComboBox();
			this.garvanexTableLayoutPanel1 = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
			this._valueType = new Garvanex.Controls.Controls.GarvanexLookupEdit();
			this._operator = new Garvanex.Controls.Controls.GarvanexLookupEdit();
			this._variable = new Garvanex.Controls.Controls.GarvanexTextEdit();
			this._value = new Garvanex.Controls.Controls.GarvanexTextEdit();
			this._operatorLabel = new Garvanex.Controls.Controls.GarvanexLabel();
			this._valueLabel = new Garvanex.Controls.Controls.GarvanexLabel();
			this._variableLabel = new Garvanex.Controls.Controls.GarvanexLabel();
			this.garvanexLabel1 = new Garvanex.Controls.Controls.GarvanexLabel();
			this._variableDescriptionLabel = new Garvanex.Controls.Controls.GarvanexLabel();
			this._valueTypeDescriptionLabel = new Garvanex.Controls.Controls.GarvanexLabel();
			this._operatorDescriptionLabel = new Garvanex.Controls.Controls.GarvanexLabel();
			this._valueDescriptionLabel = new Garvanex.Controls.Controls.GarvanexLabel();
			this.garvanexLabel4 = new Garvanex.Controls.Controls.GarvanexLabel();
			this.Scrollable.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Panel)).BeginInit();
			this.Panel.SuspendLayout();
			this.Table.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._source.IconTextEditProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._title.TextEditProperties)).BeginInit();
			this.garvanexTableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._valueType.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._operator.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._variable.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._value.Properties)).BeginInit();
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
			this._source.IconTextEditProperties.ImageHorizontalAlignment = Garvanex.Controls.Editors.CustomIconTextEdit.ImageHorizontalAlignment.Left;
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
			this.garvanexTableLayoutPanel1.Controls.Add(this._valueType, 0, 4);
			this.garvanexTableLayoutPanel1.Controls.Add(this._operator, 0, 7);
			this.garvanexTableLayoutPanel1.Controls.Add(this._variable, 0, 1);
			this.garvanexTableLayoutPanel1.Controls.Add(this._value, 0, 10);
			this.garvanexTableLayoutPanel1.Controls.Add(this._operatorLabel, 0, 6);
			this.garvanexTableLayoutPanel1.Controls.Add(this._valueLabel, 0, 9);
			this.garvanexTableLayoutPanel1.Controls.Add(this._variableLabel, 0, 0);
			this.garvanexTableLayoutPanel1.Controls.Add(this.garvanexLabel1, 0, 3);
			this.garvanexTableLayoutPanel1.Controls.Add(this._variableDescriptionLabel, 0, 2);
			this.garvanexTableLayoutPanel1.Controls.Add(this._valueTypeDescriptionLabel, 0, 5);
			this.garvanexTableLayoutPanel1.Controls.Add(this._operatorDescriptionLabel, 0, 8);
			this.garvanexTableLayoutPanel1.Controls.Add(this._valueDescriptionLabel, 0, 11);
			this.garvanexTableLayoutPanel1.Name = "garvanexTableLayoutPanel1";
			// 
			// _valueType
			// 
			this._valueType.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.TextBox;
			this._valueType.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.EditableComboBoxControllerStyle;
			resources.ApplyResources(this._valueType, "_valueType");
			this._valueType.Name = "_valueType";
			this._valueType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
									new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("_valueType.Properties.Buttons"))))});
			// 
			// _operator
			// 
			this._operator.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.TextBox;
			this._operator.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.EditableComboBoxControllerStyle;
			resources.ApplyResources(this._operator, "_operator");
			this._operator.Name = "_operator";
			this._operator.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
									new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("_operator.Properties.Buttons"))))});
			// 
			// _variable
			// 
			this._variable.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.TextBox;
			this._variable.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.EditableComboBoxControllerStyle;
			resources.ApplyResources(this._variable, "_variable");
			this._variable.Name = "_variable";
			// 
			// _value
			// 
			this._value.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.TextBox;
			this._value.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.EditableComboBoxControllerStyle;
			resources.ApplyResources(this._value, "_value");
			this._value.Name = "_value";
			// 
			// _operatorLabel
			// 
			this._operatorLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Label;
			this._operatorLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.LabelGroupControllerStyle;
			resources.ApplyResources(this._operatorLabel, "_operatorLabel");
			this._operatorLabel.Name = "_operatorLabel";
			// 
			// _valueLabel
			// 
			this._valueLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Label;
			this._valueLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.LabelGroupControllerStyle;
			resources.ApplyResources(this._valueLabel, "_valueLabel");
			this._valueLabel.Name = "_valueLabel";
			// 
			// _variableLabel
			// 
			this._variableLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Label;
			this._variableLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.LabelGroupControllerStyle;
			resources.ApplyResources(this._variableLabel, "_variableLabel");
			this._variableLabel.Name = "_variableLabel";
			// 
			// garvanexLabel1
			// 
			this.garvanexLabel1.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Label;
			this.garvanexLabel1.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.LabelGroupControllerStyle;
			resources.ApplyResources(this.garvanexLabel1, "garvanexLabel1");
			this.garvanexLabel1.Name = "garvanexLabel1";
			// 
			// _variableDescriptionLabel
			// 
			resources.ApplyResources(this._variableDescriptionLabel, "_variableDescriptionLabel");
			this._variableDescriptionLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DescriptionLabel;
			this._variableDescriptionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.DescriptionLableControllerStyle;
			this._variableDescriptionLabel.Name = "_variableDescriptionLabel";
			// 
			// _valueTypeDescriptionLabel
			// 
			resources.ApplyResources(this._valueTypeDescriptionLabel, "_valueTypeDescriptionLabel");
			this._valueTypeDescriptionLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DescriptionLabel;
			this._valueTypeDescriptionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.DescriptionLableControllerStyle;
			this._valueTypeDescriptionLabel.Name = "_valueTypeDescriptionLabel";
			// 
			// _operatorDescriptionLabel
			// 
			resources.ApplyResources(this._operatorDescriptionLabel, "_operatorDescriptionLabel");
			this._operatorDescriptionLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DescriptionLabel;
			this._operatorDescriptionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.DescriptionLableControllerStyle;
			this._operatorDescriptionLabel.Name = "_operatorDescriptionLabel";
			// 
			// _valueDescriptionLabel
			// 
			resources.ApplyResources(this._valueDescriptionLabel, "_valueDescriptionLabel");
			this._valueDescriptionLabel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DescriptionLabel;
			this._valueDescriptionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.DescriptionLableControllerStyle;
			this._valueDescriptionLabel.Name = "_valueDescriptionLabel";
			// 
			// garvanexLabel4
			// 
			this.garvanexLabel4.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.TextBox;
			this.garvanexLabel4.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.LabelControllerStyle;
			resources.ApplyResources(this.garvanexLabel4, "garvanexLabel4");
			this.garvanexLabel4.Name = "garvanexLabel4";
			// 
			// ConditionEventDetailView
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.Scrollable);
			this.Name = "ConditionEventDetailView";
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
			((System.ComponentModel.ISupportInitialize)(this._valueType.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._operator.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._variable.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._value.Properties)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private Garvanex.Controls.Controls.GarvanexScrollableControl Scrollable;
		private Garvanex.Controls.Controls.GarvanexPanel Panel;
		private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel Table;
		private Garvanex.Controls.UserControls.GarvanexIconEditBox _source;
		private Garvanex.Controls.UserControls.GarvanexTextBox _title;
		protected Garvanex.Controls.UserControls.GarvanexImageComboBox _eventType;
		private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel garvanexTableLayoutPanel1;
		private Garvanex.Controls.Controls.GarvanexLookupEdit _valueType;
		private Garvanex.Controls.Controls.GarvanexLookupEdit _operator;
		private Garvanex.Controls.Controls.GarvanexTextEdit _variable;
		private Garvanex.Controls.Controls.GarvanexTextEdit _value;
		private Garvanex.Controls.Controls.GarvanexLabel _variableLabel;
		private Garvanex.Controls.Controls.GarvanexLabel _operatorLabel;
		private Garvanex.Controls.Controls.GarvanexLabel _valueLabel;
		private Garvanex.Controls.Controls.GarvanexLabel garvanexLabel4;
		private Garvanex.Controls.Controls.GarvanexLabel garvanexLabel1;
		private Garvanex.Controls.Controls.GarvanexLabel _variableDescriptionLabel;
		private Garvanex.Controls.Controls.GarvanexLabel _valueTypeDescriptionLabel;
		private Garvanex.Controls.Controls.GarvanexLabel _operatorDescriptionLabel;
		private Garvanex.Controls.Controls.GarvanexLabel _valueDescriptionLabel;
	}
}

#pragma warning restore 1591
