/*
 * Edits a server's failover settings for a detail page. Load clones the server, looks up the
 * assigned cluster and failover server in the session's data cache, and copies the millisecond
 * timeouts into second-based fields before marking that state as unchanged. The user edits the
 * properties under range validation, and the command lets them pick another cluster. Save writes
 * the values back as milliseconds into the server it is given. When the parent view model marks
 * the server as a failover node, recovery timeout and auto recovery are forced off.
 */
using System;
using System.Drawing;
using System.Linq.Expressions;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Validation;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;
using CentralServer;

namespace Garvanex.Shell.Views.DetailViews.Server
{
	public class FailoverViewModel : GarvanexPageViewModel, ICSObjectPageViewModel
	{
		[TrackChanges] private bool _failoverAutoRecovery;
		[TrackChanges] private int _failoverRecoveryTimeout;
		[TrackChanges] private int _failoverSafeLoadTimeout;

		/// <summary>
		/// Change tracking compares the cluster through ResourceEqualityComparer instead of default
		/// equality.
		/// </summary>
		[TrackChanges(typeof (ResourceEqualityComparer))]
		private IResource _faioverCluster;

		private IResource _failoverServer;
		[TrackChanges] private int _failoverTimeout;

		//resource model
		private CentralServer.Server _resource;

		public FailoverViewModel()
		{
			// This is a "None" placeholder with Id 0, so no cluster image shows and Save writes
			// cluster id 0 until Load or the command replaces it.
			_faioverCluster = new DefaultResource(CSObjectTypes.None, CentralServer.ResourceType.None, Resources.Utils_AssignServer_Title_None, 0);
			_resource = new CentralServer.Server();

			AddValidationRule<FailoverViewModel, int>(
				x => FailoverTimeout,
				() => this,
				x => ValidationHelpers.IsInRange(x.FailoverTimeout, 0, 3600),
				x => string.Format(Resources.Validation_FieldValueMustBeInRangeFormat, 0, 3600)
				);

			AddValidationRule<FailoverViewModel, int>(
				x => FailoverSafeLoadTimeout,
				() => this,
				x => ValidationHelpers.IsInRange(x.FailoverSafeLoadTimeout, 60, 3600),
				x => Resources.FailoverViewModel_FailoverViewModel_TimeoutField_Error
				);

			// This rule always passes for a failover node, matching Save, which writes a recovery
			// timeout of 0 in that case; it needs ParentViewModel to be a ServerViewModel.
			AddValidationRule<FailoverViewModel, int>(
				x => FailoverRecoveryTimeout,
				() => this,
				x => ((ServerViewModel)ParentViewModel).ServerDetailViewModel.IsFailoverNode || ValidationHelpers.IsInRange(x.FailoverRecoveryTimeout, 0, 600),
				x => string.Format(Resources.Validation_FieldValueMustBeInRangeFormat, 0, 600)
				);

			//commands
			var changeFailoverClusterCommand =
				new HardCommand(ExecuteChangeFailoverClusterCommand, CanExecuteChangeFailoverClusterCommand);
			ICommand command = changeFailoverClusterCommand;

			ChangeFailoverClusterCommand = changeFailoverClusterCommand;
			RegisterCommand(command);
		}

		//commands
		public ICommand ChangeFailoverClusterCommand { get; private set; }

		public bool FailoverAutoRecovery
		{
			get { return _failoverAutoRecovery; }
			set { SetProperty2(ref _failoverAutoRecovery, value, "FailoverAutoRecovery"); }
		}

		[NotifyPropertyChanged(false)]
		public Image FailoverClusterImage
		{
			// Id 0 marks the placeholder, so it gets no image.
			get { return _faioverCluster != null && _faioverCluster.Id != 0 ? _faioverCluster.GetImage16() : null; }
		}

		[NotifyPropertyChanged(false)]
		public string FailoverClusterTitle
		{
			get
			{
				return _faioverCluster == null ? Resources.FailoverViewModel_FailoverClusterTitle_Empty : _faioverCluster.GetDisplayTitle();
			}
		}

		public int FailoverRecoveryTimeout
		{
			get { return _failoverRecoveryTimeout; }
			set { SetProperty2(ref _failoverRecoveryTimeout, value, "FailoverRecoveryTimeout"); }
		}

		public int FailoverSafeLoadTimeout
		{
			get { return _failoverSafeLoadTimeout; }
			set { SetProperty2(ref _failoverSafeLoadTimeout, value, "FailoverSafeLoadTimeout"); }
		}

		[NotifyPropertyChanged(false)]
		public Image FailoverServerImage
		{
			get { return _failoverServer == null ? null : _failoverServer.GetImage16(); }
		}

		[NotifyPropertyChanged(false)]
		public string FailoverServerTitle
		{
			get
			{
				return _failoverServer == null ? Resources.FailoverViewModel_FailoverClusterTitle_Empty : _failoverServer.GetDisplayTitle();
			}
		}

		public int FailoverTimeout
		{
			get { return _failoverTimeout; }
			set { SetProperty2(ref _failoverTimeout, value, "FailoverTimeout"); }
		}

		public void Load(ICSObject resource, ObjectResult response)
		{
			// The page keeps its own clone, so the reference check in Save can tell this copy
			// apart from an object it should write into.
			_resource = (CentralServer.Server)((ICloneable)resource).Clone();
			if (_resource.FailoverClusterId != 0)
				_faioverCluster = Globals.CurrentSession.DataReader.GetCachedItem<CentralServer.Resource>(_resource.FailoverClusterId);

			if (_resource.FailoverServerId != 0)
				_failoverServer = Globals.CurrentSession.DataReader.GetCachedItem<CentralServer.Resource>(_resource.FailoverServerId);

			// The server holds milliseconds and the page shows seconds; integer division
			// truncates, so 90500 becomes 90 and is saved back as 90000.
			_failoverTimeout = _resource.FailoverTimeout/1000;
			_failoverSafeLoadTimeout = _resource.FailoverSafeLoadTimeout/1000;
			_failoverRecoveryTimeout = _resource.FailoverRecoveryTimeout/1000;
			_failoverAutoRecovery = _resource.FailoverAutoRecovery;

			// The fields were assigned directly, without SetProperty2, so this makes the loaded
			// values the baseline for change tracking.
			ResetChanges();
			UpdateState();
		}

		public void Save(ICSObject resource, UpdateRequest request)
		{
			// When handed the page's own clone, nothing is written.
			if (ReferenceEquals(resource, _resource)) return;
			var server = (CentralServer.Server) resource;
			server.FailoverTimeout = _failoverTimeout*1000;
			server.FailoverSafeLoadTimeout = _failoverSafeLoadTimeout*1000;
			// A failover node always gets recovery timeout 0 and auto recovery false, whatever the
			// fields hold.
			server.FailoverRecoveryTimeout = ((ServerViewModel)ParentViewModel).ServerDetailViewModel.IsFailoverNode ? 0 : _failoverRecoveryTimeout*1000;
			server.FailoverClusterId = _faioverCluster != null ? _faioverCluster.Id : 0;
			server.FailoverAutoRecovery = ((ServerViewModel)ParentViewModel).ServerDetailViewModel.IsFailoverNode ? false : _failoverAutoRecovery;
		}

		//command handlers
		private bool CanExecuteChangeFailoverClusterCommand()
		{
			return true;
		}

		private void ExecuteChangeFailoverClusterCommand()
		{
			// The helper may replace the cluster through the ref parameter, and state is refreshed
			// only when it reports a selection.
			if (Utils.SelectFailoverCluster(ref _faioverCluster))
			{
				UpdateState();
			}
		}
	}
}
