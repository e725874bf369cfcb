/*
 * A view model for editing a server's password and login policy values. Load clones the given
 * server, takes a Policies object from the parent view model's Objects list or, failing that, the
 * first one in the response (adding it to that list), and copies its user policy values into
 * tracked fields. The constructor registers validation rules that bound each value and require the
 * minimum length to cover the sum of the per-class minimums. Save writes the fields back into that
 * same Policies object and adds an update request entry for it when the request does not already
 * hold one.
 */
namespace Garvanex.Shell.Views.DetailViews.Server
{
    using System;
    using System.Linq;

    using Infrastructure.Bindings;
    using Garvanex.Data;
    using CentralServer;
    using Properties;

    using static Infrastructure.Validation.ValidationHelpers;

    public class SecurityPolicyViewModel : GarvanexPageViewModel, ICSObjectPageViewModel
    {
        public SecurityPolicyViewModel()
        {
            // Each range rule pairs a bound check with a message formatted from the same two
            // bounds, so changing a limit means editing both lambdas.
            AddValidationRule(() => MinimumPasswordLength, () => this,
                x => IsInRange(x.MinimumPasswordLength, 0, 64),
                x => String.Format(Resources.Validation_FieldValueMustBeInRangeFormat, 0, 64));

            AddValidationRule(() => MinimumNumberOfSymbols, () => this,
                x => IsInRange(x.MinimumNumberOfSymbols, 0, 64),
                x => String.Format(Resources.Validation_FieldValueMustBeInRangeFormat, 0, 64));

            AddValidationRule(() => MinimumNumberOfUppercaseLetters, () => this,
                x => IsInRange(x.MinimumNumberOfUppercaseLetters, 0, 64),
                x => String.Format(Resources.Validation_FieldValueMustBeInRangeFormat, 0, 64));

            AddValidationRule(() => MinimumNumberOfLowercaseLetters, () => this,
                x => IsInRange(x.MinimumNumberOfLowercaseLetters, 0, 64),
                x => String.Format(Resources.Validation_FieldValueMustBeInRangeFormat, 0, 64));

            AddValidationRule(() => MinimumNumberOfDigits, () => this,
                x => IsInRange(x.MinimumNumberOfDigits, 0, 64),
                x => String.Format(Resources.Validation_FieldValueMustBeInRangeFormat, 0, 64));

            // Cross-field rule, attached only to MinimumPasswordLength: with symbols 2, uppercase
            // 1, lowercase 1 and digits 2 the sum is 6, so a length of 5 fails and 6 passes. Its
            // message is a literal string rather than a resource.
            AddValidationRule(() => MinimumPasswordLength, () => this,
                x => x.MinimumPasswordLength >= (x.MinimumNumberOfSymbols +
                                                 x.MinimumNumberOfUppercaseLetters +
                                                 x.MinimumNumberOfLowercaseLetters +
                                                 x.MinimumNumberOfDigits),
                x => "'{FieldName}' value is too small.");

            AddValidationRule(() => PasswordExpirationPeriod, () => this,
                x => IsInRange(x.PasswordExpirationPeriod, 0, 366),
                x => String.Format(Resources.Validation_FieldValueMustBeInRangeFormat, 0, 366));

            AddValidationRule(() => NumberOfPreviousPasswordsToRemember, () => this,
                x => IsInRange(x.NumberOfPreviousPasswordsToRemember, 0, 5),
                x => String.Format(Resources.Validation_FieldValueMustBeInRangeFormat, 0, 5));

            AddValidationRule(() => MaximumNumberOfSimultanousConnectionsPerLogin, () => this,
                x => IsInRange(x.MaximumNumberOfSimultanousConnectionsPerLogin, 0, 65536),
                x => String.Format(Resources.Validation_FieldValueMustBeInRangeFormat, 0, 65536));
        }

        /// <summary>
        /// True only after a Load that found or received a Policies object; until then Save leaves
        /// the request untouched.
        /// </summary>
        public Boolean HasPolicies => _policies != null;

        [NotifyPropertyChanged(false)]
        public Int32 MaximumNumberOfSimultanousConnectionsPerLogin
        {
            get => _maximumNumberOfSimultanousConnectionsPerLogin;
            set => SetProperty2(ref _maximumNumberOfSimultanousConnectionsPerLogin, value, nameof(MaximumNumberOfSimultanousConnectionsPerLogin));
        }
        [NotifyPropertyChanged(false)]
        public Int32 MinimumNumberOfDigits
        {
            get => _minimumNumberOfDigits;
            set => SetField2(ref _minimumNumberOfDigits, value);
        }

        [NotifyPropertyChanged(false)]
        public Int32 MinimumNumberOfLowercaseLetters
        {
            get => _minimumNumberOfLowercaseLetters;
            set => SetField2(ref _minimumNumberOfLowercaseLetters, value);
        }

        [NotifyPropertyChanged(false)]
        public Int32 MinimumNumberOfSymbols
        {
            get => _minimumNumberOfSymbols;
            set => SetField2(ref _minimumNumberOfSymbols, value);
        }

        [NotifyPropertyChanged(false)]
        public Int32 MinimumNumberOfUppercaseLetters
        {
            get => _minimumNumberOfUppercaseLetters;
            set => SetField2(ref _minimumNumberOfUppercaseLetters, value);
        }

