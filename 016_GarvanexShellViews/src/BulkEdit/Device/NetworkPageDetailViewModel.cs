/*
 * Drives the network page of the device bulk editor, holding host, port, username and password as
 * tracked properties. Load fills them from the parent's BulkData and takes the result as the
 * unchanged baseline, and Save copies only what the user changed into the parent's SaveBulkData.
 * Host is shown read-only and never written back. Both steps do nothing while the page's
 * navigation item is hidden.
 */
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Validation;
using Garvanex.Shell.Properties;
using Garvanex.Views;

namespace Garvanex.Shell.Views.BulkEdit.Device
{
    [View(typeof(NetworkDetailPageView))]
    public class NetworkPageDetailViewModel : PageViewModel
    {
        readonly DeviceViewModel _parent;

        public NetworkPageDetailViewModel(DeviceViewModel parent)
        {
            _parent = parent;

            Host = new BaseProperty<string>(null);
            Port = new BaseProperty<int>(null);
            Username = new BaseProperty<string>(null);
            PasswordBlock = new PasswordBlockProperty();

            // Save never writes Host, so keeping it read-only stops edits that would be silently
            // dropped.
            Host.SetReadOnly(true);

            RegisterSubModel(() => Host);
            RegisterSubModel(() => Port);
            RegisterSubModel(() => Username);
            RegisterSubModel(() => PasswordBlock);

            // The rule passes while Port is unchanged, so a loaded value is never flagged; once
            // the user edits it, the value must pass IsValidPort.
            Port.AddValidationRule<NetworkPageDetailViewModel, object>(() => Port.Value, () => this, x => Port.IsChanged == false || ValidationHelpers.IsValidPort((int)x.Port.Value), x => Resources.GenericValidation_FieldOutOfRange_ErrorFormat);
            TrackChanges(() => Port.Value);
            TrackChanges(() => Username.Value);
            TrackChanges(() => PasswordBlock.IsPasswordSet);
        }

        public BaseProperty Host { get; private set; }

        public BaseProperty Port { get; private set; }

        public BaseProperty Username { get; private set; }

        public PasswordBlockProperty PasswordBlock { get; private set; }

        public override void Load()
        {
            // Save has the same guard, so a hidden page neither loads nor contributes values.
            if (NavBarItem.IsVisible == false) { return; }

            var bulkData = _parent.BulkData;

            Host.Reset(bulkData.Host);
            Port.Reset(bulkData.Port);
            Username.Reset(bulkData.Username);
            // The password always starts as not set, so a password is saved only if the user
            // enters one on this page.
            PasswordBlock.Reset(false);

            // This runs after the resets so the loaded values count as the unchanged baseline that
            // IsChanged compares against.
            ResetChanges();
            UpdateState();
        }

        public override void Save()
        {
            if (NavBarItem.IsVisible == false) { return; }

            // Unchanged fields are not assigned, so SaveBulkData keeps whatever it already held
            // for them.
            if (Port.IsChanged)
            {
                this._parent.SaveBulkData.Port = (int?)Port.Value;
            }

            if (Username.IsChanged)
            {
                this._parent.SaveBulkData.Username = (string)Username.Value;
            }

            // Comparing with Equals to a boxed true treats a null or non-boolean value as not set.
            if (Equals(PasswordBlock.IsPasswordSet.Value, true))
            {
                this._parent.SaveBulkData.Password = (string)PasswordBlock.Password1.Value;
            }
        }
    }
}
