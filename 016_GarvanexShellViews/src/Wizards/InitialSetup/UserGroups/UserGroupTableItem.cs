/*
 * Wraps a UserGroup as a validatable grid row. It exposes the group directly and through both
 * CsObject interface members, shows a fixed user-group image, and lets the grid edit Title. IsNew
 * marks rows that the detail page has not yet saved into the data set.
 */
using CentralServer;
using Garvanex.Data.Local;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Validation;
using Garvanex.Views.Grids;

// ReSharper disable once CheckNamespace

namespace Garvanex.Shell.Views.Wizards.InitialSetup.UserGroups
{
    public class UserGroupTableItem : ValidatableGridItem, ICsObjectRow<UserGroup>, IResourceTableItem
    {
        private readonly UserGroup _userGroup;

        public UserGroupTableItem(UserGroup userGroup)
            : base(null)
        {
            _userGroup = userGroup;
        }

        /// <summary>
        /// The detail page sets this for unsaved items and clears it on the first save.
        /// </summary>
        public bool IsNew { get; set; }

        public UserGroup UserGroup
        {
            get { return _userGroup; }
        }

        UserGroup ICsObjectRow<UserGroup>.CsObject
        {
            get { return _userGroup; }
        }

        public ImageType ImageType
        {
            get { return ImageType.UserGroup; }
        }

        public string Title
        {
            get { return UserGroup.Title; }
            [UsedImplicitly]
            set
            {
                // SetProperty gets a getter, a setter, the value and the property name, and the
                // setter writes straight into the wrapped group.
                SetProperty(() => _userGroup.Title, x => _userGroup.Title = x, value, "Title");
            }
        }

        ICSObject ICsObjectRow.CsObject
        {
            get { return _userGroup; }
        }
    }
}
