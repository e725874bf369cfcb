/*
 * Wraps a User as an editable grid row that can also serve as a data set row and a resource table
 * item. Name, enabled state, email and title are read straight from the wrapped user, and writes
 * go through SetProperty with the property's name.
 */
using CentralServer;
using Garvanex.Data;
using Garvanex.Data.Local;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Views.Grids;

namespace Garvanex.Shell.Views.Wizards.InitialSetup.Users
{
    public class UserTableItem : ValidatableGridItem, ICsObjectRow<User>, IResourceTableItem
    {
        private readonly User _user;

        /// <summary>
        /// Edits go straight to the given User object, which both CsObject implementations also
        /// return.
        /// </summary>
        public UserTableItem(User user) : base(null)
        {
            _user = user;
        }

        public bool IsNew { get; set; }

        public User User { get { return _user; } }

        public string FullName
        {
            get { return _user.FullName; }
            [UsedImplicitly] set { SetProperty(() => _user.FullName, x => _user.FullName = x, value, "FullName"); }
        }

        public bool IsEnabled
        {
            get { return _user.Enabled; }
            [UsedImplicitly] set { SetProperty(() => _user.Enabled, x => _user.Enabled = x, value, "IsEnabled"); }
        }

        public string Email
        {
            get { return _user.EMail; }
            [UsedImplicitly] set { SetProperty(() => _user.EMail, x => _user.EMail = x, value, "Email"); }
        }

        /// <summary>
        /// The getter always returns null, so a stored password is never shown; a new value is
        /// written to the user directly, without SetProperty.
        /// </summary>
        [UsedImplicitly]
        public string Password { get { return null; } set { _user.Password = value; } }

        #region IResourceTableItem Members

        User ICsObjectRow<User>.CsObject
        {
            get { return _user; }
        }

        ICSObject ICsObjectRow.CsObject
        {
            get { return _user; }
        }

        public ImageType ImageType { get { return ImageType.User; } }

        public string Title { get { return _user.Title; } [UsedImplicitly] set { SetProperty(() => _user.Title, x => _user.Title = x, value, "Title"); } }

        #endregion
    }
}
