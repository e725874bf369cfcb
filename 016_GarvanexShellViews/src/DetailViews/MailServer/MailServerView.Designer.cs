using Garvanex.Shell.Helpers;
using Garvanex.Views;

namespace Garvanex.Shell.Views.DetailViews.MailServer
{
    public class MailServerView : CsObjectView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MailServerView));
            this.SuspendLayout();
            // 
            // MailServerView
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "UserView";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public MailServerView()
        {
            InitializeComponent();

            ViewInfos.Add(PageViewType.Details, new ViewInfo
                                                    {
                                                        Text = Properties.Resources.MailServerView_Text,
                                                        Image = ImageHelper.GetImage16(ImageType.MailServer),
                                                        Activator = () => new ViewWrapper
                                                                              {
                                                                                  View = new MailServerDetailView { ViewModel = new MailServerDetailViewModel(), Margin = new System.Windows.Forms.Padding(0) },
                                                                                  Caption = Properties.Resources.MailServerView_Caption
                                                                              }
                                                    }
                );

            ViewModel = new MailServerViewModel();
        }
    }
}
