/*
 * Edits a CentralServer.User in a detail page. Load copies the user's fields, flags and login
 * policy into tracked backing fields, the bound properties and validation rules work on those
 * copies, and Save writes them back onto a user object. Load must run before IsNew or IsExternal
 * is read, since both use the loaded object. The three password flag setters adjust one another
 * and call UpdateState after each change. The organization is picked through
 * ChangeOrganizationCommand, which is enabled only for new users while the session has no current
 * organization.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Validation;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;

namespace Garvanex.Shell.Views.DetailViews.User
{
    public class UserDetailViewModel : GarvanexPageViewModel,
        ICSObjectPageViewModel, ITitleProvider
    {
        /// <summary>
        /// Lookup list for the PTZ priority picker, filled once in the constructor.
        /// </summary>
        private readonly BindingList<ILookupEntry> _ptzPriorities = new BindingList<ILookupEntry>();

        [TrackChanges]
        private string _email;

        [TrackChanges]
        private string _fullname;

        [TrackChanges]
        private bool _isEnabled;

        [TrackChanges]
        private bool _isSetPassword;

        [TrackChanges]
        private string _login;

        /// <summary>
        /// Null means no per-user connection limit override; Load turns a policy value of -1 into
        /// null and Save turns null back into -1.
        /// </summary>
        [TrackChanges]
        private int? _maximumNumberOfSimultanousConnections;

        /// <summary>
        /// Compared with ResourceEqualityComparer for change tracking; null when the loaded user
        /// has no organization.
        /// </summary>
        [TrackChanges(typeof (ResourceEqualityComparer))]
        private IResource _organization;

        [TrackChanges]
        private string _password;

        /// <summary>
        /// Confirmation copy of the password; unlike the other editable values it carries no
        /// TrackChanges attribute.
        /// </summary>
        private string _password2;

        [TrackChanges]
        private bool _passwordNeverExpires;

        [TrackChanges]
        private int _ptzPriority;


        /// <summary>
        /// The user object handed to Load; IsNew and IsExternal read it.
        /// </summary>
        private ICSObject _resource;

        [TrackChanges]
        private bool _userCannotChangePassword;

        [TrackChanges]
        private bool _userMustChangePassword;

        public UserDetailViewModel()
        {
            // Blank or whitespace-only logins fail.
            AddValidationRule(() => Login, () => this,
                              x => !string.IsNullOrWhiteSpace(x.Login),
                              x => Resources.UserDetailViewModel_UserLoginNameField_Error);
            // Name syntax is checked only while the login can be edited, which Load allows only
            // for new, editable users; an existing login passes this rule unchecked.
            AddValidationRule(() => Login, () => this,
                              x => (!IsLoginEditable || ValidationHelpers.IsValidUserName(x.Login)),
                              x => Resources.UserDetailViewModel_UserLoginNameField_Error);
            // A password is required only when IsSetPassword is on.
            AddValidationRule(() => Password, () => this,
                              x => (!IsSetPassword || !string.IsNullOrEmpty(x.Password)),
                              x => Resources.UserDetailViewModel_PasswordField_Error);
            // Null and empty count as equal here, so Password null with Password2 "" passes; with
            // IsSetPassword off the pair is not compared at all.
            AddValidationRule(() => Password2, () => this,
                              x =>
                              {
                                  if (!IsSetPassword)
                                      return true;

                                  return object.Equals(x.Password ?? string.Empty, x.Password2 ?? string.Empty);
                              },
                              x => Resources.UserDetailViewModel_Password2Field_Error);
            // External users skip the e-mail check; for others an empty address is allowed and
            // only a non-empty one must be well formed.
            AddValidationRule(() => Email, () => this,
                              x => (IsExternal || string.IsNullOrEmpty(x.Email) || ValidationHelpers.IsValidEmail(x.Email)),
                              x => Resources.UserDetailViewModel_EmailField_Error);
            // The doubled braces come out of string.Format as single ones, so the message keeps a
            // literal {FieldName} placeholder and only the bounds 0 and 1024 are filled in.
            AddValidationRule(() => MaximumNumberOfSimultanousConnections, () => this,
                              x => ValidationHelpers.IsInRange(x.MaximumNumberOfSimultanousConnections, 0, 1024),
                              x => string.Format("'{{FieldName}}' value must be in range [{0} - {1}].", 0, 1024));

            var command = new HardCommand(ExecuteChangeOrganizationCommand, CanExecuteChangeOrganizationCommand);
            ChangeOrganizationCommand = command;
            RegisterCommand(command);

            // Adds 11 entries, values 0 to 10, each shown as its number's text.
            for (int i = 0; i <= 10; i++)
                _ptzPriorities.Add(new LookupEntry<int>(i, i.ToString()));
        }

        public ICommand ChangeOrganizationCommand { get; private set; }

        [NotifyPropertyChanged(false)]
        public bool IsNew
        {
            get { return _resource.IsNew(); }
        }

		/// <summary>
		/// Both are set only in Load.
		/// </summary>
		public bool IsEditable { get; private set; }
		public bool IsLoginEditable { get; private set; }

        [NotifyPropertyChanged(false)]
        public bool IsSetPassword
        {
            get { return _isSetPassword; }
            set { SetField2(ref _isSetPassword, value); }
        }

        [NotifyPropertyChanged(false)]
        public string Login
        {
            get { return _login; }

            [UsedImplicitly]
            set { SetField2(ref _login, value); }
        }

        [NotifyPropertyChanged(false)]
        public string Fullname
        {
            get { return _fullname; }

            [UsedImplicitly]
            set { SetField2(ref _fullname, value); }
        }

        [NotifyPropertyChanged(false)]
        public string Email
        {
            get { return _email; }

            [UsedImplicitly]
            set { SetField2(ref _email, value); }
        }

        [NotifyPropertyChanged(false)]
        public bool IsEnabled
        {
            get { return _isEnabled; }

            [UsedImplicitly]
            set { SetField2(ref _isEnabled, value); }
        }

        [NotifyPropertyChanged(false)]
        public string Password
        {
            get { return _password; }

            [UsedImplicitly]
            set { SetField2(ref _password, value); }
        }

        [NotifyPropertyChanged(false)]
        public string Password2
        {
            get { return _password2; }

            [UsedImplicitly]
            set { SetField2(ref _password2, value); }
        }

        [NotifyPropertyChanged(false)] public int PtzPriority
        {
            get { return _ptzPriority; }

            [UsedImplicitly]
            set { SetField2(ref _ptzPriority, value); }
        }

        [NotifyPropertyChanged(false)]
        public bool UserCannotChangePassword
        {
            get { return _userCannotChangePassword; }
            set
            {
                // A false result from SetField ends the setter, leaving the other flag and
                // UpdateState untouched.
                if (!PropertyChangedNotifier.SetField(ref _userCannotChangePassword, value))
                    return;

                // Turning cannot-change on clears must-change by writing its field directly, so
                // switching either one on through these setters switches the other off.
                if (value)
                    _userMustChangePassword = false;

                UpdateState();
            }
        }

        [NotifyPropertyChanged(false)]
        public bool UserMustChangePassword
        {
            get { return _userMustChangePassword; }

            [UsedImplicitly]
            set
            {
                if (!PropertyChangedNotifier.SetField(ref _userMustChangePassword, value))
                    return;

                // Same rule as in UserCannotChangePassword, in the other direction.
                if (value)
                    _userCannotChangePassword = false;

                UpdateState();
            }
        }

        [NotifyPropertyChanged(false)]
        public bool PasswordNeverExpires
        {
            get { return _passwordNeverExpires; }

            [UsedImplicitly]
            set
            {
                if (!PropertyChangedNotifier.SetField(ref _passwordNeverExpires, value))
                    return;

                // Turning never-expires off also clears cannot-change; e.g. both true, then
                // never-expires set to false, leaves both false.
                if (!value)
                    _userCannotChangePassword = false;

                UpdateState();
            }
        }

        [NotifyPropertyChanged(false)]
        public string OrganizationName
        {
            get
            {
                // With no organization a resource text is shown instead of a title.
                if (_organization == null)
                    return Resources.UserDetailViewModel_OrganizationName_Empty;

                return _organization.GetDisplayTitle();
            }
        }

        [NotifyPropertyChanged(false)]
        public Image OrganizationImage
        {
            get
            {
                if (_organization.Get(x => x.Id) == 0)
                    return null;

                return ImageHelper.GetImage16(_organization);
            }
        }

        [NotifyPropertyChanged(false)] public bool IsExternal
        {
            get
            {
                // Only valid after Load; the cast assumes the loaded object is a
                // CentralServer.User.
                Debug.Assert(_resource != null);
                return ((CentralServer.User)_resource).IsExternal;
            }
        }

        public BindingList<ILookupEntry> PtzPriorities
        {
            get { return _ptzPriorities; }
        }

        [NotifyPropertyChanged(false)]
        public int MaximumNumberOfSimultanousConnections
        {
            // Reads 0 when no override is set, so the editor still shows a number.
            get { return _maximumNumberOfSimultanousConnections ?? 0; }
            set { SetField2(ref _maximumNumberOfSimultanousConnections, value); }
        }

        [NotifyPropertyChanged(false)]
        public bool OverrideDefaultConnectionLimit
        {
            get { return _maximumNumberOfSimultanousConnections.HasValue; }
            // Turning the override on keeps an existing value or starts at 0; turning it off
            // stores null. Both properties share one field, so setting the limit to 5 also makes
            // this property report true.
            set { SetField2(ref _maximumNumberOfSimultanousConnections, value ? _maximumNumberOfSimultanousConnections ?? 0 : (int?)null); }
        }

        public void Load(ICSObject resource, ObjectResult response)
        {
            _resource = resource;
            var user = (CentralServer.User) _resource;

            // Backing fields are written directly, so loading runs none of the setter logic.
            _login = user.Title;
            _email = user.EMail;
            _isEnabled = user.Enabled;
            _fullname = user.FullName;
            _password = string.Empty;

            // Each flag is true when its bit is present in user.Flags.
            _passwordNeverExpires = (user.Flags & UserFlags.NeverExpirePassword) == UserFlags.NeverExpirePassword;
            _userCannotChangePassword = (user.Flags & UserFlags.CannotChangePassword) == UserFlags.CannotChangePassword;
            _userMustChangePassword = (user.Flags & UserFlags.ChangePasswordAtLogon) == UserFlags.ChangePasswordAtLogon;
            _ptzPriority = user.PTZPriority;
            // New users start with password setting on; existing users keep their password unless
            // the editor switches it on.
            _isSetPassword = IsNew;

            _organization = user.OrganizationId != 0
                                ? Globals.CurrentSession.DataReader.GetCachedItem<Resource>(user.OrganizationId)
                                : null;

            IsSetPassword = IsNew;
            // Example: an existing system user or any external user is read-only; a new user that
            // is not external can edit everything, including the login.
            IsEditable = (IsNew || !user.IsSystemObject) && !IsExternal;
            IsLoginEditable = IsEditable && IsNew;

            UserPolicies policies = user.GetPolicies();
            // -1 in the policy maps to null, so OverrideDefaultConnectionLimit starts off; any
            // other number, 0 included, starts it on.
            _maximumNumberOfSimultanousConnections = policies.NumberOfMultipleLogins == -1
                                                    ? (int?)null
                                                    : policies.NumberOfMultipleLogins;

            // Called once every loaded value is in place, then UpdateState refreshes the page.
            ResetChanges();

            UpdateState();
        }

        public void Save(ICSObject resource, UpdateRequest request)
        {
            // Writes the edited values onto the given object; the cast assumes a
            // CentralServer.User.
            var user = (CentralServer.User) resource;
            user.Title = _login;
            user.FullName = _fullname;
            user.EMail = _email;
            user.Enabled = _isEnabled;
            user.OrganizationId = _organization.Get(x => x.Id);
            user.PTZPriority = _ptzPriority;

            // PasswordNeverValid is always in the result and the three checkboxes add their bits;
            // the whole Flags value is replaced by this combination.
            UserFlags flags = UserFlags.PasswordNeverValid;
            if (_passwordNeverExpires)
                flags |= UserFlags.NeverExpirePassword;
            if (_userCannotChangePassword)
                flags |= UserFlags.CannotChangePassword;
            if (_userMustChangePassword)
                flags |= UserFlags.ChangePasswordAtLogon;
            user.Flags = flags;

            // The password is written only when setting it was enabled; otherwise user.Password is
            // not assigned.
            if (_isSetPassword)
                user.Password = _password;

            // Policies are read, changed and written back, so the other policy values come from
            // the user object.
            UserPolicies policies = user.GetPolicies();
            policies.NumberOfMultipleLogins = _maximumNumberOfSimultanousConnections ?? -1;
            user.SetPolicies(policies);
        }

        public string Title
        {
            // Shows the login being edited, not the saved one.
            get { return _login; }
        }

        private bool CanExecuteChangeOrganizationCommand()
        {
            // Enabled only for new users while the session's current organization id is 0.
            return Globals.CurrentSession.CurrentOrganizationId == 0 && IsNew;
        }

        private void ExecuteChangeOrganizationCommand()
        {
            IResource selectedOrg = null;
            if (Utils.SelectOrganization(ref selectedOrg))
            {
                // Choosing id 0 stores a resource titled with the empty-organization text rather
                // than null; other ids come from the data reader's cache.
                var newSelectedOrg = selectedOrg.Id == 0
                    ? (IResource)new DefaultResource(CSObjectTypes.None, ResourceType.None, Resources.UserDetailViewModel_OrganizationTitle_Empty)
                    : Globals.CurrentSession.DataReader.GetCachedItem<Resource>(selectedOrg.Id);

                // Assigned directly, without a setter, so UpdateState is what refreshes the page
                // afterwards.
                _organization = newSelectedOrg;
                UpdateState();
            }
        }
    }
}
