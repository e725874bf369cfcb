using CentralServer;

namespace Garvanex.Shell.Views.DetailViews
{
    /// <summary>
    /// Представляет модель страницы объекта CentralServerClient
    /// </summary>
    public interface ICSObjectPageViewModel : IGarvanexPageViewModel
    {
        /// <summary>
        /// Fills the page from the server response for the given object; call before Save for that
        /// object.
        /// </summary>
        void Load(ICSObject resource, ObjectResult response);
        /// <summary>
        /// Writes the page's edits for the given object into the shared update request.
        /// </summary>
        void Save(ICSObject resource, UpdateRequest request);
    }
}
