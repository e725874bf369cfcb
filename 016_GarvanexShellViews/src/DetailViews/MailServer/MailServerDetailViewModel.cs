/*
 * Edits one mail server record on a detail page. Load copies the server's fields into private
 * backing fields and then starts change tracking on them. The bound properties let the view edit
 * those fields under the validation rules set in the constructor, and Save writes the edited
 * values back onto a server object. The password is never shown, and it is written back only when
 * the password flag is set; Load sets that flag for new records only. Aggregation time is shown in
 * units one thousand times larger than on the server object.
 */
using System;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Validation;

namespace Garvanex.Shell.Views.DetailViews.MailServer
{
    public class MailServerDetailViewModel : TitleProviderResourcePageViewModel, ICSObjectPageViewModel
    {
        int _aggregationCount;
        int _aggregationTime;
        string _host;
        bool _isSetPassword;
        string _password;
        string _password2;
        int _port;

        CentralServer.ICSObject _resource;
		CentralServer.MailServerSecurityMode _securityMode;
		string _sender;
		string _username;

        /// <summary>
        /// Each rule pairs a property with a check and a resource message. Sender gets two rules,
        /// so a blank sender and a malformed address report different messages. Counts and times
        /// accept zero but not negative values.
        /// </summary>
        public MailServerDetailViewModel()
        {
            AddValidationRule(() => Title, () => this, x => !String.IsNullOrWhiteSpace(x.Title),
                              x => Garvanex.Shell.Properties.Resources.MailServerDetailViewModel_TitleField_Error);
            AddValidationRule(() => Host, () => this, x => !String.IsNullOrWhiteSpace(x.Host),
                              x => Garvanex.Shell.Properties.Resources.MailServerDetailViewModel_HostField_Error);
            AddValidationRule(() => Port, () => this, x => ValidationHelpers.IsValidPort(x.Port),
                              x => Garvanex.Shell.Properties.Resources.MailServerDetailViewModel_PortField_Error);
            AddValidationRule(() => Sender, () => this, x => !String.IsNullOrWhiteSpace(x.Sender),
                              x => Garvanex.Shell.Properties.Resources.MailServerDetailViewModel_SenderField_Error);
            AddValidationRule(() => Sender, () => this, x => ValidationHelpers.IsValidEmail(x.Sender),
                              x => Garvanex.Shell.Properties.Resources.MailServerDetailViewModel_SenderField_Invalid_Error);
            AddValidationRule(() => AggregationCount, () => this, x => x.AggregationCount >= 0,
                              x => Garvanex.Shell.Properties.Resources.MailServerDetailViewModel_AggregationCountField_Error);
            AddValidationRule(() => AggregationTime, () => this, x => x.AggregationTime >= 0,
                              x => Garvanex.Shell.Properties.Resources.MailServerDetailViewModel_AggregationTimeField_Error);
        }

        /// <summary>
        /// True when the loaded server's Id is negative, which Load treats as a record not yet
        /// saved.
        /// </summary>
        public bool IsNew { get; private set; }

		public bool IsSetPassword
		{
			get { return _isSetPassword; }
			[UsedImplicitly]
			set { SetProperty2(ref _isSetPassword, value, nameof(IsSetPassword)); }
		}

        /// <summary>
        /// Get, set mail server host
        /// </summary>
        public string Host
		{
			get { return _host; }
			[UsedImplicitly]
			set { SetProperty2(ref _host, value, nameof(Host)); }
		}

        /// <summary>
        /// Get, set mail server port
        /// </summary>
        public int Port
		{
			get { return _port; }
			[UsedImplicitly]
			set { SetProperty2(ref _port, value, nameof(Port)); }
		}

		public string Sender
		{
			get { return _sender; }
			[UsedImplicitly]
			set { SetProperty2(ref _sender, value, nameof(Sender)); }
		}

        /// <summary>
        /// Get, set user account password
        /// </summary>
        public string Password
		{
			get { return _password; }
			[UsedImplicitly]
			set { SetProperty2(ref _password, value, nameof(Password)); }
		}

