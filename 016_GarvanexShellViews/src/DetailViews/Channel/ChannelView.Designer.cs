using System.ComponentModel;
using System.Windows.Forms;

using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Views.DetailViews.Channel;
using Garvanex.Views;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.DetailViews.Channel
{
    partial class ChannelView
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private IContainer components;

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ChannelView));
            this.SuspendLayout();
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "ChannelView";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
