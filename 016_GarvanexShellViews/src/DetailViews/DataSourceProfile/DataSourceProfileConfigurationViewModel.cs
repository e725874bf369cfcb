/*
 * A page view model for editing a data source profile's positional parsing settings: the character
 * set, the line separator and an ordered table of mapping rules. Sample bytes in
 * DataProfileEditor.Data come from a file or are streamed live from a chosen data source through a
 * receiver on an opened connection. Each received chunk is appended to that data and announced
 * through DataUpdated. Load copies a profile's config into the editor and its table, while Save
 * and Test both rebuild a config from the table through GetConfig. IsReceivingData decides which
 * commands are enabled, and Stop, or a lost connection, tears down the receiver and the
 * connection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;
using Garvanex.Views;
using CentralServer;
using System.Linq;

namespace Garvanex.Shell.Views.DetailViews.DataSourceProfile {
	[ViewAttribute(typeof(DataSourceProfileConfigurationPageView))]
	public class DataSourceProfileConfigurationViewModel : PageViewModel, ISaveLoadUpdateRequest {
		#region Fields (8) 

		/// <summary>
		/// One handler is created per view model and reused for every receiver, so its DataReceived
		/// subscription is made only once, in the constructor.
		/// </summary>
		private readonly DataSourceDataReceiverHandler _dataReceiverHandler;
		/// <summary>
		/// Cleared before each live load, so it holds at most the one data source chosen last.
		/// </summary>
		private readonly List<int> _dataSources = new List<int>();
		private readonly IList<MappingsTableItem> _initialItems = new List<MappingsTableItem>();
		private GarvanexConnection _connection;
		private DataSourceProfileViewModel _parent;
		/// <summary>
		/// Reset to zero when a receiving session starts and increased by each chunk's byte count.
		/// </summary>
		private long _receivedBytesInLastSession;
		private DataSourceDataReceiver _receiver;
		private CentralServer.DataSourceProfile _resource;

		#endregion Fields 

		#region Constructors (1) 

		public DataSourceProfileConfigurationViewModel(DataSourceProfileViewModel parent) {
			Validation = ValidationType.ValidateOnUpdate;

			_dataReceiverHandler = new DataSourceDataReceiverHandler();
			_dataReceiverHandler.DataReceived += DataReceiverHandlerDataReceived;

			_parent = parent;

			// The code page starts as the system's default ANSI code page, so the nonzero code
			// page rule passes before any profile is loaded.
			AssignSubmodel(this, x => x.DataProfileEditor, new DataProfileEditor {CodePage = System.Text.Encoding.Default.CodePage});

			// Each command follows the same pattern: it is built from its execute and can-execute
			// methods, exposed through its property, and registered with the base model.
			var loadFromDataProfileCommand = new HardCommand(ExecuteLoadFromDataProfileCommand,
			                                         CanExecuteLoadFromDataProfileCommand);
			ICommand c1 = loadFromDataProfileCommand;
			LoadFromDataProfileCommand = loadFromDataProfileCommand;
			RegisterCommand(c1);

			var loadFromFileCommand = new HardCommand(ExecuteLoadFromFileCommand, CanExecuteLoadFromFileCommand);
			ICommand c2 = loadFromFileCommand;
			LoadFromFileCommand = loadFromFileCommand;
			RegisterCommand(c2);

			var stopCommand = new HardCommand(ExecuteStopCommand, CanExecuteStopCommand);
			ICommand c3 = stopCommand;
			StopCommand = stopCommand;
			RegisterCommand(c3);

			var clearCommand = new HardCommand(ExecuteClearCommand, CanExecuteClearCommand);
			ICommand c4 = clearCommand;
			ClearCommand = clearCommand;
			RegisterCommand(c4);

			var testCommand = new HardCommand(ExecuteTestCommand, CanExecuteTestCommand);
			ICommand c5 = testCommand;
			TestCommand = testCommand;
			RegisterCommand(c5);

			var saveToFileCommand = new HardCommand(ExecuteSaveToFileCommand, CanExecuteSaveToFileCommand);
			ICommand c6 = saveToFileCommand;
			SaveToFileCommand = saveToFileCommand;
			RegisterCommand(c6);

			// Rejects a code page of zero.
			DataProfileEditor.
				AddValidationRule(
				() => DataProfileEditor.CodePage,
				() => this,
				x => x.DataProfileEditor.CodePage != 0,
				x => string.Format(Garvanex.Shell.Properties.Resources.GenericValidation_FieldMustContainValue_ErrorFormat));

			// Passes when a line ending type is chosen or a custom line ending is typed; an empty
			// type with an empty custom value fails.
			DataProfileEditor.
				AddValidationRule(
				() => DataProfileEditor.CustomLineEnding,
				() => this,
				x => x.DataProfileEditor.LineEndingType != string.Empty || !string.IsNullOrEmpty(x.DataProfileEditor.CustomLineEnding),
				x => string.Format(Garvanex.Shell.Properties.Resources.GenericValidation_FieldMustContainValue_ErrorFormat));

			// The chosen line ending type must match one of the keys offered in LineEndings.
			DataProfileEditor.
				AddValidationRule(
				() => DataProfileEditor.LineEndingType,
				() => this,
				x => x.DataProfileEditor.LineEndings.Select(e => (string)e.Key).Contains(x.DataProfileEditor.LineEndingType),
				x => string.Format(Garvanex.Shell.Properties.Resources.GenericValidation_FieldValueNotInList_ErrorFormat));

			// Registers IsNew as a change indicator, so a profile that Load() marks as new reports
			// a change even before anything is edited.
			RegisterGetIsChangedDelegate(() => IsNew);
		}

		#endregion Constructors 

		#region Commands (6) 

		// SaveToFileCommand

		public ICommand SaveToFileCommand { get; private set; }


		/// <summary>
		/// Saving is offered only when there is at least one byte of sample data.
		/// </summary>
		private bool CanExecuteSaveToFileCommand() {
			return DataProfileEditor.Data != null && DataProfileEditor.Data.Length > 0;
		}

		private void ExecuteSaveToFileCommand() {
			// FilterIndex is one-based, so 2 preselects the text file filter, matching the default
			// name data.txt.
			var dialog = new SaveFileDialog
				{
					InitialDirectory = Convert.ToString(Environment.SpecialFolder.Personal),
					Filter = "Binary data file (*.bin)|*.bin|Text file (*.txt)|*.txt|All files (*.*)|*.*",
					FilterIndex = 2,
					FileName = "data.txt",
					OverwritePrompt = true
				};

			if (dialog.ShowDialog() != DialogResult.OK)
				return;

			var path = dialog.FileName;
			// A write failure is shown in an error dialog instead of reaching the caller.
			try {
				System.IO.File.WriteAllBytes(path, DataProfileEditor.Data);
			}
			catch (Exception ex) {
				DialogUtils.ShowExceptionDialog(ex, "Error");
			}
		}

		// ClearCommand

		public ICommand ClearCommand { get; private set; }

		private bool CanExecuteClearCommand() {
			return true;
		}

		private void ExecuteClearCommand() {
			// An empty array rather than null is assigned, because appending received chunks and
			// the save check both read Data.Length.
			DataProfileEditor.Data = new byte[] {};
		}

		// LoadFromDataProfileCommand

		public ICommand LoadFromDataProfileCommand { get; private set; }

		private bool CanExecuteLoadFromDataProfileCommand() {
			return !IsReceivingData;
		}

		/// <summary>
		/// A resource with Id 0 is passed as the starting selection; if the user cancels the
		/// picker, nothing changes.
		/// </summary>
		private void ExecuteLoadFromDataProfileCommand() {
			IResource result = new Resource { Id = 0 };
			if (!Garvanex.Shell.Views.Common.Utils.SelectDataSource(ref result, false, true, null))
				return;

			_dataSources.Clear();
			_dataSources.Add(result.Id);

			var dataSource = Globals.CurrentSession.DataReader.GetCachedItem<CentralServer.DataSource>(result.Id);
			// The connection is opened for the data source's server and reference-counted; Stop
			// pairs this AddRef with ReleaseRef and removes the StateChanged subscription.
			_connection = Globals.OpenConnection(dataSource.ServerId);
			_connection.AddRef();
			_connection.StateChanged += ConnectionStateChanged;

			// Chunks from this receiver reach DataReceiverHandlerDataReceived through the shared
			// handler.
			_receiver = _connection.DataManager.AdminSession.CreateDataSourceDataReceiver(_dataReceiverHandler);
			_receivedBytesInLastSession = 0;

			_receiver.AddDataSource(dataSource.Id);

			// The flag is set before UpdateState so both load commands become disabled and Stop
			// becomes enabled.
			IsReceivingData = true;

			UpdateState();
		}

		// LoadFromFileCommand

		public ICommand LoadFromFileCommand { get; private set; }

		private bool CanExecuteLoadFromFileCommand() {
			return !IsReceivingData;
		}

		private void ExecuteLoadFromFileCommand() {
			var dialog = new OpenFileDialog
				{
					Title = Garvanex.Properties.Resources.DataSourceProfileConfigurationViewModel_ExecuteLoadFromFileCommand_Select_file,
					InitialDirectory = Convert.ToString(Environment.SpecialFolder.Personal),
					Filter = Garvanex.Properties.Resources.DataSourceProfileConfigurationViewModel_ExecuteLoadFromFileCommand_Filter_All_Files,
					FilterIndex = 1
				};

			if (dialog.ShowDialog() != DialogResult.OK)
				return;

			var path = dialog.FileName;

			// The file's bytes replace the current sample data instead of being appended to it.
			DataProfileEditor.Data = System.IO.File.ReadAllBytes(path);

			UpdateState();
		}

		// StopCommand

		public ICommand StopCommand { get; private set; }

		private bool CanExecuteStopCommand() {
			return IsReceivingData;
		}

		private void ExecuteStopCommand() {
			// The receiver is disposed before the connection it was created on is released.
			_receiver.Dispose();
			_receiver = null;

			if (_connection != null) {
				_connection.StateChanged -= ConnectionStateChanged;
				_connection.ReleaseRef();
				_connection = null;
			}

			IsReceivingData = false;

			UpdateState();
		}

		// TestCommand

		public ICommand TestCommand { get; private set; }

		private bool CanExecuteTestCommand() {
			return true;
		}

		private void ExecuteTestCommand() {
			// Test uses the rules as they are currently edited, not the saved profile.
			var processed = ProcessData();

			var model = new TestViewModel();
			model.SetData(processed);

			var view = new TestView {ViewModel = model};
			DialogUtils.ShowDialogView(view);
		}

		#endregion Commands

		#region Properties (4) 

		[TrackChanges(TrackChangesDetectionOptions.DetectChangable)]
		public DataProfileEditor DataProfileEditor { get; private set; }

		[NotifyPropertyChanged(false)]
		public bool IsNew { get; private set; }

		[NotifyPropertyChanged(false)]
		public bool IsReceivingData { get; private set; }

		/// <summary>
		/// Exposes the editor's text through this model.
		/// </summary>
		public string Text {
			get { return DataProfileEditor.Text; }
		}

		#endregion Properties

		#region Methods (10) 

		public event EventHandler<DataUpdatedArgs> DataUpdated;

		/// <summary>
		/// For every submodel, yields a source for this model under the submodel's key, then that
		/// submodel's own sources in turn.
		/// </summary>
		public override IEnumerable<DataObjectSource> GetDataObjectSources() {
			foreach (var pair in Submodels) {
				yield return new DataObjectSource(this, pair.Key);
				foreach (var source in pair.Value.GetDataObjectSources()) {
					yield return source;
				}
			}
		}

		/// <summary>
		/// Rebuilds the mapping table from the profile's positional config and then marks the
		/// result as unchanged.
		/// </summary>
		public void Load(ICSObject resource, ObjectResult response) {
			_resource = (CentralServer.DataSourceProfile) resource;
			var config = _resource.GetConfigAsPos();

			DataProfileEditor.CodePage = config.CharacterSet;
			DataProfileEditor.LineEnding = config.LineSeparator;

			// List change events are held back while the table is cleared and refilled, so
			// listeners do not react to each row.
			using(Garvanex.Infrastructure.Bindings.Helpers.SuspendListChangedEvents(DataProfileEditor.MappingsViewModel.TableViewModel.Items, true)) {
				DataProfileEditor.MappingsViewModel.TableViewModel.Items.Clear();

				// The table always starts with three rows in fixed order, RuleOrder, IgnoreErrors
				// and StaticHeader, each using the first config rule carrying that flag or a new
				// rule with only that flag set.
				DataProfileEditor.MappingsViewModel.TableViewModel.Items.Add(
					GetMappingTableItem(
						config.Rules.FirstOrDefault(x => x.Flags.HasFlag(PosConfigRuleFlags.RuleOrder)) ??
						new DataSourceProfilePosConfig.Rule { Flags = PosConfigRuleFlags.RuleOrder }));
				DataProfileEditor.MappingsViewModel.TableViewModel.Items.Add(
					GetMappingTableItem(
						config.Rules.FirstOrDefault(x => x.Flags.HasFlag(PosConfigRuleFlags.IgnoreErrors)) ??
						new DataSourceProfilePosConfig.Rule { Flags = PosConfigRuleFlags.IgnoreErrors }));
				DataProfileEditor.MappingsViewModel.TableViewModel.Items.Add(
					GetMappingTableItem(
						config.Rules.FirstOrDefault(x => x.Flags.HasFlag(PosConfigRuleFlags.StaticHeader)) ??
						new DataSourceProfilePosConfig.Rule { Flags = PosConfigRuleFlags.StaticHeader }));

				// Every FieldMapping rule follows in config order.
				foreach (var rule in config.Rules.Where(x => x.Flags.HasFlag(PosConfigRuleFlags.FieldMapping)))
					DataProfileEditor.MappingsViewModel.TableViewModel.Items.Add(GetMappingTableItem(rule));
			}

			// Snapshots the rows as loaded.
			_initialItems.Clear();
			foreach (var item in DataProfileEditor.MappingsViewModel.TableViewModel.Items)
				_initialItems.Add(item);

			ResetChanges();
		}

		public void Save(ICSObject resource, UpdateRequest request) {
			var dataSource = (CentralServer.DataSourceProfile) resource;

			var config = GetConfig();

			dataSource.SetPosConfig(config);
		}

		/// <summary>
		/// Relies on Load(resource, response) having set _resource first; a negative Id marks a
		/// profile that is not saved yet.
		/// </summary>
		public override void Load() {
			IsNew = _resource.Id < 0;
			ResetChanges();
			UpdateState();
		}

		protected virtual void OnTextAppended(DataUpdatedArgs e) {
			var handler = DataUpdated;
			if (handler != null)
				handler(this, e);
		}

		/// <summary>
		/// Stops receiving only when the connection has dropped during an active session.
		/// </summary>
		private void ConnectionStateChanged(object sender, EventArgs e) {
			if (!_connection.IsConnected && IsReceivingData)
				StopCommand.Execute(null);
		}

		/// <summary>
		/// Appends by allocating a combined buffer: with 10 stored bytes and a 4-byte chunk, a
		/// 14-byte buffer holds the old bytes at 0 to 9 and the chunk at 10 to 13. Only the new
		/// chunk is decoded and raised, together with its byte length.
		/// </summary>
		private void DataReceiverHandlerDataReceived(object sender, DataSourceDataReceiverHandler.DataReceivedEventArgs e) {
			_receivedBytesInLastSession += e.Data.LongLength;

			var buffer = new byte[DataProfileEditor.Data.Length + e.Data.Length];
			System.Buffer.BlockCopy(DataProfileEditor.Data, 0, buffer, 0, DataProfileEditor.Data.Length);
			System.Buffer.BlockCopy(e.Data, 0, buffer, DataProfileEditor.Data.Length, e.Data.Length);
			DataProfileEditor.Data = buffer;

			OnTextAppended(new DataUpdatedArgs(DataProfileEditor.ProcessText(e.Data), e.Data.Length));
		}

		/// <summary>
		/// Collects rules in table order, skipping any row whose editor returns no rule.
		/// </summary>
		private DataSourceProfilePosConfig GetConfig() {
			var config = new DataSourceProfilePosConfig
				{
					CharacterSet = DataProfileEditor.CodePage,
					LineSeparator = DataProfileEditor.LineEnding
				};

			foreach (MappingsTableItem item in DataProfileEditor.MappingsViewModel.TableViewModel.Items) {
				var rule = item.RuleEditor.GetRule();
				if(rule != null)
					config.Rules.Add(rule);
			}

			return config;
		}

		/// <summary>
		/// The editor is chosen by the first matching flag in the order RuleOrder, IgnoreErrors,
		/// StaticHeader, FieldMapping; a rule with none of these gives null.
		/// </summary>
		private MappingsTableItem GetMappingTableItem(DataSourceProfilePosConfig.Rule rule) {
			RuleEditor editor;
			if (rule.Flags.HasFlag(PosConfigRuleFlags.RuleOrder))
				editor = new RuleEditor(PosConfigRuleFlags.RuleOrder, false, true);
			else if (rule.Flags.HasFlag(PosConfigRuleFlags.IgnoreErrors))
				editor = new RuleEditor(PosConfigRuleFlags.IgnoreErrors, false, true);
			else if (rule.Flags.HasFlag(PosConfigRuleFlags.StaticHeader))
				editor = new RuleEditor(PosConfigRuleFlags.StaticHeader, true, false);
			else if (rule.Flags.HasFlag(PosConfigRuleFlags.FieldMapping))
				editor = new RuleEditor(PosConfigRuleFlags.FieldMapping, true, false);
			else
				return null;

			// Static header rules get VerifyStaticHeader added on the passed rule object itself
			// before it reaches the editor.
			if (rule.Flags.HasFlag(PosConfigRuleFlags.StaticHeader))
				rule.Flags |= PosConfigRuleFlags.VerifyStaticHeader;

			editor.SetRule(rule);

			return new MappingsTableItem(editor);
		}

		/// <summary>
		/// Executes the mapping rules against the input data and returns the positional data.
		/// </summary>
		private IList<PosData> ProcessData() {
			var config = GetConfig();

			// The parser is disposed as soon as the parsed list is returned.
			using (var processor = new PosDataParser(config)) {
				return processor.ProcessData(DataProfileEditor.Data);
			}
		}

		#endregion Methods

		#region Nested Classes (1) 

		/// <summary>
		/// Carries one received chunk: Text is the decoded text and Length its size in bytes.
		/// </summary>
		public class DataUpdatedArgs : EventArgs {
			#region Constructors (1) 

			public DataUpdatedArgs(string text, int length) {
				Text = text;
				Length = length;
			}

			#endregion Constructors 

			#region Properties (2) 

			public int Length { get; private set; }

			public string Text { get; private set; }

			#endregion Properties 
		}

		#endregion Nested Classes
	}
}
