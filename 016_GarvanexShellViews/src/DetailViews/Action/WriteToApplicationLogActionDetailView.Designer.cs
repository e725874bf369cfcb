using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using Garvanex.Views;

namespace Garvanex.Shell.Views.DetailViews.Action
{
    partial class WriteToApplicationLogActionDetailView
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private IContainer components;

        private GarvanexTableLayoutPanel _garvanexTableLayoutPanel1;
        private GarvanexTextBox _title;
        private GarvanexMemoBox _logMessage;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WriteToApplicationLogActionDetailView));
            this._garvanexTableLayoutPanel1 = new GarvanexTableLayoutPanel();
            this._title = new GarvanexTextBox();
            this._logMessage = new GarvanexMemoBox();
            ((ISupportInitialize)(this.Panel)).BeginInit();
            this.Panel.SuspendLayout();
            this.ScrollableControl.SuspendLayout();
            this._garvanexTableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)(this._title.TextEditProperties)).BeginInit();
            ((ISupportInitialize)(this._logMessage.MemoEditProperties)).BeginInit();
            this.SuspendLayout();
            // 
            // _garvanexTableLayoutPanel1
            // 
            this.Panel.Controls.Add(this._garvanexTableLayoutPanel1);
            resources.ApplyResources(this.Panel, "Panel");
            this.Panel.Controls.SetChildIndex(this._garvanexTableLayoutPanel1, 0);
            resources.ApplyResources(this.ScrollableControl, "ScrollableControl");
            resources.ApplyResources(this._garvanexTableLayoutPanel1, "_garvanexTableLayoutPanel1");
            this._garvanexTableLayoutPanel1.Controls.Add(this._title, 0, 0);
            this._garvanexTableLayoutPanel1.Controls.Add(this._logMessage, 0, 2);
            this._garvanexTableLayoutPanel1.Name = "_garvanexTableLayoutPanel1";
            // 
            // _title
            // 
            resources.ApplyResources(this._title, "_title");
            this._title.EditMaximumSize = new Size(380, 0);
            this._title.Name = "_title";
            // 
            // _logMessage
            // 
            resources.ApplyResources(this._logMessage, "_logMessage");
            this._logMessage.MemoEditProperties.PreferredHeightLinesCount = 6;
            this._logMessage.Name = "_logMessage";
            // 
            // WriteToApplicationLogActionDetailView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "WriteToApplicationLogActionDetailView";
            ((ISupportInitialize)(this.Panel)).EndInit();
            this.Panel.ResumeLayout(false);
            this.Panel.PerformLayout();
            this.ScrollableControl.ResumeLayout(false);
            this.ScrollableControl.PerformLayout();
            this._garvanexTableLayoutPanel1.ResumeLayout(false);
            this._garvanexTableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)(this._title.TextEditProperties)).EndInit();
            ((ISupportInitialize)(this._logMessage.MemoEditProperties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
