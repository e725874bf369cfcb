namespace Garvanex.Views.Login
{
    partial class LoginView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginView));
            this._footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
            this.RightCommandPanel = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            this._cancelButton = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._okButton = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this.tableLayoutPanel1 = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._pass = new Garvanex.Controls.UserControls.GarvanexTextBox();
            this._host = new Garvanex.Controls.UserControls.GarvanexTextBox();
            this._user = new Garvanex.Controls.UserControls.GarvanexTextBox();
            this._footer.Panel.SuspendLayout();
            this._footer.SuspendLayout();
            this.RightCommandPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this._pass.TextEditProperties.BeginInit();
            this._host.TextEditProperties.BeginInit();
            this._user.TextEditProperties.BeginInit();
            this.SuspendLayout();
            // 
            // _footer
            // 
            resources.ApplyResources(this._footer, "_footer");
            this._footer.Name = "_footer";
            // 
            // _footer.Panel
            // 
            resources.ApplyResources(this._footer.Panel, "_footer.Panel");
            this._footer.Panel.BackColor = System.Drawing.Color.WhiteSmoke;
            this._footer.Panel.Controls.Add(this.RightCommandPanel);
            this._footer.Panel.Name = "Panel";
            // 
            // RightCommandPanel
            // 
            resources.ApplyResources(this.RightCommandPanel, "RightCommandPanel");
            this.RightCommandPanel.Controls.Add(this._cancelButton);
            this.RightCommandPanel.Controls.Add(this._okButton);
            this.RightCommandPanel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelStyle1;
            this.RightCommandPanel.Name = "RightCommandPanel";
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelOkCancelButtonStyle;
            this._cancelButton.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _okButton
            // 
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelOkCancelButtonStyle;
            this._okButton.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
            this._okButton.Name = "_okButton";
            this._okButton.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this._pass, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._host, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._user, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // _pass
            // 
            resources.ApplyResources(this._pass, "_pass");
            this._pass.EditMaximumSize = new System.Drawing.Size(0, 0);
            this._pass.Name = "_pass";
            // 
            // _host
            // 
            resources.ApplyResources(this._host, "_host");
            this._host.EditMaximumSize = new System.Drawing.Size(0, 0);
            this._host.Name = "_host";
            // 
            // _user
            // 
            resources.ApplyResources(this._user, "_user");
            this._user.EditMaximumSize = new System.Drawing.Size(0, 0);
            this._user.Name = "_user";
            // 
            // LoginView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this._footer);
            this.Name = "LoginView";
            this._footer.Panel.ResumeLayout(false);
            this._footer.Panel.PerformLayout();
            this._footer.ResumeLayout(false);
            this._footer.PerformLayout();
            this.RightCommandPanel.ResumeLayout(false);
            this.RightCommandPanel.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this._pass.TextEditProperties.EndInit();
            this._host.TextEditProperties.EndInit();
            this._user.TextEditProperties.EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel tableLayoutPanel1;
        private Controls.UserControls.GarvanexTextBox _host;
        private Controls.UserControls.GarvanexTextBox _user;
        private Controls.UserControls.GarvanexTextBox _pass;
        private Controls.UserControls.GarvanexViewFooterControl _footer;
        protected Controls.Layouts.GarvanexFlowLayoutPanel RightCommandPanel;
        protected Controls.Controls.GarvanexSimpleButton _okButton;
        protected Controls.Controls.GarvanexSimpleButton _cancelButton;

    }
}
