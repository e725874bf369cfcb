/*
 * Edits an export-snapshot action, whose snapshot goes either to a local or UNC path or to a
 * network host with port, username and password. Load fills the stream-type choices, decodes the
 * action's parameters into an ExportSnapshot, copies the fields for its export type into the
 * backing fields and resets change tracking. Save writes the edited fields back into that same
 * ExportSnapshot and encodes it onto the action. The constructor's validation rules check only the
 * fields of the selected export type.
 */
using System;
using System.Collections.Generic;
using CentralServer;
using Garvanex.Data;
using Garvanex.Data.Localization;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Validation;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views;

namespace Garvanex.Shell.Views.DetailViews.Action
{
    public class ExportSnapshotActionDetailViewModel : ActionDetailViewModel
    {
        /// <summary>
        /// Rebuilt on each Load and exposed through StreamTypes as the lookup for picking a stream.
        /// </summary>
        private readonly List<LookupEntry<ExportSnapshotStreamType>> _streamTypes;
        /// <summary>
        /// Holds the decoded parameters from Load to Save; Save changes this object in place, so
        /// any field it doesn't set keeps its decoded value.
        /// </summary>
        private ExportSnapshot _data;

        [TrackChanges]
        private ExportSnapshotType _exportSnapshotType;

        [TrackChanges]
        private string _ftpPath;

        [TrackChanges]
        private string _host;

        /// <summary>
        /// Decides whether Save writes Password; Load sets it to true only for new actions.
        /// </summary>
        [TrackChanges]
        private bool _isSetPassword;

        [TrackChanges]
        private string _localPath;

        private string _password;
        private string _password2;

        [TrackChanges]
        private int _port;

        [TrackChanges]
        private ExportSnapshotStreamType _streamType;

        [TrackChanges]
        private string _username;

        public ExportSnapshotActionDetailViewModel() : this(ActionTypes.ExportSnapshot)
        {
        }

        /// <summary>
        /// Each rule first passes when the other export type is selected; for example, with Local
        /// chosen, both Host rules and the Port rule hold whatever Host and Port contain.
        /// </summary>
        protected ExportSnapshotActionDetailViewModel(ActionTypes actionTypes) : base(actionTypes, UseOption.Required)
        {
            _streamTypes = new List<LookupEntry<ExportSnapshotStreamType>>();
            _data = new ExportSnapshot();
           
            AddValidationRule(() => Host, () => this, x => ExportSnapshotType == ExportSnapshotType.Local || Host != null, x => Resources.GenericValidation_FieldCannotBeEmptyOrSpaces_ErrorFormat);
           
            // A null Host passes here, so it gets only the empty-field message from the rule
            // above, not two errors.
            AddValidationRule(() => Host, () => this, x => ExportSnapshotType == ExportSnapshotType.Local || Host == null || ValidationHelpers.IsValidHostName(Host), x => Resources.GenericValidation_Field_NotValidHostOrIpAddress_ErrorFormat);
           
            AddValidationRule(() => Port, () => this, x => ExportSnapshotType == ExportSnapshotType.Local || ValidationHelpers.IsValidPort(Port), x => Resources.GenericValidation_Field_NotValidPort_ErrorFormat);
           
            AddValidationRule(() => LocalPath, () => this, x => ExportSnapshotType == ExportSnapshotType.Network || !string.IsNullOrWhiteSpace(LocalPath), x => Resources.GenericValidation_FieldCannotBeEmptyOrSpaces_ErrorFormat);
            // A blank path passes here so it shows only the empty-field message; a non-blank path
            // is accepted if it is a valid UNC path or a valid local path.
            AddValidationRule(() => LocalPath, () => this, x => ExportSnapshotType == ExportSnapshotType.Network || string.IsNullOrWhiteSpace(LocalPath) || ValidationHelpers.IsValidUncPath(LocalPath) || ValidationHelpers.IsValidLocalPath(LocalPath), x => Resources.GenericValidation_Field_NotValidPath_ErrorFormat);
        }

        #region Properties

        [NotifyPropertyChanged(false)]
        public string Host
        {
            get { return _host; }
            set { SetField2(ref _host, value); }
        }

        [NotifyPropertyChanged(false)]
        public int Port
        {
            get { return _port; }
            set { SetField2(ref _port, value); }
        }

        [NotifyPropertyChanged(false)]
        public string Username
        {
            get { return _username; }
            set { SetField2(ref _username, value); }
        }

