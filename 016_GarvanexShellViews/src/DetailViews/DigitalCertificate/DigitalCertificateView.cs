/*
 * Certificate dialog view: it registers one Details page and sets a DigitalCertificateViewModel as
 * its view model.
 */
using Garvanex.Shell.Helpers;

namespace Garvanex.Shell.Views.DetailViews.DigitalCertificate
{
    public class DigitalCertificateView : CsObjectView
    {
        private System.ComponentModel.IContainer components;

        public DigitalCertificateView()
        {
        	this.InitializeComponent();
            // The Activator is a factory, so the detail page view and its own view model are built
            // when it is called, not in this constructor.
            ViewInfos.Add(PageViewType.Details, new ViewInfo { Text = Properties.Resources.CounterView_Text,
                                                               Image = ImageHelper.GetImage16(ImageType.Server),
                                                               Activator = () => 
                                                                   new DigitalCertificateDetailPageView { ViewModel = new DigitalCertificateDetailViewModel(),
                                                                                                         Margin = new System.Windows.Forms.Padding(0) }
            });   
            ViewModel = new DigitalCertificateViewModel();
        }
        protected override void Dispose(bool disposing)
        {
        	if (disposing && (this.components != null)) {
        		components.Dispose();
        	}
        	base.Dispose(disposing);
        }
        
        void InitializeComponent()
        {
        	this.SuspendLayout();
        	// 
        	// GlobalEventView
        	// 
        	this.Name = "GlobalEventView";
        	this.ResumeLayout(false);
        	this.PerformLayout();
        }
    }
}