        [NotifyPropertyChanged(false)]
        public Int32 MinimumPasswordLength
        {
            get => _minimumPasswordLength;
            set => SetField2(ref _minimumPasswordLength, value);
        }

        [NotifyPropertyChanged(false)]
        public Int32 NumberOfPreviousPasswordsToRemember
        {
            get => _numberOfPreviousPasswordsToRemember;
            set => SetField2(ref _numberOfPreviousPasswordsToRemember, value);
        }

        [NotifyPropertyChanged(false)]
        public Int32 PasswordExpirationPeriod
        {
            get => _passwordExpirationPeriod;
            set => SetField2(ref _passwordExpirationPeriod, value);
        }

        /// <summary>
        /// The cast throws InvalidCastException if resource is not a Server.
        /// </summary>
        public void Load(ICSObject resource, ObjectResult response)
        {
            // A clone is stored, so the object passed in is never the same reference as _resource;
            // Save relies on that reference check.
            _resource = (Server)resource.Clone();

            // Looking in the parent's list first lets several views share one Policies instance;
            // SingleOrDefault throws if the list holds more than one.
            Policies policies = (Policies)ParentViewModel.Objects.SingleOrDefault(x => x.ObjectType == CSObjectTypes.Policies);

            if (policies != null)
            {
                this._policies = policies;
            }
            else if (response != null)
            {
                // Added to the parent's list so later loads reuse this instance. If neither source
                // has one, the fields keep their previous values.
                _policies = response.GetCsObjects<Policies>().FirstOrDefault();

                if (_policies != null)
                {
                    ParentViewModel.Objects.Add(_policies);
                }
            }

            if (_policies != null)
            {
                // Values go straight into the backing fields, bypassing the setters and their
                // SetField2 calls.
                ServerUserPolicies userPolicies = _policies.GetUserPolicies();
                _minimumPasswordLength = userPolicies.MinPasswordLength;
                _passwordExpirationPeriod = userPolicies.PasswordExpirationPeriod;
                _minimumNumberOfSymbols = userPolicies.MinSymbolsInPassword;
                _minimumNumberOfDigits = userPolicies.MinDigitsInPassword;
                _minimumNumberOfLowercaseLetters = userPolicies.MinLowercaseLettersInPassword;
                _minimumNumberOfUppercaseLetters = userPolicies.MinUppercaseLettersInPassword;
                _maximumNumberOfSimultanousConnectionsPerLogin = userPolicies.NumberOfMultipleLogins;
                _numberOfPreviousPasswordsToRemember = userPolicies.NumberPreviousPasswordsToRemember;
            }

            // Called only after every field is filled, so the loaded values are in place before
            // change tracking is reset.
            ResetChanges();
            UpdateState();
        }

        public void Save(ICSObject resource, UpdateRequest request)
        {
            // Returns without writing when given the very clone Load stored in _resource.
            if (Object.ReferenceEquals(resource, _resource))
            {
                return;
            }

            if (_policies != null)
            {
                // Each tracked field is copied into the user policies, which are then handed back
                // through SetUserPolicies before the request is touched.
                ServerUserPolicies userPolicies = _policies.GetUserPolicies();
                userPolicies.MinPasswordLength = _minimumPasswordLength;
                userPolicies.PasswordExpirationPeriod = _passwordExpirationPeriod;
                userPolicies.MinSymbolsInPassword = _minimumNumberOfSymbols;
                userPolicies.MinDigitsInPassword = _minimumNumberOfDigits;
                userPolicies.MinLowercaseLettersInPassword = _minimumNumberOfLowercaseLetters;
                userPolicies.MinUppercaseLettersInPassword = _minimumNumberOfUppercaseLetters;
                userPolicies.NumberOfMultipleLogins = _maximumNumberOfSimultanousConnectionsPerLogin;
                userPolicies.NumberPreviousPasswordsToRemember = _numberOfPreviousPasswordsToRemember;
                _policies.SetUserPolicies(userPolicies);

                // The Policies object may be shared with other views that also save into the same
                // request, so an entry for it is added only when none exists yet.
                var updateRequestObject = (from x in request.UpdateRequestObjects
                                           where x.CSObject == _policies
                                           select x).FirstOrDefault();

                if (updateRequestObject == null)
                {
                    request.UpdateRequestObjects.Add(_policies.ToUpdateRequestObject());
                }
            }
        }

        #region Fields

        /// <summary>
        /// The eight tracked fields mirror the user policy values one to one; Load and Save must
        /// copy the same pairs in both directions.
        /// </summary>
        [TrackChanges]
        private Int32 _maximumNumberOfSimultanousConnectionsPerLogin;
        [TrackChanges]
        private Int32 _minimumNumberOfDigits;
        [TrackChanges]
        private Int32 _minimumNumberOfLowercaseLetters;
        [TrackChanges]
        private Int32 _minimumNumberOfSymbols;
        [TrackChanges]
        private Int32 _minimumNumberOfUppercaseLetters;
        [TrackChanges]
        private Int32 _minimumPasswordLength;
        [TrackChanges]
        private Int32 _numberOfPreviousPasswordsToRemember;
        [TrackChanges]
        private Int32 _passwordExpirationPeriod;
        /// <summary>
        /// Possibly shared through ParentViewModel.Objects, so changes made by Save are visible to
        /// other views holding it.
        /// </summary>
        private Policies _policies;
        private Server _resource;

        #endregion
    }
}
