/*
 * Edits one access control configuration resource as bindable, change-tracked properties. Load
 * copies the resource into the properties, records whether it is new, and then resets change
 * tracking so the loaded values become the baseline. Save writes the properties back onto a
 * resource, and sends a password only when the password block says one is set. GetNewItem supplies
 * the defaults for a new item, and a command lets the user pick the server id from a selection
 * dialog.
 */
using System.ComponentModel;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Migration;
using Garvanex.Shell.Views.Common;
using CentralServer;

namespace Garvanex.Shell.Views.DetailViews.AccessControlConfig
{
	public class AccessControlConfigViewModel : ResourceViewModel<CentralServer.AccessControlConfig>, ITitleProvider
	{
		public AccessControlConfigViewModel()
		{
			PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.Details));

			// The password block is tracked with DetectChangable, so edits inside the block count
			// as changes to this view model.
			AssignSubmodel(this, x => PasswordBlock, new PasswordBlockProperty());

			AssignSubmodel(this, x => ServerId, new ResourceIdImageTextProperty());
			// CanExecuteSelectServerIdCommand returns true, so the command is always enabled.
			SetCommand(this, x => SelectServerIdCommand, new HardCommand(ExecuteSelectServerIdCommand, CanExecuteSelectServerIdCommand));

			// Title must not be null, empty or whitespace only.
			AddValidationRule(() => Title, () => this, x => !string.IsNullOrWhiteSpace(x.Title), x => string.Format(Properties.Resources.GenericValidation_FieldCannotBeEmptyOrSpaces_ErrorFormat));

			// The type list offered for selection holds a single entry, NetAxUtility.
			AccesControlTypeList.Add(AccessControlTypes.NetAxUtility);
		}
		public readonly BindingList<AccessControlTypes> AccesControlTypeList = new BindingList<AccessControlTypes>();

		[TrackChanges(Category = "Details")]
		public AccessControlTypes AccessControlType
		{
			get { return _accessControlType; }
			set { SetProperty(ref _accessControlType, value); }
		}
		AccessControlTypes _accessControlType;

		[TrackChanges(Category = "Details")]
		public string Host
		{
			get { return _host; }
			[UsedImplicitly]
			set { SetProperty(ref _host, value); }
		}
		string _host;

		[TrackChanges]
		[NotifyPropertyChanged(false)]
		public bool IsNew { get; private set; }

		[TrackChanges(TrackChangesDetectionOptions.DetectChangable, Category = "Details")]
		public PasswordBlockProperty PasswordBlock { get; private set; }

		[TrackChanges(Category = "Details")]
		public int Port
		{
			get { return _port; }
			[UsedImplicitly]
			set { SetProperty(ref _port, value); }
		}
		int _port;

		[NotifyPropertyChanged(false)]
		public ICommand SelectServerIdCommand { get; private set; }

		[TrackChanges(TrackChangesDetectionOptions.DetectChangable, Category = "Details")]
		public ImageTextProperty ServerId { get; private set; }

		[TrackChanges(Category = "Details")]
		public string Username
		{
			get { return _username; }
			[UsedImplicitly]
			set { SetProperty(ref _username, value); }
		}
		string _username;

		[TrackChanges(Category = "Details")]
		public string Title
		{
			get { return _title; }
			[UsedImplicitly]
			set { SetProperty(ref _title, value); }
		}
		string _title;

		public bool CanExecuteSelectServerIdCommand()
		{
			return true;
		}

		public void ExecuteSelectServerIdCommand()
		{
			// A null ServerId value is sent to the dialog as 0.
			IResource resource = new Resource
				{
					Id = (int)(ServerId.Value ?? default(int))
				};

			// The resource is passed by ref so the dialog can replace it. If the dialog returns
			// false, ServerId keeps its old value.
			if (Utils.SelectServerForDevice(ref resource, true, false) == false)
			{
				return;
			}

			ServerId.Value = resource.Id;
		}

		protected override CentralServer.AccessControlConfig GetNewItem()
		{
			// New items get the next id from the session's object factory and start enabled, as
			// NetAxUtility, on the built-in central server.
			CentralServer.AccessControlConfig result = new CentralServer.AccessControlConfig
				{
					Id = Globals.CurrentSession.ObjectFactory.GetNextId(),
					AccessControlType = AccessControlTypes.NetAxUtility,
					Enabled = true,
					ServerId = Garvanex.Data.SystemId.BuiltInCentralServerId
				};
			return result;
		}

		protected override void Load(CentralServer.AccessControlConfig resource, ObjectResult response)
		{
			_resource = resource;
			Title = resource.Title;
			AccessControlType = resource.AccessControlType;
			Host = resource.Host;
			Port = resource.Port;
			Username = resource.User;
			ServerId.Value = resource.ServerId;
			// Only whether a password is set is loaded; the password text itself never reaches the
			// view model.
			PasswordBlock.Reset(resource.IsPasswordSet);

			IsNew = _resource.IsNew();

			// Change tracking is reset after every field is assigned, so loading does not mark the
			// view as edited.
			ResetChanges();
			UpdateState();
		}

		protected override void Save(CentralServer.AccessControlConfig resource, UpdateRequest request)
		{
			resource.Title = Title;
			resource.AccessControlType = AccessControlType;
			resource.Host = Host;
			resource.Port = Port;
			resource.User = Username;
			// A null ServerId is saved as 0.
			resource.ServerId = (int)(ServerId.Value ?? default(int));

			// Equals on the boxed value treats null as false. When it is false, resource.Password
			// is left as it was.
			if (Equals(PasswordBlock.IsPasswordSet.Value, true))
			{
				resource.Password = (string)PasswordBlock.Password1.Value;
			}
		}

		/// <summary>
		/// Set in Load and read there to work out IsNew.
		/// </summary>
		CentralServer.AccessControlConfig _resource;
	}
}
