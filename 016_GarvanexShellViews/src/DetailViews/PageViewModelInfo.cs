using System;
using System.Collections.Generic;
using System.Linq;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Shell.Views.DetailViews
{
	/// <summary>
	/// Информация о модели представления
	/// </summary>
	public class PageViewModelInfo : CommandViewModel
	{
		/// <summary>
		/// Условие, что объект был изменен
		/// </summary>
		private bool _isChanged;

		/// <summary>
		/// Возвращает или задает условие, что объект был изменен
		/// </summary>
		public bool IsChanged 
		{
			get { return _isChanged; }
			[UsedImplicitly]
			set
			{
				SetProperty(ref _isChanged, value, "IsChanged");
			}
		}

		/// <summary>
		/// Модель представления области для объекта
		/// </summary>
		private IGarvanexPageViewModel _model;

		/// <summary>
		/// Возвращает тип представления
		/// </summary>
		public PageViewType PageViewType { get; private set; }

		/// <summary>
		/// Возвращает или задает условие доступности страницы
		/// </summary>
		public Func<bool> IsEnabledDelegate { get; set; }

		/// <summary>
		/// Defaults to true, so a page without IsEnabledDelegate stays enabled.
		/// </summary>
		private bool _isEnabled = true;

		/// <summary>
		/// Возвращает или задает условие доступности страницы
		/// </summary>
		public bool IsEnabled 
		{
			get { return _isEnabled; }
			[UsedImplicitly]
			set
			{
				SetProperty(ref _isEnabled, value, "IsEnabled");
			}
		}

		/// <summary>
		/// Возвращает или задает условие видимости страницы
		/// </summary>
		public Func<bool> IsVisibleDelegate { get; set; }

		/// <summary>
		/// Defaults to true, so a page without IsVisibleDelegate stays visible.
		/// </summary>
		private bool _isVisible = true;

		public bool IsVisible 
		{
			get { return _isVisible; }
			[UsedImplicitly]
			set
			{
				SetProperty(ref _isVisible, value, "IsVisible");
			}
		}

		/// <summary>
		/// Возвращает или задает модель области для объекта
		/// </summary>
		public IGarvanexPageViewModel ViewModel
		{
			get { return _model; }
			set 
			{
				// Unsubscribes from the old model so it stops driving IsChanged. Assigning null
				// just detaches.
				if (_model != null)
				{
					_model.PropertyChanged -= ViewModel_StateChanged;
				}

				_model = value;

				if (_model != null)
				{
					_model.PropertyChanged += ViewModel_StateChanged;
				}
			}
		}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="resourceViewType"></param>
		public PageViewModelInfo(PageViewType resourceViewType)
		{
			PageViewType = resourceViewType;
			Updating += PageViewModelInfo_Updating;
		}

		/// <summary>
		/// Обработчик события обновления данных команды
		/// </summary>
		/// <param name="sender">ссылка на объект</param>
		/// <param name="e">аргументы команды</param>
		private void PageViewModelInfo_Updating(object sender, EventArgs e)
		{
			// Recomputed on every Updating; a null delegate counts as true.
			IsEnabled = IsEnabledDelegate == null || IsEnabledDelegate();
		    IsVisible = IsVisibleDelegate == null || IsVisibleDelegate();
		}

		/// <summary>
		/// Обработчик события изменения свойтсва объекта модели представления
		/// </summary>
		/// <param name="sender">ссылка на объект</param>
		/// <param name="e">аргументы события</param>
		private void ViewModel_StateChanged(object sender, EventArgs e)
		{
            // The model must also implement IChangeable, otherwise this cast throws. Any property
            // change re-reads IsChanged.
            IsChanged = ((IChangeable)_model).IsChanged;
		}
	}

	/// <summary>
	/// Информация о моделях представлений
	/// </summary>
	public class PageViewModelInfos : SortedDictionary<PageViewType, PageViewModelInfo>
	{
		/// <summary>
		/// Регистрирует модель представления области для объекта
		/// </summary>
		/// <param name="page">информация о модели представления области для объекта</param>
		public void Register(PageViewModelInfo page)
		{
			// The duplicate check runs before the access check, so registering a type twice throws
			// even for a restricted page.
			if (ContainsKey(page.PageViewType))
			{
				throw new InvalidOperationException(string.Format("PageViewType already registered {0}", page.PageViewType));
			}

			var restrictions = page.PageViewType.GetEnumAttributes<RestrictionAttribute>();

            // A page whose enum value has a failing restriction is skipped without error;
            // attributes with a null Restriction are ignored.
            if (restrictions.Any(x => x.Restriction != null && !x.Restriction.CheckAccess()))
            {
                return;
            }

			Add(page.PageViewType, page);
		}
	}
}
