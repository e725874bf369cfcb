/*
 * Hosts a device's detail pages: the constructor registers a Details page whose activator builds a
 * new DeviceDetailView with its own DeviceDetailViewModel on every call, then attaches a
 * DeviceViewModel as the view's model.
 */
using Garvanex.Infrastructure.Bindings;
using Garvanex.Views;
using CentralServer;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.DetailViews.Device
{
    public partial class DeviceView : CsObjectView
    {
        public DeviceView()
        {
            InitializeComponent();
            // The Details key is the same one DeviceViewModel registers and reads its detail view
            // model from.
            ViewInfos.Add(PageViewType.Details,new ViewInfo
            {
                Text = Resources.DeviceView_DeviceView_Details,
                Image = ImageHelper.GetImage16(ImageType.Device),
                Activator = () => new ViewWrapper
                    {
                        View = new DeviceDetailView
                        {
                            ViewModel = new DeviceDetailViewModel()
                        },
                        Caption = Resources.DeviceView_DeviceView_Details
                    }
            });
            ViewModel = new DeviceViewModel();
        }
    }
}
