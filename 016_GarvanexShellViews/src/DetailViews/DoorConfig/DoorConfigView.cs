using System;
using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Helpers;

namespace Garvanex.Shell.Views.DetailViews.DoorConfig
{
    /// <summary>
    /// Summary description for DoorConfigView.
    /// </summary>
    public class DoorConfigView : CsObjectView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Initializes a new instance of the <see cref="DoorConfigView"/> class.
        /// </summary>
        public DoorConfigView()
        {
            InitializeComponent();

            // Each call of Activator builds a new page with its own "Details" wrapper view model,
            // so no page state is shared between activations.
            ViewInfos.Add(PageViewType.Details, new ViewInfo
            {
                Text = Properties.Resources.DoorView_Text,
                Image = ImageHelper.GetImage16(ImageType.CM),
                Activator = () => new DoorConfigDetailPageView
                {
                    ViewModel = new GarvanexPageViewModelCategoryWrapper("Details"),
                    Margin = new Padding(0)
                }
            });

            // The Details page casts its view model's ParentViewModel to DoorConfigViewModel when
            // binding, so this type has to stay in step with that cast or binding throws.
            ViewModel = new DoorConfigViewModel();
        }

        /// <summary>
        /// Disposes the specified disposing.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; otherwise, false.</param>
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
            this.SuspendLayout();
            // 
            // GlobalEventView
            // 
            this.Name = "GlobalEventView";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
