using CentralServer;

namespace Garvanex.Shell.Views.DetailViews
{
    /// <summary>
    /// Представляет модель детализированного представления объекта CentralServerClient
    /// </summary>
    public interface ICSObjectViewModel : IGarvanexObjectViewModel
    {
        /// <summary>
        /// Получает типа объекта в CentralServerClient
        /// </summary>
        CSObjectTypes CsObjectType { get; }
    }
}
