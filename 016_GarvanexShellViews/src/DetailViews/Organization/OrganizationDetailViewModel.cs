/*
 * Edits the Title of a CentralServer.Organization: Load reads Title and the IsNew state from the
 * object, Save writes the Title back, and a validation rule rejects a blank Title.
 */
using System.Linq.Expressions;
using CentralServer;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Shell.Helpers;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.DetailViews.Organization
{
	/// <summary>
	/// Модель представления страницы "Описание" организации
	/// </summary>
	public class OrganizationDetailViewModel : GarvanexPageViewModel, ICSObjectPageViewModel, ITitleProvider
	{
		/// <summary>
		/// Редактируемый объект
		/// </summary>
		private ICSObject _resource;

		#region Title

		private string _title;

		/// <summary>
		/// Название
		/// </summary>
		public string Title
		{
			get { return _title; }
			[UsedImplicitly]
			set
			{
				SetProperty2(ref _title, value, "Title");
			}
		}

		#endregion

        /// <summary>
        /// Конструктор
        /// </summary>
        public OrganizationDetailViewModel()
        {
			// Empty or whitespace-only titles fail this rule.
			AddValidationRule(() => Title, () => this,
				x => !string.IsNullOrWhiteSpace(x.Title),
				x => Properties.Resources.OrganizationDetailViewModel_TitleField_Error);
        }
        #region Implementation of IObjectPageViewModel
		public bool IsNew { get; set; }

        /// <summary>
        /// Загрузка объекта
        /// </summary>
        public void Load(ICSObject resource, ObjectResult response)
        {
            _resource = resource;
            
            // The cast throws if the resource is not an Organization.
            var organization = (CentralServer.Organization)_resource;

			_title = organization.Title;

			// A negative Id marks an organization that has not been saved yet.
			IsNew = organization.Id < 0;

			// Change tracking is registered here after _title is loaded, not in the constructor,
			// so it happens on every Load call.
			TrackChanges(() => _title);
            UpdateState();
        }

        /// <summary>
        /// Сохранение объекта
        /// </summary>
        /// <param name="resource"></param>
        /// <param name="request"></param>
        public void Save(CentralServer.ICSObject resource, UpdateRequest request)
        {
			var organization = (CentralServer.Organization)resource;

			organization.Title = _title;
        }

        #endregion

	}
}