		public string Password2
		{
			get { return _password2; }
			[UsedImplicitly]
			set { SetProperty2(ref _password2, value, nameof(Password2)); }
		}

		public CentralServer.MailServerSecurityMode SecurityMode
		{
			get { return _securityMode; }
			[UsedImplicitly]
			set { SetProperty2(ref _securityMode, value, nameof(SecurityMode)); }
		}

        /// <summary>
        /// Get, set user account
        /// </summary>
        public string Username
		{
			get { return _username; }
			[UsedImplicitly]
			set { SetProperty2(ref _username, value, nameof(Username)); }
		}

		public int AggregationCount
		{
			get { return _aggregationCount; }
			[UsedImplicitly]
			set { SetProperty2(ref _aggregationCount, value, nameof(AggregationCount)); }
		}

		public int AggregationTime
		{
			get { return _aggregationTime; }
			[UsedImplicitly]
			set { SetProperty2(ref _aggregationTime, value, nameof(AggregationTime)); }
		}

        /// <summary>
        /// Uses the bare host when the port is 0. Otherwise host and port are both filled into a
        /// resource format string, so "smtp" with port 25 is formatted with both values.
        /// </summary>
        protected override string GenerateTitle()
        {
            if (_port == 0)
                return _host;
            return String.Format(Garvanex.Shell.Properties.Resources.MailServerDetailViewModel_GenerateTitle_Format, _host, _port);
        }

        public void Load(CentralServer.ICSObject resource, CentralServer.ObjectResult response)
        {
            _resource = resource;
            var mailServer = (CentralServer.MailServer) _resource;
            IsNew = mailServer.Id < 0;

            _host = mailServer.Host;
            _port = mailServer.Port;
            _securityMode = mailServer.SecurityMode;
            _username = mailServer.Username;
            // The stored password is never loaded, so the box starts empty whatever the server
            // holds.
            _password = String.Empty;
            _sender = mailServer.Sender;

            _aggregationCount = mailServer.AgregationCount;
            // Integer division turns the server value into the displayed one: 5000 becomes 5, and
            // 1500 becomes 1.
            _aggregationTime =  mailServer.AgregationTime/1000;

            ViewTitle = mailServer.Title;

            // New records start with password entry switched on and an automatically generated
            // title. Existing records keep their password unless the user chooses to set one.
            _isSetPassword = IsNew;

            IsSetPassword = IsNew;
            IsAutoTitle = IsNew;

            // Tracking is registered on the backing fields only after every one of them holds its
            // loaded value, and one UpdateState call follows.
            TrackChanges(() => ViewTitle);
            TrackChanges(() => _host);
            TrackChanges(() => _port);
            TrackChanges(() => _securityMode);
            TrackChanges(() => _username);
            TrackChanges(() => _password);
            TrackChanges(() => _isSetPassword);

            TrackChanges(() => _sender);

            TrackChanges(() => _aggregationCount);
            TrackChanges(() => _aggregationTime);

            UpdateState();
        }

        /// <summary>
        /// Copies the edited values onto the given server object, which need not be the one passed
        /// to Load. Aggregation time is multiplied back by 1000, so 5 becomes 5000.
        /// </summary>
        public void Save(CentralServer.ICSObject resource, CentralServer.UpdateRequest request)
        {
            var mailServer = (CentralServer.MailServer) resource;
            mailServer.Title = ViewTitle;
            mailServer.Host = _host;
            mailServer.Port = _port;
            mailServer.SecurityMode = _securityMode;
            mailServer.Username = _username;
            mailServer.AgregationTime = _aggregationTime*1000;
            mailServer.AgregationCount = _aggregationCount;
            // The password is written only when the flag is set. With the flag off, the server
            // object keeps whatever password it already carries, and the blank value from Load is
            // not sent.
            if (_isSetPassword)
                mailServer.Password = _password;
            mailServer.Sender = _sender;
        }
    }
}
