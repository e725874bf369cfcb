using Garvanex.Controls;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Views;
using Garvanex.Views.Wizards;
using DevExpress.Data;
using DevExpress.XtraEditors;

namespace Garvanex.ArchiveBackupWizard
{
    /// <summary>
    /// Dialog that hosts the archive backup wizard pages. Its behaviour comes from
    /// WizardDialogView.
    /// </summary>
    public class ArchiveBackupDialogView : WizardDialogView
    {
        #region Constructors and Core Overrides

        //Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose call, because managed
            // components must not be touched from the finalizer.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SetupWizardDialogView
            // 
            this.Name = "SetupWizardDialogView";
            this.ResumeLayout(false);

        }
        #endregion

        public ArchiveBackupDialogView()
        {
            InitializeComponent();
        }
    }
}
