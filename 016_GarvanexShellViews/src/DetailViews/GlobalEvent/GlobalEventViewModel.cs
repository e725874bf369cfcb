namespace Garvanex.Shell.Views.DetailViews.GlobalEvent {
    using System.Windows;

    using CentralServer;


    /// <summary>
    /// ViewModel for GlobalEvent View
    /// </summary>
    public class GlobalEventViewModel : ResourceViewModel<CentralServer.GlobalEvent> {
        /// <summary>
        /// 	Initializes a new instance of the <see cref = "GlobalEventViewModel" /> class.
        /// </summary>
        public GlobalEventViewModel() {
            // Registers the Details slot that GlobalEventView fills. There is no LoadContext
            // override here, so no context values are pushed into the page.
            PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.Details));
        }
    }
}
