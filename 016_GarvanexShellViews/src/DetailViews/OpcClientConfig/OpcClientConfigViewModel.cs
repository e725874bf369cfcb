/*
 * Edits an OPC client configuration resource: Load copies its title, host, user, ProgId, server id
 * and password-set flag into bindable properties, and Save writes the edited values back. The
 * constructor attaches the password and server-id submodels, the server-selection command and the
 * validation rules. Load must run before editing, since it keeps the resource, derives IsNew from
 * it and resets change tracking. GetNewItem supplies a fresh, enabled item with an id from the
 * current session.
 */
using System.Linq.Expressions;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Validation;
using CentralServer;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;
using Garvanex.Data;
namespace Garvanex.Shell.Views.DetailViews.OpcClientConfig
{
	public class OpcClientConfigViewModel : ResourceViewModel<CentralServer.OpcClientConfig>, ITitleProvider
	{
		private string _host;
		private string _progId;
		private CentralServer.OpcClientConfig _resource;
		private string _title;
		private string _username;
		public OpcClientConfigViewModel()
		{
			PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.Details));
			AssignSubmodel(this, x => PasswordBlock, new PasswordBlockProperty());
			AssignSubmodel(this, x => ServerId, new ResourceIdImageTextProperty());
			SetCommand(this, x => SelectServerIdCommand, new HardCommand(ExecuteSelectServerIdCommand, CanExecuteSelectServerIdCommand));
			// A server id of 0 counts as not selected; ExecuteSelectServerIdCommand also sends 0
			// to the picker when no value is set.
			ServerId.AddValidationRule(x => x.Text, () => ServerId, x => !Equals(x.Value, 0), x => string.Format(Resources.GenericValidation_FieldValueIsNotSelected_ErrorFormat));
			AddValidationRule(() => Title, () => this, x => !string.IsNullOrWhiteSpace(x.Title), x => string.Format(Resources.GenericValidation_FieldCannotBeEmptyOrSpaces_ErrorFormat));
			// An empty host passes, so the field is optional; any other text must pass
			// ValidationHelpers.IsValidHostName.
			AddValidationRule(() => Host, () => this, x => (string.IsNullOrEmpty(Host) || ValidationHelpers.IsValidHostName(x.Host)), x => string.Format(Resources.GenericValidation_Field_NotValidHost_ErrorFormat));
			AddValidationRule(() => ProgId, () => this, x => !string.IsNullOrWhiteSpace(ProgId), x => string.Format(Resources.GenericValidation_FieldCannotBeEmptyOrSpaces_ErrorFormat));
		}
		[TrackChanges(Category = "Details")]
		public string Host
		{
			get { return _host; }
			[UsedImplicitly]
			set { SetProperty2(ref _host, value, "Host"); }
		}
		[TrackChanges]
		[NotifyPropertyChanged(false)]
		public bool IsNew { get; private set; }
		[TrackChanges(TrackChangesDetectionOptions.DetectChangable)]
		public PasswordBlockProperty PasswordBlock { get; private set; }
		[TrackChanges(Category = "Details")]
		public string ProgId
		{
			get { return _progId; }
			[UsedImplicitly]
			set { SetProperty2(ref _progId, value, "ProgId"); }
		}
		[NotifyPropertyChanged(false)]
		public ICommand SelectServerIdCommand { get; private set; }
		[TrackChanges(TrackChangesDetectionOptions.DetectChangable, Category= "Details")]
		public ImageTextProperty ServerId { get; private set; }
		[TrackChanges(Category = "Details")]
		public string Username
		{
			get { return _username; }
			[UsedImplicitly]
			set { SetProperty2(ref _username, value, "Username"); }
		}
		[TrackChanges(Category = "Details")]
		public string Title
		{
			get { return _title; }
			[UsedImplicitly]
			set { SetProperty2(ref _title, value, "Title"); }
		}
		public bool CanExecuteSelectServerIdCommand()
		{
			return true;
		}
		public void ExecuteSelectServerIdCommand()
		{
			// A null ServerId is passed to the selection dialog as id 0.
			IResource resource = new Resource()
			{
				Id = (int)(ServerId.Value ?? 0)
			};
			// The dialog reports its choice through ref resource, and the new id is taken only
			// when the call returns true; on false the current value stays.
			if(Common.Utils.SelectServerForDevice(ref resource, true, false))
			{
				ServerId.Value = resource.Id;
			}
		}
		protected override CentralServer.OpcClientConfig GetNewItem()
		{
			CentralServer.OpcClientConfig item = new CentralServer.OpcClientConfig()
			{
				Id = Globals.CurrentSession.ObjectFactory.GetNextId(),
				Enabled = true
			};
			return item;
		}

		protected override void Load(CentralServer.OpcClientConfig resource, ObjectResult response)
		{
			// The resource is kept so IsNew can be derived from it below.
			_resource = resource;
			Title = resource.Title;
			Host = resource.Host;
			Username = resource.User;
			ProgId = resource.ProgId;
			ServerId.Value = resource.ServerId;
			// Only the flag saying a password exists is loaded; no password text is copied into
			// the block.
			PasswordBlock.Reset(resource.IsPasswordSet);
			IsNew = _resource.IsNew();
			// Clearing tracked changes after the setters above makes the loaded values the
			// baseline, so loading alone is not reported as an edit.
			ResetChanges();
			UpdateState();
		}

		protected override void Save(CentralServer.OpcClientConfig resource, UpdateRequest request)
		{
			resource.Title = Title;
			resource.Host = Host;
			resource.User = Username;
			resource.ProgId = ProgId;
			resource.ServerId = (int)ServerId.Value;
			// The password is written only when the block's IsPasswordSet value is true; otherwise
			// resource.Password is left unchanged.
			if(Equals(PasswordBlock.IsPasswordSet.Value, true))
			{
				resource.Password = (string)PasswordBlock.Password1.Value;
			}
		}
	}
}
