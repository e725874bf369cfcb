/*
 * Defines the container view for one access-control configuration, which owns an
 * AccessControlConfigViewModel as its model. It registers a single Details page whose activator
 * builds an AccessControlConfigDetailPageView with a "Details" category wrapper as its page model.
 * That detail page casts its page model's ParentViewModel to AccessControlConfigViewModel.
 */
#region Using Directives

using System.ComponentModel;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views;
using Garvanex.Shell.Views.DetailViews.AccessControlConfig;

#endregion

namespace Garvanex.Shell.Views.DetailViews.AccessControlConfig
{
    public class AccessControlConfigView : CsObjectView
    {
        #region Fields

        private IContainer components;

        #endregion

        #region Constructors & Finalizers

        public AccessControlConfigView()
        {
            InitializeComponent();

            // The activator is a lambda, so each call makes a new page with zero margin rather
            // than reusing one instance.
            ViewInfos.Add(PageViewType.Details, new ViewInfo
            {
                Text = Resources.AccessControlConfigView_Text,
                Image = ImageHelper.GetImage16(ImageType.Globe),
                Activator = () => new AccessControlConfigDetailPageView
                {
                    ViewModel = new GarvanexPageViewModelCategoryWrapper("Details"),
                    Margin = new System.Windows.Forms.Padding(0)
                }
            });

            // The model is assigned after the Details page info has been added.
            ViewModel = new AccessControlConfigViewModel();
        }

        #endregion

        #region Dispose override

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

        #endregion
    }
}
