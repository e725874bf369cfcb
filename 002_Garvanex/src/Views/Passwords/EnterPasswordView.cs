/*
 * Windows Forms view for the password-entry dialog. It has a header, a scrollable one-column table
 * holding a masked text box, and a footer with OK and Cancel buttons. When a view model is bound,
 * the header follows Heading and the text box writes to Pass.Value. The description line under the
 * box is shown only while Pass.Description is non-null. Unbinding clears what the binding handler
 * added.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Views.Passwords
{
	public class EnterPasswordView : GarvanexXtraView, IDialogView
	{

		private IContainer components;
		private GarvanexViewHeaderControl _header;
		private GarvanexViewFooterControl _footer;
		private GarvanexScrollableControl _container;
		protected GarvanexFlowLayoutPanel RightCommandPanel;
		protected GarvanexSimpleButton _cancelButton;
		protected GarvanexSimpleButton _okButton;
		private GarvanexTableLayoutPanel _table;
		private GarvanexTextBox _pass;







		public EnterPasswordView()
		{
			InitializeComponent();

			// The binding handler casts ViewModel to this type without checking.
			ViewModelType = typeof (EnterPasswordDialogViewModel);
			ViewModelBinding += SetPasswordView_ViewModelBinding;
			ViewModelUnbinding += SetPasswordView_ViewModelUnbinding;
		}

		public IDialogViewModel DialogViewModel => ViewModel as IDialogViewModel;
		/// <summary>
		/// Both buttons are exposed through IDialogView so the dialog host can reach them.
		/// </summary>
		public IButtonControl AcceptButton => _okButton;
		public IButtonControl CancelButton => _cancelButton;






		private void SetPasswordView_ViewModelBinding(object sender, EventArgs e)
		{
			var vm = (EnterPasswordDialogViewModel)ViewModel;

			ControlBindings.AddOneWayBinding(_header, x => x.Text, vm, x => x.Heading);
			// OnPropertyChanged pushes every keystroke into the view model instead of waiting for
			// focus to leave, so OK always validates the current text.
			ControlBindings.AddBinding(_pass.TextEdit, x => x.EditValue, vm, x => x.Pass.Value, DataSourceUpdateMode.OnPropertyChanged);
			// Visibility is derived from the same value: null hides the description line, and any
			// string shows it.
			ControlBindings.AddOneWayBinding(_pass, x => x.IsDescriptionVisible, vm, x => x.Pass.Description, x => x != null);
			ControlBindings.AddOneWayBinding(_pass, x => x.Description, vm, x => x.Pass.Description);

			ControlBindings.AddCommandBinding(_okButton, vm.OkCommand);
			ControlBindings.AddCommandBinding(_cancelButton, vm.CancelCommand);

			// Registers the text box caption as the display name of the Pass value property, keyed
			// by that property's name.
			vm.Pass.FieldNames[ReflectionHelpers.GetPropertyName((BaseProperty x) => x.Value)] = _pass.Caption;
			// Both helpers use the view model as their data source, so its property and validation
			// errors surface in this view.
			ControlBindings.Register(new DxPropertyErrorManager(this) { DataSource = ViewModel });
			ControlBindings.Register(new ValidationErrorUiInformer(this) { DataSource = ViewModel });
		}

		private void SetPasswordView_ViewModelUnbinding(object sender, EventArgs e)
		{
			// Drops the bindings added in the binding handler so the controls stop following this
			// view model.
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

		/// <summary>
		/// Designer layout. With the RightToLeft flow, the first button added (Cancel) sits at the
		/// right edge, x 265, and OK sits left of it at x 155. UseSystemPasswordChar masks the
		/// typed text.
		/// </summary>
		private void InitializeComponent()
		{
			this._header = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
			this._footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
			this.RightCommandPanel = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
			this._cancelButton = new Garvanex.Controls.Controls.GarvanexSimpleButton();
			this._okButton = new Garvanex.Controls.Controls.GarvanexSimpleButton();
			this._container = new Garvanex.Controls.Controls.GarvanexScrollableControl();
			this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
			this._pass = new Garvanex.Controls.UserControls.GarvanexTextBox();
			this._footer.Panel.SuspendLayout();
			this._footer.SuspendLayout();
			this.RightCommandPanel.SuspendLayout();
			this._container.SuspendLayout();
			this._table.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._pass.TextEditProperties)).BeginInit();
			this.SuspendLayout();
			// 
			// _header
			// 
			this._header.AutoSize = true;
			this._header.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			// 
			// _header.Panel
			// 
			this._header.ControlPanel.AutoSize = true;
			this._header.ControlPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._header.ControlPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._header.ControlPanel.Location = new System.Drawing.Point(0, 0);
			this._header.ControlPanel.Margin = new System.Windows.Forms.Padding(0);
			this._header.ControlPanel.MinimumSize = new System.Drawing.Size(10, 0);
			this._header.ControlPanel.Name = "Panel";
			this._header.ControlPanel.Size = new System.Drawing.Size(10, 30);
			this._header.ControlPanel.TabIndex = 17;
			this._header.Dock = System.Windows.Forms.DockStyle.Top;
			this._header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.StripeHeading;
			this._header.IsFormHeader = true;
			this._header.Location = new System.Drawing.Point(0, 0);
			this._header.Margin = new System.Windows.Forms.Padding(0);
			this._header.Name = "_header";
			this._header.Size = new System.Drawing.Size(400, 56);
			this._header.TabIndex = 0;
			this._header.Text = "Enter password";
			// 
			// _footer
			// 
			this._footer.AutoSize = true;
			this._footer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._footer.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._footer.Location = new System.Drawing.Point(0, 136);
			this._footer.Name = "_footer";
			// 
			// _footer.Panel
			// 
			this._footer.Panel.AutoSize = true;
			this._footer.Panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._footer.Panel.BackColor = System.Drawing.Color.WhiteSmoke;
			this._footer.Panel.Controls.Add(this.RightCommandPanel);
			this._footer.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._footer.Panel.Location = new System.Drawing.Point(0, 1);
			this._footer.Panel.Margin = new System.Windows.Forms.Padding(0);
			this._footer.Panel.Name = "Panel";
			this._footer.Panel.Size = new System.Drawing.Size(400, 60);
			this._footer.Panel.TabIndex = 1;
			this._footer.Size = new System.Drawing.Size(400, 61);
			this._footer.TabIndex = 1;
			// 
			// RightCommandPanel
			// 
			this.RightCommandPanel.AutoSize = true;
			this.RightCommandPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.RightCommandPanel.Controls.Add(this._cancelButton);
			this.RightCommandPanel.Controls.Add(this._okButton);
			this.RightCommandPanel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelStyle1;
			this.RightCommandPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.RightCommandPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this.RightCommandPanel.Location = new System.Drawing.Point(0, 0);
			this.RightCommandPanel.Margin = new System.Windows.Forms.Padding(0);
			this.RightCommandPanel.Name = "RightCommandPanel";
			this.RightCommandPanel.Padding = new System.Windows.Forms.Padding(15, 10, 15, 10);
			this.RightCommandPanel.Size = new System.Drawing.Size(400, 60);
			this.RightCommandPanel.TabIndex = 0;
			this.RightCommandPanel.WrapContents = false;
			// 
			// _cancelButton
			// 
			this._cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this._cancelButton.AutoSize = true;
			this._cancelButton.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelOkCancelButtonStyle;
			this._cancelButton.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
			this._cancelButton.Location = new System.Drawing.Point(265, 15);
			this._cancelButton.Margin = new System.Windows.Forms.Padding(5);
			this._cancelButton.MinimumSize = new System.Drawing.Size(100, 30);
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
			this._cancelButton.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
			this._cancelButton.Size = new System.Drawing.Size(100, 30);
			this._cancelButton.TabIndex = 1;
			this._cancelButton.Text = "Cancel";
			// 
			// _okButton
			// 
			this._okButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this._okButton.AutoSize = true;
			this._okButton.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelOkCancelButtonStyle;
			this._okButton.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
			this._okButton.Location = new System.Drawing.Point(155, 15);
			this._okButton.Margin = new System.Windows.Forms.Padding(5);
			this._okButton.MinimumSize = new System.Drawing.Size(100, 30);
			this._okButton.Name = "_okButton";
			this._okButton.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
			this._okButton.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
			this._okButton.Size = new System.Drawing.Size(100, 30);
			this._okButton.TabIndex = 0;
			this._okButton.Text = "OK";
			// 
			// _container
			// 
			this._container.AutoSize = true;
			this._container.Control = this._table;
			this._container.ControlDockStyle = System.Windows.Forms.DockStyle.Fill;
			this._container.Controls.Add(this._table);
			this._container.Dock = System.Windows.Forms.DockStyle.Fill;
			this._container.Location = new System.Drawing.Point(0, 56);
			this._container.Margin = new System.Windows.Forms.Padding(0);
			this._container.Name = "_container";
			this._container.Size = new System.Drawing.Size(400, 80);
			this._container.TabIndex = 2;
			this._container.TabStop = false;
			// 
			// _table
			// 
			this._table.AutoSize = true;
			this._table.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._table.ColumnCount = 1;
			this._table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._table.Controls.Add(this._pass, 0, 0);
			this._table.Dock = System.Windows.Forms.DockStyle.Fill;
			this._table.Location = new System.Drawing.Point(0, 0);
			this._table.Margin = new System.Windows.Forms.Padding(0);
			this._table.MinimumSize = new System.Drawing.Size(400, 0);
			this._table.Name = "_table";
			this._table.Padding = new System.Windows.Forms.Padding(5);
			this._table.RowCount = 1;
			this._table.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this._table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this._table.Size = new System.Drawing.Size(400, 80);
			this._table.TabIndex = 0;
			// 
			// _pass
			// 
			this._pass.AutoSize = true;
			this._pass.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._pass.Caption = "Password";
			this._pass.Description = "Enter password";
			this._pass.Dock = System.Windows.Forms.DockStyle.Top;
			this._pass.EditMaximumSize = new System.Drawing.Size(380, 0);
			this._pass.IsDescriptionVisible = false;
			this._pass.Location = new System.Drawing.Point(10, 10);
			this._pass.Margin = new System.Windows.Forms.Padding(5);
			this._pass.Name = "_pass";
			this._pass.Size = new System.Drawing.Size(380, 60);
			this._pass.TabIndex = 0;
			this._pass.TextEditProperties.AutoHeight = false;
			this._pass.TextEditProperties.NullValuePrompt = "Password";
			this._pass.TextEditProperties.NullValuePromptShowForEmptyValue = true;
			this._pass.TextEditProperties.UseSystemPasswordChar = true;
			// 
			// EnterPasswordView
			// 
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this._container);
			this.Controls.Add(this._footer);
			this.Controls.Add(this._header);
			this.Name = "EnterPasswordView";
			this.Size = new System.Drawing.Size(400, 197);
			this._footer.Panel.ResumeLayout(false);
			this._footer.Panel.PerformLayout();
			this._footer.ResumeLayout(false);
			this._footer.PerformLayout();
			this.RightCommandPanel.ResumeLayout(false);
			this.RightCommandPanel.PerformLayout();
			this._container.ResumeLayout(false);
			this._container.PerformLayout();
			this._table.ResumeLayout(false);
			this._table.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._pass.TextEditProperties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
