/*
 * Recording configuration screen: the constructor registers a Details page whose activator builds
 * a new RecordingConfigDetailView with a fresh RecordingConfigurationDetailViewModel on every
 * call, then attaches a RecordingConfigViewModel, which registers the matching Details page.
 */
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Views.DetailViews.Device;
using Garvanex.Views;
using CentralServer;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.DetailViews.RecordingConfig
{
    public partial class RecordingConfigView : CsObjectView
    {
        public RecordingConfigView()
        {
            InitializeComponent();
            // The page's tab text and the wrapper caption come from two separate resource strings.
            ViewInfos.Add(PageViewType.Details, new ViewInfo
            {
                Text = Resources.RecordingConfigView_Text,
                Image = ImageHelper.GetImage16(ImageType.RecordingConfig),
                Activator = () => new ViewWrapper
                    {
                        View = new RecordingConfigDetailView
                        {
                            ViewModel = new RecordingConfigurationDetailViewModel()
                        },
                        Caption = Resources.RecordingConfigView_Caption
                    }
            });
            ViewModel = new RecordingConfigViewModel();
        }
    }
}
