/*
 * Registers a single Details page whose Activator builds the detail page only when needed.
 */
using System;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.DetailViews.OpcClientConfig
{
    public partial class OpcClientConfigView : CsObjectView
    {
        public OpcClientConfigView()
        {
            InitializeComponent();


            ViewInfos.Add(PageViewType.Details, new ViewInfo
            {
                Text = Garvanex.Shell.Properties.Resources.OpcClientConfigView_Text,
                Image = ImageHelper.GetImage16(ImageType.Credential),
                Activator = () => new OpcClientConfigDetailPageView
                {
                    ViewModel = new GarvanexPageViewModelCategoryWrapper("Details"),
                    Margin = new Padding(0),
                }
            });
            // The view model is assigned after the page is registered. The detail page later
            // reaches it as its parent view model.
            ViewModel = new OpcClientConfigViewModel();
        }
    }
}
