using Garvanex.Controls.Controls;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Views.Passwords
{
    partial class SetPasswordView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private GarvanexViewHeaderControl _header;
        private GarvanexViewFooterControl _footer;
        private GarvanexScrollableControl _container;
        protected GarvanexFlowLayoutPanel RightCommandPanel;
        protected GarvanexSimpleButton _cancelButton;
        protected GarvanexSimpleButton _okButton;
        private GarvanexTableLayoutPanel _table;
        private GarvanexTextBox _pass2;
        private GarvanexTextBox _pass1;
        private GarvanexTextBox _pass;
        private GarvanexTextBox _hint;
        private GarvanexLabel _description;
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            _header = new GarvanexViewHeaderControl();
            _footer = new GarvanexViewFooterControl();
            RightCommandPanel = new GarvanexFlowLayoutPanel();
            _cancelButton = new GarvanexSimpleButton();
            _okButton = new GarvanexSimpleButton();
            _container = new GarvanexScrollableControl();
            _table = new GarvanexTableLayoutPanel();
            _hint = new GarvanexTextBox();
            _pass2 = new GarvanexTextBox();
            _pass1 = new GarvanexTextBox();
            _pass = new GarvanexTextBox();
            _description = new GarvanexLabel();
            _footer.Panel.SuspendLayout();
            _footer.SuspendLayout();
            RightCommandPanel.SuspendLayout();
            _container.SuspendLayout();
            _table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_hint.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_pass2.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_pass1.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_pass.TextEditProperties)).BeginInit();
            SuspendLayout();
            // 
            // _header
            // 
            _header.AutoSize = true;
            _header.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            // 
            // _header.ControlPanel
            // 
            _header.ControlPanel.AutoSize = true;
            _header.ControlPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _header.ControlPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            _header.ControlPanel.Location = new System.Drawing.Point(0, 0);
            _header.ControlPanel.Margin = new System.Windows.Forms.Padding(0);
            _header.ControlPanel.MinimumSize = new System.Drawing.Size(10, 0);
            _header.ControlPanel.Name = "Panel";
            _header.ControlPanel.Size = new System.Drawing.Size(10, 30);
            _header.ControlPanel.TabIndex = 17;
            _header.Dock = System.Windows.Forms.DockStyle.Top;
            _header.HeaderMode = GarvanexViewHeaderControl.ViewHeaderControlMode.StripeHeading;
            _header.IsFormHeader = true;
            _header.Location = new System.Drawing.Point(0, 0);
            _header.Margin = new System.Windows.Forms.Padding(0);
            _header.Name = "_header";
            _header.Size = new System.Drawing.Size(400, 56);
            _header.TabIndex = 0;
            _header.Text = "Set password";
            // 
            // _footer
            // 
            _footer.AutoSize = true;
            _footer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _footer.Dock = System.Windows.Forms.DockStyle.Bottom;
            _footer.Location = new System.Drawing.Point(0, 369);
            _footer.Name = "_footer";
            // 
            // _footer.Panel
            // 
            _footer.Panel.AutoSize = true;
            _footer.Panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _footer.Panel.BackColor = System.Drawing.Color.WhiteSmoke;
            _footer.Panel.Controls.Add(RightCommandPanel);
            _footer.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            _footer.Panel.Location = new System.Drawing.Point(0, 1);
            _footer.Panel.Margin = new System.Windows.Forms.Padding(0);
            _footer.Panel.Name = "Panel";
            _footer.Panel.Size = new System.Drawing.Size(400, 60);
            _footer.Panel.TabIndex = 1;
            _footer.Size = new System.Drawing.Size(400, 61);
            _footer.TabIndex = 1;
            // 
            // RightCommandPanel
            // 
            RightCommandPanel.AutoSize = true;
            RightCommandPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            RightCommandPanel.Controls.Add(_cancelButton);
            RightCommandPanel.Controls.Add(_okButton);
            RightCommandPanel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelStyle1;
            RightCommandPanel.Dock = System.Windows.Forms.DockStyle.Top;
            RightCommandPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            RightCommandPanel.Location = new System.Drawing.Point(0, 0);
            RightCommandPanel.Margin = new System.Windows.Forms.Padding(0);
            RightCommandPanel.Name = "RightCommandPanel";
            RightCommandPanel.Padding = new System.Windows.Forms.Padding(15, 10, 15, 10);
            RightCommandPanel.Size = new System.Drawing.Size(400, 60);
            RightCommandPanel.TabIndex = 0;
            RightCommandPanel.WrapContents = false;
            // 
            // _cancelButton
            // 
            _cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            _cancelButton.AutoSize = true;
            _cancelButton.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelOkCancelButtonStyle;
            _cancelButton.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
            _cancelButton.Location = new System.Drawing.Point(265, 15);
            _cancelButton.Margin = new System.Windows.Forms.Padding(5);
            _cancelButton.MinimumSize = new System.Drawing.Size(100, 30);
            _cancelButton.Name = "_cancelButton";
            _cancelButton.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            _cancelButton.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            _cancelButton.Size = new System.Drawing.Size(100, 30);
            _cancelButton.TabIndex = 1;
            _cancelButton.Text = "Cancel";
            // 
            // _okButton
            // 
            _okButton.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            _okButton.AutoSize = true;
            _okButton.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelOkCancelButtonStyle;
            _okButton.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
            _okButton.Location = new System.Drawing.Point(155, 15);
            _okButton.Margin = new System.Windows.Forms.Padding(5);
            _okButton.MinimumSize = new System.Drawing.Size(100, 30);
            _okButton.Name = "_okButton";
            _okButton.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            _okButton.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            _okButton.Size = new System.Drawing.Size(100, 30);
            _okButton.TabIndex = 0;
            _okButton.Text = "OK";
            // 
            // _container
            // 
            _container.AutoSize = true;
            _container.Control = _table;
            _container.ControlDockStyle = System.Windows.Forms.DockStyle.Fill;
            _container.Controls.Add(_table);
            _container.Dock = System.Windows.Forms.DockStyle.Fill;
            _container.Location = new System.Drawing.Point(0, 56);
            _container.Margin = new System.Windows.Forms.Padding(0);
            _container.Name = "_container";
            _container.Size = new System.Drawing.Size(400, 313);
            _container.TabIndex = 2;
            _container.TabStop = false;
            // 
            // _table
            // 
            _table.AutoSize = true;
            _table.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _table.ColumnCount = 1;
            _table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            _table.Controls.Add(_hint, 0, 4);
            _table.Controls.Add(_pass2, 0, 3);
            _table.Controls.Add(_pass1, 0, 2);
            _table.Controls.Add(_pass, 0, 1);
            _table.Controls.Add(_description, 0, 0);
            _table.Dock = System.Windows.Forms.DockStyle.Fill;
            _table.Location = new System.Drawing.Point(0, 0);
            _table.Margin = new System.Windows.Forms.Padding(0);
            _table.MinimumSize = new System.Drawing.Size(400, 0);
            _table.Name = "_table";
            _table.Padding = new System.Windows.Forms.Padding(5);
            _table.RowCount = 5;
            _table.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _table.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _table.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _table.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _table.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _table.Size = new System.Drawing.Size(400, 313);
            _table.TabIndex = 0;
            // 
            // _hint
            // 
            _hint.AutoSize = true;
            _hint.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _hint.Caption = "Password hint";
            _hint.Description = "Password hint";
            _hint.Dock = System.Windows.Forms.DockStyle.Top;
            _hint.EditMaximumSize = new System.Drawing.Size(380, 0);
            _hint.IsDescriptionVisible = false;
            _hint.Location = new System.Drawing.Point(10, 243);
            _hint.Margin = new System.Windows.Forms.Padding(5);
            _hint.Name = "_hint";
            _hint.Size = new System.Drawing.Size(380, 60);
            _hint.TabIndex = 3;
            // 
            // _hint.TextEditProperties
            // 
            _hint.TextEditProperties.AutoHeight = false;
            _hint.TextEditProperties.NullValuePrompt = "Password hint";
            _hint.TextEditProperties.NullValuePromptShowForEmptyValue = true;
            // 
            // _pass2
            // 
            _pass2.AutoSize = true;
            _pass2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _pass2.Caption = "Repeat password";
            _pass2.Description = "Enter new password";
            _pass2.Dock = System.Windows.Forms.DockStyle.Top;
            _pass2.EditMaximumSize = new System.Drawing.Size(380, 0);
            _pass2.IsDescriptionVisible = false;
            _pass2.Location = new System.Drawing.Point(10, 173);
            _pass2.Margin = new System.Windows.Forms.Padding(5);
            _pass2.Name = "_pass2";
            _pass2.Size = new System.Drawing.Size(380, 60);
            _pass2.TabIndex = 2;
            // 
            // _pass2.TextEditProperties
            // 
            _pass2.TextEditProperties.AutoHeight = false;
            _pass2.TextEditProperties.NullValuePrompt = "Repeat password";
            _pass2.TextEditProperties.NullValuePromptShowForEmptyValue = true;
            _pass2.TextEditProperties.UseSystemPasswordChar = true;
            // 
            // _pass1
            // 
            _pass1.AutoSize = true;
            _pass1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _pass1.Caption = "New password";
            _pass1.Description = "Enter new password";
            _pass1.Dock = System.Windows.Forms.DockStyle.Top;
            _pass1.EditMaximumSize = new System.Drawing.Size(380, 0);
            _pass1.IsDescriptionVisible = false;
            _pass1.Location = new System.Drawing.Point(10, 103);
            _pass1.Margin = new System.Windows.Forms.Padding(5);
            _pass1.Name = "_pass1";
            _pass1.Size = new System.Drawing.Size(380, 60);
            _pass1.TabIndex = 1;
            // 
            // _pass1.TextEditProperties
            // 
            _pass1.TextEditProperties.AutoHeight = false;
            _pass1.TextEditProperties.NullValuePrompt = "New password";
            _pass1.TextEditProperties.NullValuePromptShowForEmptyValue = true;
            _pass1.TextEditProperties.UseSystemPasswordChar = true;
            // 
            // _pass
            // 
            _pass.AutoSize = true;
            _pass.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _pass.Caption = "Old password";
            _pass.Description = "Enter old password";
            _pass.Dock = System.Windows.Forms.DockStyle.Top;
            _pass.EditMaximumSize = new System.Drawing.Size(380, 0);
            _pass.IsDescriptionVisible = false;
            _pass.Location = new System.Drawing.Point(10, 33);
            _pass.Margin = new System.Windows.Forms.Padding(5);
            _pass.Name = "_pass";
            _pass.Size = new System.Drawing.Size(380, 60);
            _pass.TabIndex = 0;
            // 
            // _pass.TextEditProperties
            // 
            _pass.TextEditProperties.AutoHeight = false;
            _pass.TextEditProperties.NullValuePrompt = "Old password";
            _pass.TextEditProperties.NullValuePromptShowForEmptyValue = true;
            _pass.TextEditProperties.UseSystemPasswordChar = true;
            // 
            // _description
            // 
            _description.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            _description.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Default;
            _description.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Description;
            _description.Dock = System.Windows.Forms.DockStyle.Top;
            _description.Location = new System.Drawing.Point(10, 10);
            _description.Margin = new System.Windows.Forms.Padding(5);
            _description.Name = "_description";
            _description.Size = new System.Drawing.Size(380, 13);
            _description.TabIndex = 4;
            _description.Text = "[Description]";
            //
            // SetPasswordView
            //
            AutoSize = true;
            AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            Controls.Add(_container);
            Controls.Add(_footer);
            Controls.Add(_header);
            Name = "SetPasswordView";
            Size = new System.Drawing.Size(400, 430);
            _footer.Panel.ResumeLayout(false);
            _footer.Panel.PerformLayout();
            _footer.ResumeLayout(false);
            _footer.PerformLayout();
            RightCommandPanel.ResumeLayout(false);
            RightCommandPanel.PerformLayout();
            _container.ResumeLayout(false);
            _container.PerformLayout();
            _table.ResumeLayout(false);
            _table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(_hint.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pass2.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pass1.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pass.TextEditProperties)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
