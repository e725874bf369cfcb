using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Garvanex.Infrastructure.Bindings;
using CentralServer;

namespace Garvanex.Shell.Views.DetailViews.Shared.AdministrationProfile
{
    /// <summary>
    /// The view model for an administration permission.
    /// </summary>
    public class AdministrationPermissionViewModel : CommandViewModel
    {
        /// <summary>
        /// Holds the category for the permission.
        /// </summary>
        private readonly CategoryEnum _category;
        /// <summary>
        /// Kept as the base Enum so that both AdminPermissions and GlobalUserPermissions values
        /// fit, and it is used as the key into InheritedPermissions.
        /// </summary>
        private readonly Enum _permission;
        private bool _isSet;

        /// <summary>
        /// Initialize a new instance of the <see cref="AdministrationPermissionViewModel" /> class.
        /// </summary>
        /// <param name="permission">Permission this view model should represent</param>
        public AdministrationPermissionViewModel(Enum permission)
        {
            RaiseEmptyPropertyChanged = false;
            _permission = permission;

            // Exact type match only. Any other enum type, including a derived one, leaves the
            // category at None.
            if (typeof(AdminPermissions) == _permission.GetType())
            {
                _category = CategoryEnum.Administration;
            }
            else if (typeof(GlobalUserPermissions) == _permission.GetType())
            {
                _category = CategoryEnum.Client;
            }
        }

        /// <summary>
        /// Gets the permission.
        /// </summary>
        public Enum Permission { get { return _permission; } }

        /// <summary>
        /// Gets or sets value indicating whether or not the permission is set.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public bool IsSet
        {
            get { return _isSet; }
            set { SetField2(ref _isSet, value); }
        }

        /// <summary>
        /// Gets IDs of the relations to mark as inherited.
        /// </summary>
        public IList<int> InheritedFrom { get; private set; }

        /// <summary>
        /// Gets the category.
        /// </summary>
        public Object Category { get { return _category; } }

        /// <summary>
        /// Gets value indicating inherited
        /// </summary>
        public bool IsInherited { get; private set; }

        /// <summary>
        /// Update the view model using knowladge about which permissions are inherited
        /// </summary>
        /// <param name="inheritedPermissions">Permissions access</param>
        public void Update(InheritedPermissions inheritedPermissions)
        {
            // inheritedPermissions must not be null. IsInherited is true only when the permission
            // is a key in it.
            IsInherited = inheritedPermissions.ContainsKey(Permission);
            // ToList runs the lazy iterator now, so InheritedFrom is a snapshot that later changes
            // to inheritedPermissions do not affect.
            InheritedFrom = GetInheritedFrom(inheritedPermissions).ToList();
        }

        /// <summary>
        /// Gets IDs of the relations to mark as inherited 
        /// </summary>
        /// <param name="inheritedPermissions">Permissions access object</param>
        /// <returns>List of inherited relations IDs</returns>
        private IEnumerable<int> GetInheritedFrom(InheritedPermissions inheritedPermissions)
        {
            var relations = inheritedPermissions.GetRelations(Permission);
            // With no relations for this permission, InheritedFrom becomes an empty list rather
            // than null.
            if (null == relations)
            {
                yield break;
            }
            // Flattens the nested relation collections. Distinct drops IDs reached by more than
            // one path; for example, {1, 2} and {2, 3} give 1, 2, 3.
            foreach (var relationId in relations.Values.SelectMany(x => x.Values).SelectMany(x => x).Distinct())
            {
                yield return relationId;
            }
        }

        #region Nested type: CategoryEnum

        /// <summary>
        /// The categories a permission can belong to.
        /// </summary>
        private enum CategoryEnum
        {
            /// <summary>
            /// No category.
            /// </summary>
            None = 0,
            /// <summary>
            /// Administration console permissions.
            /// </summary>
            [Display(ResourceType = typeof(Properties.Resources), Name = "Category_Administration_Console_permissions")]
            Administration = 1,
            /// <summary>
            /// Client console permissions.
            /// </summary>
            [Display(ResourceType = typeof(Properties.Resources), Name = "Category_Client_Client_permissions")]
            Client = 2
        }

        #endregion
    }
}
