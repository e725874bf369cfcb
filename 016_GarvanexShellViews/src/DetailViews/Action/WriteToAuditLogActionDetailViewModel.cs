using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Extensions;
using System;
using Garvanex.Infrastructure.Validation;

namespace Garvanex.Shell.Views.DetailViews.Action
{
	public class WriteToAuditLogActionDetailViewModel : ActionDetailViewModel
	{
		#region Private Fields

		private string _logMessage;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="WriteToAuditLogActionDetailViewModel"/> class.
		/// </summary>
		public WriteToAuditLogActionDetailViewModel()
			: base(ActionTypes.WriteToAuditLog, UseOption.None)
		{
			// A blank or whitespace-only message fails validation, so Save sees text unless
			// validation is bypassed.
			AddValidationRule<WriteToAuditLogActionDetailViewModel, string>(() => LogMessage, () => this, x => !string.IsNullOrWhiteSpace(x.LogMessage), x => Properties.Resources.WriteToAuditLogActionDetailViewModel_LogMessageField_Error);
		}

		#endregion
		#region Ui Properties

		/// <summary>
		/// Gets or sets the log message.
		/// </summary>
		/// <value>The log message.</value>
		public string LogMessage
		{
			get { return _logMessage; }
			[UsedImplicitly]
			set { SetProperty2(ref _logMessage, value, "LogMessage");}
		}

		#endregion
		#region Overrides of ActionDetailViewModel

		/// <summary>
		/// Ondataretrived kapsamı
		/// ndaki gerekli data ile property'lerin set edilmesini sağlar.
		/// </summary>
		/// <param name="resource">The resource.</param>
		/// <param name="response">The response.</param>
		public override void Load(ICSObject resource, ObjectResult response)
		{
			var detail = (CentralServer.Action)resource;

			// An existing action of another type is left untouched, so the fields stay as they
			// were and no tracking is set up.
			if (!ServerDataExtensions.IsNew(resource) && detail.ActionType != _actionType)
			{
				return;
			}
			
			base.Load(resource, response);
			
			// The raw Parameters string is the message itself, with no encoding, which is why Save
			// writes it back unchanged.
			_logMessage = detail.ActionType == _actionType ? detail.Parameters : string.Empty;

			TrackChanges(() => _logMessage);

			UpdateState();
		}

		/// <summary>
		/// Save operlarkenki gerekli data ile property'lerin set edilmesini sağlar.
		/// </summary>
		/// <param name="resource">The resource.</param>
		/// <param name="request">The request.</param>
		public override void Save(ICSObject resource, UpdateRequest request)
		{
			base.Save(resource, request);

			var detail = (CentralServer.Action)resource;

			detail.Parameters = _logMessage;
		}

		/// <summary>
		/// Güncel modele göre title generate edilir.
		/// </summary>
		/// <returns></returns>
		protected override string GenerateTitle()
		{
			// A null target gives an empty title part instead of failing.
			var targetTitle = Target != null ? Target.Title : string.Empty;
			var actionTypesDisplayName = Garvanex.Data.Localization.Utils.GetDisplayName(_actionType);
			return String.Format(Properties.Resources.WriteToAuditLogActionDetailViewModel_GenerateTitle_Format, targetTitle, actionTypesDisplayName);
		}
		#endregion
	}
}
