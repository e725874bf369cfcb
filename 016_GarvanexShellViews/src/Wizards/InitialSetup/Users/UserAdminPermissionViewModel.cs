/*
 * Edits the administration permissions of the resource held in Current, backed by a UserProfile
 * row in the shared dataset. One permission item per enumerated permission is built once and kept
 * in a sorted map. Setting Current finds or creates the profile, refills the bound list from the
 * map and reads each flag from the profile. Any item's Updating event writes the whole list back
 * to the profile.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CentralServer;
using Garvanex.Data.Local;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Views.DetailViews.Shared.AdministrationProfile;

namespace Garvanex.Shell.Views.Wizards.InitialSetup.Users
{
    public class UserAdminPermissionViewModel : CommandViewModel , IAdministrationProfilePageViewModel
    {
        private CentralServer.IResource _current;
        private readonly CsObjectDataSet _dataSet;
        private readonly BindingList<AdministrationPermissionViewModel> _permissions;

        public UserAdminPermissionViewModel(CsObjectDataSet dataSet)
        {
            _dataSet = dataSet;

            // The list stays empty until Current is set to a non-null resource.
            _permissions = new BindingList<AdministrationPermissionViewModel>();
            foreach (var enumValue in AdministrationProfilePageViewModel.EnumerateAllPermissions())
            {
                var item = new AdministrationPermissionViewModel(enumValue);
                item.Updating += item_Updating;
                // _permissionMap already exists here because field initializers run before the
                // constructor body.
                _permissionMap.Add(enumValue, item);
            }
        }

        void item_Updating(object sender, EventArgs e)
        {
            WritePermissions(_profile, _permissions);
        }

        [UsedImplicitly]
        public CentralServer.IResource Current
        {
            get { return _current; }
            set
            {
                _current = value;

                // Change events are suspended while the list is cleared and refilled, so bound
                // controls do not react to each intermediate Clear and Add.
                using (_permissions.SuspendListChangedEvents(true))
                {

                    if(_current==null)
                    {
                        _profile = null;
                        _permissions.Clear();
                        return;
                    }

                    var row = _dataSet.UserProfiles.FirstOrDefault(x => x.CsObject.ResourceId == _current.Id);
                    // If the resource has no profile yet, a new one with a freshly generated id is
                    // added to the dataset. Selecting a resource therefore adds a row.
                    if(row==null)
                    {
                        var profile = new UserProfile();
                        profile.Id = Globals.CurrentSession.IdGenerator.GetNextId();
                        profile.ResourceId = _current.Id;

                        row = new CsObjectRow<UserProfile>(profile);
                        _dataSet.UserProfiles.Add(row);
                    }

                    _profile = row.CsObject;

                    _permissions.Clear();
                    // The SortedDictionary with EnumComparer puts the items in enum order, and the
                    // same item instances are reused for every resource.
                    foreach (var entry in _permissionMap)
                    {
                        _permissions.Add(entry.Value);
                    }

                    ReadPermissions(_profile, _permissions);
                }
            }
        }

        private UserProfile _profile;
        private readonly IDictionary<Enum, AdministrationPermissionViewModel> _permissionMap = new SortedDictionary<Enum, AdministrationPermissionViewModel>(EnumComparer.Default);

        /// <summary>
        /// Updates are suspended around each IsSet assignment so that loading values does not raise
        /// Updating and write the profile back mid-read.
        /// </summary>
        private void ReadPermissions(UserProfile profile, IList<AdministrationPermissionViewModel> list)
        {
            foreach (var item in list)
            {
                item.SuspendUpdates();
                item.IsSet = AdministrationProfileHelpers.IsPermissionSet(profile, item.Permission);
                item.ResumeUpdates(false);
            }
        }

        /// <summary>
        /// Walks every known permission rather than the list. A permission with no item in the
        /// list, or whose item has IsSet false, is removed from the profile; only set items are
        /// written.
        /// </summary>
        private void WritePermissions(UserProfile userProfile, IList<AdministrationPermissionViewModel> list)
        {
            foreach (var permission in AdministrationProfilePageViewModel.EnumerateAllPermissions())
            {
                var item = list.FirstOrDefault(x => Equals(x.Permission, permission));
                if (item == null)
                {
                    AdministrationProfileHelpers.RemovePermission(userProfile, permission);
                    continue;
                }

                if (item.IsSet == false)
                {
                    AdministrationProfileHelpers.RemovePermission(userProfile, permission);
                    continue;
                }

                AdministrationProfileHelpers.SetPermission(userProfile, permission);
            }
        }

        public bool SupportsPermissionInheritance { get { return false; } }

        public BindingList<AdministrationPermissionViewModel> Permissions { get { return _permissions; } }
    }
}
