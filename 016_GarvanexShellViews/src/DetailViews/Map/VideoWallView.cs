using Garvanex.Shell.Helpers;
using Garvanex.Shell.Views.DetailViews.Map;
using Garvanex.Shell.Views.DetailViews.Shared.DefaultDetail;
using Garvanex.Views;

namespace Garvanex.Shell.Views.DetailViews.VideoWall
{
    /// <summary>
    /// The dialog of a video wall: its title, and its screens laid out on the wall's grid.
    /// </summary>
    public class VideoWallView : CsObjectView
    {
        public VideoWallView()
        {
            ViewInfos.Add(PageViewType.Details, DefaultObjectView<CentralServer.VideoWall>.DetailsViewInfo());
            ViewInfos.Add(PageViewType.VideoWallScreens, new ViewInfo
            {
                Text = "Screens",
                Image = ImageHelper.GetImage16(ImageType.VideoWall),
                Activator = () => new ViewWrapper { View = new VideoWallScreensPageView { ViewModel = new VideoWallScreensPageViewModel() }, Caption = "Screens" }
            });

            ViewModel = new VideoWallViewModel();
        }
    }

    /// <summary>
    /// The object of a VideoWallView: the title page and the screens page.
    /// </summary>
    public class VideoWallViewModel : DefaultObjectViewModel<CentralServer.VideoWall>
    {
        public VideoWallViewModel()
        {
            PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.VideoWallScreens));
        }
    }
}
