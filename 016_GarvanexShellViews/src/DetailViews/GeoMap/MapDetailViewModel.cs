/*
 * Holds the editable title and organization of a geo map for its detail page. Load copies them
 * from a CentralServer.GeoMap and clears change tracking, and Save writes them back into the
 * object it is given. A blank title fails validation. The change-organization command works only
 * for a map not yet saved while the session has no current organization, and it updates
 * OrganizationId only when the user confirms a choice.
 */
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Views.Common;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Properties;
using Garvanex.Data;
using CentralServer;
using Resource = CentralServer.Resource;

namespace Garvanex.Shell.Views.DetailViews.GeoMap
{
	public class MapDetailViewModel : GarvanexPageViewModel, ICSObjectPageViewModel, ITitleProvider
	{
		public MapDetailViewModel()
		{
			OrganizationId = new ResourceIdImageTextProperty();
			this.RegisterSubModel(() => OrganizationId);
			AddValidationRule(() => Title, () => this,
				x => !string.IsNullOrWhiteSpace(x.Title),
				x => Resources.MapDetailViewModel_TitleField_Error);

			// The same command is kept for the view's button binding and registered with the base
			// class as its ICommand.
			var changeOrganizationCommand = new HardCommand(ExecuteChangeOrganizationCommand, CanExecuteChangeOrganizationCommand);
			ICommand commandRegister = changeOrganizationCommand;
			ChangeOrganizationCommand = changeOrganizationCommand;
			RegisterCommand(commandRegister);
		}

		public ICommand ChangeOrganizationCommand { get; private set; }
		public bool IsNew { get; private set; }

		//-------------------------------------------------------------------------
		#region Commands.

		private bool CanExecuteChangeOrganizationCommand()
		{
			// A current organization id of 0 means the session is not tied to one organization, so
			// only then may a new map pick one.
			return Globals.CurrentSession.CurrentOrganizationId == 0 && IsNew;
		}

		private void ExecuteChangeOrganizationCommand()
		{
			// An unset organization is passed as id 0 so that the selection dialog starts with
			// nothing chosen.
			IResource organizationSelected = new Resource { Id = (int)(OrganizationId.Value ?? 0) };
			if (Utils.SelectOrganization(ref organizationSelected))
			{
				OrganizationId.Value = ((ICSObject)organizationSelected).Id;
			}
		}

		#endregion.

		//-------------------------------------------------------------------------
		#region Data.

		[TrackChanges(TrackChangesDetectionOptions.DetectChangable)]
		public ImageTextProperty OrganizationId { get; private set; }

		public void Load(CentralServer.ICSObject resource, CentralServer.ObjectResult response)
		{
			_resource = resource;
			var data = (CentralServer.GeoMap)_resource;
			Title = data.Title;
			OrganizationId.Value = data.OrganizationId;
			// A negative id marks a map not yet saved on the server.
			IsNew = data.Id < 0;

			// Clears tracking after the loaded values are set, so they do not count as user edits.
			ResetChanges();
			UpdateState();
		}

		public void Save(CentralServer.ICSObject resource, CentralServer.UpdateRequest request)
		{
			var data = (CentralServer.GeoMap)resource;
			data.Title = Title;
			data.OrganizationId = (int)OrganizationId.Value;
		}

		private CentralServer.ICSObject _resource;

		#endregion.

		public string Title
		{
			get
			{
				return _title;
			}
			set
			{
				SetProperty2(ref _title, value, "Title");
			}
		}

		[TrackChanges]
		private string _title;
	}
}
