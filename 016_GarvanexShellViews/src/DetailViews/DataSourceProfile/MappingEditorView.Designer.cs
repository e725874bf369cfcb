using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;

namespace Garvanex.Shell.Views.DetailViews.DataSourceProfile
{
	partial class MappingEditorView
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MappingEditorView));
			this._leftActionLayout = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
			this._caption = new Garvanex.Controls.Controls.GarvanexLabel();
			this.garvanexLine1 = new Garvanex.Controls.UserControls.GarvanexLine();
			this._scrollable = new Garvanex.Controls.Controls.GarvanexScrollableControl();
			this._innerTableLayout = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
			this._isCaseSensitive = new Garvanex.Controls.UserControls.GarvanexCheckBox();
			this._type = new Garvanex.Controls.UserControls.GarvanexTextBox();
			this._name = new Garvanex.Controls.UserControls.GarvanexTextBox();
			this._expressionWrapper = new Garvanex.Controls.UserControls.GarvanexWrapper();
			this._expression = new Garvanex.Controls.Controls.GarvanexMemoEdit();
			this._isRegExp = new Garvanex.Controls.UserControls.GarvanexCheckBox();
			this._botomLine = new Garvanex.Controls.UserControls.GarvanexLine();
			this._commandFlowLayout = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
			this._apply = new Garvanex.Controls.Controls.GarvanexSimpleButton();
			this._cancel = new Garvanex.Controls.Controls.GarvanexSimpleButton();
			this._leftActionLayout.SuspendLayout();
			this._scrollable.SuspendLayout();
			this._innerTableLayout.SuspendLayout();
			this._expressionWrapper.Panel.SuspendLayout();
			this._expressionWrapper.SuspendLayout();
			this._commandFlowLayout.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._isCaseSensitive.CheckEditProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._type.TextEditProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._name.TextEditProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._expression.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._isRegExp.CheckEditProperties)).BeginInit();
			this.SuspendLayout();
			// 
			// _leftActionLayout
			// 
			resources.ApplyResources(this._leftActionLayout, "_leftActionLayout");
			this._leftActionLayout.Controls.Add(this._caption);
			this._leftActionLayout.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.PopupButtonPanel;
			this._leftActionLayout.Name = "_leftActionLayout";
			// 
			// _caption
			// 
			this._caption.AutoEllipsis = true;
			resources.ApplyResources(this._caption, "_caption");
			this._caption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.LightText;
			this._caption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.PanelBackgound;
			this._caption.Name = "_caption";
			// 
			// garvanexLine1
			// 
			resources.ApplyResources(this.garvanexLine1, "garvanexLine1");
			this.garvanexLine1.LineWidth = 1;
			this.garvanexLine1.Name = "garvanexLine1";
			this.garvanexLine1.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
			// 
			// _scrollable
			// 
			this._scrollable.Controls.Add(this._innerTableLayout);
			resources.ApplyResources(this._scrollable, "_scrollable");
			this._scrollable.Name = "_scrollable";
			this._scrollable.TabStop = false;
			// 
			// _innerTableLayout
			// 
			resources.ApplyResources(this._innerTableLayout, "_innerTableLayout");
			this._innerTableLayout.Controls.Add(this._isCaseSensitive, 0, 4);
			this._innerTableLayout.Controls.Add(this._type, 0, 0);
			this._innerTableLayout.Controls.Add(this._name, 0, 1);
			this._innerTableLayout.Controls.Add(this._expressionWrapper, 0, 2);
			this._innerTableLayout.Controls.Add(this._isRegExp, 0, 3);
			this._innerTableLayout.Name = "_innerTableLayout";
			// 
			// _isCaseSensitive
			// 
			this._isCaseSensitive.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_isCaseSensitive.Appearance.BackColor")));
			this._isCaseSensitive.Appearance.Options.UseBackColor = true;
			resources.ApplyResources(this._isCaseSensitive, "_isCaseSensitive");
			this._isCaseSensitive.Checked = false;
			this._isCaseSensitive.CheckEditProperties.AutoHeight = ((bool)(resources.GetObject("_isCaseSensitive.CheckEditProperties.AutoHeight")));
			this._isCaseSensitive.CheckEditProperties.AutoWidth = true;
			this._isCaseSensitive.CheckEditProperties.Caption = resources.GetString("_isCaseSensitive.CheckEditProperties.Caption");
			this._isCaseSensitive.CheckEditProperties.FullFocusRect = true;
			this._isCaseSensitive.CheckEditProperties.UseChangedBackColor = true;
			this._isCaseSensitive.CheckStyle = ~DevExpress.XtraEditors.Controls.CheckStyles.Style1;
			this._isCaseSensitive.IsDescriptionVisible = true;
			this._isCaseSensitive.Name = "_isCaseSensitive";
			// 
			// _type
			// 
			resources.ApplyResources(this._type, "_type");
			this._type.EditMaximumSize = new System.Drawing.Size(0, 0);
			this._type.Name = "_type";
			this._type.TextEditProperties.UseChangedBackColor = true;
			// 
			// _name
			// 
			resources.ApplyResources(this._name, "_name");
			this._name.EditMaximumSize = new System.Drawing.Size(0, 0);
			this._name.Name = "_name";
			this._name.TextEditProperties.UseChangedBackColor = true;
			// 
			// _expressionWrapper
			// 
			resources.ApplyResources(this._expressionWrapper, "_expressionWrapper");
			this._expressionWrapper.Name = "_expressionWrapper";
			// 
			// _expressionWrapper.Panel
			// 
			resources.ApplyResources(this._expressionWrapper.Panel, "_expressionWrapper.Panel");
			this._expressionWrapper.Panel.Controls.Add(this._expression);
			this._expressionWrapper.Panel.Name = "Panel";
			// 
			// _expression
			// 
			this._expression.CausesValidation = false;
			this._expression.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.TextEditBackland;
			this._expression.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.TextEditBacklandNonCalculated;
			resources.ApplyResources(this._expression, "_expression");
			this._expression.Name = "_expression";
			this._expression.Properties.PreferredHeightLinesCount = 2;
			this._expression.Properties.UseChangedBackColor = true;
			// 
			// _isRegExp
			// 
			this._isRegExp.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_isRegExp.Appearance.BackColor")));
			this._isRegExp.Appearance.Options.UseBackColor = true;
			resources.ApplyResources(this._isRegExp, "_isRegExp");
			this._isRegExp.Checked = false;
			this._isRegExp.CheckEditProperties.AutoHeight = ((bool)(resources.GetObject("_isRegExp.CheckEditProperties.AutoHeight")));
			this._isRegExp.CheckEditProperties.AutoWidth = true;
			this._isRegExp.CheckEditProperties.Caption = resources.GetString("_isRegExp.CheckEditProperties.Caption");
			this._isRegExp.CheckEditProperties.FullFocusRect = true;
			this._isRegExp.CheckEditProperties.UseChangedBackColor = true;
			this._isRegExp.CheckStyle = ~DevExpress.XtraEditors.Controls.CheckStyles.Style1;
			this._isRegExp.IsDescriptionVisible = true;
			this._isRegExp.Name = "_isRegExp";
			// 
			// _botomLine
			// 
			resources.ApplyResources(this._botomLine, "_botomLine");
			this._botomLine.LineWidth = 1;
			this._botomLine.Name = "_botomLine";
			this._botomLine.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
			// 
			// _commandFlowLayout
			// 
			resources.ApplyResources(this._commandFlowLayout, "_commandFlowLayout");
			this._commandFlowLayout.Controls.Add(this._apply);
			this._commandFlowLayout.Controls.Add(this._cancel);
			this._commandFlowLayout.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.PopupButtonPanel;
			this._commandFlowLayout.Name = "_commandFlowLayout";
			// 
			// _apply
			// 
			resources.ApplyResources(this._apply, "_apply");
			this._apply.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Button;
			this._apply.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.PopupButton;
			this._apply.Name = "_apply";
			this._apply.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
			// 
			// _cancel
			// 
			resources.ApplyResources(this._cancel, "_cancel");
			this._cancel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Button;
			this._cancel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.PopupButton;
			this._cancel.Name = "_cancel";
			this._cancel.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
			// 
			// MappingEditorView
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._scrollable);
			this.Controls.Add(this._botomLine);
			this.Controls.Add(this._commandFlowLayout);
			this.Controls.Add(this.garvanexLine1);
			this.Controls.Add(this._leftActionLayout);
			this.Name = "MappingEditorView";
			this._leftActionLayout.ResumeLayout(false);
			this._scrollable.ResumeLayout(false);
			this._scrollable.PerformLayout();
			this._innerTableLayout.ResumeLayout(false);
			this._innerTableLayout.PerformLayout();
			this._expressionWrapper.Panel.ResumeLayout(false);
			this._expressionWrapper.ResumeLayout(false);
			this._expressionWrapper.PerformLayout();
			this._commandFlowLayout.ResumeLayout(false);
			this._commandFlowLayout.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._isCaseSensitive.CheckEditProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._type.TextEditProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._name.TextEditProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._expression.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._isRegExp.CheckEditProperties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private GarvanexFlowLayoutPanel _leftActionLayout;
		private GarvanexLabel _caption;
		private GarvanexLine garvanexLine1;
		private GarvanexScrollableControl _scrollable;
		private GarvanexTableLayoutPanel _innerTableLayout;
		private GarvanexTextBox _type;
		private GarvanexFlowLayoutPanel _commandFlowLayout;
		private GarvanexSimpleButton _apply;
		private GarvanexSimpleButton _cancel;
		private GarvanexLine _botomLine;
		private GarvanexTextBox _name;
		private GarvanexWrapper _expressionWrapper;
		private GarvanexCheckBox _isCaseSensitive;
		private GarvanexMemoEdit _expression;
		private GarvanexCheckBox _isRegExp;

	}
}