        [NotifyPropertyChanged(false)]
        public ExportSnapshotStreamType StreamType
        {
            get { return _streamType; }
            set { SetField2(ref _streamType, value); }
        }

        [NotifyPropertyChanged(false)]
        public ExportSnapshotType ExportSnapshotType
        {
            get { return _exportSnapshotType; }
            set { SetField2(ref _exportSnapshotType, value); }
        }

        [NotifyPropertyChanged(false)]
        public string FtpPath
        {
            get { return _ftpPath; }
            set { SetField2(ref _ftpPath, value); }
        }

        [NotifyPropertyChanged(false)]
        public string LocalPath
        {
            get { return _localPath; }
            set { SetField2(ref _localPath, value); }
        }

        public IList<LookupEntry<ExportSnapshotStreamType>> StreamTypes
        {
            get { return _streamTypes; }
        }

        [NotifyPropertyChanged(false)]
        public bool IsSetPassword
        {
            get { return _isSetPassword; }
            set { SetField2(ref _isSetPassword, value); }
        }

        [NotifyPropertyChanged(false)]
        public string Password
        {
            get { return _password; }
            set { SetField2(ref _password, value); }
        }

        [NotifyPropertyChanged(false)]
        public string Password2
        {
            get { return _password2; }
            set { SetField2(ref _password2, value); }
        }

        #endregion Properties

        public override void Load(ICSObject resource, ObjectResult response)
        {
            // Cleared first so repeated Loads don't duplicate entries; filled before the early
            // return so the list is populated even when that return is taken.
            _streamTypes.Clear();
            _streamTypes.Add(new LookupEntry<ExportSnapshotStreamType>(ExportSnapshotStreamType.LivedataMainstreamPage, Utils.GetDisplayName(CentralServer.StreamType.Mainsteam)));
            _streamTypes.Add(new LookupEntry<ExportSnapshotStreamType>(ExportSnapshotStreamType.LivedataSubstreamPage, Utils.GetDisplayName(CentralServer.StreamType.Substream)));

            CentralServer.Action action = (CentralServer.Action) resource;
            // An existing action of another type leaves every field but the stream list as it was;
            // a new one continues and gets a default ExportSnapshot below.
            if (!resource.IsNew() && action.ActionType != _actionType) return;

            base.Load(resource, response);

            // Backing fields are set directly instead of through the properties; ResetChanges
            // below then makes these loaded values the baseline for tracking.
            _isSetPassword = IsNew;
            _data = action.ActionType == _actionType ? ParameterHelper.DecodeAsExportSnapshotData(action) : new ExportSnapshot();

            _exportSnapshotType = _data.ExportType;
            _streamType = _data.StreamType;

            // Only the selected type's fields are loaded; the others keep the values they already
            // had.
            if (ExportSnapshotType == ExportSnapshotType.Network)
            {
                _ftpPath = _data.PathTemplate;
                _host = _data.Host;
                _port = _data.Port;
                _username = _data.UserName;
            }
            else if (ExportSnapshotType == ExportSnapshotType.Local)
            {
                _localPath = _data.PathTemplate;
            }

            ResetChanges();
            UpdateState();
        }

        public override void Save(ICSObject resource, UpdateRequest request)
        {
            base.Save(resource, request);

            CentralServer.Action action = (CentralServer.Action)resource;
            _data.StreamType = _streamType;
            _data.ExportType = _exportSnapshotType;

            if (ExportSnapshotType == ExportSnapshotType.Network)
            {
                _data.PathTemplate = _ftpPath;
                _data.Host = _host;
                // The cast narrows to 16 bits, so 65536 would be stored as 0; the stored value
                // depends on the Port rule having passed.
                _data.Port = (ushort) _port;
                _data.UserName = _username;

                // When not set, Password keeps the value decoded in Load, so an edit that leaves
                // the password alone keeps the existing one.
                if (_isSetPassword)
                {
                    _data.Password = _password;
                }
            }
            else if (ExportSnapshotType == ExportSnapshotType.Local)
            {
                _data.PathTemplate = _localPath;
            }

            // Encodes the whole object, including fields of the other export type left over from
            // decoding.
            ParameterHelper.Encode(_data, action);
        }

        protected override string GenerateTitle()
        {
            // With no target, the title's first format argument is an empty string.
            string namedTarget = Target != null ? Target.Title : string.Empty;
            string displayName = Utils.GetDisplayName(_actionType);

            return string.Format(Resources.SendMailActionDetailViewModel_GenerateTitle_Format, namedTarget, displayName);
        }
    }
}
