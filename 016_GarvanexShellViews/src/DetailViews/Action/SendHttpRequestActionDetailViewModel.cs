using System;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Validation;

namespace Garvanex.Shell.Views.DetailViews.Action
{
	/// <summary>
	/// Represents the <see cref="SendHttpRequestActionDetailViewModel"/> class.
	/// </summary>
	public class SendHttpRequestActionDetailViewModel : ActionDetailViewModel
	{
		#region Private Fields

		/// <summary>
		/// Only Host, Path, Port and User live here; the password is written into it only by Save,
		/// and only when IsSetPassword is true.
		/// </summary>
		private HttpRequestData _data;
		private bool _isSetPassword;
		private string _password;
		private string _password2;

		#endregion
		
		#region Constructors

		public SendHttpRequestActionDetailViewModel()
			: base(ActionTypes.SendHttpRequest, UseOption.None)
		{
			// Each rule is a predicate plus an error message; a blank or whitespace-only host
			// fails.
			AddValidationRule<SendHttpRequestActionDetailViewModel, string>(() => Host, () => this, x => !string.IsNullOrWhiteSpace(x.Host), x => Properties.Resources.SendHttpRequestActionDetailViewModel_HostField_Error);
			AddValidationRule<SendHttpRequestActionDetailViewModel, int>(() => Port, () => this, x => ValidationHelpers.IsValidPort(x.Port), x => Properties.Resources.SendHttpRequestActionDetailViewModel_PortField_Error);
			// Captured by both lambdas: the predicate writes the offending text and the message
			// lambda formats it, so the message is only right after the predicate has run.
			string failed = null;
			AddValidationRule<SendHttpRequestActionDetailViewModel, string>(() => Command, () => this, x => IsValidRequest(x.Command, out failed), x => string.Format(Properties.Resources.GenericValidation_FieldCannotContain_ErrorFormat, failed));
		}

		/// <summary>
		/// A null path counts as valid; any space makes it invalid, and failed then holds the text
		/// named in the error.
		/// </summary>
		private static bool IsValidRequest(string request, out string failed)
		{
			if (null == request)
			{
				failed = null;
				return true;
			}

			if (request.Contains(" "))
			{
				failed = Properties.Resources.SendHttpRequestActionDetailViewModel_IsValidRequest_spaces;
				return false;
			}

			failed = null;

			return true;
		}
		#endregion

		#region Ui Properties
		/// <summary>
		/// Gets or sets the host.
		/// </summary>
		/// <value>The host.</value>
		public string Host
		{
			get { return _data.Host; }
			[UsedImplicitly]
			set { SetProperty2(() => _data.Host, x => _data.Host = x, value, "Host"); }
		}

		/// <summary>
		/// Gets or sets the command.
		/// </summary>
		/// <value>The command.</value>
		public string Command
		{
			get { return _data.Path;}
			[UsedImplicitly]
			set { SetProperty2(() => _data.Path, x => _data.Path = x, value, "Command");}
		}

		/// <summary>
		/// Gets or sets the user.
		/// </summary>
		/// <value>The user.</value>
		public string User
		{
			get { return _data.User;}
			[UsedImplicitly]
			set { SetProperty2(() => _data.User, x => _data.User = x, value, "User"); }
		}

		/// <summary>
		/// Gets or sets the port.
		/// </summary>
		/// <value>The port.</value>
		public int Port
		{
			get { return _data.Port;}
			[UsedImplicitly]
			set { SetProperty2(() => _data.Port, x => _data.Port = x, value, "Port"); }
		}
		/// <summary>
		/// Gets or sets a value indicating whether this instance is set password.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is set password; otherwise, <c>false</c>.
		/// </value>
		public bool IsSetPassword
		{
			get { return _isSetPassword; }
			[UsedImplicitly]
			set { SetProperty2(ref _isSetPassword, value, "IsSetPassword"); }
		}
		/// <summary>
		/// Gets or sets the password.
		/// </summary>
		/// <value>
		/// The password.
		/// </value>
		public string Password
		{
			get { return _password; }
			[UsedImplicitly]
			set{SetProperty2(ref _password, value,"Password"); }
		}

		/// <summary>
		/// Gets or sets the password2.
		/// </summary>
		/// <value>
		/// The password2.
		/// </value>
		public string Password2
		{
			get { return _password2; }
			[UsedImplicitly]
			set { SetProperty2(ref _password2, value, "Password2"); }
		}
		#endregion

		#region Overrides of ActionDetailViewModel

		/// <summary>
		/// Ondataretrived kapsamındaki gerekli data ile property'lerin set edilmesini sağlar.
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

			// A new action of another type starts from empty data rather than decoding parameters
			// that belong to a different type.
			_data = detail.ActionType == _actionType
				? detail.DecodeAsHttpRequestData()
				: new HttpRequestData();

			// The password fields are not tracked, so typing a password alone does not mark the
			// editor as changed; only the IsSetPassword flag does.
			TrackChanges(() => _data.Host);
			TrackChanges(() => _data.Path);
			TrackChanges(() => _data.Port);
			TrackChanges(() => _data.User);
			TrackChanges(() => _isSetPassword);
			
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

			// With IsSetPassword false, whatever password _data already holds is kept and the
			// typed value is ignored; Password2 is never used here.
			if (_isSetPassword)
			{
				_data.Password = _password;
			}

			// Runs after base.Save so the encoded request data is written onto the action last.
			_data.Encode(detail);
		}

		/// <summary>
		/// Güncel modele göre title generate edilir.
		/// </summary>
		/// <returns></returns>
		protected override string GenerateTitle()
		{
			var actionTypesDisplayName = Garvanex.Data.Localization.Utils.GetDisplayName(_actionType);
			return string.Format(Properties.Resources.SendHttpRequestActionDetailViewModel_GenerateTitle_Format, actionTypesDisplayName, Host);
		}

		#endregion
	}
}
