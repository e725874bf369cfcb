/*
 * An object view that offers a single Details page for the config. That page is created on demand,
 * with a page view model for the "Details" category, and the view's own model is a new
 * BolidOrionConfigViewModel. The page reads its data through its page view model's
 * ParentViewModel, so it relies on that being this config view model.
 */
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.DetailViews.BolidOrionConfig;

namespace Garvanex.Shell.Views.DetailViews.BolidOrionConfig
{
    using System.ComponentModel;

    /// <summary>
    /// View.
    /// </summary>
    public class BolidOrionConfigView : CsObjectView
    {
        private IContainer components;

        #region ===================================================== Constructors ======================================================

        /// <summary>
        /// The page can only be activated after this constructor has run, and the constructor
        /// registers the page before assigning the view model.
        /// </summary>
        public BolidOrionConfigView()
        {
            this.InitializeComponent();

            // The Details key matches the page type that BolidOrionConfigViewModel registers in
            // its constructor.
            this.ViewInfos.Add(
                PageViewType.Details,
                new ViewInfo
                    {
                        Text = Resources.BolidOrionConfigView_Text,
                        Image = ImageHelper.GetImage16(ImageType.GlobalEvent),
                        Activator =
                            delegate
                                {
                                    // Each call of the activator builds a fresh page, with zero
                                    // margin, whose page view model is tagged with the "Details"
                                    // category.
                                    return new BolidOrionConfigDetailPageView
                                               {
                                                   ViewModel = new GarvanexPageViewModelCategoryWrapper("Details"), 
                                                   Margin = new System.Windows.Forms.Padding(0)
                                               };
                                }
                    });

            // The "Details" category used by the page also appears on the TrackChanges attributes
            // of this view model's properties.
            this.ViewModel = new BolidOrionConfigViewModel();
        }

        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
