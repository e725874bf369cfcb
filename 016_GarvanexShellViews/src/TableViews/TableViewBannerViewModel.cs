using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Views.Common;

namespace Garvanex.Shell.Views.TableViews
{
    /// <summary>
    /// Holds the two child view models shown by the banner. Information goes in the upper
    /// scrollable area and restrictions in the lower one, with a line between them.
    /// </summary>
    public class TableViewBannerViewModel : CommandViewModel
    {
        /// <summary>
        /// Инициализирует экземпляр класса <see cref="TableViewBannerViewModel"/>.
        /// </summary>
        /// <param name="informationViewModel"> 
        /// Интерфейс модели представления таблицы <see cref="InformationViewModel"/>.
        /// </param>
        /// <param name="limitiationViewModel"> 
        /// Модель представления ограничений по объектам <see cref="LimitiationViewModel"/>.
        /// </param>
        public TableViewBannerViewModel(InformationViewModel informationViewModel,
            LimitiationViewModel limitiationViewModel)
        {
            // Both are kept as given. The private setters mean they stay fixed for the life of
            // this view model.
            this.InformationViewModel = informationViewModel;
            this.LimitiationViewModel = limitiationViewModel;
        }

        /// <summary>
        /// Интерфейс модели представления таблицы 
        /// <see cref="InformationViewModel"/>.
        /// </summary>
        public InformationViewModel InformationViewModel { get; private set; }

        /// <summary>
        /// Модель представления ограничений по объектам 
        /// <see cref="LimitiationViewModel"/>.
        /// </summary>
        public LimitiationViewModel LimitiationViewModel { get; private set; }
    }
}
