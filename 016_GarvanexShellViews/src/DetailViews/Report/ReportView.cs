/*
 * Builds a report view that registers two pages by page type, each with a caption, a 16-pixel
 * image and an activator lambda, then gives the view a report view model. A page is only built
 * when its activator is invoked. Each page gets a view model wrapped with its own category name.
 */
using System;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Views;

namespace Garvanex.Shell.Views.DetailViews.Report
{
    public class ReportView : CsObjectView
    {
        private System.ComponentModel.IContainer components;

        public ReportView()
        {
            InitializeComponent();

            ViewInfos.Add(PageViewType.Details, new ViewInfo { Text = Resources.ReportView_Text, Image = ImageHelper.GetImage16(ImageType.MediumDocument), Activator = () => new ReportDetailPageView { ViewModel = new GarvanexPageViewModelCategoryWrapper("Details"), Margin = new Padding(0) } });
            // The counter filter page is wrapped in a ViewWrapper, whose caption reuses the page's
            // text.
            ViewInfos.Add(PageViewType.CounterFilter, new ViewInfo { Text = Resources.CountersFilterView_FilterCounters_Text, Image = ImageHelper.GetImage16(ImageType.Filter), Activator = () => new ViewWrapper { View = new CountersFilterView { ViewModel = new GarvanexPageViewModelCategoryWrapper("CounterFilter") }, Caption = Resources.CountersFilterView_FilterCounters_Text } });

            ViewModel = new ReportViewModel();
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is created by the designer and may stay null, so it is only
            // disposed when it was set.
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
