using Garvanex.Controls.Controls;

namespace Garvanex.Shell.Views.Common
{
    partial class ScrollableView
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
            this.ScrollableControl = new Garvanex.Controls.Controls.GarvanexScrollableControl();
            this.Panel = new Garvanex.Controls.Controls.GarvanexPanel();
            this.ScrollableControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Panel)).BeginInit();
            this.SuspendLayout();
            // 
            // ScrollableControl
            // 
            this.ScrollableControl.Controls.Add(this.Panel);
            this.ScrollableControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScrollableControl.Location = new System.Drawing.Point(0, 0);
            this.ScrollableControl.Name = "ScrollableControl";
            this.ScrollableControl.Size = new System.Drawing.Size(204, 154);
            this.ScrollableControl.TabIndex = 0;
            this.ScrollableControl.TabStop = false;
            // 
            // Panel
            // 
            this.Panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.Panel.ContentImageOffset = new System.Drawing.Point(0, 0);
            this.Panel.Location = new System.Drawing.Point(0, 0);
            this.Panel.Margin = new System.Windows.Forms.Padding(0);
            this.Panel.Name = "Panel";
            this.Panel.Size = new System.Drawing.Size(153, 111);
            this.Panel.TabIndex = 0;
            // 
            // ScrollableView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.ScrollableControl);
            this.Name = "ScrollableView";
            this.Size = new System.Drawing.Size(204, 154);
            this.ScrollableControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Panel)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public GarvanexPanel Panel;

        protected GarvanexScrollableControl ScrollableControl;
    }
}
