using System.ComponentModel;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Data;
using CentralServer;

namespace Garvanex.Shell.Views.DetailViews
{
    /// <summary>
    /// Представляет модель страницы представления
    /// </summary>
    public partial interface IGarvanexPageViewModel : IViewModel, INotifyPropertyChanged, IErrorSource, Garvanex.Infrastructure.Utililities.IChangeable
    {
        /// <summary>
        /// Определяет, валидны ли данные на текущей странице
        /// </summary>
        bool IsValid { get; }

        /// <summary>
        /// Raised when page state such as validity or changes shifts; the owning object view model
        /// relays it as GarvanexPageViewModelStateChanged.
        /// </summary>
        event System.EventHandler StateChanged;

        /// <summary>
        /// Проверяет данные на текущей странице
        /// </summary>
        /// <returns></returns>
        bool Validate();

        /// <summary>
        /// Устанавливает родительскую модель детализированного представления
        /// </summary>
        /// <param name="viewModel"></param>
        void SetParent(IGarvanexObjectViewModel viewModel);

        /// <summary>
        /// Загружает страницу
        /// </summary>
        void Activate();

        /// <summary>
        /// Surfaces the page's current validation errors through IErrorSource to the user.
        /// </summary>
        void RaiseValidationError();

        /// <summary>
        /// Подготавливает к использованию страницу
        /// </summary>
        void Initialize();

        /// <summary>
        /// Заполняет запрос на обновление
        /// </summary>
        /// <param name="request"></param>
        void FillObjectRequest(ObjectRequestEx request);

        /// <summary>
        /// Вызывается перед созданием запроса на обновление
        /// </summary>
        /// <returns></returns>
        bool BeforeCreateUpdateRequest();
    }

    /// <summary>
    /// Представляет модель детализированного представления объекта
    /// </summary>
    public interface IGarvanexObjectViewModel : ICommandViewModel, System.ComponentModel.ISupportInitialize, Garvanex.Infrastructure.Bindings.ISupportUpdate, IDialogViewModel, ICsObjectEditor, ICsObjectEditorProvider
    {
        /// <summary>
        /// Получает информацию о страницах
        /// </summary>
        PageViewModelInfos PageViewModelInfos { get; }

        /// <summary>
        /// Получает активную страницу детализированного представления
        /// </summary>
        PageViewType ActiveViewType { get; }

        /// <summary>
        /// Whether any page holds edits not yet applied.
        /// </summary>
        bool IsChanged { get; }

        /// <summary>
        /// Инициализирует страницы
        /// </summary>
        /// <param name="pages"></param>
        void InitializePages(System.Collections.Generic.IDictionary<PageViewType, IGarvanexPageViewModel> pages);

        /// <summary>
        /// Raised when the active page changes, so ActiveViewType should already hold the new page.
        /// </summary>
        event System.EventHandler<PageViewChangedEventArgs> ActiveViewChanged;
        /// <summary>
        /// Relays a page's StateChanged to listeners of the whole object editor, identifying which
        /// page changed.
        /// </summary>
        event System.EventHandler<GarvanexPageViewModelStateChangedEventArgs> GarvanexPageViewModelStateChanged;

        /// <summary>
        /// Возвращает отображаемое имя
        /// </summary>
        /// <returns></returns>
        string GetDisplayName();

        /// <summary>
        /// Перезагружает объект
        /// </summary>
        void ReloadObject();

        /// <summary>
        /// Получает команду для подтвержления работы
        /// </summary>
        ICommand OkCommand { get; }

        /// <summary>
        /// Получает команду для отмены работы
        /// </summary>
        ICommand CancelCommand { get; }

        /// <summary>
        /// Получает команду для применения работы
        /// </summary>
        ICommand ApplyCommand { get; }

        /// <summary>
        /// Отправляет на сервер изменения
        /// </summary>
        /// <param name="reload"></param>
        /// <returns></returns>
        bool ApplyChanges(bool reload);

        /// <summary>
        /// Получает значение, указывающее, существуют ли изменения у параметра
        /// </summary>
        /// <param name="category">Категория параметра</param>
        /// <returns></returns>
        bool GetHasChanges(string category);

        /// <summary>
        /// Получает наборы объектов
        /// </summary>
        System.Collections.Generic.IList<CentralServer.ICSObject> Objects { get; }

        /// <summary>
        /// Raised when the aggregated IChangeable state of the pages flips, so OK and Apply
        /// commands can update.
        /// </summary>
        event System.EventHandler IsChangedChanged;

        /// <summary>
        /// Определяет, показывать ли связанные элементы
        /// </summary>
        bool ShowRelatedItems { get; }

        /// <summary>
        /// Возвращает действия для связанных элементов
        /// </summary>
        /// <returns></returns>
        System.Collections.Generic.IList<Garvanex.Shell.Views.TableViews.UserAction> GetRelatedItemsActions();
    }

    /// <summary>
    /// Lets a composite view model expose the editor that actually handles loading and creating
    /// objects.
    /// </summary>
    public interface ICsObjectEditorProvider
    {
        ICsObjectEditor CsObjectEditor { get; }
    }
}
